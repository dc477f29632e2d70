/*
 * Reads, writes and logs process instance attributes. Single values come from BpEngine stored
 * procedures, SetAtrValues copies the values carried by a Definition onto the stored instance
 * attribute rows, and GetByPngIdVersionId returns a process version's attribute definition XML.
 * That XML is kept for five minutes in MemoryCache.Default, with _sync guarding access. GetAtrLogs
 * builds on the cached definition: it keeps the attributes flagged for logging, fills them with
 * the instance's Data River values, and returns the XML that UpdateActivityState stores as Unicode
 * bytes in each activity log row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Definition = JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ.Definition;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    public class Attributes
    {
        /// <summary>
        /// Obtiene el valor de un atributo pertenciente a la instancia por su ID
        /// </summary>
        /// <param name="piPngInsId">ID de la instancia de instancias</param>
        /// <param name="pszAtrId">ID del atributo</param>
        /// <returns></returns>
        public static string GetAtrValue(int piPngInsId, string pszAtrId)
        {
            string
                pszValue;

            try
            {
                pszValue = string.Empty;
                IDataReader oReader = DataHelper.SPExecuteDataReader(EService.BpEngine, "BPE_AT_AttributeGetValue",
                    piPngInsId,
                    pszAtrId);

                // If the procedure returns several rows, the last row's value is kept; with no
                // rows the result stays empty.
                while (oReader.Read())
                {
                    pszValue = oReader["AtrValue"].ToString();
                }
                oReader.Close();
            }
            catch
            {
                // Any failure, including a database error, also yields an empty string, so a
                // caller cannot tell a missing attribute from a failed read.
                pszValue = string.Empty;
            }

            return pszValue;
        }

        /// <summary>
        /// Obtiene el valor extendido de un atributo pertenciente a la instancia por su ID
        /// </summary>
        /// <param name="piPngInsId">ID de la instancia de instancias</param>
        /// <param name="pszAtrId">ID del atributo</param>
        /// <returns></returns>
        public static string GetAtrValueEx(int piPngInsId, string pszAtrId)
        {
            string
                pszValue;

            try
            {
                pszValue = string.Empty;
                IDataReader oReader = DataHelper.SPExecuteDataReader(EService.BpEngine, "BPE_AT_AttributeGetExtendedValue",
                    piPngInsId,
                    pszAtrId);

                // Same last-row rule as GetAtrValue, but over the extended value column; errors
                // again give an empty string.
                while (oReader.Read())
                {
                    pszValue = oReader["AtrExtendedValue"].ToString();
                }
                oReader.Close();
            }
            catch
            {
                pszValue = string.Empty;
            }

            return pszValue;
        }

        /// <summary>
        /// Establece los atributos de una instancia
        /// </summary>
        /// <param name="poDef">Objeto 'Definition'</param>
        public static void SetAtrValues(Definition poDef)
        {
            string
                pszLocation = "";

            try
            {
                pszLocation = "Recorriendo los atributos";
                // pszLocation is updated at each step so the logged exception names where it
                // failed; the exception is still rethrown to the caller.
                foreach (Definition.Attribute item1 in poDef.Attributes)
                {
                    pszLocation = "Obteniendo los atributos coincidentes";
                    BprInstAttributesParameterBuilder filters = new BprInstAttributesParameterBuilder();
                    filters.Append(Entities.BprInstAttributesColumn.PngInsId, poDef.PngInsId.ToString());
                    filters.Append(Entities.BprInstAttributesColumn.AtrId, item1.AtrId);
                    // The filter matches every stored row with this instance and attribute id, and
                    // each match is updated; an attribute with no stored row is skipped, not
                    // inserted.
                    foreach (Entities.BprInstAttributes item2 in DataRepository.BprInstAttributesProvider.Find(filters))
                    {
                        if (item2 != null)
                        {
                            pszLocation = "Estableciendo valor del atributo " + item2.AtrId;
                            item2.UsrId = poDef.UsrId;
                            item2.AtrValue = item1.AtrValue;
                            // AtrExtendedValue is dereferenced without a check, so an attribute
                            // without an extended value raises here and goes through the logging
                            // catch.
                            item2.AtrExtendedValue = item1.AtrExtendedValue.Data;
                            DataRepository.BprInstAttributesProvider.Update(item2);
                        }
                    }
                }
            }
            catch (System.Exception oException)
            {
                //ESCRIBIR EL LOG DE EXCEPCIONES
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(new System.Exception(pszLocation, oException), "JALREVIK Business Process Engine (we)"));
                
                //LANZAR LA EXCEPCION
                throw;
            }
        }

        /// <summary>
        /// Retorna una cadena con el XML de los atributos de la definición.
        /// </summary>
        /// <param name="pngId">ID del proceso</param>
        /// <param name="versionId">ID de la version</param>
        /// <returns>Cadena con el XML de los atributos</returns>
        public static string GetByPngIdVersionId(int pngId, int versionId)
        {
            // Tiempo de caching (minutos)
            int cachedMinutes = 5;

            // The key holds both ids, so each process version is cached apart: pngId 12 and
            // versionId 3 give "ATTRIBUTES_GetByPngIdVersionId_12_3".
            string cachingKey = string.Format("ATTRIBUTES_GetByPngIdVersionId_{0}_{1}", pngId, versionId);
            System.Runtime.Caching.ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;
            string returnValue;

            // The lock covers only this cache read and the later Set. The database load runs
            // outside it, so threads that miss at the same time may each load, and the last Set is
            // the one kept.
            lock (_sync) returnValue = (string)cache[cachingKey];

            if (returnValue == null)
            {
                // Se configura el tiempo de expiracion
                System.Runtime.Caching.CacheItemPolicy policy = new System.Runtime.Caching.CacheItemPolicy();
                // Absolute expiration: the entry is dropped five minutes after it is stored,
                // however often it is read.
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(cachedMinutes);

                BprBusinessProcess oBprBusinessProcess = DataRepository.BprBusinessProcessProvider.GetByPngIdVersionId(pngId, versionId);
                // PngAttributes is decoded as UTF-16. When no process row exists, the "<Attributes
                // />" fallback is cached too, so the lookup is not repeated for five minutes.
                if (oBprBusinessProcess != null)
                    returnValue = System.Text.Encoding.Unicode.GetString(oBprBusinessProcess.PngAttributes);
                else
                    returnValue = "<Attributes />";

                //Se guarda en la cache
                lock (_sync)
                    cache.Set(cachingKey, returnValue, policy);
            }
            return returnValue;
        }

        /// <summary>
        /// Retorna el XML de atributos con valores para el log
        /// </summary>
        /// <param name="poDef"></param>
        /// <param name="piVersionId"></param>
        /// <returns></returns>
        public static string GetAtrLogs(Definition poDef, int piVersionId)
        {
            string
                pszXmlDefinition = string.Empty;
            System.Xml.XmlDocument
                poXmlDefinition = new System.Xml.XmlDocument();
            System.Xml.XmlDocument
                oXmlDocument = new System.Xml.XmlDocument();

            // The definition comes through the cache above, so changes to the attribute definition
            // can take up to five minutes to reach the logs, while values are read fresh from the
            // Data River on each call.
            poXmlDefinition.LoadXml(GetByPngIdVersionId(poDef.PngId, piVersionId));

            //CARGA OBJETO CON ATRIBUTOS DE DATA RIVER
            List<JALREVIK.BPMSuite.Common.Common.Entities.BprInstAttributesBE> oBprInstAttributesBE = JALREVIK.BPMSuite.Common.DAC.BprInstAttributes.BPE_AT_DataRiverGetAll(poDef.PngInsId);
            
            oXmlDocument.AppendChild(oXmlDocument.CreateElement("Attributes"));
            // "//Attribute" matches Attribute elements at any depth. With the "<Attributes />"
            // fallback there are none, and the result is just "<Attributes />".
            foreach (System.Xml.XmlNode oNod in poXmlDefinition.SelectNodes("//Attribute"))
            {
                // Only attributes whose SaveLog text, trimmed, is exactly "1" are logged. Each
                // Attribute node needs SaveLog and AtrId children, because a null from
                // SelectSingleNode throws here.
                if (oNod.SelectSingleNode("SaveLog").InnerText.Trim().Equals("1"))
                {
                    System.Xml.XmlNode olNod = oXmlDocument.CreateElement("Attribute");
                    olNod.AppendChild(oXmlDocument.CreateElement("AtrId")).InnerText = oNod.SelectSingleNode("AtrId").InnerText;
                    // The first Data River entry with an exact, case-sensitive AtrId match
                    // supplies the values; without a match, both AtrValue and Data are written
                    // empty.
                    JALREVIK.BPMSuite.Common.Common.Entities.BprInstAttributesBE oBprInstAttributesBEFind = oBprInstAttributesBE.Where(x => x.AtrId == oNod.SelectSingleNode("AtrId").InnerText).FirstOrDefault();
                    olNod.AppendChild(oXmlDocument.CreateElement("AtrValue")).InnerText = oBprInstAttributesBEFind == null ? "" : oBprInstAttributesBEFind.AtrValue;
                    olNod.AppendChild(oXmlDocument.CreateElement("AtrExtendedValue"));
                    olNod.SelectSingleNode("AtrExtendedValue").AppendChild(oXmlDocument.CreateElement("ContentType")).InnerText = "JALREVIKDataRiverBinary";
                    System.Xml.XmlNode olElement = olNod.SelectSingleNode("AtrExtendedValue").AppendChild(oXmlDocument.CreateElement("Data"));
                    // Each output node has the shape Attribute/AtrId, AtrValue,
                    // AtrExtendedValue/ContentType and Data, where Data carries an xmlns:dt
                    // attribute and the extended bytes decoded as UTF-16.
                    olElement.Attributes.Append(oXmlDocument.CreateAttribute("xmlns:dt")).InnerText = "urn:schemas-microsoft-com:datatypes";
                    olElement.InnerText = oBprInstAttributesBEFind == null || oBprInstAttributesBEFind.AtrExtendedValue == null ? "" : System.Text.Encoding.Unicode.GetString(oBprInstAttributesBEFind.AtrExtendedValue);
                    oXmlDocument.SelectSingleNode("Attributes").AppendChild(olNod);
                }
            }

            pszXmlDefinition = oXmlDocument.OuterXml;
            oXmlDocument = null;
            return pszXmlDefinition;
        }

        /// <summary>
        /// Obtiene un valor de atributo
        /// </summary>
        /// <param name="oBprInstAttributesBE"></param>
        /// <param name="pAtrId"></param>
        /// <returns></returns>
        private static string GetAtrValue(List<JALREVIK.BPMSuite.Common.Common.Entities.BprInstAttributesBE> oBprInstAttributesBE, string pAtrId)
        {
            if (oBprInstAttributesBE == null)
            {
                return "";
            }

            // A null list or no exact AtrId match both give an empty string; otherwise the first
            // match's value is returned.
            JALREVIK.BPMSuite.Common.Common.Entities.BprInstAttributesBE oBprInstAttributesBEFind = oBprInstAttributesBE.Where(x => x.AtrId == pAtrId).FirstOrDefault();
            if (oBprInstAttributesBEFind != null)
            {
                return oBprInstAttributesBEFind.AtrValue;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Shared lock object for the MemoryCache reads and writes in GetByPngIdVersionId.
        /// </summary>
        private static readonly object _sync = new object();
    }
}
