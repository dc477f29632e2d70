/*
 * Shows the stored documentation for one cube in a popup-style page. Page_Load decodes the
 * encrypted query string with the request's GUID and copies the cube ID, description and caller
 * context into fields, using 0 or an empty string when a parameter is missing. It then calls
 * ShowDocumentation, which sends those fields to the PDGS service and places the text from the XML
 * reply into the taActDoc element.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.Util;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeDocumentationPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
    {
        #region -->Attributes

        /// <summary>
        /// Cube ID from the CubeID parameter; 0 when absent. It is sent to the service as JobId.
        /// </summary>
        private long m_lCubeID;
        private string m_szCubeDescription;
        private string m_szOrganizationID;
        private string m_szOperationalUnitID;
        private string m_szProfileID;
        private string m_szUserID;
        private string m_szLanguageID;

        #endregion

        #region -->Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The GUID from the request decodes the encrypted parameters. Every field gets a
            // value, so ShowDocumentation never adds a null parameter.
            QueryStringHelper objQueryString =
                new QueryStringHelper(Request.QueryString, Request["GUID"]);

            if (objQueryString.GetParam("CubeID") != null)
            {
                // Int64.Parse throws on a non-numeric CubeID, which stops the page.
                m_lCubeID = Int64.Parse(objQueryString.GetParam("CubeID").Trim());
            }
            else
            {
                m_lCubeID = 0;
            }

            if (objQueryString.GetParam("CubeDescription") != null)
            {
                m_szCubeDescription = objQueryString.GetParam("CubeDescription").Trim();
            }
            else
            {
                m_szCubeDescription = string.Empty;
            }

            if (objQueryString.GetParam("OId") != null)
            {
                m_szOrganizationID = objQueryString.GetParam("OId").Trim();
            }
            else
            {
                m_szOrganizationID = string.Empty;
            }

            if (objQueryString.GetParam("UoId") != null)
            {
                m_szOperationalUnitID = objQueryString.GetParam("UoId").Trim();
            }
            else
            {
                m_szOperationalUnitID = string.Empty;
            }

            if (objQueryString.GetParam("PId") != null)
            {
                m_szProfileID = objQueryString.GetParam("PId").Trim();
            }
            else
            {
                m_szProfileID = string.Empty;
            }

            if (objQueryString.GetParam("UId") != null)
            {
                m_szUserID = objQueryString.GetParam("UId").Trim();
            }
            else
            {
                m_szUserID = string.Empty;
            }

            if (objQueryString.GetParam("Lng") != null)
            {
                m_szLanguageID = objQueryString.GetParam("Lng").Trim();
            }
            else
            {
                m_szLanguageID = string.Empty;
            }

            lblJobIDInfo.Text = m_lCubeID.ToString();
            // HTML-encoded because a Label writes its Text into the page as-is.
            lblJobDescriptionInfo.Text = Server.HtmlEncode(m_szCubeDescription.Trim());
            ShowDocumentation();

        }

        /// <summary>
        /// Get the cube documentation
        /// </summary>
        protected void ShowDocumentation()
        {
            // local variables
            TalraNor.PDGSClient oPDGSClient;
            TalraNor.InvokeSimpleRequest oInvokeSimpleRequest;
            TalraNor.InvokeResponse oInvokeResponse;

            // Invoke the catalogs part
            oInvokeSimpleRequest = new TalraNor.InvokeSimpleRequest();
            // The request carries the caller's organization, unit, profile, user and language
            // along with the cube ID.
            oInvokeSimpleRequest.MethodName = "Catalogs|JobDocumentationGetRtf";

            ParamList paramList = new ParamList();
            paramList.Add("OrgId", m_szOrganizationID);
            paramList.Add("UoId", m_szOperationalUnitID);
            paramList.Add("PrfId", m_szProfileID);
            paramList.Add("UsrId", m_szUserID);
            paramList.Add("JobId", m_lCubeID.ToString());
            paramList.Add("LanguageId", m_szLanguageID);

            oInvokeSimpleRequest.ParamList = paramList.ToString();

            oPDGSClient = new TalraNor.PDGSClient();
            // Open is called before the try, so only Invoke and Close failures pass through
            // ExceptionRedirecter.
            oPDGSClient.Open();
            try
            {
                oInvokeResponse =
                    oPDGSClient.Invoke(oInvokeSimpleRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            // An empty body leaves taActDoc as declared in the markup. Otherwise the body must be
            // XML, and LoadXml throws if it is not.
            if (oInvokeResponse.Body.Trim() != string.Empty)
            {
                XmlDocument xmlDocDescription;

                xmlDocDescription = new XmlDocument();
                xmlDocDescription.LoadXml(oInvokeResponse.Body.Trim());
                // Only a root element named string is read. Its text is assigned through
                // InnerText, which HTML-encodes it.
                if (xmlDocDescription.SelectSingleNode("string") != null)
                {
                    taActDoc.InnerText = xmlDocDescription.SelectSingleNode("string").InnerText;
                    xmlDocDescription = null;
                }

            }
        }
        #endregion

    }
}
