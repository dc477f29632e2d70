using BusinessEntities.Common.User;
using ServiceInterface.GeneralDomain.DataContracts;

namespace ServiceInterface.GeneralDomain.Translators
{
    /// <summary>
    /// Traductor que utilizaran los servicios para datos de Userinfo.
    /// </summary>
    public static class UserInfoTranslator
    {
        /// <summary>
        /// Traduce los datos de Userinfo de business entities a contrato.
        /// </summary>
        /// <param name="pUserInfo"></param>
        /// <returns></returns>
        public static UserInfo TranslateBE(UserInfoBE pUserInfo)
        {
            // The nested initializers set properties on objects that UserInfo must already create
            // itself; if any of these four is null after construction this throws.
            return new UserInfo()
            {
                DefaultLanguage =
                {
                    LanguageId = pUserInfo.LanguageId
                },
                DefaultOperationalUnit =
                {
                    Id = pUserInfo.UoId,
                    Description = pUserInfo.OrgUoDescription
                },
                DefaultOrganization =
                {
                    Id = pUserInfo.OrgId,
                    Description = pUserInfo.OrgDescription
                },
                DefaultProfile =
                {
                    Id = pUserInfo.ProfId,
                    Description = pUserInfo.ProfDescription
                }
            };
        }
    }
}
