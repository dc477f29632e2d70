using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC;
using System;
using System.Data;
using System.Xml;
using System.Runtime.Caching;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// Contains Ths Business Process Engine API functions
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Engine")]
    public class Engine
    {
        private const String CONST_XPathActivityGetOneNode = "JalrevikBPEngine/BusinessProcess/Activities/Activity[ActId='{0}']";

        /// <summary>
        /// short description
        /// </summary>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="pstrLanguageId">The PSTR language ID.</param>
        /// <param name="pNodeBPDesc"></param>
        /// <returns>short description</returns>
        public static String BusinessProcessGetDescription(Int64 plngPngId, Int64 plngVersionId, String pstrLanguageId, XmlElement pNodeBPDesc)
        {
            String strDesc = String.Empty;
            
            System.Xml.XmlElement NodeBPDesc = pNodeBPDesc;
            
            // A caller that already holds the description element passes it in to avoid the
            // database read.
            if (pNodeBPDesc == null) {
                NodeBPDesc = BusinessProcessDescriptionNodeGet(plngPngId, plngVersionId);
            }

            if (NodeBPDesc != null) {
                System.Xml.XmlNode Languages = NodeBPDesc.SelectSingleNode("Languages");
                if (Languages != null)
                {
                    // The Languages element is passed on as XML text, so the helper reparses it
                    // for each lookup.
                    strDesc = XMLFunctions.xmlLanguageGetOneDesc(Languages.OuterXml, pstrLanguageId);
                }
            }

            return strDesc;
        }

        /// <summary>
        /// Business the process description node get.
        /// </summary>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <returns></returns>
        private static XmlElement BusinessProcessDescriptionNodeGet(Int64 plngPngId, Int64 plngVersionId)
        {
            XmlElement Node = null;

            // An empty or null result leaves the node null, so the caller returns the empty
            // string.
            String strBPDefs = BprBusinessProcess.BPI_EN_BusinessProcessDescriptionGet(plngPngId, plngVersionId);
            if (!String.IsNullOrEmpty(strBPDefs))
            {
                Node = XMLFunctions.xmlMakeNode(strBPDefs);
            }

            return Node;
        }

        /// <summary>
        /// Return the priority of the Activity
        /// </summary>
        /// <param name="oNodeAct">The o node act.</param>
        /// <returns></returns>
        public static String ActivityGetPriority(XmlNode oNodeAct)
        {
            String sPriority = String.Empty;
            if (oNodeAct != null) {
                // Throws when the activity node has no Priority child; only a null activity node
                // gives the empty string.
                sPriority = oNodeAct.SelectSingleNode("Priority").InnerText;
            }
            return sPriority;
        }
        /// <summary>
        /// Returns Description of the Activity
        /// </summary>
        /// <param name="oNodeAct">The o node act.</param>
        /// <param name="pstrLanguageId">The PSTR language ID.</param>
        /// <returns></returns>
        public static String ActivityGetDescription(XmlNode oNodeAct, String pstrLanguageId)
        {
            String strDescr = String.Empty;

            if (oNodeAct != null)
            {
                // An activity without Description/Languages gives the empty string rather than an
                // error.
                XmlNode Lenguages = oNodeAct.SelectSingleNode("Description/Languages");
                if (Lenguages != null)
                {
                    strDescr = XMLFunctions.xmlLanguageGetOneDesc(Lenguages.OuterXml, pstrLanguageId);
                }
            }

            return strDescr;
        }
        /// <summary>
        /// Description of the Activity
        /// </summary>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="plngActId">The plng act ID.</param>
        /// <param name="pstrLanguageId">The PSTR language ID.</param>
        /// <returns>short description</returns>
        public static String ActivityGetDescription(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId, String pstrLanguageId)
        {
            XmlNode xNodeAct = ActivityGetOneNode(plngPngId, plngVersionId, plngActId, null);
            return ActivityGetDescription(xNodeAct, pstrLanguageId);
        }

        /// <summary>
        /// Activities the get one node.
        /// </summary>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="plngActId">The plng act ID.</param>
        /// <param name="pNodeBPDef">The p node bp definition.</param>
        /// <returns></returns>
        public static XmlNode ActivityGetOneNode(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId, XmlElement pNodeBPDef)
        {
            XmlNode oNode = null;

			//if the BP Definion Node not exists, get it!
            if (pNodeBPDef != null)
            {
                // The activity id is formatted into the XPath; a definition holding several
                // Activity nodes with the same ActId yields only the first.
                String lstrXPath = String.Format(CONST_XPathActivityGetOneNode, plngActId);
                oNode = pNodeBPDef.SelectSingleNode(lstrXPath);
            }
            else
            {
                // Without a definition node the activity comes from the five-minute cache, so a
                // changed definition may be seen late.
                BprActivityBE activity = ActivityGetOneFromCache(plngPngId, plngVersionId, plngActId);
                if (activity != null)
                {
                    // Each call parses the cached string into a fresh node, so callers can change
                    // the node without affecting the cached entity.
                    oNode = XMLFunctions.xmlMakeNode(activity.ActDefinitionAsString);
                }
            }
			
            return oNode;
        }

        /// <summary>
        /// The activity's due node (Due: DueTime, ...), as the trace part reads it; null when it has none.
        /// </summary>
        public XmlNode ActivityDueGetOneNode(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId, Object pNodeBPDef = null)
        {
            XmlNode oNodeAct = ActivityGetOneNode(plngPngId, plngVersionId, plngActId, pNodeBPDef as XmlElement);
            return oNodeAct == null ? null : oNodeAct.SelectSingleNode("Due");
        }

        /// <summary>
        /// COM member (009 ActivityInfoBL, InstanceInfoBL): the activity's row (PngId, ProId, ActId,
        /// VersionId, ActDescription, ActDefinition); no row when the activity does not exist.
        /// </summary>
        public DataTable ActivityGetOne(Object pvPngId, Object pvVersionId, Object pvActId)
        {
            Int64 plngPngId = Convert.ToInt64(pvPngId), plngVersionId = Convert.ToInt64(pvVersionId), plngActId = Convert.ToInt64(pvActId);
            DataTable dtActivity = new DataTable("Activity");
            dtActivity.Columns.Add("PngId", typeof(int));
            dtActivity.Columns.Add("ProId", typeof(int));
            dtActivity.Columns.Add("ActId", typeof(int));
            dtActivity.Columns.Add("VersionId", typeof(int));
            dtActivity.Columns.Add("ActDescription", typeof(string));
            dtActivity.Columns.Add("ActDefinition", typeof(byte[]));
            BprActivityBE activity = ActivityGetOneFromCache(plngPngId, plngVersionId, plngActId);
            if (activity != null)
                dtActivity.Rows.Add(activity.PngId, activity.ProId, activity.ActId, activity.VersionId, activity.ActDescription, activity.ActDefinition);
            return dtActivity;
        }

        /// <summary>
        /// COM member (009 PackageBL): the profiles assigned to the activity (column PrfId), those whose
        /// menu of the process version holds it.
        /// </summary>
        public DataTable ActivityAssignedProfilesGetRs(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId)
        {
            DataTable dtProfiles = new DataTable("Profiles");
            dtProfiles.Columns.Add("PrfId", typeof(string));
            foreach (String strPrfId in Trace.ActivityAssignedProfiles(plngPngId, plngVersionId, plngActId))
                dtProfiles.Rows.Add(strPrfId);
            return dtProfiles;
        }

        /// <summary>
        /// COM member (009 ActivityInfoBL): the activity's documentation (Documentation/Languages of its
        /// definition) in the language.
        /// </summary>
        public String ActivityDocumentationGetRtf(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId, String pstrLanguageId, Object pNodeBPDef = null)
        {
            XmlNode oNodeAct = ActivityGetOneNode(plngPngId, plngVersionId, plngActId, pNodeBPDef as XmlElement);
            XmlNode oLanguages = oNodeAct == null ? null : oNodeAct.SelectSingleNode("Documentation/Languages");
            return oLanguages == null ? String.Empty : XMLFunctions.xmlLanguageGetOneDesc(oLanguages.OuterXml, pstrLanguageId);
        }

        /// <summary>
        /// COM member (009 ActivityInfoBL, InstanceInfoBL, which pass no description node).
        /// </summary>
        public String BusinessProcessGetDescription(Int64 plngPngId, Int64 plngVersionId, String pstrLanguageId, Object pNodeBPDesc = null)
        {
            return BusinessProcessGetDescription(plngPngId, plngVersionId, pstrLanguageId, pNodeBPDesc as XmlElement);
        }

        private static readonly System.Object _sync = new System.Object();

        private static BprActivityBE ActivityGetOneFromCache(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId)
        {
            // The key combines all three ids, so each activity of each process version has its own
            // entry.
            String key = String.Format("BPInterface_Engine_ActivityGetOne_{0}_{1}_{2}", plngPngId, plngVersionId, plngActId);
            Int32 CacheMinutes = 5;

            var Cacheobj = MemoryCache.Default;

            if (Cacheobj == null)
            {
                //No Caching layer
                return BprActivity.BPI_EN_ActivityGetOne(plngPngId, plngVersionId, plngActId);
            }

            BprActivityBE oNode;


            // The lock only guards the read and the write separately; two callers missing at once
            // may both load from the database, and the later Set wins.
            lock (_sync) //lock the Cache
            {
                oNode = (BprActivityBE)Cacheobj[key];
            }

            if (oNode == null)
            {
                CacheItemPolicy policy = new CacheItemPolicy();
                // Absolute expiration: the entry is dropped five minutes after it was stored,
                // however often it is read in between.
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(CacheMinutes);

                oNode = BprActivity.BPI_EN_ActivityGetOne(plngPngId, plngVersionId, plngActId);

                // A null result is not cached, so a missing activity is looked up again on every
                // call.
                if (oNode != null)
                {
                    lock (_sync) //lock the Cache
                    {
                        Cacheobj.Set(key, oNode, policy, null);
                    }
                }
            }

            return oNode;
        }
    }
}
