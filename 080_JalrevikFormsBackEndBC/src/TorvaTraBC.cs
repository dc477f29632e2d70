/*
 * Talks to the PESI service through a generated PESIClient, building request messages to end or
 * cancel workflow transactions, lock or unlock instances, delete packages and read attribute
 * values. ActivityEnd, ActivityCancel, InstanceLockUnlock and PackageDelOne open a per-thread
 * client, invoke it and close it, in that order. ActivityEnd and ActivityCancel follow their main
 * request with a PackageDelOne for the same TrxId. AttributeSetValue calls no service: it builds
 * the SetAttributes XML string that ActivityEnd later parses into its request, so the two must
 * agree on element names.
 */
namespace Jalrevik.Forms.BackEnd.BC
{
    using System.Collections.Generic;
    using System.Xml;
    using Jalrevik.Forms.BackEnd.BC.TorvaTraReference;
    using Jalrevik.Forms.BackEnd.BusinessEntities;

    public class TorvaTraBC
    {
        /// <summary>
        /// One static client per thread, so concurrent callers each open, use and close their own
        /// instance.
        /// </summary>
        [System.ThreadStatic]
        private static PESIClient m_oOBPIClient;

        /// <summary>
        /// Replaces any client this thread still holds with a new, opened one; the old reference is
        /// dropped without Close being called on it.
        /// </summary>
        private static void OpenOBPIClient()
        {
            if (m_oOBPIClient != null)
                m_oOBPIClient = null;
            m_oOBPIClient = new PESIClient();
            m_oOBPIClient.Open();
        }

        private static void CloseOBPIClient()
        {
            // When no client is held this does nothing, so a second call in a row has no effect.
            if (m_oOBPIClient != null)
            {
                m_oOBPIClient.Close();
                m_oOBPIClient = null;
            }
        }

        public static string ActivityEnd(long plTrxId, string pszSetAttributes)
        {
            // Short form for callers that know only the transaction: the package, subprocess,
            // activity, instance and package-instance ids are 0, the user id is empty and the
            // priority is Normal.
            return ActivityEnd(plTrxId, pszSetAttributes, 0, 0, 0, 0, 0, string.Empty, MessagePriority.Normal);
        }

        public static string ActivityEnd(long plTrxId, string pszSetAttributes, long plPngId, long plSubProId,
            long plActId, long plInsId, long plPngInsId, string pszUsrId, MessagePriority pePriority)
        {
            InvokeRequest oRequest = new InvokeRequest();
            oRequest.MethodName = PESIInvokeMethodName.ActivityEnd;
            oRequest.Body = new JalrevikCQ();
            // Each request gets a fresh Guid and the local time of the call.
            oRequest.Body.Guid = System.Guid.NewGuid().ToString();
            oRequest.Body.PcqDate = System.DateTime.Now;
            oRequest.Body.PcqPriority = pePriority;
            oRequest.Body.PcqType = "ACE";
            // Convert.ToInt32 throws OverflowException for a value outside the int range, e.g. a
            // TrxId of 3000000000, so every long id passed in must fit in 32 bits.
            oRequest.Body.TrxId = System.Convert.ToInt32(plTrxId);
            oRequest.Body.PcqDefinition = new JalrevikCQ.Definition();
            oRequest.Body.PcqDefinition.ActId = System.Convert.ToInt32(plActId);
            oRequest.Body.PcqDefinition.InsId = System.Convert.ToInt32(plInsId);
            oRequest.Body.PcqDefinition.PngId = System.Convert.ToInt32(plPngId);
            oRequest.Body.PcqDefinition.PngInsId = System.Convert.ToInt32(plPngInsId);
            oRequest.Body.PcqDefinition.SubProId = System.Convert.ToInt32(plSubProId);
            oRequest.Body.PcqDefinition.UsrId = pszUsrId;

            InvokeSimpleRequest oLockRequest;
            List<JalrevikCQ.Definition.Attribute> olstAttributes = new List<JalrevikCQ.Definition.Attribute>();
            oLockRequest = new InvokeSimpleRequest();
            // Built here but sent only after the ActivityEnd request returns; it removes the
            // package for the same TrxId.
            oLockRequest.MethodName = PESIInvokeMethodName.PackageDelOne;
            oLockRequest.ParamList = string.Format("TrxId={0}", plTrxId);

            XmlDocument oXmlDocument = new XmlDocument();

            // pszSetAttributes must not be null, because Trim would throw; empty or blank text
            // sends an empty attribute array. Otherwise every Attribute element anywhere in the
            // document needs AtrId, AtrValue, AtrExtendedValue/ContentType and
            // AtrExtendedValue/Data children, the layout AttributeSetValue writes. If one is
            // missing, SelectSingleNode returns null and reading InnerText throws.
            if (pszSetAttributes.Trim() != string.Empty)
            {
                oXmlDocument.LoadXml(pszSetAttributes);
                foreach (XmlNode nAttribute in oXmlDocument.SelectNodes("//Attribute"))
                {
                    JalrevikCQ.Definition.Attribute oAttribute = new JalrevikCQ.Definition.Attribute();
                    oAttribute.AtrId = nAttribute.SelectSingleNode("AtrId").InnerText;
                    oAttribute.AtrValue = nAttribute.SelectSingleNode("AtrValue").InnerText;
                    oAttribute.AtrExtendedValue = new JalrevikCQ.Definition.Attribute.ExtendedValue();
                    oAttribute.AtrExtendedValue.ContentType = nAttribute.SelectSingleNode("AtrExtendedValue/ContentType").InnerText;
                    // Data must be Base64 text: an empty Data element gives an empty byte array,
                    // and invalid Base64 throws FormatException.
                    oAttribute.AtrExtendedValue.Data = System.Convert.FromBase64String(nAttribute.SelectSingleNode("AtrExtendedValue/Data").InnerText);
                    olstAttributes.Add(oAttribute);
                }
            }

            oRequest.Body.PcqDefinition.Attributes = olstAttributes.ToArray();
            olstAttributes = null;
            oXmlDocument = null;

            // Open, the ActivityEnd request, PackageDelOne and Close must run in this order on one
            // thread, because the client lives in a ThreadStatic field; an exception from either
            // request skips the Close.
            OpenOBPIClient();
            InvokeResponse oResponce = m_oOBPIClient.Invoke(oRequest) as InvokeResponse;
            m_oOBPIClient.Invoke(oLockRequest);
            CloseOBPIClient();

            // The only return value is "ok"; neither service response is inspected.
            return "ok";

        }

        public static string ActivityCancel(long plTrxId)
        {
            InvokeSimpleRequest oRequest;
            oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = PESIInvokeMethodName.InstanceLockUnlock;
            // This is the same request InstanceLockUnlock sends when pbLock is false, e.g.
            // "TrxId=42,Lock=0", and it is sent before the package for that TrxId is deleted.
            oRequest.ParamList = string.Format("TrxId={0},Lock={1}", plTrxId, 0);

            InvokeSimpleRequest oLockRequest;
            oLockRequest = new InvokeSimpleRequest();
            oLockRequest.MethodName = PESIInvokeMethodName.PackageDelOne;
            oLockRequest.ParamList = string.Format("TrxId={0}", plTrxId);

            OpenOBPIClient();
            InvokeSimpleResponse oResponce = (InvokeSimpleResponse)m_oOBPIClient.Invoke(oRequest);
            m_oOBPIClient.Invoke(oLockRequest);
            CloseOBPIClient();
            
            // Returns the result of the lock request only; the PackageDelOne response is not read.
            return oResponce.Result;
        }

        public static string AttributeGetValue(long plTrxId, string pszAtrId)
        {   
            InvokeSimpleRequest oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = PESIInvokeMethodName.AttributeGetValue;
            oRequest.ParamList = string.Format("TrxId={0},AtrId={1}", plTrxId, pszAtrId);

            // Uses a local client instead of the per-thread field, and closes it after the single
            // call.
            PESIClient oPESIClient = new PESIClient();
            InvokeSimpleResponse oResponce = (InvokeSimpleResponse)oPESIClient.Invoke(oRequest);
            oPESIClient.Close();
            
            return oResponce.Result;
        }

        /// <summary>
        /// SetValue
        /// </summary>
        /// <remarks>Set a simple atribute value.</remarks>
        /// <returns>User Attributes modified</returns>
        public static string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes)
        {
            return AttributeSetValue(pszAtrId, pszAtrValue, pszSetAttributes, null, "");
        }

        public static string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue)
        {
            return AttributeSetValue(pszAtrId, pszAtrValue, pszSetAttributes, poExtendedValue, "");
        }

        public static string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue, string pszContentType)
        {
            // XPath that finds an earlier entry for the same AtrId among the children of
            // SetAttributes.
            string SET_ATTRIBUTE_FORMAT = string.Format("Attribute[AtrId='{0}']", pszAtrId);

            XmlDocument oXmlDocument = new XmlDocument();
            // Values are cut to 250 characters, so a 300-character value keeps its first 250 and
            // shorter ones are unchanged; a null value throws.
            pszAtrValue = pszAtrValue.Substring(0, (pszAtrValue.Length > 250) ? 250 : pszAtrValue.Length);

            XmlNode nSetAttributes;
            // Any load failure, including an empty string, falls back to a new SetAttributes
            // element, so a first call can pass empty text. A document that loads but has a
            // different root leaves nSetAttributes null, and the lookup that follows then throws.
            try
            {
                oXmlDocument.LoadXml(pszSetAttributes);
                nSetAttributes = oXmlDocument.SelectSingleNode("SetAttributes");
            }
            catch
            {
                nSetAttributes = oXmlDocument.CreateElement("SetAttributes");
            }

            //* B.- If the attribute is already packed, delete it first.
            if (nSetAttributes.SelectSingleNode(SET_ATTRIBUTE_FORMAT) != null)
                nSetAttributes.RemoveChild(nSetAttributes.SelectSingleNode(SET_ATTRIBUTE_FORMAT));

            //* 1.- Prepare a draft node with the new attribute to store.
            XmlNode nAttribute = oXmlDocument.CreateElement("Attribute");
            //* Create an node for every field. The order is AtrId, AtrValue, AtrExtendedValue.
            nAttribute.AppendChild(oXmlDocument.CreateElement("AtrId"));
            nAttribute.AppendChild(oXmlDocument.CreateElement("AtrValue"));
            nAttribute.AppendChild(oXmlDocument.CreateElement("AtrExtendedValue"));
            nAttribute.SelectSingleNode("AtrExtendedValue").AppendChild(oXmlDocument.CreateElement("ContentType"));
            nAttribute.SelectSingleNode("AtrExtendedValue").AppendChild(oXmlDocument.CreateElement("Data"));

            // Removing the first existing match before appending keeps one entry per AtrId when
            // the input already held at most one.
            nAttribute.SelectSingleNode("AtrId").InnerText = pszAtrId;
            nAttribute.SelectSingleNode("AtrValue").InnerText = pszAtrValue;
            // ContentType is the fixed text "bin.base64", which matches the Base64 text that Data
            // receives.
            nAttribute.SelectSingleNode("AtrExtendedValue/ContentType").InnerText = "bin.base64";
            // A non-empty string extended value becomes its UTF-8 bytes, e.g. "ab" becomes 0x61
            // 0x62 and then Data "YWI=". An empty string, null, or any type other than string or
            // byte[] leaves Data empty.
            if(poExtendedValue != null)
                if(poExtendedValue.GetType() == typeof(string))
                    if(poExtendedValue.GetType() != typeof(byte[]))
                        if(poExtendedValue.ToString().Length > 0)
                            poExtendedValue = System.Text.Encoding.UTF8.GetBytes(poExtendedValue.ToString());
            if (poExtendedValue != null)
            if(poExtendedValue.GetType() == typeof(byte[]))
                nAttribute.SelectSingleNode("AtrExtendedValue/Data").InnerText = System.Convert.ToBase64String((byte[])poExtendedValue);

            // The new entry goes last, after the attributes already present.
            nSetAttributes.AppendChild(nAttribute);
            oXmlDocument.AppendChild(nSetAttributes);

            // Returns the whole document text, which is the input for the next AttributeSetValue
            // call or for ActivityEnd.
            return oXmlDocument.OuterXml;
        }

        public static string InstanceLockUnlock(long plTrxId, bool pbLock)
        {
            InvokeSimpleRequest oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = PESIInvokeMethodName.InstanceLockUnlock;

            // Convert.ToInt32 turns true into 1 and false into 0, giving e.g. "TrxId=7,Lock=1".
            oRequest.ParamList = string.Format("TrxId={0},Lock={1}", plTrxId, System.Convert.ToInt32(pbLock));

            OpenOBPIClient();
            InvokeSimpleResponse oResponce = (InvokeSimpleResponse)m_oOBPIClient.Invoke(oRequest);
            CloseOBPIClient();
            
            return oResponce.Result;
        }

        public static void PackageDelOne(long plTrxId)
        {
            InvokeSimpleRequest oRequest = new InvokeSimpleRequest();
            oRequest.MethodName = PESIInvokeMethodName.PackageDelOne;
            oRequest.ParamList = string.Format("TrxId={0}", plTrxId);

            OpenOBPIClient();
            // The response is discarded, so this method reports nothing back to its caller.
            InvokeSimpleResponse oResponce = m_oOBPIClient.Invoke(oRequest) as InvokeSimpleResponse;
            CloseOBPIClient();
            oRequest = null;
        }


    }
}
