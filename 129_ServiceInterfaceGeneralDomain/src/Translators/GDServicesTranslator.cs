using System.Collections.Generic;
using System.Linq;
using BusinessEntities.UsrManager.UserOrgUo;
using ServiceInterface.GeneralDomain.DataContracts;

namespace ServiceInterface.GeneralDomain.Translators
{
    /// <summary>
    /// Traductor que utilizaran los servicios de Usr.
    /// </summary>
    public class GDServicesTranslator
    {
        /// <summary>
        /// Método para traducir datos de Servicios de Negocio a DTOs.
        /// </summary>
        /// <param name="ServicesBE"></param>
        /// <returns>Lista con los servicios activos.</returns>
        public static List<Service> TranslateServiceBE(List<BusinessEntities.GeneralDomain.ServiceBE> ServicesBE)
        {
            var serviceList = new List<Service>();

            // Translate BE -> DTO
            // Only active services
            foreach (var svc in ServicesBE.Where(x => x.Activo == true))
            {
                // Only Id, Description and Type are copied; the Activo flag is not sent because
                // every returned entry is active.
                var service = new Service
                {
                    Id = svc.Id,
                    Description = svc.Description,
                    Type = svc.Type
                };

                serviceList.Add(service);
            }

            return serviceList;
        }

        /// <summary>
        /// Método para traducir datos de Lenguaje de negocio a Lenguaje de contrato.
        /// </summary>
        /// <param name="pLanguageBE"></param>
        /// <returns></returns>
        public static Language TranslateLanguageBE(BusinessEntities.Common.LanguageBE pLanguageBE)
        {
            // Only LanguageId is copied; a null pLanguageBE throws.
            var tLanguage = new Language
            {
                LanguageId = pLanguageBE.LanguageId
            };

            return tLanguage;
        }

        /// <summary>
        /// Método para traducir datos de Usuario de negocio a Usuario de contrato.
        /// </summary>
        /// <param name="pUserBE"></param>
        /// <returns></returns>
        public static User TranslateUserBE(UserBE pUserBE)
        {
            // Field-by-field copy: a new UserBE field must be added here by hand or it never
            // reaches the client. A null pUserBE throws.
            return new User()
            {
                UsrDate = pUserBE.UsrDate,
                UsrDateUtc = pUserBE.UsrDateUtc,
                UsrDefinition = pUserBE.UsrDefinition,
                UsrEMail = pUserBE.UsrEMail,
                UsrFirstName = pUserBE.UsrFirstName,
                UsrGender = pUserBE.UsrGender,
                UsrId = pUserBE.UsrId,
                UsrLastName = pUserBE.UsrLastName,
                UsrLastUpdate = pUserBE.UsrLastUpdate,
                UsrLastUpdateUtc = pUserBE.UsrLastUpdateUtc,
                UsrPicContentType = pUserBE.UsrPicContentType,
                UsrPicture = pUserBE.UsrPicture
            };
        }
    }
}
