/*
 * Lists the sensors of one catalog and opens a chosen sensor's graph in an embedded frame.
 * Page_Load reads the request parameters into a QueryStringHelper. On first load only,
 * ShowSensorInfo shows the catalog ID and description. On every request, PupulateSensors rebinds
 * the grid: it makes one service call for the catalog's jobs, then one more for each job's sensor
 * values. Each sensor that loads also yields a SensorInfo in lstJobs, and btnExecute_Click matches
 * the clicked row against that list to build the frame's encrypted query string. The client and
 * request fields are created and cleared inside each call.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using System.Runtime.Serialization.Formatters.Binary;


using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Services.EntityMethods;
using JALREVIK.BPMSuite.Services.EntityServices;

using Jalrevik.DigitalGate.Web.UI.TalraNor;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    public partial class sensorInboxPart : webPartBase
    {
        /// <summary>
        /// Per-call service objects. ShowSensorInfo and PupulateSensors each create a fresh client
        /// and request here and set both back to null at the end, so nothing carries over between
        /// calls.
        /// </summary>
        InvokeSimpleRequest     m_oSimpleRequest    = null;
        InvokeResponse          m_oResponse         = null;
        PDGSClient              m_oClient           = null;

        /// <summary>
        /// PupulateSensors adds one SensorInfo for each sensor whose value reply was read without
        /// error; btnExecute_Click searches it for the clicked row.
        /// </summary>
        List<SensorInfo>        lstJobs             = null;

        /// <summary>
        /// Built at the start of Page_Load; every other method reads its parameters, so Page_Load
        /// must run before them.
        /// </summary>
        QueryStringHelper       objQueryStringHelper= null;

        #region Eventos de página

        protected void Page_Load(object sender, EventArgs e)
        {

            // Get elements of original request.
            objQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Add it to the url current link 
            objQueryStringHelper.AddParam("CatId", objQueryStringHelper.GetParam("CatId"));
            objQueryStringHelper.AddParam("CatDescription", objQueryStringHelper.GetParam("CatDescription"));

            // Create the List of Jobs
            lstJobs         = new List<SensorInfo>();

            // The catalog labels are filled only on the first request; on postbacks they keep
            // their text from view state.
            if ( IsPostBack == false )
            {
                ShowSensorInfo(objQueryStringHelper.GetParam("CatId"));

                // This stores the same list object that PupulateSensors fills just below, so the
                // session entry holds the sensors from the first request. Postbacks put a new list
                // in the field but never write it to the session.
                Session["ListJobs"] = lstJobs;
            }

            // Runs on every request, postbacks included, so the grid is rebound and lstJobs is
            // refilled before btnExecute_Click handles a row click.
            PupulateSensors(objQueryStringHelper.GetParam("CatId"));

            HeaderText = GetLocalResourceObject("zHeader").ToString();

            // Opens the documentation page in an 800 by 600 popup. The GUID goes through
            // EncodeUrlParam because it sits inside a single-quoted script string, and return
            // false keeps the button from posting back.
            btnDocumentation.OnClientClick = "javascript:window.open('cntJobDocumentation.aspx" + objQueryStringHelper.GetEncryptedQueryString()  + "&GUID=" + EncodeUrlParam(Request["GUID"]) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";

        }

        /// <summary>
        /// Fetches the description for the given catalog and shows it next to the ID. If parsing,
        /// the call or anything else throws, the exception is caught and the labels keep their
        /// previous text.
        /// </summary>
        protected void ShowSensorInfo(string pszCatId)
        {
            m_oClient = new PDGSClient();

            m_oSimpleRequest                = new InvokeSimpleRequest();

            try
            {
                m_oSimpleRequest.MethodName     = "CatalogsCatalogDescriptionGet";

                ParamList oParams = new ParamList();
                // CatId must parse as a long; a missing or non-numeric value throws here, so no
                // call is made.
                oParams.Add("CatId", long.Parse( pszCatId ));
                oParams.Add("LanguageId", objQueryStringHelper.GetParam("Lng"));
                oParams.Add("NodeCatDef", "null");
                m_oSimpleRequest.ParamList      = oParams.ToString();

                m_oClient.Open();
                m_oResponse                 = m_oClient.Invoke(m_oSimpleRequest);
                m_oClient.Close();

                this.lblCatalogIDInfo.Text          = pszCatId;
                this.lblCatalogDescriptionInfo.Text = m_oResponse.Body;
            }
            catch ( Exception )
            {
            }

            m_oClient               = null;
            m_oSimpleRequest        = null;
        }

        /// <summary>
        /// Builds the sensor grid for a catalog. The first call returns an XML list of jobs; each
        /// job with a nonzero JobId costs one more call on the same client, so 20 such jobs make 21
        /// calls in all. The count label and grid are bound only if the loop completes; an
        /// exception outside the per-sensor block leaves them as they were.
        /// </summary>
        protected void PupulateSensors(string pszCatId)
        {
            m_oClient = new PDGSClient();

            m_oSimpleRequest                = new InvokeSimpleRequest();

            try
            {
                m_oSimpleRequest.MethodName     = "CatalogsJobsGetAllByKey";

                DataTable   dt                  = null;

                ParamList oParams = new ParamList();
                oParams.Add("OrgId", objQueryStringHelper.GetParam("OId"));
                oParams.Add("UoId", objQueryStringHelper.GetParam("UoId"));
                oParams.Add("PrfId", objQueryStringHelper.GetParam("PId"));
                oParams.Add("UsrId", objQueryStringHelper.GetParam("UId"));
                // CatId is parsed as an int here. A missing, non-numeric or out-of-int-range value
                // throws, and the outer catch skips the whole grid.
                oParams.Add("CatId", int.Parse(pszCatId) );
                oParams.Add("NodeKey", objQueryStringHelper.GetParam("NodeKey"));
                oParams.Add("LngId", objQueryStringHelper.GetParam("Lng"));

                m_oSimpleRequest.ParamList      = oParams.ToString();

                m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

                try
                {
                    XmlDocument oResponse   = new XmlDocument();
                    // With a null resolver, LoadXml resolves no external DTDs or entities named in
                    // the response.
                    oResponse.XmlResolver   = null;
                    oResponse.LoadXml(m_oResponse.Body);
                    dt                      = new DataTable();

                    dt.Columns.Add("Description");
                    dt.Columns.Add("ID");
                    dt.Columns.Add("SsrId");
                    dt.Columns.Add("SsrDescription");
                    dt.Columns.Add("SsrState");
                    dt.Columns.Add("ImageUrl");
                    dt.Columns.Add("SsrValueExt");
                    dt.Columns.Add("SsrValueDate");

                    // Each child of the document's first node is one job entry. If the body starts
                    // with an XML declaration, FirstChild is that declaration, which has no
                    // children, so no rows are produced.
                    foreach ( XmlNode nCatalog in oResponse.FirstChild.ChildNodes )
                    {
                        // Entries whose JobId is 0 are skipped. A missing JobId node makes
                        // SelectSingleNode return null, which throws and ends the loop in the
                        // middle catch.
                        if ( !nCatalog.SelectSingleNode("JobId").InnerText.Trim().Equals("0") )
                        {
                            DataRow dr              = dt.NewRow();
                            // Picks the description in the current language: Lng "2" gives
                            // Description/Languages/Language[LanguageId='2']/Description. If no
                            // language entry matches, the null result throws and no grid is bound.
                            dr["Description"]       = nCatalog.SelectSingleNode(string.Format("Description/Languages/Language[LanguageId='{0}']/Description", objQueryStringHelper.GetParam("Lng"))).InnerText;
                            dr["ID"]                = nCatalog.SelectSingleNode("JobId").InnerText;

                            m_oSimpleRequest.MethodName = "SensorsSensorValueGetOneNode";

                            oParams = new ParamList();
                            oParams.Add("OrgId", objQueryStringHelper.GetParam("OId"));
                            oParams.Add("UoId", objQueryStringHelper.GetParam("UoId"));
                            oParams.Add("PrfId", objQueryStringHelper.GetParam("PId"));
                            oParams.Add("SsrId", long.Parse(nCatalog.SelectSingleNode("JobId").InnerText));
                            oParams.Add("ValuesAdd", false);
                            oParams.Add("LngId", objQueryStringHelper.GetParam("Lng"));

                            m_oSimpleRequest.ParamList  = oParams.ToString();

                            m_oResponse                 = m_oClient.Invoke(m_oSimpleRequest);

                            XmlDocument oSensorResponse = new XmlDocument();
                            oSensorResponse.XmlResolver = null;
                            // A failure while reading this sensor's reply is caught here alone.
                            // The row is still added with only Description and ID, and no
                            // SensorInfo is added to lstJobs for it.
                            try
                            {
                                oSensorResponse.LoadXml(m_oResponse.Body);

                                dr["SsrId"]             = oSensorResponse.SelectSingleNode("/Sensor/Properties/SsrId").InnerText;
                                dr["SsrDescription"]    = oSensorResponse.SelectSingleNode("/Sensor/Properties/SsrDescription").InnerText;
                                dr["SsrState"]          = oSensorResponse.SelectSingleNode("/Sensor/Properties/SsrState").InnerText;
                                dr["ImageUrl"]          = getSensorIcon(dr["SsrState"].ToString());
                                dr["SsrValueExt"]       = oSensorResponse.SelectSingleNode("/Sensor/Properties/SsrValueExt").InnerText;
                                dr["SsrValueDate"]      = oSensorResponse.SelectSingleNode("/Sensor/Properties/SsrValueDate").InnerText;
                                
                                SensorInfo sInfo        = new SensorInfo();

                                sInfo.OrgID             = objQueryStringHelper.GetParam("OId");
                                sInfo.UoID              = objQueryStringHelper.GetParam("UoId");
                                sInfo.ProfID            = objQueryStringHelper.GetParam("PId");
                                sInfo.UserID            = objQueryStringHelper.GetParam("UId");
                                sInfo.LanguageID        = objQueryStringHelper.GetParam("Lng");
                                sInfo.ToolID            = "DG";
                                sInfo.NodeKey           = objQueryStringHelper.GetParam("NodeKey");
                                sInfo.JobType           = "Sensors";

                                // CatalogID comes from the request's CatId, and JobID from the
                                // returned SsrId; btnExecute_Click compares JobID with the row's
                                // cell text.
                                sInfo.CatalogID         = long.Parse( objQueryStringHelper.GetParam("CatId") );
                                sInfo.JobID             = long.Parse( dr["SsrId"].ToString() );

                                lstJobs.Add(sInfo);
                            }
                            catch ( Exception )
                            {
                            }
                            finally
                            {
                                oSensorResponse         = null;
                            }

                            dt.Rows.Add(dr);
                        }
                    }

                    // The count includes rows whose sensor details failed to load.
                    this.lblTotalCount.Text         = dt.Rows.Count.ToString();
                    gridSensors.DataSource          = dt;
                    gridSensors.DataBind();
                }
                catch ( Exception )
                {
                }
            }
            catch ( Exception )
            {
            }

            // Runs after both catches. A faulted WCF channel is aborted instead of closed, because
            // Close on a faulted channel throws.
            if ( m_oClient.State == System.ServiceModel.CommunicationState.Faulted )
                m_oClient.Abort();
            else
                m_oClient.Close();

            m_oClient               = null;
            m_oSimpleRequest        = null;
        }

        /// <summary>
        /// Returns "" for null. Otherwise it URL-encodes the value and also turns ' into %27, which
        /// HttpUtility.UrlEncode leaves as is, so the value cannot close the single-quoted script
        /// string it is placed in: "a b'c" becomes "a+b%27c".
        /// </summary>
        private static string EncodeUrlParam(string pszValue)
        {
            if ( pszValue == null )
            {
                return string.Empty;
            }

            return HttpUtility.UrlEncode(pszValue).Replace("'", "%27");
        }

        /// <summary>
        /// Maps the trimmed state text to a themed icon: "0" normal, "1" warning, "2" critical, and
        /// "3" or any other value unknown. For example, " 1 " with application path "/dg/" and
        /// theme "Blue" gives /dg/App_Themes/Blue/Images/anlicons/anlWarning_16.gif. A null state
        /// throws on Trim.
        /// </summary>
        private string getSensorIcon(string pszState)
        {
            switch (pszState.Trim())
            {
                case "3":
                    {
                        // Unknown
                        return string.Format("{0}App_Themes/{1}/Images/anlicons/anlUnknown_16.gif", Helper.GetApplicationPath(), this.Page.Theme);
                    }
                case "0":
                    {
                        // Normal
                        return string.Format("{0}App_Themes/{1}/Images/anlicons/anlNormal_16.gif", Helper.GetApplicationPath(), this.Page.Theme);
                    }
                case "1":
                    {
                        // Warning
                        return string.Format("{0}App_Themes/{1}/Images/anlicons/anlWarning_16.gif", Helper.GetApplicationPath(), this.Page.Theme);
                    }
                case "2":
                    {
                        // Critical
                        return string.Format("{0}App_Themes/{1}/Images/anlicons/anlCritical_16.gif", Helper.GetApplicationPath(), this.Page.Theme);
                    }
                default:
                    {
                        // Unknown
                        return string.Format("{0}App_Themes/{1}/Images/anlicons/anlUnknown_16.gif", Helper.GetApplicationPath(), this.Page.Theme);
                    }
            }
        }
        #endregion

        /// <summary>
        /// Handles a row button. It finds the clicked row, looks up that row's SensorInfo and
        /// writes its parameters into the helper set up by Page_Load. It then points the frame at
        /// the sensor graph page and hides the header and list.
        /// </summary>
        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // The button's parent is the cell and the cell's parent is the row, hence two Parent
            // steps. Any other nesting gives null, and the click only reads the DGSensorsShow
            // setting.
            GridViewRow gvRow   = ((Button)sender).Parent.Parent as GridViewRow;

            // Show selected Sensor
            string pszUrlSensor = Application["DGSensorsShow"].ToString() + "GraphicShow.asp";


            if ( gvRow != null )
            {
                // Falls back to the session list only when the field is null; Page_Load normally
                // refills it first.
                if ( lstJobs == null )
                {
                    lstJobs     = (List<SensorInfo>)Session["ListJobs"];
                }

                foreach ( SensorInfo sInfo in lstJobs )
                {
                    // Matches on the text of the row's third cell. If no sensor matches, the
                    // helper keeps the parameters from Page_Load and the frame still opens with
                    // them.
                    if ( sInfo.JobID.ToString() == gvRow.Cells[2].Text )
                    {
                        // Start BPMSuite.Util.DigitalGate
                        objQueryStringHelper.AddParam("UId", sInfo.UserID);
                        objQueryStringHelper.AddParam("ToolId", "DG");
                        objQueryStringHelper.AddParam("Lng", sInfo.LanguageID);
                        objQueryStringHelper.AddParam("UoId", sInfo.UoID);
                        objQueryStringHelper.AddParam("OId", sInfo.OrgID);
                        objQueryStringHelper.AddParam("PId", sInfo.ProfID);
                        objQueryStringHelper.AddParam("NodeKey", sInfo.NodeKey);
                        objQueryStringHelper.AddParam("CatId", sInfo.CatalogID.ToString() );
                        objQueryStringHelper.AddParam("SsrId", sInfo.JobID.ToString() );
                        // End BPMSuite.Util.DigitalGate

                        break;
                    }
                }

                // Built after the loop, so the matched sensor's SsrId and other values are
                // included.
                string pszQueryString = objQueryStringHelper.GetEncryptedQueryString();

                pszUrlSensor       += pszQueryString + "&GUID=" + EncodeUrlParam(Request["GUID"]) + "&ToolId=DG";

                gvRow = null;
                objQueryStringHelper = null;

                // Hiding the header and list panel, then clearing the frame's display style, swaps
                // the list view for the sensor graph.
                this.HeaderVisible  = false;
                pnlGeneralContent.Visible = false;
                iFrameShowSensor.Style[HtmlTextWriterStyle.Display] = "";
                iFrameShowSensor.Attributes.Add("src", pszUrlSensor);

            }
        }
    }

    /// <summary>
    /// Holds one sensor's request context and IDs; PupulateSensors builds it and btnExecute_Click
    /// reads it. It is kept in the session inside the ListJobs list. Strings start empty and IDs
    /// start at 0.
    /// </summary>
    [Serializable]
    internal class SensorInfo
    {
        private string  szOrgID;
        private string  szUoID;
        private string  szProfID;
        private string  szUserID;
        private string  szLanguageID;
        private string  szToolID;
        private string  szNodeKey;
        private string  szJobType;
        private string  szSubType;
        private long    lLogID;
        private long    lCatalogID;
        private long    lJobID;

        public SensorInfo()
        {
            szOrgID         = string.Empty;
            szUoID          = string.Empty;
            szProfID        = string.Empty;
            szUserID        = string.Empty;
            szLanguageID    = string.Empty;
            szToolID        = string.Empty;
            szNodeKey       = string.Empty;
            szJobType       = string.Empty;
            szSubType       = string.Empty;

            lCatalogID      = 0;
            lJobID          = 0;
            lLogID          = 0;
        }

        // Properties
        public string OrgID
        {
            get { return szOrgID; }
            set { szOrgID = value; }
        }

        public string UoID
        {
            get { return szUoID; }
            set { szUoID = value; }
        }

        public string ProfID
        {
            get { return szProfID; }
            set { szProfID = value; }
        }

        public string UserID
        {
            get { return szUserID; }
            set { szUserID = value; }
        }

        public string LanguageID
        {
            get { return szLanguageID; }
            set { szLanguageID = value; }
        }

        public string ToolID
        {
            get { return szToolID; }
            set { szToolID = value; }
        }

        public string NodeKey
        {
            get { return szNodeKey; }
            set { szNodeKey = value; }
        }

        public string JobType
        {
            get { return szJobType; }
            set { szJobType = value; }
        }

        public string SubType
        {
            get { return szSubType; }
            set { szSubType = value; }
        }

        public long CatalogID
        {
            get { return lCatalogID; }
            set { lCatalogID = value; }
        }

        public long JobID
        {
            get { return lJobID; }
            set { lJobID = value; }
        }

        public long LogID
        {
            get { return lLogID; }
            set { lLogID = value; }
        }

    }
}
