/*
 * Message contracts for three attribute reads, each in the same four-part shape: a request
 * deriving from RequestBase that names the attribute by AtrId, a reply, a secure request adding a
 * Guid SecureTrxID to the body, and a token request adding a string Token header and a nullable
 * SecureTrxID. The content-type and plain-value reads return strings; the extended read also takes
 * an AttributeExtValDataType and returns an Object.
 */
using System;
using System.ServiceModel;
using ServiceInterface.TorvaTra.Bases;
using ServiceInterface.TorvaTra.DataContracts;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    #region AttributeGetContentType

    [MessageContract]
    public class AttributeGetContentTypeRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string AtrId { get; set; }
        /// <summary>
        /// Returns the fixed class name; string.Format with no arguments gives back the format text
        /// unchanged, so no request data reaches the description.
        /// </summary>
        public override string GetDescripcion()
        {
            return string.Format("AttributeGetContentTypeRequest");
        }
    }

    [MessageContract]
    public class AttributeGetContentTypeResponse
    {
        [MessageBodyMember(Order = 0)]
        public string Result { get; set; }
    }

    [MessageContract]
    public class AttributeGetContentTypeSecureRequest : AttributeGetContentTypeRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class AttributeGetContentTypeTokenRequest : AttributeGetContentTypeRequest
    {
        [MessageHeader()]
        public string Token { get; set; }
        /// <summary>
        /// Nullable Guid: when the token variant omits it the service receives null, whereas the
        /// secure variant's Guid falls back to Guid.Empty.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

    #endregion

    #region AttributeGetValue

    [MessageContract]
    public class AttributeGetValueRequest : RequestBase
    {
        /// <summary>
        /// AtrId has Order 1 here, while the other two attribute requests give it Order 0.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public String AtrId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("AttributeGetValueRequest");
        }
    }

    [MessageContract]
    public class AttributeGetValueResponse
    {
        [MessageBodyMember(Order = 0)]
        public string AttributeValue { get; set; }
    }

    [MessageContract]
    public class AttributeGetValueSecureRequest : AttributeGetValueRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class AttributeGetValueTokenRequest : AttributeGetValueRequest
    {
        [MessageHeader()]
        public string Token { get; set; }
        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

    #endregion

    #region AttributeGetValueExtended

    [MessageContract]
    public class AttributeGetValueExtendedRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public String AtrId { get; set; }

        [MessageBodyMember(Order = 1)]
        public AttributeExtValDataType ExtValDataType { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("AttributeGetValueExtendedRequest");
        }
    }

    [MessageContract]
    public class AttributeGetValueExtendedResponse
    {
        /// <summary>
        /// Typed as Object, so the concrete value type is decided at run time and the serializer
        /// has to recognize that type to write it.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Object Result { get; set; }
    }

    [MessageContract]
    public class AttributeGetValueExtendedSecureRequest : AttributeGetValueExtendedRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class AttributeGetValueExtendedTokenRequest : AttributeGetValueExtendedRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }
    #endregion
}
