/*
 * Authenticated request for GetOrgUoProf with two nullable integers, PngId and VersionId, at body
 * orders 10 and 11. Either may be null. GetDescripcion formats only the user id, under the label
 * UserId.
 */
using System;
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class GetOrgUoProfRequest : AuthenticatedRequestBase
    {

        [MessageBodyMember(Order = 10)]
        public int? PngId { get; set; }

        [MessageBodyMember(Order = 11)]
        public Int32? VersionId { get; set; }

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return string.Format("UserId: {0}", UsrId);
        }
        #endregion
    }
}
