/*
 * Authenticated request naming a GroupId and ItemId for RightDefGetOne, shaped like
 * AddPropUsrGetOneRequest. GetDescripcion formats UsrId with both, and a null value prints as
 * empty text.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class RightDefGetOneRequest : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string GroupId { get; set; }

        [MessageBodyMember(Order = 1)]
        public string ItemId { get; set; }


        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}, GroupId: {1}, ItemId: {2}", UsrId, GroupId, ItemId);
        }
    }

}
