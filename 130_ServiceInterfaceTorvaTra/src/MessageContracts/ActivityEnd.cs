/*
 * Message contracts for ending an activity. The request carries the Int64 ids TrxIdExt, PngId,
 * SubProId, ActId, InsId and PngInsId, the attributes to record, the user, a priority and a flag
 * about attached documents; the reply returns a GUID as a string. The secure variant adds a
 * required Guid and the token variant a nullable Guid plus a header token.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Messaging;
using ServiceInterface.TorvaTra.Bases;
using ServiceInterface.TorvaTra.DataContracts;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    [MessageContract]
    public class ActivityEndRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public Int64 TrxIdExt { get; set; }
        [MessageBodyMember(Order = 1)]
        public List<DataContracts.Attribute> Attributes { get; set; }
        [MessageBodyMember(Order = 2)]
        public Int64 PngId { get; set; }
        [MessageBodyMember(Order = 3)]
        public Int64 SubProId { get; set; }
        [MessageBodyMember(Order = 4)]
        public Int64 ActId { get; set; }
        [MessageBodyMember(Order = 5)]
        public Int64 InsId { get; set; }
        [MessageBodyMember(Order = 6)]
        public string InsOrigin { get; set; }
        [MessageBodyMember(Order = 7)]
        public Int64 PngInsId { get; set; }
        [MessageBodyMember(Order = 8)]
        public string UserId { get; set; }
        /// <summary>
        /// MessagePriority is the System.Messaging enum, so the value is one of its named levels
        /// such as Normal or High.
        /// </summary>
        [MessageBodyMember(Order = 9)]
        public MessagePriority MessagePriority { get; set; }
        [MessageBodyMember(Order = 10)]
        public bool AttachmentsDocuments { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("ActivityEndRequest");
        }
    }

    [MessageContract]
    public class ActivityEndResponse
    {
        /// <summary>
        /// Typed as string rather than Guid, so callers parse it if they need the typed value.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string GUID { get; set; }
    }

    [MessageContract]
    public class ActivityEndSecureRequest : ActivityEndRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class ActivityEndTokenRequest : ActivityEndRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        /// <summary>
        /// Nullable, unlike the secure variant's Guid, so a token caller may leave it out and the
        /// service sees null rather than Guid.Empty.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

}
