using Dapper;
using JALREVIK.BPMSuite.Utils.Reflection;
using ResourceAccess.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace ResourceAccess.Analyze
{
    /// <summary>
    /// Catalogs of a user or of an organization/unit/profile and their descriptions.
    /// </summary>
    public class CatalogoDAC
    {
        public class Catalogos
        /// <summary>
        /// Implementa la entidad catálogos comunes
        /// </summary>
        {
            /// <summary>
            /// Obtiene o establece el id del ctálogo
            /// </summary>
            public int CatId { get; set; }
            /// <summary>
            /// Obtiene o establece el Id del perfil del catálogo
            /// </summary>
            public string PrfId { get; set; }
            private XmlDocument _Dom;
            /// <summary>
            /// Obtiene la variable xml de la definición del perfil
            /// </summary>
            public XmlDocument oDomPrfDefinition
            {
                // Lazy default: a catalogue whose definition was never set gets an empty "Profile"
                // document on first read instead of null.
                get
                {
                    // para que se cargue cuando se llame la variable
                    if (_Dom == null) { this.oDomPrfDefinitionBytes = null; }
                    return _Dom;
                }

            }

            /// <summary>
            /// establece el contenido del xml con un arreglo de bytes
            /// </summary>
            public byte[] oDomPrfDefinitionBytes
            {
                set
                {
                    if (_Dom == null) { _Dom = new System.Xml.XmlDocument(); }

                    // A null value yields an empty "Profile" root, so the getter never returns a
                    // document without a root element. Setting null twice would append a second
                    // root and throw.
                    if (value == null)
                    {
                        System.Xml.XmlElement oNode = _Dom.CreateElement("Profile");
                        _Dom.AppendChild(oNode);
                    }
                    else
                    {
                        // The bytes are decoded as UTF-16 little-endian; data stored in any other
                        // encoding will not parse. LoadXml throws on malformed content and on a
                        // second load into a document that already holds a root.
                        _Dom.LoadXml(System.Text.Encoding.Unicode.GetString(value));
                        System.Xml.XmlElement root = _Dom.DocumentElement;
                    }
                }
            }
        }
        public List<Catalogos> CatalogGetAllByUsrId(string pstrUsrId, string pstrCatType)
        {
            List<Catalogos> olCat = new List<Catalogos>();
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                foreach (var p in oConn.Query("CAT_TV_CatalogGetAllByUsrId",
                    new { USR_ID = pstrUsrId, CAT_TYPE = pstrCatType },
                    commandType: CommandType.StoredProcedure))
                {
                    // PrfDefinition is passed straight to the byte setter; a null column produces
                    // the empty "Profile" document.
                    var obj = new Catalogos() { CatId = p.CatId, PrfId = p.PrfId, oDomPrfDefinitionBytes = p.PrfDefinition };
                    olCat.Add(obj);
                }
            }
            return olCat;
        }

        public List<Catalogos> CatalogGetAllByOrgProfile(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrCatType)
        {
            List<Catalogos> olCat = new List<Catalogos>();
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                foreach (var p in oConn.Query("CAT_TV_CatalogGetAllByOrgProf",
                    new { OrgId = pstrOrgId, UoId = pstrUoId, PrfId = pstrPrfId, CAT_TYPE = pstrCatType },
                    commandType: CommandType.StoredProcedure))
                {
                    olCat.Add(new Catalogos() { CatId = p.CatId, PrfId = p.PrfId, oDomPrfDefinitionBytes = p.PrfDefinition });
                }
            }
            return olCat;
        }

        public string CatalogDescriptionNodeGet(int plngCatId, string pstrLanguageId)
        {
            string strTitulo = string.Empty;
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                var oResult = oConn.Query("CAT_EN_CatalogDescriptionGet",
                    new { CatId = plngCatId },
                    commandType: CommandType.StoredProcedure).FirstOrDefault();
                if (oResult != null)
                {
                    // CatExtendedDescription is read as UTF-16 bytes; a null column throws here
                    // rather than returning an empty title.
                    strTitulo = CatalogoDAC.LanguageGetOne((string)System.Text.Encoding.Unicode.GetString(oResult.CatExtendedDescription), pstrLanguageId);
                }
            }
            return strTitulo;
        }

        public string CatalogDocumentationGet(int plngCatId, string pstrLanguageId)
        {
            using (IDbConnection oConn = BaseDAC.GetConnection())
            {
                byte[] oDocumentation = oConn.Query("CAT_EN_CatalogDocumentationGet", new { CatId = plngCatId }, commandType: CommandType.StoredProcedure)
                    .Select(p => (byte[])p.CatDocumentation).FirstOrDefault();
                return oDocumentation == null ? string.Empty : CatalogoDAC.LanguageGetOne(System.Text.Encoding.Unicode.GetString(oDocumentation), pstrLanguageId);
            }
        }

        /// <summary>
        /// Obtiene una descripción del xml de descripción
        /// </summary>
        /// <param name="XML">Xml con la descripción</param>
        /// <param name="pstrLanguageId">Idioma de búsqueda.</param>
        /// <returns>Descripción encontrada.</returns>
        /// <remarks>Si el idioma no se encontró, se busca la etiqueta default
        /// Si la etiqueta default no existe es por que la descripción contiene un solo idioma y se selecciona este</remarks>
        public static string LanguageGetOne(string XML, string pstrLanguageId)
        {
            XmlDocument oDom = new XmlDocument();
            oDom.LoadXml(XML);
            System.Xml.XmlNode oLanguage = null;
            foreach (System.Xml.XmlNode oNode in oDom.SelectNodes("//Language"))
            {
                foreach (System.Xml.XmlNode oId in oNode.SelectNodes("LanguageId"))
                {
                    // A null language id is compared as an empty string, so it only matches an
                    // empty LanguageId element.
                    if (oId.InnerText == (pstrLanguageId ?? ""))
                    {
                        oLanguage = oNode;
                        break;
                    }
                }
                if (oLanguage != null) { break; }
            }
            if (oLanguage == null)
            {
                // Fallback order: exact language, then the entry flagged Default='1', then the
                // first Language in the document.
                oLanguage = oDom.SelectSingleNode("//Language[Default='1']");
                if (oLanguage == null)
                {
                    if (oDom.ChildNodes.Count > 0)
                    { oLanguage = oDom.SelectSingleNode("//Language"); }
                    else
                    {
                        oLanguage = oDom.SelectSingleNode("//Language");
                    }
                }
            }

            if (oLanguage != null
                && oLanguage.SelectSingleNode("Description") != null)
            {
                return oLanguage.SelectSingleNode("Description").InnerText;
            }
            // Returns an empty string when no Language node or no Description is found; malformed
            // XML throws from LoadXml instead.
            return "";
        }
    }
}
