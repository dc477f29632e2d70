/*
 * Displays the stored documentation of one catalog. Page_Load copies the catalog id and
 * description, the organization, unit, profile and user ids, and the language from the query
 * string into fields, then fills the two info labels. It then calls ShowDocumentation, which reads
 * those fields and sends them as a ParamList in one request through a PDGSClient. The trimmed
 * response body is written into taActDoc. The fields must be set before ShowDocumentation runs,
 * because it reads nothing else.
 */
using System;

using System.Web.UI;
using System.Web.UI.WebControls;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    /// Summary description for jobDocumentation.
    /// </summary>
    public partial class jobDocumentationPart : webPartBase
    {
        #region Functions Members


        /// <summary>
        /// Stays 0 when CatId is absent, and the id label then shows "0".
        /// </summary>
        private long m_lCatalogID;
        private string m_szCatalogDescription;
        private string m_szOrganizationID;
        private string m_szOperationalUnitID;
        private string m_szProfileID;

        private string m_szUserID;
        private string m_szLanguageID;

        private JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString;
        #endregion Functions Members

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            //CreateQueryString
            objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Only null is checked here. A CatId that is present but blank or non-numeric makes
            // long.Parse throw, for example " " trims to "" and raises a FormatException.
            if (objQueryString.GetParam("CatId") != null)
                m_lCatalogID = long.Parse(objQueryString.GetParam("CatId").Trim());
            if (objQueryString.GetParam("CatDescription") != null)
                m_szCatalogDescription = objQueryString.GetParam("CatDescription").Trim();
            if (objQueryString.GetParam("OId") != null)
                m_szOrganizationID = objQueryString.GetParam("OId").Trim();
            if (objQueryString.GetParam("UoId") != null)
                m_szOperationalUnitID = objQueryString.GetParam("UoId").Trim();
            if (objQueryString.GetParam("PId") != null)
                m_szProfileID = objQueryString.GetParam("PId").Trim();
            if (objQueryString.GetParam("UId") != null)
                m_szUserID = objQueryString.GetParam("UId").Trim();
            if (objQueryString.GetParam("Lng") != null)
                m_szLanguageID = objQueryString.GetParam("Lng").Trim();
                     
            lblCatalogIDInfo.Text = m_lCatalogID.ToString();
            // Encoded because a Label writes its text without encoding, and this value comes
            // straight from the query string.
            lblCatalogDescriptionInfo.Text = Server.HtmlEncode(m_szCatalogDescription);
            
            ShowDocumentation();
        }

        #endregion Events

        protected void ShowDocumentation()
        {
            PDGSClient oClient;
            InvokeSimpleRequest oSimpleRequest = new InvokeSimpleRequest();

            oSimpleRequest.MethodName = "Catalogs|CatalogDocumentationGetRtf";

            InvokeResponse oResponse;
            ParamList oParams;

            oParams = new ParamList();

            oParams.Add("OrgId", m_szOrganizationID);
            oParams.Add("UoId", m_szOperationalUnitID);
            oParams.Add("PrfId", m_szProfileID);
            oParams.Add("UsrId", m_szUserID);
            oParams.Add("CatId", m_lCatalogID);
            oParams.Add("LanguageId", m_szLanguageID);

            // The parameters are sent as the string form of the ParamList, not as a typed object.
            oSimpleRequest.ParamList = oParams.ToString();

            oClient = new PDGSClient();
            oClient.Open();

            // The client is closed only after a successful call. On failure the exception goes to
            // ExceptionRedirecter.HandleException and is then rethrown, so the body is never
            // shown.
            try
            {
                oResponse = oClient.Invoke(oSimpleRequest);
                
                oClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            // A blank body leaves taActDoc at its markup default. Otherwise InnerText sets the
            // text, which is HTML-encoded on render, so the body appears as plain text.
            if (oResponse.Body.Trim() != string.Empty)
                taActDoc.InnerText = oResponse.Body.Trim();
        }
    }
}
