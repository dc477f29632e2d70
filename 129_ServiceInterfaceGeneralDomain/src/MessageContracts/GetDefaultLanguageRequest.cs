/*
 * Authenticated request carrying a ProfId for GetDefaultLanguage. Its Order of 10 places ProfId
 * after any body members with lower Order values.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;


namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class GetDefaultLanguageRequest : AuthenticatedRequestBase
    {

        #region [ -- Request Attributes -- ]

        [MessageBodyMember(Order = 10)]
        public string ProfId { get; set; }

        #endregion


        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}, ProfId: {1}", UsrId, ProfId);
        }
    }
}
