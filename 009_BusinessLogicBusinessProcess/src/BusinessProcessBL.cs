/*
 * Reads a business process definition's stored description and attribute list through an injected
 * data-access object and turns the binary columns into usable values. Each public method puts its
 * inputs into a name-to-string map and passes it to ValidarParametros before querying. Only the
 * first row of the first table is used. The column bytes are decoded as UTF-16 (Encoding.Unicode)
 * into XML text and handed to XmlBusinessProcessTranslator. When there is no row, or the column
 * does not hold a byte array, the method returns an empty string or an empty list.
 */
using System.Collections.Generic;
using System.Data;
using BusinessLogic.Common;
using ResourceAccess.BusinessProcess;
using BusinessEntities.BusinessProcess;
using BusinessEntities.BusinessProcess.Inbox;
using System.Text;
using BusinessLogic.BusinessProcess.XmlTranslators;
using ResourceAccess.BusinessProcess.Interfaces;
using BusinessLogic.BusinessProcess.Interfaces;


namespace BusinessLogic.BusinessProcess
{
    public class BusinessProcessBL : BaseBL, IBusinessProcessBL
    {
        /// <summary>
        /// Data-access object for process definitions, assigned only by the one-argument
        /// constructor; both query methods read through it.
        /// </summary>
        private IBusinessProcess m_BusinessProcessDAC;

        public BusinessProcessBL()
        {

        }

        public BusinessProcessBL(IBusinessProcess pBusinessProcessDAC)
        {
            m_BusinessProcessDAC = pBusinessProcessDAC;
        }

        public string GetDescription(int pPngId, int pVersion, string pLanguageId, string pszConnectionString)
        {
            DataSet ds;
            Dictionary<string, string> lstInputs;

            string pszDescription = string.Empty;
            lstInputs = new Dictionary<string, string>();
            lstInputs.Add("PngId", pPngId.ToString());
            lstInputs.Add("VersionId", pVersion.ToString());
            lstInputs.Add("LanguageId", pLanguageId.ToString());
            // Parameter names are passed as keys alongside their string values, so the validation
            // step sees each input under a readable name.
            ValidarParametros(lstInputs);

            ds = m_BusinessProcessDAC.GetDescription(pPngId, pVersion, pszConnectionString);

            // With no table or no row, the empty description set above is returned unchanged.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                byte[] blData = ds.Tables[0].Rows[0]["PngExtendedDescription"] as byte[];

                if (blData != null)
                {
                    string xmlDescription = Encoding.Unicode.GetString(blData);

                    // An empty language id falls back to the LanguageId inherited from BaseBL, so
                    // translation always receives a language.
                    if (string.IsNullOrEmpty(pLanguageId))
                    {
                        pLanguageId = LanguageId;
                    }

                    pszDescription = XmlBusinessProcessTranslator.TranslateXmlDescription(xmlDescription, pLanguageId);
                }
            }

            return pszDescription;
        }

        public List<BusinessProcessAttributeBE> GetAttributes(int pPngId, int pVersion, string pszConnectionString)
        {
            DataSet ds;
            Dictionary<string, string> lstInputs;
            List<BusinessProcessAttributeBE> oAttributes = new List<BusinessProcessAttributeBE>();

            lstInputs = new Dictionary<string, string>();
            lstInputs.Add("PngId", pPngId.ToString());
            lstInputs.Add("VersionId", pVersion.ToString());
            ValidarParametros(lstInputs);

            ds = m_BusinessProcessDAC.GetAttributes(pPngId, pVersion, pszConnectionString);


            // With no row, or a PngAttributes value that is not binary, the empty list created
            // above is returned.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                byte[] blData = ds.Tables[0].Rows[0]["PngAttributes"] as byte[];

                if (blData != null)
                {
                    oAttributes = XmlBusinessProcessTranslator.TranslateXmlAttributes(Encoding.Unicode.GetString(blData));
                }
            }

            return oAttributes;
        }
    }
}
