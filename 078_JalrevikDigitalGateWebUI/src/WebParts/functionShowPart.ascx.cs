/*
 * Shows the connectors (launchable functions) for one process activity, and either opens one at
 * once or lets the user choose one from a grid. Page_Load reads the activity context from the
 * query-string helper and the session Query. It then asks the remote service for the connector
 * list through GetConnectors and for the launch right through CheckRight. It copies the resolved
 * context back into the helper as parameters for the target pages. With exactly one connector and
 * the right granted, LaunchConnector points the inline frame at the launch page; otherwise the
 * info labels and the grid are filled, and a row click posts back through a hidden button that
 * launches the chosen connector.
 */
namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    #region Usings
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
    using JALREVIK.BPMSuite.Utils.DigitalGate;
    using PEC = JALREVIK.BPMSuite.Common.Entities;
    using AjaxControlToolkit;
    using System.Data;
    using System.Xml;
    using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
    using JALREVIK.BPMSuite.Utils.LogManager;
    using JALREVIK.BPMSuite.Common.Entities.LogEntity;
    using System.Collections.Generic;
    using Exception = System.Exception;
    #endregion
    public partial class functionShowPart : webPartBase
    {
        #region Attributes

        private int m_iRowIndex;
        private long m_lPngID;
        private long m_lVersionID;
        private long m_lInstanceID;
        private long m_lSubProID;
        private long m_lActivityID;
        private string m_szLanguageID;
        private string m_szOrganizationID;
        private string m_szOperationalUnitID;
        private string m_szProfileID;
        private string m_szUserID;
        private string m_szKey;
        private string m_szActivityDescription;
        private string m_szBusinessProcessDescription;
        private bool m_bAutomaticLaunch;
        /// <summary>
        /// Session-held query context, loaded from Session["Query"] by whichever of Page_Load or
        /// GetConnectors runs first; it supplies UserID and LanguageID.
        /// </summary>
        private Query m_oQuery;
        /// <summary>
        /// Result of GetConnectors: null when the service body is blank or the document has no
        /// nodes, which makes Page_Load show the grid instead of launching automatically.
        /// </summary>
        private List<Connector> lstConnectors;
        /// <summary>
        /// Outgoing parameters for the popup and launch pages; rebuilt on every request in
        /// Page_Load, so the click handler sees the same set plus FncId.
        /// </summary>
        private QueryStringHelper objQueryString;

        #endregion

        #region Properties

        public long InstanceID
        {
            get { return m_lInstanceID; }
            set { m_lInstanceID = value; }
        }

        public long SubProID
        {
            get { return m_lSubProID; }
            set { m_lSubProID = value; }
        }

        public long ActivityID
        {
            get { return m_lActivityID; }
            set { m_lActivityID = value; }
        }

        /// <summary>
        /// Backed by m_lPngID and filled from the PngId query parameter.
        /// </summary>
        public long BusinessProcessID
        {
            get { return m_lPngID; }
            set { m_lPngID = value; }
        }

        /// <summary>
        /// Identifica la versión del proceso 
        /// </summary>
        public long VersionID
        {
            get { return m_lVersionID; }
            set { m_lVersionID = value; }
        }

        public string OperationalUnitID
        {
            get { return m_szOperationalUnitID; }
            set { m_szOperationalUnitID = value; }
        }

        public string OrganizationID
        {
            get { return m_szOrganizationID; }
            set { m_szOrganizationID = value; }
        }

        public string ProfileID
        {
            get { return m_szProfileID; }
            set { m_szProfileID = value; }
        }

        public string UserID
        {
            get { return m_szUserID; }
            set { m_szUserID = value; }
        }

        public string LanguageID
        {
            get { return m_szLanguageID; }
            set { m_szLanguageID = value; }
        }

        public string Key
        {
            get { return m_szKey; }
            set { m_szKey = value; }
        }

        public string ActivityDescription
        {
            get { return m_szActivityDescription; }
            set { m_szActivityDescription = value; }
        }

        public string BusinessProcessDescription
        {
            get { return m_szBusinessProcessDescription; }
            set { m_szBusinessProcessDescription = value; }
        }

        public int RowIndex
        {
            get { return m_iRowIndex; }
            set { m_iRowIndex = value; }
        }

        /// <summary>
        /// Set in Page_Load from the profile's FncLaunch right in the BPW group.
        /// </summary>
        public bool AutomaticLaunch
        {
            get { return m_bAutomaticLaunch; }
            set { m_bAutomaticLaunch = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Maneja el evento Page_Load
        /// </summary>
        /// <param name="sender">Objeto donde surgió el evento</param>
        /// <param name="e">Datos del evento</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each property below is only overwritten when GetParam returns a non-null value, so
            // an absent numeric ID stays 0 and an absent text stays null.
            objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            if (objQueryString.GetParam("NodeKey") != null)
            {
                this.Key = objQueryString.GetParam("NodeKey");
            }

            if (objQueryString.GetParam("OId") != null)
            {
                this.OrganizationID = objQueryString.GetParam("OId");
            }

            if (objQueryString.GetParam("UoId") != null)
            {
                this.OperationalUnitID = objQueryString.GetParam("UoId");
            }

            if (objQueryString.GetParam("PId") != null)
            {
                this.ProfileID = objQueryString.GetParam("PId");
            }

            if (objQueryString.GetParam("Description") != null)
            {
                this.ActivityDescription = objQueryString.GetParam("Description");
            }

            if (objQueryString.GetParam("PngId") != null)
            {
                // long.Parse throws FormatException on non-numeric text, which ends the page load.
                this.BusinessProcessID = long.Parse(objQueryString.GetParam("PngId"));
            }

            if (objQueryString.GetParam("VersionId") != null)
            {
                this.VersionID = long.Parse(objQueryString.GetParam("VersionId"));
            }

            if (objQueryString.GetParam("SubProId") != null)
            {
                this.SubProID = long.Parse(objQueryString.GetParam("SubProId"));
            }

            if (objQueryString.GetParam("ActId") != null)
            {
                this.ActivityID = long.Parse(objQueryString.GetParam("ActId"));
            }

            if (objQueryString.GetParam("PngDesc") != null)
            {
                this.BusinessProcessDescription = objQueryString.GetParam("PngDesc");
            }

            // Reuses a Query already loaded in this request; UserID and LanguageID always come
            // from the session object, never from the query string.
            if (null == m_oQuery)
                m_oQuery = (Query)this.Session["Query"];
            this.UserID = m_oQuery.UserID;
            this.LanguageID = m_oQuery.LanguageID;

            long lngFunctionId = 0;
            long lngTransactionID = 0;

            // Both calls go to the remote service; GetConnectors must run after the context
            // properties above are set, because it sends them as request parameters.
            lstConnectors = GetConnectors();
            this.AutomaticLaunch = CheckRight(ProfileID, "BPW", "FncLaunch");

            // Rebuilds the outgoing parameter set from the resolved values; the activity
            // description read from Description is sent on as ActDesc.
            objQueryString.AddParam("OId", this.OrganizationID);
            objQueryString.AddParam("UoId", this.OperationalUnitID);
            objQueryString.AddParam("PId", this.ProfileID);
            objQueryString.AddParam("UId", this.UserID);
            objQueryString.AddParam("Lng", this.LanguageID);
            objQueryString.AddParam("ActDesc", this.ActivityDescription);
            objQueryString.AddParam("PngDesc", this.BusinessProcessDescription);
            objQueryString.AddParam("NodeKey", this.Key);
            objQueryString.AddParam("PngId", this.BusinessProcessID.ToString());
            objQueryString.AddParam("VersionId", this.VersionID.ToString());
            objQueryString.AddParam("SubProId", this.SubProID.ToString());
            objQueryString.AddParam("ActId", this.ActivityID.ToString());
            // InsId and TrxIdOrigen are both always sent as 0 from this part, since
            // lngTransactionID is never changed.
            objQueryString.AddParam("InsId", "0");
            objQueryString.AddParam("TrxIdOrigen", lngTransactionID.ToString());


            // Example: one connector with ID 42 and the right granted gives FncId=42 and the frame
            // opens directly; two connectors, or a null list from an empty response, show the grid
            // instead.
            if ((this.lstConnectors != null) && (this.lstConnectors.Count == 1) && this.AutomaticLaunch)
            {
                lngFunctionId = this.lstConnectors[0].ID;
                objQueryString.AddParam("FncId", lngFunctionId.ToString());

                this.LaunchConnector();
            }
            else
            {
                this.ShowActivityData();
                this.ShowConnectors();

                // Each button opens a popup page with the encrypted parameters, the URL- and
                // JavaScript-encoded GUID and ToolId=DG; return false keeps the button from
                // posting back.
                this.btnDocumentation.OnClientClick = "javascript:window.open('cntActivityDocumentation.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', " + "'scrollbars=yes, status=no, height=600, width=800');" + "return false;";
                this.btnProfilesUsers.OnClientClick = "javascript:window.open('cntActivityProfilesUsers.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', " + "'scrollbars=yes, status=no, height=600, width=800');" + "return false;";

                this.HeaderText = GetLocalResourceObject("zConnectors").ToString();
            }
        }

        /// <summary>
        /// Controla el evento RowDataBound del GridViews
        /// </summary>
        /// <param name="sender">Objeto donde surgió el evento</param>
        /// <param name="e">Datos del evento</param>
        protected void gridConnectors_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are processed; header and footer rows pass through unchanged.
            if ((e != null) && (e.Row.RowType == DataControlRowType.DataRow))
            {
                string pszOpenConnectorFunction;

                // Fixed to the grid's column layout: cell 3 holds the connector ID and cell 4 the
                // Default flag, so reordering the grid columns changes what these lines read.
                int iColumnConnectorID = 3;
                int iColumnDefault = 4;

                if (e.Row.Cells[iColumnConnectorID] != null)
                {
                    // The client script writes the connector ID into the hidden field, then fires
                    // the hidden button's postback, which reaches btnExecuteFunctionHidden_Click;
                    // the cell is parsed as a number before it is placed in the script.
                    pszOpenConnectorFunction = "javascript:document.getElementById('" + this.hidConnectorID.ClientID + "').value = " + long.Parse(e.Row.Cells[iColumnConnectorID].Text).ToString() + "; " + this.Page.ClientScript.GetPostBackClientHyperlink(this.btnExecuteFunctionHidden, "");
                    e.Row.Attributes.Add("onclick", pszOpenConnectorFunction);
                    e.Row.Attributes.Add("ondblclick", pszOpenConnectorFunction);

                    // Reformatted only after the script is built, because the padded text is just
                    // for display: 42 becomes 00042.
                    e.Row.Cells[iColumnConnectorID].Text = int.Parse(e.Row.Cells[iColumnConnectorID].Text).ToString("00000");
                    // bool.Parse accepts only True or False text; the connector flagged as default
                    // is shown in bold.
                    if (bool.Parse(e.Row.Cells[iColumnDefault].Text) == true)
                        e.Row.Font.Bold = true;

                }
            }

        }

        #endregion

        #region Local methods

        /// <summary>
        /// Calls the service for the activity's functions and turns the XML reply into Connector
        /// objects. It returns null for a blank body or a document without child nodes, and an
        /// empty list when no Function node is kept.
        /// </summary>
        public List<Connector> GetConnectors()
        {
            if (null == m_oQuery)
                m_oQuery = (Query)this.Session["Query"];

            string pszUserID = m_oQuery.UserID;
            string pszLanguageID = m_oQuery.LanguageID;


            Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oPDGSClient;
            Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
            Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();

            #region Launch functions

            // A non-blank node key selects lookup by key; a null, empty or whitespace-only key
            // falls back to lookup by sub-process and activity IDs.
            if (!string.IsNullOrEmpty(this.Key) && this.Key.Trim() != string.Empty)
            {
                oRequest.MethodName = "BusinessProcess|GetAllByKey";

                oParamList.Add("OrgId", this.OrganizationID);
                oParamList.Add("UoId", this.OperationalUnitID);
                oParamList.Add("PrfId", this.ProfileID);
                oParamList.Add("UsrId", this.UserID);
                oParamList.Add("PngId", this.BusinessProcessID);
                oParamList.Add("VersionId", this.VersionID);
                oParamList.Add("NodeKey", this.Key);
                oParamList.Add("LanguageId", this.LanguageID);
            }
            else
            {
                oRequest.MethodName = "BusinessProcess|GetAllByAct";

                oParamList.Add("OrgId", this.OrganizationID);
                oParamList.Add("UoId", this.OperationalUnitID);
                oParamList.Add("PrfId", this.ProfileID);
                oParamList.Add("UsrId", this.UserID);
                oParamList.Add("PngId", this.BusinessProcessID);
                oParamList.Add("VersionId", this.VersionID);
                oParamList.Add("SubProId", this.SubProID);
                oParamList.Add("ActId", this.ActivityID);
                oParamList.Add("LanguageId", this.LanguageID);

                
            }

            oRequest.ParamList = oParamList.ToString();

            oPDGSClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
            // Any failure goes to ExceptionRedirecter and is then rethrown, so the calling page
            // load stops at this point.
            try
            {
                oPDGSClient.Open();
                oResponse = oPDGSClient.Invoke(oRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            #endregion

            #region Get launch functions

            if (oResponse.Body.Trim() == string.Empty)
            {
                return null;
            }

            XmlDocument oDocument = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the reply is
            // parsed.
            oDocument.XmlResolver = null;

            oDocument.LoadXml(oResponse.Body.Trim());

            if (oDocument.HasChildNodes == false)
            {
                return null;
            }

            List<Connector> lstConnectors = new List<Connector>();
            Connector oFunction;

            // Expected shape: a Functions root whose Function children each hold a Properties
            // element with TypeId, Id, Description, Version, Category and Default.
            foreach (XmlNode node in oDocument.SelectNodes("Functions/Function"))
            {
                oFunction = new Connector();

                // Functions of one specific type, compared after trimming and upper-casing, are
                // skipped, so they neither show in the grid nor count toward the single-connector
                // auto-launch.
                if (node.SelectSingleNode("Properties/TypeId").InnerText.Trim().ToUpper() == "PECTRAMOBILE")
                    continue;

                oFunction.ID = long.Parse(node.SelectSingleNode("Properties/Id").InnerText.Trim());
                oFunction.Description = node.SelectSingleNode("Properties/Description").InnerText.Trim();
                oFunction.Version = node.SelectSingleNode("Properties/Version").InnerText.Trim();
                oFunction.Category = node.SelectSingleNode("Properties/Category").InnerText.Trim();
                // Default is true only for the exact text 1; any other value, such as true or 0,
                // gives false.
                if (node.SelectSingleNode("Properties/Default").InnerText.Trim() == "1")
                {
                    oFunction.Default = true;
                }
                else
                {
                    oFunction.Default = false;
                }
                lstConnectors.Add(oFunction);
            }

            #endregion

            return lstConnectors;
        }

        /// <summary>
        /// Asks the service whether the profile holds the given item right in the given group. Only
        /// a body of exactly 1 after trimming counts as granted; anything else, including an empty
        /// body, returns false, and errors are handled and rethrown as in GetConnectors.
        /// </summary>
        protected bool CheckRight(string pszProfileID, string pszGroupID, string pszItemID)
        {
            Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oPDGSClient;
            Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest oRequest = new Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeSimpleRequest();
            Jalrevik.DigitalGate.Web.UI.TalraNor.InvokeResponse oResponse;
            ParamList oParamList = new ParamList();

            oRequest.MethodName = "ProfileGetRight";

            oParamList.Add("ProfileID", pszProfileID);
            oParamList.Add("GroupID", pszGroupID);
            oParamList.Add("ItemID", pszItemID);

            oRequest.ParamList = oParamList.ToString();

            oPDGSClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
            try
            {
                oPDGSClient.Open();
                oResponse = oPDGSClient.Invoke(oRequest);
                oPDGSClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            if (oResponse.Body.Trim() == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires FncId to be in objQueryString already; it swaps the header and info panel for
        /// the inline frame, which loads the launch page with the current encrypted parameters.
        /// </summary>
        protected void LaunchConnector()
        {
            this.HeaderVisible = false;
            this.pnlGeneralContent.Visible = false;
            // Clearing the display style lifts any hidden state the frame starts with, so it
            // becomes visible.
            this.iFrameShowFunction.Style[HtmlTextWriterStyle.Display] = string.Empty;
            iFrameShowFunction.Attributes.Add("src", "cntLaunch.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"]  + "&ToolId=DG");
        }
        
        /// <summary>
        /// Descriptions are HTML-encoded because they come from request parameters; the numeric IDs
        /// are written as they are.
        /// </summary>
        protected void ShowActivityData()
        {
            //Actividad
            this.lblMenuItemName.Text = HttpUtility.HtmlEncode(this.ActivityDescription);
            this.lblProcessName.Text = HttpUtility.HtmlEncode(this.BusinessProcessDescription);

            //Proceso
            this.lblProcessIDInfo.Text = this.BusinessProcessID.ToString();
            this.lblProcessVersionInfo.Text = this.VersionID.ToString();
            this.lblProcessDescriptionInfo.Text = HttpUtility.HtmlEncode(this.BusinessProcessDescription);
            this.lblSubProcessInfo.Text = this.SubProID.ToString();
            this.lblActivityIDInfo.Text = this.ActivityID.ToString();
            this.lblActivityDescriptionInfo.Text = HttpUtility.HtmlEncode(this.ActivityDescription);
        }

        protected void ShowConnectors()
        {
            // With paging off, every connector is bound at once, and each row raises
            // gridConnectors_RowDataBound.
            this.gridConnectors.AllowPaging = false;
            this.gridConnectors.DataSource = this.lstConnectors;
            this.gridConnectors.DataBind();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs after Page_Load on the postback, which has already rebuilt objQueryString and
        /// rebound the grid; the hidden field holds the ID written by the row script.
        /// </summary>
        protected void btnExecuteFunctionHidden_Click(object sender, EventArgs e)
        {
            objQueryString.AddParam("FncId", this.hidConnectorID.Value);
            this.LaunchConnector();  
        }

        #endregion
    }
}
