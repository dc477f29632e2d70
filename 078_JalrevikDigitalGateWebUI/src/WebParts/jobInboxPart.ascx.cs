/*
 * Lists the jobs of one catalog in a grid and opens a chosen job inside an embedded frame.
 * Page_Load calls PupulateSensors on every request. That method fetches the catalog's jobs, asks
 * the service for each job's type, and sends each row to CreateSensor, CreateAnalyze or
 * CreateDeepView. Each of those fills more columns from a further call and appends a JobInfo to
 * lstJobs. On the first request the list is stored in Session under ListJobs. On a postback,
 * btnExecute_Click looks up the JobInfo for the clicked row, rebuilds the query string and points
 * the iframe at that tool's page. The Create methods rely on the client and request fields opened
 * by PupulateSensors.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections.Generic;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

using Jalrevik.DigitalGate.Web.UI.WebParts;
using Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    ///		Summary description for jobInbox.
    /// </summary>
    public partial class jobInboxPart : webPartBase
    {
        #region Functions Members

        /// <summary>
        /// Created by PupulateSensors and reset to null at its end; the three Create methods use
        /// them without creating them, so they work only when called from inside PupulateSensors.
        /// ShowSensorInfo creates and clears its own pair.
        /// </summary>
        private InvokeSimpleRequest m_oSimpleRequest;
        private InvokeResponse m_oResponse;
        private PDGSClient m_oClient;

        /// <summary>
        /// Null at the start of every request. On the first load it is set to an empty list; on
        /// postbacks the first Create method that succeeds creates it.
        /// </summary>
        List<JobInfo> lstJobs;

        private JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString;
        #endregion Functions Members

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            //Obtenemos la URL (querystring)
            objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);

            // Writes CatId and CatDescription back through AddParam with their current values
            // before the encrypted query string for the documentation button is built below.
            objQueryString.AddParam("CatId", objQueryString.GetParam("CatId"));
            objQueryString.AddParam("CatDescription", objQueryString.GetParam("CatDescription"));

            if (!IsPostBack)
            {
                // The catalog id and description labels are filled only on the first load.
                ShowSensorInfo(objQueryString.GetParam("CatId"));
                //Create Jobs List 
                lstJobs = new List<JobInfo>(); 
            }
            
            // Runs on postbacks too, so the grid and lstJobs are rebuilt from the service before
            // any click handler such as btnExecute_Click runs.
            PupulateSensors(objQueryString.GetParam("CatId"));
            HeaderText = GetLocalResourceObject("zHeader").ToString();

            if (!IsPostBack)
            {
                // Stored only on the first request; postbacks do not replace the list held in
                // Session.
                Session["ListJobs"] = lstJobs;
            }
            // The GUID is URL-encoded and then JavaScript-string-encoded because it sits inside a
            // single-quoted script string. The trailing return false keeps the button from posting
            // back.
            btnDocumentation.OnClientClick = "javascript:window.open('cntJobDocumentation.aspx" + objQueryString.GetEncryptedQueryString()
                + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
        }

        #endregion Events

        /// <summary>
        /// Fetches the catalog description in a single call and shows the id and description. Any
        /// exception, including a non-numeric pszCatId, is swallowed, leaving both labels as they
        /// were.
        /// </summary>
        protected void ShowSensorInfo(string pszCatId)
        {
            m_oClient = new PDGSClient();
            m_oSimpleRequest = new InvokeSimpleRequest();
            
            try
            {
                m_oSimpleRequest.MethodName = "CatalogsCatalogDescriptionGet";
                ParamList oParamList = new ParamList();
                oParamList.Add("CatId", long.Parse(pszCatId));
                oParamList.Add("LanguageId", objQueryString.GetParam("Lng"));
                // Sent as the four-letter text "null", not as a missing value.
                oParamList.Add("NodeCatDef", "null");
                m_oSimpleRequest.ParamList = oParamList.ToString();
                
                
                m_oClient.Open();
                m_oResponse = m_oClient.Invoke(m_oSimpleRequest);
                m_oClient.Close();

                lblCatalogIDInfo.Text = pszCatId;
                lblCatalogDescriptionInfo.Text = m_oResponse.Body;
            }
            catch{ }

            m_oClient = null;
            m_oSimpleRequest = null;
        }

        /// <summary>
        /// Fills one grid row for a sensor job from the XML returned by
        /// SensorsSensorValueGetOneNode and records a JobInfo of type Sensors. The service call
        /// sits outside the try, so a call failure reaches PupulateSensors, which logs it and skips
        /// binding the grid. A missing node or bad XML instead ends this method quietly, with the
        /// row partly filled and no JobInfo added.
        /// </summary>
        protected void CreateSensor(ref DataRow poRow)
        {
            m_oSimpleRequest.MethodName = "SensorsSensorValueGetOneNode";
            
            ParamList oParamList = new ParamList();
            
            oParamList.Add("OrgId", objQueryString.GetParam("OId"));
            oParamList.Add("UoId", objQueryString.GetParam("UoId"));
            oParamList.Add("PrfId", objQueryString.GetParam("PId"));
            // ID holds the JobId that PupulateSensors copied into the row; it is sent here as the
            // sensor id.
            oParamList.Add("SsrId", long.Parse(poRow["ID"].ToString()));
            oParamList.Add("ValuesAdd", false);
            oParamList.Add("LngId", objQueryString.GetParam("Lng"));

            m_oSimpleRequest.ParamList = oParamList.ToString();
            
            m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

            XmlDocument oDoc = new XmlDocument();
            try
            {
                //Collect Information
                oDoc.LoadXml(m_oResponse.Body);

                poRow["Description"] = oDoc.SelectSingleNode("/Sensor/Properties/SsrDescription").InnerText;
                poRow["SsrId"] = oDoc.SelectSingleNode("/Sensor/Properties/SsrId").InnerText;
                poRow["SsrState"] = oDoc.SelectSingleNode("/Sensor/Properties/SsrState").InnerText;
                
                //Asing Image
                poRow["ImageTypeUrl"] = getServiceIcon("sns");
                // Must follow the SsrState assignment, since the icon is chosen from that state.
                poRow["ImageUrl"] = getSensorIcon(poRow["SsrState"].ToString());

                poRow["SsrValueExt"] = oDoc.SelectSingleNode("/Sensor/Properties/SsrValueExt").InnerText;
                poRow["SsrValueDate"] = oDoc.SelectSingleNode("/Sensor/Properties/SsrValueDate").InnerText;

                JobInfo oJob = new JobInfo();

                oJob.OrgID = objQueryString.GetParam("OId");
                oJob.UoID = objQueryString.GetParam("UoId");
                oJob.ProfID = objQueryString.GetParam("PId");
                oJob.UserID = objQueryString.GetParam("UId");
                oJob.LanguageID = objQueryString.GetParam("Lng");
                oJob.ToolID = "DG";

                oJob.NodeKey = objQueryString.GetParam("NodeKey");
                oJob.JobType = "Sensors";
                oJob.CatalogID = long.Parse(objQueryString.GetParam("CatId"));
                // JobID is taken from the SsrId in the response rather than the row's ID.
                // btnExecute_Click later matches it against the text of cell 4 of the clicked row.
                oJob.JobID = long.Parse(poRow["SsrId"].ToString());

                // lstJobs is still null on a postback until the first job is added.
                if (lstJobs == null)
                {
                    lstJobs = new List<JobInfo>();
                }
                lstJobs.Add(oJob);

            }
            catch
            { }
            finally
            {
                oDoc = null;
            }
        }

        /// <summary>
        /// Uses the raw response body as the description without parsing any XML. It always sets
        /// the off status icon, and records the row's ID as the JobID of an Analyze JobInfo. The
        /// call happens before the try, so a call failure propagates to PupulateSensors.
        /// </summary>
        protected void CreateAnalyze(ref DataRow poRow)
        {
            m_oSimpleRequest.MethodName = "JobsAnlDescriptionGet";

            ParamList oParamList = new ParamList();

            oParamList.Add("AnlId", long.Parse(poRow["ID"].ToString()));
            oParamList.Add("LanguageId", objQueryString.GetParam("Lng"));

            m_oSimpleRequest.ParamList = oParamList.ToString();

            m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

            try
            {
                poRow["Description"] = m_oResponse.Body;
                poRow["ImageTypeUrl"] = getServiceIcon("anl");
                poRow["ImageUrl"] = getServiceIcon("off");

                JobInfo oJob = new JobInfo();

                oJob.OrgID = objQueryString.GetParam("OId");
                oJob.UoID = objQueryString.GetParam("UoId");
                oJob.ProfID = objQueryString.GetParam("PId");
                oJob.UserID = objQueryString.GetParam("UId");
                oJob.LanguageID = objQueryString.GetParam("Lng");
                oJob.ToolID = "DG";

                oJob.NodeKey = objQueryString.GetParam("NodeKey");
                oJob.JobType = "Analyze";
                oJob.CatalogID = long.Parse(objQueryString.GetParam("CatId"));
                oJob.JobID = long.Parse(poRow["ID"].ToString());

                if (lstJobs == null)
                {
                    lstJobs = new List<JobInfo>();
                }
                lstJobs.Add(oJob);

            }
            catch
            { }
        }

        /// <summary>
        /// Reads the description, state and last-update date with // paths, so the first matching
        /// element anywhere in the response is used. It also stores SubType and DpvLogId on the
        /// JobInfo, which btnExecute_Click passes on for DeepView jobs.
        /// </summary>
        protected void CreateDeepView(ref DataRow poRow)    
        {
            m_oSimpleRequest.MethodName = "DeepViewDpvActiveValueGet";

            ParamList oParamList = new ParamList();

            // Parsed as int, unlike the long ids elsewhere. A value outside the Int32 range throws
            // before the call and reaches PupulateSensors.
            oParamList.Add("DpvId", int.Parse(poRow["ID"].ToString()));
            oParamList.Add("LanguageId", objQueryString.GetParam("Lng"));

            m_oSimpleRequest.ParamList = oParamList.ToString();

            m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

            XmlDocument oDoc = new XmlDocument();

            try
            {
                oDoc.LoadXml(m_oResponse.Body);

                //Get Information
                poRow["Description"] = oDoc.SelectSingleNode("//Description").InnerText;
                //Get (Estado DeepView)
                poRow["SsrState"] = oDoc.SelectSingleNode("//State").InnerText;
                //Assing Image
                poRow["ImageTypeUrl"] = getServiceIcon("dvw");
                poRow["ImageUrl"] = getServiceIcon("off");

                // Example: with a C_LASTUPDATE text T and a DpvDate D, Information becomes T, a
                // space, then D.
                poRow["Information"] = string.Format("{0} {1}", GetLocalResourceObject("C_LASTUPDATE").ToString(), oDoc.SelectSingleNode("//DpvDate").InnerText);

                JobInfo oJob = new JobInfo();

                oJob.OrgID = objQueryString.GetParam("OId");
                oJob.UoID = objQueryString.GetParam("UoId");
                oJob.ProfID = objQueryString.GetParam("PId");
                oJob.UserID = objQueryString.GetParam("UId");
                oJob.LanguageID = objQueryString.GetParam("Lng");
                oJob.ToolID = "DG";

                oJob.NodeKey = objQueryString.GetParam("NodeKey");
                oJob.JobType = "DeepView";
                oJob.CatalogID = long.Parse(objQueryString.GetParam("CatId"));
                oJob.JobID = long.Parse(poRow["ID"].ToString());

                //DPV!!
                oJob.SubType = oDoc.SelectSingleNode("//SubType").InnerText.Trim();
                // A missing or non-numeric DpvLogId throws here, after every row column is already
                // set, so the row keeps its values but no JobInfo is added.
                oJob.LogID = long.Parse(oDoc.SelectSingleNode("//DpvLogId").InnerText.Trim());

                if (lstJobs == null)
                {
                    lstJobs = new List<JobInfo>();
                }
                lstJobs.Add(oJob);

            }
            catch
            { }
            finally
            {
                oDoc = null;
            }
        }

        /// <summary>
        /// Builds the job grid. It makes one CatalogsJobsGetAllByKey call, then one
        /// CatalogsJobGetOneType call per job, and binds the resulting table to gridJobs and the
        /// row count to lblTotalCount. Errors from the first call and errors while building are
        /// caught by separate handlers that log them. In either case the grid is not bound.
        /// </summary>
        protected void PupulateSensors(string pszCatId)
        {
            m_oClient = new PDGSClient();
            m_oSimpleRequest = new InvokeSimpleRequest();

            try
            {
                //Get Jobs
                m_oSimpleRequest.MethodName = "CatalogsJobsGetAllByKey";
                ParamList oParamList = new ParamList();
                oParamList.Add("OrgId", objQueryString.GetParam("OId"));
                oParamList.Add("UoId", objQueryString.GetParam("UoId"));
                oParamList.Add("PrfId", objQueryString.GetParam("PId"));
                oParamList.Add("UserId", objQueryString.GetParam("UId"));
                // A missing or non-numeric CatId throws here. The outer handler logs it, and no
                // call is made.
                oParamList.Add("CatId", int.Parse(pszCatId));
                oParamList.Add("NodeKey", objQueryString.GetParam("NodeKey"));
                oParamList.Add("LanguageId", objQueryString.GetParam("Lng"));

                m_oSimpleRequest.ParamList = oParamList.ToString();

                m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

                try
                {
                    //Create a dtbl
                    XmlDocument oDoc = new XmlDocument();
                    oDoc.LoadXml(m_oResponse.Body);

                    DataTable dtblJobs = new DataTable();
                    dtblJobs.Columns.Add("Description");
                    dtblJobs.Columns.Add("ID");
                    dtblJobs.Columns.Add("SsrId");
                    dtblJobs.Columns.Add("SsrState");
                    dtblJobs.Columns.Add("ImageUrl");
                    dtblJobs.Columns.Add("ImageTypeUrl");
                    dtblJobs.Columns.Add("SsrValueExt");
                    dtblJobs.Columns.Add("SsrValueDate");
                    dtblJobs.Columns.Add("Information");
                    dtblJobs.Columns.Add("Type");

                    // Each child of the response's first node is treated as one job entry.
                    foreach (XmlNode oNode in oDoc.FirstChild.ChildNodes)
                    {
                        // Entries whose JobId is 0 are skipped and get no row.
                        if (!oNode.SelectSingleNode("JobId").InnerText.Trim().Equals("0"))
                        {
                            DataRow oRow = dtblJobs.NewRow();

                            // Picks the description whose LanguageId equals the Lng parameter. If
                            // none matches, SelectSingleNode returns null and InnerText throws,
                            // which ends the whole loop through the inner catch.
                            oRow["Description"] = oNode.SelectSingleNode(
                                string.Format("Description/Languages/Language[LanguageId='{0}']/Description"
                                ,objQueryString.GetParam("Lng"))).InnerText;
                            oRow["ID"] = oNode.SelectSingleNode("JobId").InnerText;

                            //Get JobType (Get Object)
                            m_oSimpleRequest.MethodName = "CatalogsJobGetOneType";
                            oParamList = new ParamList();
                            oParamList.Add("JobId", long.Parse(oNode.SelectSingleNode("JobId").InnerText));

                            m_oSimpleRequest.ParamList = oParamList.ToString();

                            m_oResponse = m_oClient.Invoke(m_oSimpleRequest);

                            // The body must match one of the three texts exactly. Any other value
                            // leaves the row with only Description and ID filled, and the row is
                            // still added.
                            switch (m_oResponse.Body)
                            {
                                case "SENSOR":
                                    oRow["Type"] = "Sensors";
                                    CreateSensor(ref oRow);
                                    break;
                                case "ANALYZE":
                                    oRow["Type"] = "Analyze";
                                    CreateAnalyze(ref oRow);
                                    break;
                                case "DEEPVIEW":
                                    oRow["Type"] = "DeepView";
                                    CreateDeepView(ref oRow);
                                    break;
                                default:
                                    break;
                            }

                            // Added after the Create call, so a row appears even when the Create
                            // method swallowed an error.
                            dtblJobs.Rows.Add(oRow);
                        }
                    }
                    
                    // Counts every job row with a nonzero JobId, including rows whose details
                    // could not be filled.
                    lblTotalCount.Text = dtblJobs.Rows.Count.ToString();

                    gridJobs.DataSource = dtblJobs;
                    gridJobs.DataBind();
                }
                catch (Exception ex)
                {
                    JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "Digital Gate Service"));
                }
                
            }
            catch (Exception ex)
            {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(ex, "Digital Gate Service"));
            }

            // A faulted WCF channel cannot be closed normally, so it is aborted instead.
            if (m_oClient.State == System.ServiceModel.CommunicationState.Faulted)
                m_oClient.Abort();
            else
                m_oClient.Close();
            m_oClient = null;
            m_oSimpleRequest = null;
        }

        /// <summary>
        /// Maps the trimmed state text to an icon: "0" normal, "1" warning, "2" critical, "3"
        /// unknown, and any other value also unknown. For example, " 2 " trims to "2" and gives
        /// anlCritical_16.gif under the current theme.
        /// </summary>
        private string getSensorIcon(string pszState)
        {
            switch(pszState.Trim())
            {
                case "3":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlUnknown_16.gif", Helper.GetApplicationPath(), Page.Theme);

                case "0":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlNormal_16.gif", Helper.GetApplicationPath(), Page.Theme);

                case "1":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlWarning_16.gif", Helper.GetApplicationPath(), Page.Theme);

                case "2":
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlCritical_16.gif", Helper.GetApplicationPath(), Page.Theme);
                    
                default:
                    return string.Format("{0}App_Themes/{1}/Images/anlicons/anlUnknown_16.gif", Helper.GetApplicationPath(), Page.Theme);

            }
        }

        /// <summary>
        /// The name is lowercased first: for example, "ANL" gives the application path followed by
        /// App_Themes/{theme}/Images/services/anl_16.gif.
        /// </summary>
        private string getServiceIcon(string pszServiceName)
        {
            return string.Format("{0}App_Themes/{1}/Images/services/{2}_16.gif", Helper.GetApplicationPath(), Page.Theme,
                                                           pszServiceName.ToLower());
        }

        /// <summary>
        /// Finds the grid row two parents above the clicked button and chooses the target page from
        /// the job type text in cell 3. It then finds the JobInfo with that type and a JobID equal
        /// to cell 4's text, copies its values into the query string, and loads the page in
        /// iFrameShowJob while hiding the rest of the part. A sender not inside a GridViewRow does
        /// nothing.
        /// </summary>
        protected void btnExecute_Click(object sender, EventArgs e) 
        {
            //Get GridViewRow (parent of the button)
            GridViewRow oRow = ((Button)sender).Parent.Parent as GridViewRow; 

            if (oRow != null) 
            { 
                string l_szPage;

                // Sensors and Analyze read their Application value with ToString, which throws
                // when the key is absent. The DeepView and default branches concatenate the
                // object, so an absent key yields just "Start.asp".
                switch(oRow.Cells[3].Text.Trim().ToUpper())
                { 
                    case "SENSORS":
                        l_szPage = Application["DGSensorsShow"].ToString() + "GraphicShow.asp";
                        break;

                    case "ANALYZE":
                        l_szPage = Application["DGCube"].ToString() + "Start.asp";
                        break;

                    case "DEEPVIEW":
                        l_szPage = Application["DGDeepView"] + "Start.asp";
                        break; 

                    default:
                        l_szPage = Application["DGDeepView"] + "Start.asp";
                        break; 
                }

                // Used only when Page_Load added no job during this request; otherwise the list
                // rebuilt by PupulateSensors is used.
                if (lstJobs == null)
                {
                    lstJobs = (List<JobInfo>)Session["ListJobs"];
                }

                // If no JobInfo matches, the query string keeps only the request's own values and
                // the page still opens.
                foreach (JobInfo oJob in lstJobs)
                {
                    if (oJob.JobType.Trim().ToUpper() == oRow.Cells[3].Text.Trim().ToUpper())
                    {
                        // Compared as text without trimming the cell, so cell 4 must hold exactly
                        // the decimal JobID.
                        if (oJob.JobID.ToString() == oRow.Cells[4].Text) //JobID
                        {
                            //Create new QueyString
                            objQueryString.AddParam("UId", oJob.UserID);
                            objQueryString.AddParam("ToolId", "DG");
                            objQueryString.AddParam("Lng", oJob.LanguageID);
                            objQueryString.AddParam("UoId", oJob.UoID);
                            objQueryString.AddParam("OId", oJob.OrgID);
                            objQueryString.AddParam("PId", oJob.ProfID);
                            objQueryString.AddParam("NodeKey", oJob.NodeKey);
                            objQueryString.AddParam("CatId", oJob.CatalogID.ToString());
                            
                            // Any type other than SENSORS or ANALYZE is treated as DeepView and
                            // also carries the log id and subtype.
                            switch (oJob.JobType.Trim().ToUpper())
                            {
                                case "SENSORS":
                                    objQueryString.AddParam("SsrId", oJob.JobID.ToString());
                                    break;

                                case "ANALYZE":
                                    objQueryString.AddParam("AnlId", oJob.JobID.ToString());
                                    break;

                                default:
                                    objQueryString.AddParam("DpvId", oJob.JobID.ToString());
                                    objQueryString.AddParam("DpvLogId", oJob.LogID.ToString());
                                    objQueryString.AddParam("DpvSubType", oJob.SubType);
                                    break;
                            }

                            // Stops at the first matching job.
                            break;
                        }
                    }
                }

                string szQuery = objQueryString.GetEncryptedQueryString();
                
                // The GUID is appended as it came in the request, after the encrypted part.
                l_szPage += szQuery + "&GUID=" + Request["GUID"] + "&ToolId=DG"; 

                oRow = null;

                // Cleared after use; no later code in this request reads it.
                objQueryString = null;

                HeaderVisible = false;

                pnlGeneralContent.Visible = false;

                iFrameShowJob.Style[HtmlTextWriterStyle.Display] = string.Empty;
                iFrameShowJob.Attributes.Add("src", l_szPage);
            }
        }
    }

    /// <summary>
    /// Clase para mantener lll información de los jobs ejecutables
    /// </summary>
    [Serializable]
    class JobInfo
    {
        /// <summary>
        /// Holds one executable job's context between requests in Session, which is why the class
        /// is marked Serializable.
        /// </summary>
        string szOrgID;
        string szUoID;
        string szProfID;
        string szUserID;
        string szLanguageID;
        string szToolID;

        string szNodeKey;
        string szJobType;
        string szSubType;
        /// <summary>
        /// Set only for DeepView jobs; other types keep 0.
        /// </summary>
        long lLogID;

        long lCatalogID;
        long lJobID;

        /// <summary>
        /// Strings start empty rather than null, so Trim and ToUpper in btnExecute_Click do not
        /// fail on a JobInfo whose fields were never set.
        /// </summary>
        public JobInfo()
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

            lCatalogID = 0;
            lJobID = 0;
            lLogID = 0;
        }

        public string OrgID
        {
            get
            {
                return szOrgID;
            }
            set
            {
                szOrgID = value;
            }
        }
        public string UoID
        {
            get
            {
                return szUoID;
            }
            set
            {
                szUoID = value;
            }
        }
        public string ProfID
        {
            get
            {
                return szProfID;
            }
            set
            {
                szProfID = value;
            }
        }
        public string UserID
        {
            get
            {
                return szUserID;
            }
            set
            {
                szUserID = value;
            }
        }
        public string LanguageID
        {
            get
            {
                return szLanguageID;
            }
            set
            {
                szLanguageID = value;
            }
        }
        public string ToolID
        {
            get
            {
                return szToolID;
            }
            set
            {
                szToolID = value;
            }
        }

        public string NodeKey
        {
            get
            {
                return szNodeKey;
            }
            set
            {
                szNodeKey = value;
            }
        }
        public string JobType
        {
            get
            {
                return szJobType;
            }
            set
            {
                szJobType = value;
            }
        }
        public string SubType
        {
            get
            {
                return szSubType;
            }
            set
            {
                szSubType = value;
            }
        }

        public long CatalogID
        {
            get
            {
                return lCatalogID;
            }
            set
            {
                lCatalogID = value;
            }
        }
        public long JobID
        {
            get
            {
                return lJobID;
            }
            set
            {
                lJobID = value;
            }
        }
        public long LogID
        {
            get
            {
                return lLogID;
            }
            set
            {
                lLogID = value;
            }
        }
    }
}
