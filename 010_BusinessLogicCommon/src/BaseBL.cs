using System.Collections.Generic;
using System.Globalization;
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.Common
{
    /// <summary>
    /// Base of the business classes: the caller's language and the localized messages
    /// (Properties/Messages.resx, es-ES beside it) that the classes put into their exceptions.
    /// </summary>
    public class BaseBL
    {
        public string LanguageId { get; set; }

        public BaseBL()
        { }

        public BaseBL(string pszLanguageId)
        {
            LanguageId = pszLanguageId;
        }

        /// <summary>
        /// Message of the string table in the language of LanguageId ("Spanish" gives es-ES,
        /// anything else en-US), its placeholders filled with pDetails.
        /// </summary>
        protected string GetString(string pszKey, params string[] pDetails)
        {
            CultureInfo oCulture = new CultureInfo(LanguageId == "Spanish" ? "es-ES" : "en-US", false);
            string szText = Properties.Messages.ResourceManager.GetString(pszKey, oCulture) ?? pszKey;
            if (pDetails != null && pDetails.Length > 0)
                szText = string.Format(szText, pDetails);
            return szText;
        }

        /// <summary>
        /// Every required parameter (name, value) must have a value.
        /// </summary>
        protected void ValidarParametros(Dictionary<string, string> pParams)
        {
            foreach (KeyValuePair<string, string> oParam in pParams)
            {
                if (oParam.Value == null)
                    throw new InvalidParameterException(GetString("InvalidParameter", oParam.Key));
            }
        }
    }
}
