/*
 * Lists the services available to a profile within an operational unit and organization. It
 * validates all three ids, calls ServiceDAC and translates the returned reader into ServiceBE
 * objects.
 */
namespace BusinessLogic.GeneralDomain
{
    using System.Collections.Generic;
    using System.Text;


    using BusinessLogic.Common;
    using BusinessLogic.Common.Exceptions;

    using ResourceAccess.GeneralDomain;
    using BusinessEntities.GeneralDomain;
    using BusinessLogic.GeneralDomain.Translators;
    using System.Data;

    public class ServiceBL : BaseBL
    {
        public ServiceBL() { }
        public ServiceBL(string pszLanguageId):base(pszLanguageId){}

        public List<ServiceBE> GetServicesByPrfId(string pProfId, string pUOId, string pOrgId)
        {
            // Validation runs first, so an empty id never reaches ServiceDAC.
            this.ValidacionParametros(pProfId, pUOId, pOrgId);

            return ServiceDRTranslators.TranslateServiceDRToBE(ServiceDAC.USR_SW_SvcsGetAllByProf(pProfId, pUOId, pOrgId));
        }

        /// <summary>
        /// Checks run organization, unit, then profile, the reverse of the parameter order. Only
        /// the first empty id is reported; for example, all three empty yields the OrgId message.
        /// </summary>
        private void ValidacionParametros(string pProfId, string pUOId, string pOrgId)
        {
            if (string.IsNullOrEmpty(pOrgId))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "OrgId"));
            }

            if (string.IsNullOrEmpty(pUOId))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "UoId"));
            }

            if (string.IsNullOrEmpty(pProfId))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "ProfId"));
            }
        }
    }
}
