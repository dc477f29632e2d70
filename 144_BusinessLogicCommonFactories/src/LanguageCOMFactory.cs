using System.Configuration;
using System.Text;
using System.Xml;
using BusinessEntities.Common;

namespace BusinessLogic.Common.Factories
{
    public static class LanguageCOMFactory
    {
        public static LanguageBL Create(string pszLanguageId)
        {
            return new LanguageBL(pszLanguageId);
        }
    }

    /// <summary>
    /// The language a user works in: the default language of a profile (the Language marked
    /// Default in its definition, as the user manager writes it), else the program's
    /// DefaultLanguage setting.
    /// </summary>
    public class LanguageBL : BaseBL
    {
        public LanguageBL(string pszLanguageId) : base(pszLanguageId)
        { }

        /// <summary>
        /// The default language of the user's default profile; null when the user has none.
        /// </summary>
        public LanguageBE GetDefaultLanguageByUserId(string pszUsrId)
        {
            string szPrfId = new ProfileBL(LanguageId).GetProfileByUserId(pszUsrId);
            return string.IsNullOrEmpty(szPrfId) ? null : GetDefaultLanguageByPrfId(szPrfId);
        }

        public LanguageBE GetDefaultLanguageByPrfId(string pszPrfId)
        {
            var oProfiles = new Jalrevik.ProfInterface.Engine().GetOne(pszPrfId.Trim());
            if (oProfiles == null || oProfiles.Count == 0 || oProfiles[0].ProfDefinition == null)
                return null;

            XmlDocument oDefinition = new XmlDocument();
            oDefinition.LoadXml(Encoding.Unicode.GetString(oProfiles[0].ProfDefinition));
            XmlNode oLanguage = oDefinition.SelectSingleNode("ProfDefinition/Languages/Language[normalize-space(Default)='1']/Description");
            if (oLanguage == null || string.IsNullOrEmpty(oLanguage.InnerText.Trim()))
                return null;
            return new LanguageBE { LanguageId = oLanguage.InnerText.Trim(), Default = true };
        }

        public LanguageBE GetDefaultLanguageByConfigFile()
        {
            return new LanguageBE { LanguageId = ConfigurationManager.AppSettings["DefaultLanguage"], Default = true };
        }
    }
}
