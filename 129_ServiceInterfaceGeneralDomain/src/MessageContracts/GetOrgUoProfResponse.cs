/*
 * Response to GetOrgUoProf holding the whole nested tree: organizations, their operational units,
 * and each unit's profiles with a Default flag. GetDescripcion returns a fixed label.
 */
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts.OrgUoProf;
using System.ServiceModel;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class GetOrgUoProfResponse : ResponseBase
    {
        #region [ -- Response Attributes -- ]

        [MessageBodyMember(Order = 0)]

        public OrgUoProf OrgUoProf { get; set; }


        #endregion

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return "getOrgUoProf function response";
        }

        #endregion
    }
}
