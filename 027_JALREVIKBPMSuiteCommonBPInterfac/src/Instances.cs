using System;
using System.Data;
using System.Globalization;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// Reads activity instances and records lock or unlock entries in their XML lock log.
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Instances")]
    public class Instances
    {
        /// <summary>
        /// Instances the get one.
        /// </summary>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="plngSubProId">The plng sub pro ID.</param>
        /// <param name="plngActId">The plng act ID.</param>
        /// <param name="plngInsId">The plng ins ID.</param>
        /// <returns></returns>
        public static BprInstSubProActivityBE InstanceGetOne(Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId)
        {
            return BprInstSubProActivity.BPI_EN_InstanceGetOne(plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId);
        }

        private static XmlNode xmlMakeAndAddElement(XmlDocument oDom, String pTagName, String pNodeValue)
        {
            XmlElement node = oDom.CreateElement(pTagName);
            // Values go into CDATA sections so user text in FreeDef or the ids is stored verbatim
            // without escaping; a null value still produces an empty CDATA node.
            node.AppendChild((oDom.CreateCDataSection(pNodeValue)));

            return node;
        }

        /// <summary>
        /// Locks the create node.
        /// </summary>
        /// <param name="pstrOrgId">The PSTR org ID.</param>
        /// <param name="pstrUoId">The PSTR uo ID.</param>
        /// <param name="pstrPrfId">The PSTR PRF ID.</param>
        /// <param name="pstrUsrId">The PSTR user ID.</param>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="plngSubProId">The plng sub pro ID.</param>
        /// <param name="plngActId">The plng act ID.</param>
        /// <param name="plngInsId">The plng ins ID.</param>
        /// <param name="pISPALock">The pisPALock.</param>
        /// <param name="pLockAdditionalData">The lock additional data.</param>
        /// <param name="oDom">The o dom.</param>
        /// <returns></returns>
        private static XmlNode LockCreateNode(String pstrOrgId, String pstrUoId, String pstrPrfId, String pstrUsrId, Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, Int32 pISPALock, String pLockAdditionalData, XmlDocument oDom)
        {
            /* This the skeleton of the Lock Log:
             * <LockLog>
             * <Lock>
             *   <OrgId>0</OrgId>
             *   <UoId>0</UoId>
             *   <PrfId>5</PrfId>
             *   <UsrId></UsrId>
             *   <PngId>1150</PngId>
             *   <VersionId>1</VersionId>
             *   <SubProId>0</SubProId>
             *   <ActId>1385062164376160</ActId>
             *   <InsId>1385223966829854</InsId>
             *   <ISPALock>1</ISPALock>
             *   <FreeDef></FreeDef>
             *   <LockDate>
             *     <DateValue>41604</DateValue>
             *     <TimeValue>628124</TimeValue>
             *   </LockDate>
             * </Lock>
             * </LockLog>
             */

            //##################################################################
            // Make the Lock node
            //##################################################################
            //<Lock>
            XmlNode LockNode = oDom.CreateElement("Lock");

            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "OrgId", pstrOrgId));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "UoId", pstrUoId));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "PrfId", pstrPrfId));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "UsrId", pstrUsrId));
            //Instructons Address

            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "PngId", plngPngId.ToString()));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "VersionId", plngVersionId.ToString()));

            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "SubProId", plngSubProId.ToString()));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "ActId", plngActId.ToString()));
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "InsId", plngInsId.ToString()));

            //Flag to lock or unlock
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "ISPALock", pISPALock.ToString()));
            //<FreeDef>
            LockNode.AppendChild(xmlMakeAndAddElement(oDom, "FreeDef", pLockAdditionalData));
            //<LockDate>
            XmlNode LockDateNode = oDom.CreateElement("LockDate");
            // ToOADate gives days since the OLE epoch as the integer part and the fraction of the
            // day after the point; invariant culture keeps '.' as the separator whatever the
            // thread culture. DateValue is the day count, TimeValue is the fraction's digits
            // without the point.
            String[] lsDateTime = DateTime.Now.ToOADate().ToString(CultureInfo.InvariantCulture).Split('.');

            LockDateNode.AppendChild(xmlMakeAndAddElement(oDom, "DateValue", lsDateTime[0]));
            // When the time is exactly midnight the OA date has no fractional part, so Split
            // returns one element and this index throws.
            LockDateNode.AppendChild(xmlMakeAndAddElement(oDom, "TimeValue", lsDateTime[1]));

            LockNode.AppendChild(LockDateNode);

            return LockNode;
        }

        /// <summary>
        /// Instances the lock un lock.
        /// </summary>
        /// <param name="pLock">if set to <c>true</c> [p lock].</param>
        /// <param name="pUsrLock">The p usr lock.</param>
        /// <param name="pstrOrgId">The PSTR org ID.</param>
        /// <param name="pstrUoId">The PSTR uo ID.</param>
        /// <param name="pstrPrfId">The PSTR PRF ID.</param>
        /// <param name="pstrUsrId">The PSTR user ID.</param>
        /// <param name="plngPngId">The plng png ID.</param>
        /// <param name="plngVersionId">The plng version ID.</param>
        /// <param name="plngSubProId">The plng sub pro ID.</param>
        /// <param name="plngActId">The plng act ID.</param>
        /// <param name="plngInsId">The plng ins ID.</param>
        /// <param name="pLockAdditionalData">The lock additional data.</param>
        public void InstanceLockUnLock(Boolean pLock, String pUsrLock, String pstrOrgId, String pstrUoId, String pstrPrfId, String pstrUsrId, Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, String pLockAdditionalData)
        {
            // The flag is stored as 1 for lock and 0 for unlock, both in the entry and in the save
            // call.
            Int32 iLock = ((pLock == true) ? 1 : 0);

            XmlDocument odomLockLog = new XmlDocument();
            XmlNode oLockLogNode;

            BprInstSubProActivityBE oActivityInstance = InstanceGetOne(plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId);

            // An existing, non-empty lock log is extended so earlier lock and unlock entries are
            // kept; otherwise a new document with a LockLog root is started.
            if (oActivityInstance != null && oActivityInstance.LockLog != null && oActivityInstance.LockLog.Length > 0)
            {
                // LoadXml throws if the stored log is not well-formed XML, and no entry is saved.
                odomLockLog.LoadXml(oActivityInstance.LockLogAsString);
                oLockLogNode = odomLockLog.DocumentElement;
            }
            else
            {
                oLockLogNode = odomLockLog.CreateElement("LockLog");
                odomLockLog.AppendChild(oLockLogNode);
            }

            XmlNode oLockNode = LockCreateNode(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId,
                                               plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId, iLock, pLockAdditionalData,
                                               odomLockLog);
            // The new entry goes at the end, so the log reads in chronological order of calls.
            oLockLogNode.AppendChild(oLockNode);

            // The whole log document is passed along with the flag, so the stored log is replaced
            // by the extended one rather than a single entry being inserted.
            BprInstSubProActivity.BPI_EN_InstanceLockUnLock(plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId, iLock, pUsrLock, odomLockLog);
        }

        /// <summary>
        /// COM member (009 InstanceInfoBL): the instance's activities (InsId, PngId, ProId, ActId, VersionId, ISPAState, ...).
        /// </summary>
        public DataTable InstanceGetOneByInsId(object pvInsId)
        {
            return BprInstSubProActivity.BPI_EN_InstanceGetOneByInsId(Convert.ToInt64(pvInsId));
        }

        /// <summary>
        /// COM member (009 InstanceInfoBL): the instance's data river (PngInsId, AtrId, AtrValue, AtrExtendedValue, UsrId).
        /// </summary>
        public DataTable InstanceGetAttributes(object pvInsId)
        {
            return BprInstAttributes.BPE_AT_DataRiverGetTableByInsId(Convert.ToInt64(pvInsId));
        }

        /// <summary>
        /// The instance's data-river values as Attributes/Attribute (Id, Value), the preview's reading.
        /// </summary>
        public XmlDocument InstanceGetAttributesDomNode(object pvInsId)
        {
            XmlDocument oDom = new XmlDocument();
            XmlNode oAttributes = oDom.AppendChild(oDom.CreateElement("Attributes"));
            foreach (BprInstAttributesBE oAttribute in BprInstAttributes.BPE_AT_DataRiverGetAllByInsId(Convert.ToInt64(pvInsId)))
            {
                XmlNode oNode = oAttributes.AppendChild(oDom.CreateElement("Attribute"));
                oNode.AppendChild(oDom.CreateElement("Id")).InnerText = oAttribute.AtrId;
                oNode.AppendChild(oDom.CreateElement("Value")).InnerText = oAttribute.AtrValue;
            }
            return oDom;
        }
    }
}
