/*
 * Message contracts for instance operations: deleting one instance, locking or unlocking it, a
 * series query that takes attribute filters and a delimiter and returns a string, and changing an
 * instance's state. Most follow the four-part shape of base request, reply, secure request with a
 * Guid SecureTrxID in the body and token request with a string Token header and nullable
 * SecureTrxID; the series query has only a request and a reply. Ids are Int64 in the delete and
 * state requests, int in the lock request and long in the series request.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ServiceInterface.TorvaTra.Bases;
using ServiceInterface.TorvaTra.DataContracts;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    #region InstanceDelOne

    [MessageContract]
    public class InstanceDelOneRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public Int64 InsId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("InstanceDelOneRequest");
        }
    }

    [MessageContract]
    public class InstanceDelOneResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }

    [MessageContract]
    public class InstanceDelOneSecureRequest : InstanceDelOneRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class InstanceDelOneTokenRequest : InstanceDelOneRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

    #endregion

    #region InstanceLockUnLock

    [MessageContract]
    public class InstanceLockUnLockRequest : RequestBase
    {
        /// <summary>
        /// One request type covers both directions, chosen by this flag; UsrLock travels with it
        /// either way.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public bool Lock { get; set; }

        [MessageBodyMember(Order = 1)]
        public string UsrLock { get; set; }

        [MessageBodyMember(Order = 2)]
        public int PngId { get; set; }

        [MessageBodyMember(Order = 3)]
        public int VersionId { get; set; }

        [MessageBodyMember(Order = 4)]
        public int SubProId { get; set; }

        [MessageBodyMember(Order = 5)]
        public int ActId { get; set; }

        /// <summary>
        /// These ids are int, so a value above 2,147,483,647 that fits the Int64 InsId of the
        /// delete and state requests cannot be sent through this contract.
        /// </summary>
        [MessageBodyMember(Order = 6)]
        public int InsId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("InstanceLockUnLockRequest");
        }
    }

    [MessageContract]
    public class InstanceLockUnLockResponse
    {
        [MessageBodyMember(Order = 0)]
        public int Result { get; set; }
    }

    [MessageContract]
    public class InstanceLockUnLockSecureRequest : InstanceLockUnLockRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class InstanceLockUnLockTokenRequest : InstanceLockUnLockRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

    #endregion

    #region InstanceSeriesGetDelimiter

    [MessageContract]
    public class InstanceSeriesGetDelimiterRequest : RequestBase
    {
        /// <summary>
        /// Each InstanceFilter carries only its attribute id, value and condition on the wire; the
        /// constructor's fourth argument does not travel, so the service sees it unset.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public List<InstanceFilter> FilterAttributes { get; set; }

        [MessageBodyMember(Order = 1)]
        public string Delimiter { get; set; }

        [MessageBodyMember(Order = 2)]
        public long PngId { get; set; }

        [MessageBodyMember(Order = 3)]
        public long VersionId { get; set; }


        /// <summary>
        /// Returns a constant label with no filter or id values.
        /// </summary>
        public override string GetDescripcion()
        {
            return "InstanceSeriesGetDelimiter Request";
        }
    }

    [MessageContract]
    public class InstanceSeriesGetDelimiterResponse
    {
        [MessageBodyMember(Order = 0)]
        public string Result { get; set; }

    }
    #endregion

    #region InstanceStateChangeOne

    [MessageContract]
    public class InstanceStateChangeOneRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public Int64 InsId { get; set; }

        [MessageBodyMember(Order = 1)]
        public Int64 State { get; set; }

        [MessageBodyMember(Order = 2)]
        public string OrgId { get; set; }

        [MessageBodyMember(Order = 3)]
        public string UoId { get; set; }

        [MessageBodyMember(Order = 4)]
        public string PrfId { get; set; }

        [MessageBodyMember(Order = 5)]
        public string UsrId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("InstanceStateChangeOneRequest");
        }
    }

    /// <summary>
    /// Has no members, so the reply has an empty body and the caller learns only that the call
    /// ended without a fault.
    /// </summary>
    [MessageContract]
    public class InstanceStateChangeOneResponse
    {

    }

    [MessageContract]
    public class InstanceStateChangeOneSecureRequest : InstanceStateChangeOneRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class InstanceStateChangeOneTokenRequest : InstanceStateChangeOneRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        /// <summary>
        /// Nullable, so the token caller can omit it; the secure variant's Guid cannot be null.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

    #endregion
}
