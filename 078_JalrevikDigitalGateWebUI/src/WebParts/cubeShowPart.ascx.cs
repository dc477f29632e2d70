/*
 * Shows one analysis cube inside an iframe, together with its ID, description and last update
 * date. Page_Load reads the context from the encrypted query string and calls the PDGS service
 * twice, through GetCubeDescription and GetUpdateDate. It then re-encrypts the parameters into a
 * Cube.asp URL based on the DGCube application setting. After that URL is built, CubeID and
 * CubeDescription are added, so the documentation popup opened by btnDocumentation gets them as
 * well.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.Util;


namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeShowPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
    {
        #region -->Attributes

        /// <summary>
        /// Analysis ID from AnlId; it stays 0 when the parameter is absent. Both service calls and
        /// both URLs use it.
        /// </summary>
        private long m_lAnalyzeID;
        /// <summary>
        /// Context values copied from the query string. Unlike the documentation part, these stay
        /// null when a parameter is missing.
        /// </summary>
        private string m_szOrgID;
        private string m_szUoID;
        private string m_szProfID;
        private string m_szUserID;
        private string m_szLanguageID;
        private string m_szCatalogID;
        private string m_szAnalyzeDescription;
        private string m_szKey;
        #endregion


        #region -->Events

        /// <summary>
        /// Show the cube and its information
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            QueryStringHelper objQueryString =
                new QueryStringHelper(Request.QueryString, Request["GUID"]);
            string sGUID = string.Empty;

            if (objQueryString.GetParam("AnlId") != null)
            {
                // Int64.Parse throws on a non-numeric AnlId.
                m_lAnalyzeID = Int64.Parse(objQueryString.GetParam("AnlId"));
            }

            if (objQueryString.GetParam("OId") != null)
            {
                m_szOrgID = objQueryString.GetParam("OId");
            }

            if (objQueryString.GetParam("UoId") != null)
            {
                m_szUoID = objQueryString.GetParam("UoId");
            }

            if (objQueryString.GetParam("PId") != null)
            {
                m_szProfID = objQueryString.GetParam("PId");
            }

            if (objQueryString.GetParam("UId") != null)
            {
                m_szUserID = objQueryString.GetParam("UId");
            }

            if (objQueryString.GetParam("Lng") != null)
            {
                m_szLanguageID = objQueryString.GetParam("Lng");
            }

            if (objQueryString.GetParam("CatId") != null)
            {
                m_szCatalogID = objQueryString.GetParam("CatId");
            }

            if (objQueryString.GetParam("NodeKey") != null)
            {
                m_szKey = objQueryString.GetParam("NodeKey");
            }

            sGUID = Request["GUID"] != null ? Request["GUID"] : string.Empty;
            lblCubeIDInfo.Text = m_lAnalyzeID.ToString();
            // Kept in a field because it also goes into the documentation popup's query string
            // below.
            m_szAnalyzeDescription = GetCubeDescription();
            lblCubeDescriptionInfo.Text = m_szAnalyzeDescription;
            lblCubeUpdateDateInfo.Text = GetUpdateDate();

            // Create the analysis param cube

            objQueryString.AddParam("UId", m_szUserID);
            // Each parameter is rewritten from the fields, with ToolId set to DG, before the
            // Cube.asp URL is encrypted.
            objQueryString.AddParam("ToolId", "DG");
            objQueryString.AddParam("Lng", m_szLanguageID);
            objQueryString.AddParam("UoId", m_szUoID);
            objQueryString.AddParam("PId", m_szProfID);
            objQueryString.AddParam("OId", m_szOrgID);
            objQueryString.AddParam("CatId", m_szCatalogID);
            objQueryString.AddParam("NodeKey", m_szKey);
            objQueryString.AddParam("AnlId", m_lAnalyzeID.ToString());

            // Requires the DGCube application entry; when it is absent, ToString throws a
            // NullReferenceException.
            String szUrl = Application["DGCube"].ToString()
                    + "Cube.asp"
                    + objQueryString.GetEncryptedQueryString()
                    + "&GUID=" + sGUID
                    + "&ToolId=DG";
            // Clearing the display style makes the iframe visible; the URL is stored in a srcFrom
            // attribute rather than in src.
            iFrameShowCube.Style[HtmlTextWriterStyle.Display] = string.Empty;
            iFrameShowCube.Attributes.Add("srcFrom", szUrl);

            HeaderText = GetLocalResourceObject("zHeader").ToString();

            // Added after szUrl is built, so CubeID and CubeDescription reach only the
            // documentation popup, under the same keys cubeDocumentationPart reads.
            objQueryString.AddParam("CubeID", m_lAnalyzeID.ToString());
            objQueryString.AddParam("CubeDescription", m_szAnalyzeDescription);
            // The GUID is URL-encoded and then JavaScript-string-encoded because it sits inside a
            // quoted window.open argument; return false stops the postback.
            btnDocumentation.OnClientClick = "javascript:window.open('cntCubeDocumentation.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(sGUID)) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
        }

        /// <summary>
        /// Get the cube description
        /// </summary>
        /// <returns>cube description</returns>
        protected string GetCubeDescription()
        {
            // local variables
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequest;
            TalraNor.InvokeResponse oInvokeResponse;

            // Invoke the analyze part
            oInvokeSimpleRequest = new TalraNor.InvokeSimpleRequest();
            // Returns the trimmed reply body as the description. Service failures are passed to
            // ExceptionRedirecter and rethrown.
            oInvokeSimpleRequest.MethodName = "Analyze|AnlDescriptionGet";

            ParamList paramList = new ParamList();
            paramList.Add("AnlId", m_lAnalyzeID);
            paramList.Add("LanguageId", m_szLanguageID);

            oInvokeSimpleRequest.ParamList = paramList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();
                oInvokeResponse =
                    oPDGSClient.Invoke(oInvokeSimpleRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            return oInvokeResponse.Body.Trim();
        }

        /// <summary>
        /// Get the cube last update date
        /// </summary>
        /// <returns>cube last update date</returns>
        protected string GetUpdateDate()
        {
            // local variables
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequest;
            TalraNor.InvokeResponse oInvokeResponse;

            // Invoke the analyze part
            oInvokeSimpleRequest = new TalraNor.InvokeSimpleRequest();
            oInvokeSimpleRequest.MethodName = "Analyze|AnlCubeLastUpdateGet";

            ParamList paramList = new ParamList();
            // Organization, unit, profile and user are sent empty, so only AnlId identifies the
            // cube for the date lookup.
            paramList.Add("OrgId", string.Empty);
            paramList.Add("UoId", string.Empty);
            paramList.Add("PrfId", string.Empty);
            paramList.Add("UsrId", string.Empty);
            paramList.Add("AnlId", m_lAnalyzeID);

            oInvokeSimpleRequest.ParamList = paramList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();

            try
            {
                oPDGSClient.Open();
                oInvokeResponse =
                    oPDGSClient.Invoke(oInvokeSimpleRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            // The trimmed body is returned as text, and the label displays it without parsing it
            // as a date.
            return oInvokeResponse.Body.Trim();
        }

        protected void btnDocumentation_Click(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
