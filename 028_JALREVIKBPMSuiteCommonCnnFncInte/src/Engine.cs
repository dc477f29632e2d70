/*
 * Serves function definitions and connector types to COM callers as MSXML documents. GetOneNode
 * and GetOneXml load a function through GetOneFromCache, which keeps each BprFunction in the
 * process-wide MemoryCache for ten minutes, keyed by function id, so repeated lookups skip
 * BprFunctions.GetOne. FncTypesGetAll reads the type rows fresh on every call and rebuilds them as
 * XML.
 */
using System;
using System.Runtime.Caching;
using System.Xml;

using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;

namespace JALREVIK.BPMSuite.Common.CnnFncInterface
{
    [System.Runtime.InteropServices.ProgId("CnnFncInterface.Engine")]
    public class Engine
    {
        /// <summary>
        /// COM: the function's definition (Function/...) as an MSXML document (077 reads its xml).
        /// </summary>
        public object GetOneNode(Int32 pFncId)
        {
            // Copies the .NET document into MSXML by serializing it to text and reparsing it.
            MSXML2.DOMDocument oDom = new MSXML2.DOMDocument();
            oDom.loadXML(GetOneXml(pFncId).OuterXml);
            return oDom;
        }

        /// <summary>
        /// The function's definition (Function/...), null for no function (the portal's launch through PDGS).
        /// </summary>
        public XmlDocument GetOneXml(Int64 plFncId)
        {
            // Passes an empty connection string, so BprFunctions.GetOne gets String.Empty whenever
            // the cache misses.
            BprFunction oFunction = GetOneFromCache((Int32)plFncId, String.Empty);
            return oFunction == null ? null : oFunction.FncDefinitionAsXML;
        }

        /// <summary>
        /// COM: the connector types (CnnTypes/CnnType: CnnTypeId, CnnTypeDescription) as an MSXML document (009 FunctionBL).
        /// </summary>
        public object FncTypesGetAll()
        {
            XmlDocument oTypes = new XmlDocument();
            XmlElement xeTypes = oTypes.CreateElement("CnnTypes");
            oTypes.AppendChild(xeTypes);
            foreach (System.Data.DataRow oRow in BprFunctions.FncTypesGetAll().Rows)
            {
                XmlElement xeType = oTypes.CreateElement("CnnType");
                // Each row becomes one CnnType with two child elements in this fixed order, e.g. a
                // CnnTypeId element followed by a CnnTypeDescription element.
                foreach (string szColumn in new[] { "CnnTypeId", "CnnTypeDescription" })
                    xeType.AppendChild(oTypes.CreateElement(szColumn)).InnerText = oRow[szColumn].ToString();
                xeTypes.AppendChild(xeType);
            }
            MSXML2.DOMDocument oDom = new MSXML2.DOMDocument();
            oDom.loadXML(oTypes.OuterXml);
            return oDom;
        }

        private static readonly object _sync = new object();

        public static BprFunction GetOneFromCache (Int32 pFncId, String pCnnString)
        {
            // The key holds only the id, so id 5 maps to CnnFncInterface_Engine_GetOne_5 whatever
            // pCnnString is, and the first connection string used fills the entry.
            String cacheKey = String.Format("CnnFncInterface_Engine_GetOne_{0}", pFncId);
            Int32 expirationInMinutes = 10;

            Object cacheVal;
            ObjectCache cnnCache = MemoryCache.Default;

            if (cnnCache == null)
                return BprFunctions.GetOne(pFncId, pCnnString);

            lock (_sync)
            {
                cacheVal = cnnCache[cacheKey];
            }            

            if (cacheVal == null)
            {
                CacheItemPolicy policy = new CacheItemPolicy();
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(expirationInMinutes);
                    
                // The fetch runs outside the lock, so concurrent misses may each query, and the
                // later Set replaces the earlier entry.
                cacheVal = BprFunctions.GetOne(pFncId, pCnnString);

                lock (_sync) { cnnCache.Set(cacheKey, cacheVal, policy); };
            }


            return (BprFunction)cacheVal;
        }

    }
}
