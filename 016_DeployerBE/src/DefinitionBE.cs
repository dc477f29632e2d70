/*
 * Groups settings into one object graph: DefinitionBE holds one instance each of DataBase,
 * Jalrevik, WebSite, PWA and Steps. None of these properties is initialized here, so each nested
 * object stays null until other code assigns it. Callers must check for null before reading its
 * members.
 */
namespace Deployer.BE
{
    public class DefinitionBE
    {
        public DataBase DataBase { get; set; }
        public Jalrevik Jalrevik { get; set; }
        public WebSite WebSite { get; set; }
        public PWA PWA { get; set; }
        public Steps Steps { get; set; }

    }

    public class DataBase
    {
        /// <summary>
        /// The two connection strings are kept side by side, and nothing here requires that either
        /// one is set.
        /// </summary>
        public string ConnectionStringDecryptedWithElevatedPrivilegesForDeploy { get; set; }
        public string ConnectionStringDecrypted { get; set; }
    }

    public class Jalrevik
    {
        public string ServerName { get; set; }
        public string SyncUserId { get; set; }
        public string SyncUserPassword { get; set; }
        public string ExistingOrgId { get; set; }
        public string ExistingOrgDescription { get; set; }
        public string ExistingUoId { get; set; }
    }

    public class WebSite
    {
        public string TargetFolderPath { get; set; }
        public string ExistingWebSiteName { get; set; }
        public string NewVirtualDirectoryName { get; set; }
        public string Host { get; set; }
    }

    public class PWA
    {
        public string ShortName { get; set; }
    }

    /// <summary>
    /// All six flags default to false, so any flag that is never assigned reads false.
    /// </summary>
    public class Steps
    {
        public bool ActualizacionWebConfig { get; set; }
        public bool CopiarArchivosEnDestino { get; set; }
        public bool CreacionAplicacionWeb { get; set; }
        public bool EjecucionScriptsBaseDeDatos { get; set; }
        public bool CreacionConectores { get; set; }
        public bool SincronizacionProceso { get; set; }
    }
}
