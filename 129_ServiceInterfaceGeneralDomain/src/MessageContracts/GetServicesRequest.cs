/*
 * Request for GetServices that adds no members of its own and relies on OrgUoProfRequestBase.
 * GetDescripcion formats the inherited ProfId.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class GetServicesRequest : OrgUoProfRequestBase
    {
        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return string.Format("ProfId: {0}", ProfId);
        }


        #endregion

    }
}
