using System;
using System.Xml;
using System.Runtime.Caching;
using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Common.BPInterface;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.LantaNix.Packages;


namespace JALREVIK.BPMSuite.Common.LantaNix
{
    /// <summary>
    /// Entry point for creating work packages. Each package is stored under a transaction id, and
    /// its XML payload carries instance data and session context.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("LantaNix.Engine")]
    public class Engine
	{
        #region Package CREATE METHODS

        //Synchronizantion variable
        static object _sync = new Object();

        /// <summary>
        /// Kinds of identifier a package creation can hand back: the numeric transaction id or the
        /// Guid.
        /// </summary>
        private enum PkgReturnDataType
        {
            LONG = 0,
            GUID = 1
        }


		/// <summary>
		/// Creación de un nuevo paquete a partir de una función
        /// Permite funciones sincronas (online, modo default, puro comportamiento ADO .net) o no sincronas (offline)
		/// </summary>          
        public Guid PkgCreateOneSecure(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
				Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int64 plngFncId, Int64 pPkgId, string pstrLanguageId, string pstrQueryString)
		{
            // The Guid is generated here so the caller gets back the same value that is stored
            // with the package.
            Guid strGuid = Guid.NewGuid();
            // The transaction id returned by the inner call is discarded; this overload reports
            // only the Guid.
            PkgCreateOne(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
                plngActId, plngInsId, plngFncId, pPkgId, pstrLanguageId, pstrQueryString, strGuid);
            return strGuid;
		}
        
        /// <summary>
        /// Creación de un nuevo paquete a partir de una función
        /// Permite funciones sincronas (online, modo default, puro comportamiento ADO .net) o no sincronas (offline)
        /// </summary>   
        public Int64 PkgCreateOne(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
                Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int64 plngFncId, Int64 pPkgId, string pstrLanguageId, string pstrQueryString)
        {

            // A fresh Guid is still generated, because the stored package always needs one even
            // when the caller only wants the transaction id.
            Guid strGuid = Guid.NewGuid();
            return PkgCreateOne(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
                plngActId, plngInsId, plngFncId, pPkgId, pstrLanguageId, pstrQueryString, strGuid);
        }
        /// <summary>
        /// Resolves which package to build. A package id found in the function definition takes
        /// precedence over pPkgId. Returns 0 when neither source yields a package.
        /// </summary>
        private Int64 PkgCreateOne(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
				Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int64 plngFncId, Int64 pPkgId, string pstrLanguageId, string pstrQueryString, Guid oGuid)
		{
			// Both are passed as 0 so the inner call allocates a new transaction id and looks up
			// the instance's PngInsId itself.
			Int64 lngActId = 0, plngPngInsId = 0;
            Int64 lngNewTrxId = 0;

			//Usaar XML para recoger el valor del campo Package (por compatibilidad con R6.0)
			BprFunction clsFunction = CnnFncInterface.Engine.GetOneFromCache((int)plngFncId, string.Empty);
			// pPkgId is considered only when the function is missing or has an empty definition. A
			// function whose definition lacks a Package node creates nothing and returns 0.
			if (clsFunction != null && clsFunction.FncDefinition.Length != 0) {
				System.Xml.XmlNode NodeFun = clsFunction.FncDefinitionAsXML.DocumentElement.SelectSingleNode("Package");
				if (NodeFun != null){
					int lngPkgId = 0;
					// If the text does not parse, lngPkgId stays 0 and creation still goes ahead
					// with package id 0.
					int.TryParse(NodeFun.ChildNodes[0].InnerText, out lngPkgId);

                    // The function id is forwarded so it is recorded in the package attributes as
                    // FncId.
                    lngNewTrxId = PkgCreateFromPkgId(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
                                                    plngActId, plngInsId, lngPkgId, lngActId, pstrLanguageId, pstrQueryString, plngFncId, plngPngInsId, oGuid);
				}
			}	
			else if (pPkgId > 0) 
			{
                // No function is involved here, so FncId is recorded as 0.
                lngNewTrxId = PkgCreateFromPkgId(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
												plngActId, plngInsId, pPkgId, lngActId, pstrLanguageId, pstrQueryString, 0, 0, oGuid);
			}

            return lngNewTrxId;
		}


        /// <summary>
        /// Crea un paquete a partir de un identificador de paquete
        /// Funcionará siempre si los datos estan en el cacheo
        /// Funcionará siempre como sincrona
        /// </summary>
        public Int64 PkgCreateFromPkgId(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
				Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int64 pPkgId, Int64 plngTrxId, string pstrLanguageId, string pstrQueryString, Int64 plngFncId, Int64 plngPngInsId)
		{
            // Same as the private overload, with a newly generated Guid.
            Guid strGuid = Guid.NewGuid();
            return PkgCreateFromPkgId(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
                plngActId, plngInsId, pPkgId, plngTrxId, pstrLanguageId, pstrQueryString, plngFncId, plngPngInsId, strGuid);
		}
        
        /// <summary>
        /// Fills in any missing ids, loads the package definition and queues the package. Returns
        /// the transaction id it was stored under.
        /// </summary>
        private Int64 PkgCreateFromPkgId(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
				Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int64 pPkgId, Int64 plngTrxId, string pstrLanguageId, string pstrQueryString, Int64 plngFncId, Int64 plngPngInsId, Guid pGuid)
		{
            // The result of this validation does not stop creation; the package is queued whatever
            // it contains.
            string strValidation = ValidatePkgData(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId);

            // Validación obligatoria previa para crear el paquete.
            if (!string.IsNullOrEmpty(strValidation))
            {
                strValidation = "Error creating Jalrevik Package. " + Environment.NewLine + strValidation;
            }
			//Obtener la definicion del paquete (y obtenerlo de la caché si fuera necesario con tiempo de expiración)
            if (plngInsId > 0 && plngPngInsId == 0)
                plngPngInsId = JALREVIK.BPMSuite.Common.DAC.BprInstances.InstanceGetPngInsId(plngInsId);

            // A transaction id of 0 means allocate a new one for this user. A non-zero value is
            // reused as given.
            if (plngTrxId == 0)
                plngTrxId = JALREVIK.BPMSuite.Common.DAC.BprTrxIdSeed.COM_PM_GetTrxId(pstrUsrId);

            // The cached definition is used. Its GetExtendedValues flag decides whether binary
            // attribute data goes into the payload.
            BprPackagesBE clsPackage = BprPackagesBE_GetOneFromCache(pPkgId);

            // The package definition is dereferenced here, so this throws if no definition is
            // found for pPkgId.
            PackageCOM.Package_PkgAdd(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId,
                                        plngActId, plngInsId, pPkgId, plngFncId, plngTrxId, plngPngInsId,
                                        clsPackage.PkgDefinitionBE.GetExtendedValues, clsPackage, pstrLanguageId, pstrQueryString, pGuid);

            // Either the caller's transaction id or the newly allocated one.
            return plngTrxId; 
		}


        /// <summary>
        /// Retieves one package definition using cache
        /// </summary>
        public static BprPackagesBE BprPackagesBE_GetOneFromCache(long pPkgId)
        {
            // This value is added as minutes, so a cache entry lives for 60 minutes (one hour)
            // from when it is stored.
            int intExpirationInMinutes = 60;
            ObjectCache cache = MemoryCache.Default;
            // The key contains only the package id, so every caller shares a single entry per
            // package.
            string strCacheKey = string.Format("LantaNix_Engine_BprPackagesBE_GetOne_{0}", pPkgId);
            BprPackagesBE clsPackage = null;

            //no hay acceso la cache
            if (cache == null)
                return BprPackages.GetOne(pPkgId);

            //reutilizar lo que hay en cache
            else
            {
                // The lock covers only the read and the write. Two threads that miss at the same
                // moment may both load from the database, and the later Set wins.
                lock (_sync)
                {
                    clsPackage = (BprPackagesBE)cache.Get(strCacheKey);
                }

                // A null result from GetOne is also stored under this key, so a missing package
                // keeps reading as null until the entry expires.
                if (clsPackage == null)
                {
                    var policy = new CacheItemPolicy();
                    policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(intExpirationInMinutes);
                    // The database load runs outside the lock so a slow query does not block
                    // readers of other keys.
                    clsPackage = BprPackages.GetOne(pPkgId);

                    lock (_sync)
                    {
                        cache.Set(strCacheKey, clsPackage, policy);
                    }
                }

                return clsPackage;
            }
        }

        /// <summary>
        /// Valida la información necesaria para crear un paquete.
        /// </summary>
        /// <param name="pstrOrgId"></param>
        /// <param name="pstrUoId"></param>
        /// <param name="pstrPrfId"></param>
        /// <param name="pstrUsrId"></param>
        /// <returns></returns>
        private string ValidatePkgData(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId)
        {
            // Returns one line per missing value. An empty string means all four are present;
            // whitespace-only values count as missing.
            string strResult = string.Empty;

            if (string.IsNullOrWhiteSpace(pstrOrgId))
                strResult += "Invalid [OrgId, Empty]. " + Environment.NewLine;

            if (string.IsNullOrWhiteSpace(pstrUoId))
                strResult += "Invalid [UoId, Empty]. " + Environment.NewLine;

            if (string.IsNullOrWhiteSpace(pstrPrfId))
                strResult += "Invalid [PrfId, Empty]. " + Environment.NewLine;

            if (string.IsNullOrWhiteSpace(pstrUsrId))
                strResult += "Invalid [UsrId, Empty]. " + Environment.NewLine;

            return strResult;
        }
        #endregion Package CREATE METHODS

	}
}
