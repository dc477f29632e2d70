using System;
using System.Collections.Generic;
using System.Messaging;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace TelleTix
{
    /// <summary>
    /// The engine behind IEngine, with the members its callers use (069 WFCommandsBL): attribute
    /// values of a transaction are read and an activity is ended through the TorvaTra service
    /// (130), and AttributeSetValue packs one attribute into the SetAttributes XML that ActivityEnd
    /// sends. The endpoint is the host's "TorvaTraService.ITorvaTraService" configuration.
    /// </summary>
    public class Engine
    {
        public string AttributeGetValue(long plTrxId, string pszAtrId)
        {
            var oRequest = new EngineService.AttributeGetValueRequest { TrxID = plTrxId, AtrId = pszAtrId };
            return Call(c => c.AttributeGetValue(oRequest)).AttributeValue;
        }

        /// <summary>
        /// Adds the attribute to pszSetAttributes (an empty or unreadable text starts a new
        /// SetAttributes document), replacing an earlier one of the same id, and returns the XML.
        /// </summary>
        public string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes)
        {
            XmlDocument oDoc = new XmlDocument();
            try { oDoc.LoadXml(pszSetAttributes); }
            catch (XmlException) { oDoc.LoadXml("<SetAttributes/>"); }

            foreach (XmlNode nOld in oDoc.DocumentElement.SelectNodes("Attribute"))
                if (nOld.SelectSingleNode("AtrId")?.InnerText == pszAtrId)
                    oDoc.DocumentElement.RemoveChild(nOld);

            XmlElement nAttribute = oDoc.CreateElement("Attribute");
            nAttribute.AppendChild(oDoc.CreateElement("AtrId")).InnerText = pszAtrId;
            nAttribute.AppendChild(oDoc.CreateElement("AtrValue")).InnerText = pszAtrValue ?? string.Empty;
            XmlNode nExtended = nAttribute.AppendChild(oDoc.CreateElement("AtrExtendedValue"));
            nExtended.AppendChild(oDoc.CreateElement("ContentType"));
            nExtended.AppendChild(oDoc.CreateElement("Data"));
            oDoc.DocumentElement.AppendChild(nAttribute);
            return oDoc.OuterXml;
        }

        /// <summary>
        /// Ends the activity of the transaction with the attributes packed by AttributeSetValue;
        /// returns the GUID the service gives the queued end.
        /// </summary>
        public string ActivityEnd(long plTrxId, string pszSetAttributes)
        {
            var lstAttributes = new List<EngineService.Attribute>();
            if (!string.IsNullOrWhiteSpace(pszSetAttributes))
            {
                XmlDocument oDoc = new XmlDocument();
                oDoc.LoadXml(pszSetAttributes);
                foreach (XmlNode nAttribute in oDoc.SelectNodes("//Attribute"))
                {
                    string szData = nAttribute.SelectSingleNode("AtrExtendedValue/Data")?.InnerText;
                    lstAttributes.Add(new EngineService.Attribute
                    {
                        Id = nAttribute.SelectSingleNode("AtrId").InnerText,
                        Value = nAttribute.SelectSingleNode("AtrValue")?.InnerText,
                        AttrExtValue = new EngineService.AttributeExtendedValue
                        {
                            ContentType = nAttribute.SelectSingleNode("AtrExtendedValue/ContentType")?.InnerText,
                            Data = string.IsNullOrEmpty(szData) ? null : Convert.FromBase64String(szData)
                        }
                    });
                }
            }
            var oRequest = new EngineService.ActivityEndRequest { TrxID = plTrxId, Attributes = lstAttributes, MessagePriority = MessagePriority.Normal };
            return Call(c => c.ActivityEnd(oRequest)).GUID;
        }

        private static T Call<T>(Func<EngineService.ITorvaTraEngine, T> call)
        {
            var oFactory = new ChannelFactory<EngineService.ITorvaTraEngine>("TorvaTraService.ITorvaTraService");
            try
            {
                T oResult = call(oFactory.CreateChannel());
                oFactory.Close();
                return oResult;
            }
            catch
            {
                oFactory.Abort();
                throw;
            }
        }
    }

    namespace EngineService
    {
        /// <summary>The two TorvaTra operations the engine calls, as 130 defines them.</summary>
        [ServiceContract(Name = "ITorvaTraService", ConfigurationName = "TorvaTraService.ITorvaTraService")]
        internal interface ITorvaTraEngine
        {
            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/ActivityEnd", ReplyAction = "http://tempuri.org/ITorvaTraService/ActivityEndResponse")]
            ActivityEndResponse ActivityEnd(ActivityEndRequest request);

            [OperationContract(Action = "http://tempuri.org/ITorvaTraService/AttributeGetValue", ReplyAction = "http://tempuri.org/ITorvaTraService/AttributeGetValueResponse")]
            AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest request);
        }

        [MessageContract]
        internal class ActivityEndRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 0)] public long TrxIdExt { get; set; }
            [MessageBodyMember(Order = 1)] public List<Attribute> Attributes { get; set; }
            [MessageBodyMember(Order = 2)] public long PngId { get; set; }
            [MessageBodyMember(Order = 3)] public long SubProId { get; set; }
            [MessageBodyMember(Order = 4)] public long ActId { get; set; }
            [MessageBodyMember(Order = 5)] public long InsId { get; set; }
            [MessageBodyMember(Order = 6)] public string InsOrigin { get; set; }
            [MessageBodyMember(Order = 7)] public long PngInsId { get; set; }
            [MessageBodyMember(Order = 8)] public string UserId { get; set; }
            [MessageBodyMember(Order = 9)] public MessagePriority MessagePriority { get; set; }
            [MessageBodyMember(Order = 10)] public bool AttachmentsDocuments { get; set; }
        }

        [MessageContract]
        internal class ActivityEndResponse
        {
            [MessageBodyMember(Order = 0)] public string GUID { get; set; }
        }

        [MessageContract]
        internal class AttributeGetValueRequest
        {
            [MessageBodyMember(Order = 0)] public long TrxID { get; set; }
            [MessageBodyMember(Order = 1)] public string AtrId { get; set; }
        }

        [MessageContract]
        internal class AttributeGetValueResponse
        {
            [MessageBodyMember(Order = 0)] public string AttributeValue { get; set; }
        }

        [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
        internal class Attribute
        {
            [DataMember(Order = 0)] public string Id { get; set; }
            [DataMember(Order = 1)] public string Value { get; set; }
            [DataMember(Order = 2)] public AttributeExtendedValue AttrExtValue { get; set; }
        }

        [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
        internal class AttributeExtendedValue
        {
            [DataMember(Order = 0)] public string ContentType { get; set; }
            [DataMember(Order = 1)] public byte[] Data { get; set; }
        }
    }
}
