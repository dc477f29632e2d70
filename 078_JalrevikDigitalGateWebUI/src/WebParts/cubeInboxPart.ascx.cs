/*
 * Lists the cubes of one catalog and lets the user open one. Page_Load decodes the encrypted query
 * string into the objQueryString field and shows the catalog ID and description. It then refills
 * the grid on every request and points the documentation button at a popup. PupulateSensors asks
 * the PDGS service for the catalog's jobs, makes one more call per job for its description and
 * binds the rows to gridCubes. btnExecute_Click reads the job ID from the clicked row and
 * redirects to the cube page, reusing objQueryString, which Page_Load has already set.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;

using AjaxControlToolkit;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.Util;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class cubeInboxPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
    {

        #region -->Attributes

        /// <summary>
        /// Request, response and client shared by ShowSensorInfo and PupulateSensors. Each method
        /// creates its own client and sets these back to null when it finishes.
        /// </summary>
        private TalraNor.InvokeSimpleRequest m_oSimpleRequest;
        private TalraNor.InvokeResponse m_oResponse;
        private TalraNor.PDGSClient m_oClient;
        /// <summary>
        /// Catalog description. On postbacks it is read back from the label, because ShowSensorInfo
        /// runs only on the first request.
        /// </summary>
        private string m_szCatalogDescription;
        /// <summary>
        /// Decoded query string, filled in Page_Load and reused by btnExecute_Click to build the
        /// cube page URL.
        /// </summary>
        private QueryStringHelper objQueryString;
        #endregion

        #region -->Events

        protected void Page_Load(object sender, EventArgs e)
        {
            objQueryString =
                new QueryStringHelper(Request.QueryString, Request["GUID"]);

            if (!IsPostBack)
            {
                ShowSensorInfo((objQueryString.GetParam("CatId")));
            }
            else
            {
                m_szCatalogDescription = lblCatalogDescriptionInfo.Text;
            }
            // The grid is rebuilt from the service on every request, postbacks included.
            PupulateSensors((objQueryString.GetParam("CatId")));

            HeaderText = GetLocalResourceObject("zHeader").ToString();

            // Parameters are written back, with CatDescription added, so the documentation popup
            // gets the catalog's context in its encrypted query string.
            objQueryString.AddParam("CatId",
                objQueryString.GetParam("CatId"));
            objQueryString.AddParam("CatDescription", m_szCatalogDescription);
            objQueryString.AddParam("OId",
                objQueryString.GetParam("OId"));
            objQueryString.AddParam("UoId",
                objQueryString.GetParam("UoId"));
            objQueryString.AddParam("PId",
                objQueryString.GetParam("PId"));
            objQueryString.AddParam("UId",
                objQueryString.GetParam("UId"));
            objQueryString.AddParam("Lng",
                objQueryString.GetParam("Lng"));
            objQueryString.GetEncryptedQueryString();

            // The GUID is URL-encoded and then JavaScript-string-encoded because it sits inside a
            // quoted window.open argument; the trailing return false keeps the click from posting
            // back.
            btnDocumentation.OnClientClick = "javascript:window.open('cntJobDocumentation.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + System.Web.HttpUtility.JavaScriptStringEncode(System.Web.HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";

        }

        /// <summary>
        /// Get the catalog description
        /// </summary>
        /// <param name="pszCatId">group id</param>
        protected void ShowSensorInfo(String pszCatId)
        {

            m_oClient = new TalraNor.PDGSClient();

            m_oSimpleRequest = new TalraNor.InvokeSimpleRequest();
            try
            {
                m_oSimpleRequest.MethodName = "CatalogsCatalogDescriptionGet";
                ParamList paramList = new ParamList();
                // Int64.Parse throws on a missing or non-numeric CatId. The empty catch then
                // leaves both labels and m_szCatalogDescription unset.
                paramList.Add("CatId", Int64.Parse(pszCatId));
                paramList.Add("LanguageId",
                    objQueryString.GetParam("Lng"));
                paramList.Add("NodeCatDef", "null");

                m_oSimpleRequest.ParamList = paramList.ToString();
                m_oClient.Open();
                m_oResponse =
                    m_oClient.Invoke(m_oSimpleRequest);
                m_oClient.Close();
                lblCatalogIDInfo.Text = pszCatId;
                // The raw, untrimmed body is used as the description.
                m_szCatalogDescription = m_oResponse.Body;
                lblCatalogDescriptionInfo.Text = m_szCatalogDescription;
            }
            catch
            { }

            m_oClient = null;
            m_oSimpleRequest = null;

        }

        /// <summary>
        /// Populate the grid with the cubes of the catalog
        /// </summary>
        /// <param name="pszCatId">group id</param>
        protected void PupulateSensors(String pszCatId)
        {
            m_oClient = new TalraNor.PDGSClient();

            m_oSimpleRequest = new TalraNor.InvokeSimpleRequest();

            try
            {
                m_oSimpleRequest.MethodName = "CatalogsJobsGetAllByKey";
                DataTable oDataTable;
                ParamList paramList = new ParamList();
                paramList.Add("OrgId", objQueryString.GetParam("OId"));
                paramList.Add("UoId", objQueryString.GetParam("UoId"));
                paramList.Add("PrfId", objQueryString.GetParam("PId"));
                paramList.Add("UsrId", objQueryString.GetParam("UId"));
                // Here CatId must fit in an Int32; for example, 3000000000 throws and the grid is
                // not bound.
                paramList.Add("CatId", Int32.Parse(pszCatId));
                paramList.Add("NodeKey", objQueryString.GetParam("NodeKey"));
                paramList.Add("LanguageId", objQueryString.GetParam("Lng"));

                m_oSimpleRequest.ParamList = paramList.ToString();

                m_oResponse =
                    m_oClient.Invoke(m_oSimpleRequest);

                try
                {

                    XmlDocument xmlDocument = new XmlDocument();

                    // The body must be XML whose first child holds one node per job. A parse
                    // failure skips the binding through the inner catch.
                    xmlDocument.LoadXml(m_oResponse.Body);

                    oDataTable = new DataTable();
                    oDataTable.Columns.Add("Description");
                    oDataTable.Columns.Add("ID");
                    oDataTable.Columns.Add("SsrId");
                    oDataTable.Columns.Add("SsrDescription");
                    oDataTable.Columns.Add("SsrState");
                    oDataTable.Columns.Add("ImageUrl");
                    oDataTable.Columns.Add("SsrValueExt");
                    oDataTable.Columns.Add("SsrValueDate");

                    foreach (XmlNode oNodeItem in xmlDocument.FirstChild.ChildNodes)
                    {
                        // Do not show data when no exist
                        if (!oNodeItem.SelectSingleNode("JobId").InnerText.Trim().Equals("0"))
                        {
                            DataRow oDataRow = oDataTable.NewRow();

                            //assign the description in the specific language
                            oDataRow["Description"] =
                                oNodeItem.SelectSingleNode(string.Format("Description/Languages/Language[LanguageId='{0}']/Description", objQueryString.GetParam("Lng"))).InnerText;

                            oDataRow["ID"] =
                                oNodeItem.SelectSingleNode("JobId").InnerText;

                            // Reuses the same request and client for one extra call per row; the
                            // body of that reply replaces the language description set above.
                            m_oSimpleRequest.MethodName = "JobsAnlDescriptionGet";
                            paramList = new ParamList();
                            paramList.Add("AnlId",
                                    Int64.Parse(oDataRow["ID"].ToString()));
                            paramList.Add("LanguageId",
                                objQueryString.GetParam("Lng"));
                            m_oSimpleRequest.ParamList = paramList.ToString();

                            m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

                            try
                            {
                                oDataRow["Description"] = m_oResponse.Body;
                            }
                            catch
                            { }

                            oDataTable.Rows.Add(oDataRow);
                        }
                    }
                    lblTotalCount.Text = oDataTable.Rows.Count.ToString();
                    gridCubes.DataSource = oDataTable;
                    gridCubes.DataBind();
                }
                catch
                { }
            }
            catch
            { }

            // Abort is used for a faulted channel, because Close on a faulted WCF client throws.
            if (m_oClient.State == System.ServiceModel.CommunicationState.Faulted)
                m_oClient.Abort();
            else
                m_oClient.Close();
            m_oClient = null;
            m_oSimpleRequest = null;


        }

        /// <summary>
        /// Go to the selected cube
        /// </summary>
        /// <param name="sender">sender element</param>
        /// <param name="e">event arguments</param>
        protected void btnExecute_Click(Object sender, EventArgs e)
        {
            Int64 lAnlId;

            // The button sits in a cell whose parent is the grid row; the row's third cell is then
            // read as the job ID.
            GridViewRow oSelectedRow = ((((Button)sender).Parent)).Parent as GridViewRow;
            if (oSelectedRow != null)
            {
                // Int64.Parse throws if that cell's text is not numeric.
                lAnlId = Int64.Parse(oSelectedRow.Cells[2].Text.Trim());
                // AnlId is added to the parameters Page_Load already wrote back, so the cube page
                // also receives the catalog, user and language context.
                objQueryString.AddParam("AnlId", lAnlId.ToString());
                Response.Redirect(string.Format("{0}Containers/cntCubeShowPart.aspx{1}",
                    Helper.GetApplicationPath(),
                    objQueryString.GetEncryptedQueryString()
                    + "&GUID=" + Request["GUID"] + "&ToolId=DG"));
            }
        }

        #endregion
         
    }
}
