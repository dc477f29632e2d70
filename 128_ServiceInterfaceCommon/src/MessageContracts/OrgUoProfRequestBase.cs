/*
 * Extends the authenticated request with OrgId, UoId and ProfId. ValidateUserOrgUoProf requires
 * each to be non-empty and checks them against the requesting user.
 */
using System.ServiceModel;

namespace ServiceInterface.Common.MessageContracts
{
    [MessageContract]
    public abstract class OrgUoProfRequestBase : AuthenticatedRequestBase
    {
        [MessageBodyMember(Order = 5)]
        public string OrgId
        { get; set; }

        [MessageBodyMember(Order = 6)]
        public string UoId
        { get; set; }

        [MessageBodyMember(Order = 7)]
        public string ProfId
        { get; set; }
    }
}
