/*
 * Renders the text trace of one process instance as an ASP.NET web part. Page_Load reads ids from
 * the encrypted query string, asks the service whether the profile holds the TraceText right, then
 * fetches the trace XML and passes it to BuildSecuences. For each Activity element,
 * GetActivityData copies dates, users, attributes and due data into instance fields, and
 * AddActivity and its helpers then turn those fields into a visible summary row and a hidden
 * detail row. The two must run in that order for every activity, because each call overwrites the
 * fields of the one before. After the loop, AddBusinessProcessInfo builds a summary panel from the
 * fields the first and last activities left and from the summed time spans. Every service call
 * goes through PDGSClient, with a method name and a serialized ParamList in an
 * InvokeSimpleRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Jalrevik.DigitalGate.Web.UI.TalraNor;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    /// Texto de la traza de una instancia de proceso
    /// </summary>
    public class textTracePart : webPartBase
    {
        #region "Global variables"
        /// <summary>
        /// Built in Page_Load from the query string and the request GUID. AddActivityInformation
        /// later adds the current activity's ids to it before building the popup buttons' encrypted
        /// query strings, so its contents change as activities are rendered.
        /// </summary>
        private QueryStringHelper objQueryStringHelper;
        /// <summary>
        /// The 1-based position of the activity being processed. BuildSecuences advances it, and it
        /// feeds the sequence column, the row style parity, the per-activity client ids and the
        /// last-activity check in GetActivityData.
        /// </summary>
        private int m_iSecuence;
        private long m_lInstanceID;
        private long m_lBussinessProcessID;
        private long m_lVersionID;
        /// <summary>
        /// Besides the query-string value, GetActivityData overwrites this field and m_lActivityID
        /// with each activity's SubProId and ActId.
        /// </summary>
        private long m_lSubProID;
        private long m_lActivityID;
        private long m_lNetID;
        private long m_lEntityID;
        private bool m_bDue;
        private string m_szEntityType;
        private string m_szOrganizationID;
        private string m_szOperationalUnitID;
        private string m_szProfileID;
        private string m_szUserID;
        private string m_szLanguageID;
        private string m_szActvityDescription;
        private string m_szStartedUserName;
        private string m_szFinishedUserName;
        private string m_szStartedUserMail;
        private string m_szFinishedUserMail;
        /// <summary>
        /// Text for the time column: the activity's duration, or the localized zFinished or
        /// zNotFinished text when no duration is computed.
        /// </summary>
        private string m_szDateElapsed;
        private string m_szDateActStarted;
        private string m_szDateActFinished;
        /// <summary>
        /// The due-to-finish difference as text. It is empty unless the activity is due and has a
        /// finish instance.
        /// </summary>
        private string m_szDueDifference;
        /// <summary>
        /// Per-activity ids of the form "tblAttributes_N" and "oRowInfoSecuence_N". They tie each
        /// client-side toggle to the element it shows or hides.
        /// </summary>
        private string m_szTableAttributesID;
        private string m_szRowInfoSecuencesID;
        /// <summary>
        /// Start date of the first activity only. It is set when m_iSecuence is 1 and that activity
        /// has a start instance, and AddBusinessProcessInfo shows it as the start.
        /// </summary>
        private string m_szDateProStarted;
        private string m_szBPElapsedTime;

        /// <summary>
        /// The trace XML returned by GetNodeTrace. GetActivityData counts its Activity elements to
        /// detect the last one.
        /// </summary>
        private XmlNode m_oNodeTrace;
        /// <summary>
        /// Attributes elements of the current activity's start and finish instances, which
        /// AddActivityAttributes compares side by side.
        /// </summary>
        private XmlNode m_oNodeStartedAttributes;
        private XmlNode m_oNodeFinishedAttributes;

        /// <summary>
        /// The span computed at the end of GetActivityData for the most recent activity. It is
        /// combined with m_oTimeSpanAmount for the elapsed-time summary.
        /// </summary>
        private TimeSpan m_oTimeSpanLast;
        /// <summary>
        /// Running sum of the start-to-finish durations of every activity whose two dates parse. It
        /// starts at zero on each new control instance, and ASP.NET creates a new instance per
        /// request.
        /// </summary>
        private TimeSpan m_oTimeSpanAmount;

        /// <summary>
        /// Holds the summary panel added after all activities. Its UniqueID is the base of the
        /// client ids the toggle scripts use.
        /// </summary>
        protected Panel pnlTextTrace;
        /// <summary>
        /// Receives two rows per activity from AddActivity: a visible summary row followed by a
        /// hidden detail row.
        /// </summary>
        protected HtmlTable tblSecuences;
        protected Label lblSecuenceHeader;
        protected Label lblActivityHeader;
        protected Label lblUserHeader;
        protected Label lblTimeHeader;
        #endregion

        #region "Public members"
        /// <summary>
        /// These properties wrap the instance fields. Page_Load fills them from the query string,
        /// and the service requests read them.
        /// </summary>
        public string LanguageID
        {
            get { return m_szLanguageID; }
            set { m_szLanguageID = value; }
        }

        public string UserID
        {
            get { return m_szUserID; }
            set { m_szUserID = value; }
        }

        public string ProfileID
        {
            get { return m_szProfileID; }
            set { m_szProfileID = value; }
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

        public long NetID
        {
            get { return m_lNetID; }
            set { m_lNetID = value; }
        }

        /// <summary>
        /// Shares m_lActivityID with GetActivityData, so once the trace is built it returns the
        /// last processed activity's ActId rather than the query-string value.
        /// </summary>
        public long ActivityID
        {
            get { return m_lActivityID; }
            set { m_lActivityID = value; }
        }

        /// <summary>
        /// Shares m_lSubProID with GetActivityData, so it likewise ends up holding the last
        /// processed activity's SubProId.
        /// </summary>
        public long SubProID
        {
            get { return m_lSubProID; }
            set { m_lSubProID = value; }
        }

        public long VersionID
        {
            get { return m_lVersionID; }
            set { m_lVersionID = value; }
        }

        public long BussinessProcessID
        {
            get { return m_lBussinessProcessID; }
            set { m_lBussinessProcessID = value; }
        }

        public long InstanceID
        {
            get { return m_lInstanceID; }
            set { m_lInstanceID = value; }
        }

        /// <summary>
        /// Page_Load sets this from GetNodeTrace before building rows, and GetActivityData reads it
        /// to count Activity elements.
        /// </summary>
        public XmlNode NodeTrace
        {
            get { return m_oNodeTrace; }
            set { m_oNodeTrace = value; }
        }

        public long EntityID
        {
            get { return m_lEntityID; }
            set { m_lEntityID = value; }
        }

        public string EntityType
        {
            get { return m_szEntityType; }
            set { m_szEntityType = value; }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Runs the whole render: it reads parameters, checks rights, sets the localized column
        /// headers, fetches the trace and builds the rows. The same steps run on the first load and
        /// on postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Get parameters from page
            objQueryStringHelper = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            // Each parameter is copied only when present. An absent one leaves its property at the
            // default: null for strings, 0 for ids.
            if (objQueryStringHelper.GetParam("OId") != null)
            {
                OrganizationID = objQueryStringHelper.GetParam("OId");
            }
            if (objQueryStringHelper.GetParam("UoId") != null)
            {
                OperationalUnitID = objQueryStringHelper.GetParam("UoId");
            }
            if (objQueryStringHelper.GetParam("PId") != null)
            {
                ProfileID = objQueryStringHelper.GetParam("PId");
            }
            if (objQueryStringHelper.GetParam("UId") != null)
            {
                UserID = objQueryStringHelper.GetParam("UId");
            }

            // Numeric ids go through Int64.Parse. It throws FormatException for non-numeric text
            // and OverflowException beyond the long range, and either one aborts the load.
            if (objQueryStringHelper.GetParam("InsId") != null)
            {
                InstanceID = Int64.Parse(objQueryStringHelper.GetParam("InsId"));
            }
            if (objQueryStringHelper.GetParam("PngId") != null)
            {
                BussinessProcessID = Int64.Parse(objQueryStringHelper.GetParam("PngId"));
            }
            if (objQueryStringHelper.GetParam("VersionId") != null)
            {
                VersionID = Int64.Parse(objQueryStringHelper.GetParam("VersionId"));
            }
            if (objQueryStringHelper.GetParam("SubProId") != null)
            {
                SubProID = Int64.Parse(objQueryStringHelper.GetParam("SubProId"));
            }
            if (objQueryStringHelper.GetParam("ActId") != null)
            {
                ActivityID = Int64.Parse(objQueryStringHelper.GetParam("ActId"));
            }
            if (objQueryStringHelper.GetParam("NetId") != null)
            {
                NetID = Int64.Parse(objQueryStringHelper.GetParam("NetId"));
            }
            if (objQueryStringHelper.GetParam("EntityId") != null)
            {
                EntityID = Int64.Parse(objQueryStringHelper.GetParam("EntityId"));
            }
            if (objQueryStringHelper.GetParam("EntityType") != null)
            {
                EntityType = objQueryStringHelper.GetParam("EntityType");
            }
            if (objQueryStringHelper.GetParam("Lng") != null)
            {
                LanguageID = objQueryStringHelper.GetParam("Lng");
            }

            // Rights are checked only after the parameters are read, because CheckRights sends
            // ProfileID.
            if (!CheckRights())
            {
                objQueryStringHelper.AddParam("ExecuteAction", "Yes");
                // Response.Redirect with only a URL ends the response, so the code below does not
                // run for a denied profile. The target gets the encrypted query string with
                // ExecuteAction=Yes added, plus the request GUID and ToolId=DG.
                Response.Redirect("cntAccessDeniedPart.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            }

            lblActivityHeader.Text = GetLocalResourceObject("zActivity").ToString();
            lblSecuenceHeader.Text = GetLocalResourceObject("zSecuence").ToString();
            lblTimeHeader.Text = GetLocalResourceObject("zTime").ToString();
            lblUserHeader.Text = GetLocalResourceObject("zUser").ToString();

            //Get the trace data
            if (EntityID != 0 && EntityType.Trim() != string.Empty)
            {
                // With a nonzero entity id and a non-blank entity type, the trace is requested
                // with ApplyOrder false. The && short-circuits, so EntityType is trimmed only when
                // EntityID is nonzero.
                NodeTrace = GetNodeTrace(false);
            }
            else
            {
                // Without an entity, the trace is requested with ApplyOrder true.
                NodeTrace = GetNodeTrace(true);
            }

            // NodeTrace is assigned before BuildSecuences runs, because GetActivityData counts
            // activities through the property, not through the argument.
            BuildSecuences(NodeTrace);
        }
        #endregion

        #region "Private methods"
        /// <summary>
        /// Calls ProfileGetRight for the current profile with group BPW and item TraceText. Access
        /// is granted only when the response body is exactly "1"; any other body, including an
        /// empty one, denies it.
        /// </summary>
        protected bool CheckRights()
        {
            PDGSClient applicationClient;
            InvokeSimpleRequest poRequest = new InvokeSimpleRequest();
            poRequest.MethodName = "ProfileGetRight";
            InvokeResponse poResponse;
            ParamList objParameters = new ParamList();
            objParameters.Add("ProfileID", ProfileID);
            objParameters.Add("GroupID", "BPW");
            objParameters.Add("ItemID", "TraceText");

            poRequest.ParamList = objParameters.ToString();
            applicationClient = new PDGSClient();
            try
            {
                // Open, Invoke and Close all sit inside the try, so any failure is passed to
                // ExceptionRedirecter.HandleException and then rethrown by the bare throw with its
                // stack trace intact.
                applicationClient.Open();
                poResponse = applicationClient.Invoke(poRequest);
                applicationClient.Close();
            }
            catch (Exception exc)
            {
                ExceptionRedirecter.HandleException(exc);
                throw;
            }

            if (poResponse.Body == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <param name="pApplyOrder">Si se aplica el orden: por el nodo EntID, EntType</param>
        protected XmlNode GetNodeTrace(bool pApplyOrder)
        {
            // Calls BusinessProcess|TraceTextGetByInsId with every id the part holds, the current
            // time as To, LogId 0 and the ApplyOrder flag. It then parses the trimmed response
            // body as XML.
            PDGSClient applicationClient;
            InvokeSimpleRequest poRequest = new InvokeSimpleRequest();
            poRequest.MethodName = "BusinessProcess|TraceTextGetByInsId";
            InvokeResponse poResponse;
            ParamList objParameters = new ParamList();                       
            objParameters.Add("OrgId", OrganizationID);
            objParameters.Add("UoId", OperationalUnitID);
            objParameters.Add("PrfId", ProfileID);
            objParameters.Add("UsrId", UserID);
            objParameters.Add("InsId", InstanceID);
            objParameters.Add("PngId", BussinessProcessID);
            objParameters.Add("VersionId", VersionID);
            objParameters.Add("SubProId", SubProID);
            objParameters.Add("ActId", ActivityID);
            objParameters.Add("NetId", NetID);
            objParameters.Add("EntId", EntityID);
            objParameters.Add("EntType", EntityType);
            // The custom format puts the day first and uses a 24-hour clock. In .NET custom
            // formats, '/' and ':' are still replaced by the current culture's date and time
            // separators.
            objParameters.Add("To", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            objParameters.Add("LogId", 0);
            objParameters.Add("LanguageId", LanguageID);
            objParameters.Add("ApplyOrder", pApplyOrder);

            poRequest.ParamList = objParameters.ToString();
            applicationClient = new PDGSClient();
            // Open happens before the try, so a failure to open propagates without passing through
            // HandleException.
            applicationClient.Open();
            try
            {
                poResponse = applicationClient.Invoke(poRequest);
                applicationClient.Close();

                XmlDocument poDocument = new XmlDocument();
                // Trim drops surrounding whitespace, which LoadXml would reject before an XML
                // declaration. A body that is not well-formed XML throws XmlException, which the
                // catch below hands on and rethrows.
                poDocument.LoadXml(poResponse.Body.Trim());

                // Returns the document's first child node. BuildSecuences searches it with
                // '//Activity', which starts at the document root, so every Activity element in
                // the response is found whichever child this is.
                return poDocument.FirstChild;
            }
            catch (Exception exc)
            {
                ExceptionRedirecter.HandleException(exc);
                throw;
            }
        }

        protected void BuildSecuences(XmlNode poNodeTrace)
        {
            // The counter is reset before the loop and incremented before each activity is
            // processed, so the first Activity is number 1.
            m_iSecuence = 0;
            foreach (XmlNode oNodeActivity in poNodeTrace.SelectNodes("//Activity"))
            {
                m_iSecuence++;
                
                // GetActivityData must run before AddActivity. It fills the shared fields that
                // AddActivity and its helpers read, replacing the previous activity's values.
                GetActivityData(oNodeActivity);
                AddActivity();
            }
            // Added after the loop so the summary sees the first activity's start, the last
            // activity's finish and the full m_oTimeSpanAmount.
            pnlTextTrace.Controls.Add(AddBusinessProcessInfo());
        }

        /// <summary>
        /// Reads one Activity element into the instance fields. The finish-side fields are cleared
        /// first, so an activity without a finish instance does not show the previous activity's
        /// finish.
        /// </summary>
        protected void GetActivityData(XmlNode poNodeActivity)
        {
            XmlNode oNodeInstance;
            DateTime oDate = DateTime.Now;
            DateTime oStartedDateTime, oFinishedDateTime, oDueDateTime;
            TimeSpan oTimeSpan = new TimeSpan();

            m_szDateActStarted = string.Empty;
            m_szDateActFinished = string.Empty;
            m_szFinishedUserName = string.Empty;
            m_szFinishedUserMail = string.Empty;
            m_oNodeFinishedAttributes = null;
            m_szDueDifference = string.Empty;
            decimal lTimeValue;
            string szDateBPStarted = string.Empty;
            string szDateBPFinished = string.Empty;
            // SubProId and ActId must exist and be numeric. SelectSingleNode returns null for a
            // missing node, and reading InnerText on null throws NullReferenceException.
            m_lSubProID = Int64.Parse(poNodeActivity.SelectSingleNode("Properties/SubProId").InnerText.Trim());
            m_lActivityID = Int64.Parse(poNodeActivity.SelectSingleNode("Properties/ActId").InnerText.Trim());

            // An Instance with Action '1' supplies the start data, and one with Action '0'
            // supplies the finish data. When several instances match, SelectSingleNode takes the
            // first in document order.
            oNodeInstance = poNodeActivity.SelectSingleNode("Instances/Instance[Action='1']");
            if (oNodeInstance != null)
            {
                // This raw Date text is replaced below by the value built from DateEx, so the
                // displayed start comes from DateValue and TimeValue.
                m_szDateActStarted = oNodeInstance.SelectSingleNode("Date").InnerText.Trim();

                string Date = oNodeInstance.SelectSingleNode("DateEx/DateValue").InnerText.Trim();
                string Time=oNodeInstance.SelectSingleNode("DateEx/TimeValue").InnerText.Trim();

                // MergeDateTime joins the day number and the time digits into one OLE Automation
                // value. For example, DateValue "45000" with TimeValue "5" gives 45000.5, which
                // FromOADate turns into noon of that day; ToString then formats it in the server
                // culture.
                lTimeValue = MergeDateTime(Date,Time);
                m_szDateActStarted = DateTime.FromOADate((double)lTimeValue).ToString();
                if (m_iSecuence == 1)
                {
                    m_szDateProStarted = m_szDateActStarted;
                }

                // Built as LastName, a comma and a space, then FirstName; for example, LastName
                // "X" and FirstName "Y" give "X, Y".
                m_szStartedUserName = oNodeInstance.SelectSingleNode("UsrProperties/LastName").InnerText.Trim() + ", " + oNodeInstance.SelectSingleNode("UsrProperties/FirstName").InnerText.Trim();
                m_szStartedUserMail = oNodeInstance.SelectSingleNode("UsrProperties/EMail").InnerText.Trim();
                if (m_szStartedUserName == string.Empty)
                {
                    m_szStartedUserName = "&nbsp;";
                }

                // Kept for AddActivityAttributes. It is null when the start instance has no
                // Attributes child.
                m_oNodeStartedAttributes = oNodeInstance.SelectSingleNode("Attributes");
            }

            oNodeInstance = poNodeActivity.SelectSingleNode("Instances/Instance[Action='0']");
            if (oNodeInstance != null)
            {
                m_szDateActFinished = oNodeInstance.SelectSingleNode("Date").InnerText.Trim();

                string Date = oNodeInstance.SelectSingleNode("DateEx/DateValue").InnerText.Trim();
                string Time = oNodeInstance.SelectSingleNode("DateEx/TimeValue").InnerText.Trim();

                lTimeValue = MergeDateTime(Date, Time);
                m_szDateActFinished = DateTime.FromOADate((double)lTimeValue).ToString();

                m_szFinishedUserName = oNodeInstance.SelectSingleNode("UsrProperties/LastName").InnerText.Trim() + ", " + oNodeInstance.SelectSingleNode("UsrProperties/FirstName").InnerText.Trim();
                m_szFinishedUserMail = oNodeInstance.SelectSingleNode("UsrProperties/EMail").InnerText.Trim();
                if (m_szFinishedUserName == string.Empty)
                {
                    m_szFinishedUserName = "&nbsp;";
                }
                m_oNodeFinishedAttributes = oNodeInstance.SelectSingleNode("Attributes");
            }

            // ActDescription is required. It is trimmed here and HTML-encoded wherever AddActivity
            // and AddActivityInformation display it.
            m_szActvityDescription = poNodeActivity.SelectSingleNode("Properties/ActDescription").InnerText.Trim();

            // A duration needs both dates. For example, a start of 09:15 and a finish of 11:45 on
            // the same day give 2:30, shown as "2 zHours 30 zMinutes" with the localized words,
            // and that 2:30 is added to m_oTimeSpanAmount.
            if (m_szDateActStarted != string.Empty && m_szDateActFinished != string.Empty)
            {
                // Both strings come from DateTime.ToString in the current culture, which
                // DateTime.Parse reads back to the second. The TryParse calls guard the Parse
                // calls, and their shared out variable is only a discard.
                if (DateTime.TryParse(m_szDateActStarted, out oDate) && DateTime.TryParse(m_szDateActFinished, out oDate))
                {
                    oStartedDateTime = DateTime.Parse(m_szDateActStarted);
                    oFinishedDateTime = DateTime.Parse(m_szDateActFinished);
                    oTimeSpan = oFinishedDateTime.Subtract(oStartedDateTime);
                    m_oTimeSpanAmount = m_oTimeSpanAmount + oTimeSpan;
                    m_szDateElapsed = TimeToString(oTimeSpan);
                }
            }
            else if (m_szDateActFinished != string.Empty)
            {
                // When there is a finish date but no start instance, the localized zFinished text
                // is shown instead of a duration.
                m_szDateElapsed = GetLocalResourceObject("zFinished").ToString();
            }
            else
            {
                // When there is no finish instance, whether the activity started or not,
                // zNotFinished is shown.
                m_szDateElapsed = GetLocalResourceObject("zNotFinished").ToString();
            }

            // Properties/Due must exist. Only the exact text "1" marks the activity as due, which
            // later turns its time cell red and adds the due row and due panel.
            if (poNodeActivity.SelectSingleNode("Properties/Due").InnerText.Trim() == "1")
            {
                m_bDue = true;
            }
            else
            {
                m_bDue = false;
            }

            if (m_bDue)
            {
                string Date = poNodeActivity.SelectSingleNode("Properties/DueLog/DueTime/DateValue").InnerText.Trim();
                string Time = poNodeActivity.SelectSingleNode("Properties/DueLog/DueTime/TimeValue").InnerText.Trim();

                // The due moment is built from DueLog/DueTime the same way as the instance dates.
                oDueDateTime = DateTime.FromOADate((double)MergeDateTime(Date, Time));

                // The difference is finish minus due. Finishing at 11:30 against a 10:00 due gives
                // "1 zHours 30 zMinutes", while finishing before the due gives negative parts,
                // such as "-30 zMinutes".
                if (m_szDateActFinished.Trim() != string.Empty)
                {
                    oFinishedDateTime = DateTime.Parse(m_szDateActFinished);
                    oTimeSpan = oFinishedDateTime.Subtract(oDueDateTime);
                    m_szDueDifference = TimeToString(oTimeSpan);
                }
            }

            //calculated the elapsed time
            if (szDateBPStarted.Trim() == String.Empty)
            {
                // szDateBPStarted is a local set empty above, so here it takes this activity's
                // start date.
                szDateBPStarted = m_szDateActStarted;
            }
            // Only the last Activity in NodeTrace supplies a finish date for this span; for every
            // earlier activity, szDateBPFinished stays empty.
            if (m_iSecuence == NodeTrace.SelectNodes("//Activity").Count)
            {
                szDateBPFinished = m_szDateActFinished;
            }
            // Without a finish date, the span runs from the start to now, so an activity started 3
            // hours ago gives about 3:00. When both dates parse, the span is finish minus start.
            if (szDateBPFinished == string.Empty)
            {
                if (DateTime.TryParse(szDateBPStarted, out oDate))
                {
                    oTimeSpan = DateTime.Now.Subtract(DateTime.Parse(szDateBPStarted));
                }
            }
            else if (DateTime.TryParse(szDateBPStarted, out oDate) && DateTime.TryParse(szDateBPFinished, out oDate))
            {
                oTimeSpan = DateTime.Parse(szDateBPFinished).Subtract(DateTime.Parse(szDateBPStarted));
            }

            m_szBPElapsedTime = TimeToString(oTimeSpan);

            // After the loop, m_oTimeSpanLast holds the last activity's span, which
            // AddBusinessProcessInfo adds to m_oTimeSpanAmount.
            m_oTimeSpanLast = oTimeSpan;
        }

        /// <summary>
        /// Appends the visible row for the current activity and, right after it, a hidden row
        /// holding the detail panel from AddActivityInformation. The visible row shows an expander
        /// image with the sequence number, the description, the finishing user and the time.
        /// </summary>
        protected void AddActivity()
        {
            HtmlTableRow oRow = new HtmlTableRow();
            HtmlTableCell oCellSecuence;
            HtmlTableCell oCellActDesc;
            HtmlTableCell oCellUser;
            HtmlTableCell oCellTime;
            HyperLink oHyperLinkUser;
            Image oImage;
            string szRowClass;
            
            // Odd sequences get ListRowStyle and even ones ListAlternatingStyle, so rows 1, 2 and
            // 3 render as row, alternating, row.
            if (m_iSecuence % 2 == 0)
            {
                szRowClass = "ListAlternatingStyle";
            }
            else {
                szRowClass = "ListRowStyle";
            }

            oRow.Attributes.Add("class", szRowClass);

            oImage = new Image();
            oImage.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/btnPlus_16.gif";
            oImage.ImageAlign = ImageAlign.AbsMiddle;
            oImage.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
            m_szRowInfoSecuencesID = "oRowInfoSecuence_" + m_iSecuence.ToString();
            // Builds the hidden row's client id: the naming-container part of pnlTextTrace's
            // UniqueID, with '$' turned into '_', plus the row id. For example, the UniqueID
            // 'ctl00$wp$pnlTextTrace' gives 'ctl00_wp_oRowInfoSecuence_3' for the third activity.
            string szUniqueID = pnlTextTrace.UniqueID.Replace(pnlTextTrace.ID, string.Empty).Replace("$", "_") + m_szRowInfoSecuencesID;
            // A click toggles that row and swaps the image between the minus and plus icons. The
            // trailing return false stops the default action.
            oImage.Attributes.Add("onclick", "javascript:ShowHideObjectPlus('" + szUniqueID + "', this, '../App_Themes/" + Page.Theme + "/Images/btnMinus_16.gif', '../App_Themes/" + Page.Theme + "/Images/btnPlus_16.gif');return false");

            //Secuences
            oCellSecuence = new HtmlTableCell();
            oCellSecuence.Controls.Add(oImage);
            oCellSecuence.Controls.Add(new LiteralControl(" "));
            oCellSecuence.Controls.Add(new LiteralControl(m_iSecuence.ToString()));
            oRow.Cells.Add(oCellSecuence);

            //Description
            oCellActDesc = new HtmlTableCell();
            // The description is HTML-encoded first, because a LiteralControl renders its text
            // as-is.
            oCellActDesc.Controls.Add(new LiteralControl(Server.HtmlEncode(m_szActvityDescription)));
            oRow.Cells.Add(oCellActDesc);

            oImage = new Image();
            oImage.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/Mail.gif";
            oImage.ImageAlign = ImageAlign.AbsMiddle;


            //User finished
            oCellUser = new HtmlTableCell();
            oCellUser.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oCellUser.Controls.Add(oImage);
            oHyperLinkUser = new HyperLink();
            // The finishing user's name links to a mailto address with that user's e-mail. When
            // there is no finish instance, both are empty.
            oHyperLinkUser.Text = Server.HtmlEncode(m_szFinishedUserName);
            oHyperLinkUser.NavigateUrl = "mailto:" + m_szFinishedUserMail;
            oCellUser.Controls.Add(new LiteralControl(" "));
            oCellUser.Controls.Add(oHyperLinkUser);
            oRow.Cells.Add(oCellUser);

            //Time elapsed
            oCellTime = new HtmlTableCell();
            // A due activity gets red time text. The color depends only on the Due flag, not on
            // the difference between the finish and due times.
            if (m_bDue)
            {
                oCellTime.Style.Add(HtmlTextWriterStyle.Color, "Red");
            }
            oCellTime.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oCellTime.Controls.Add(new LiteralControl(m_szDateElapsed));
            oRow.Cells.Add(oCellTime);

            tblSecuences.Rows.Add(oRow);

            //Add row for activity information and add it
            HtmlTableRow oInfoRow = new HtmlTableRow();
            oInfoRow.ID = m_szRowInfoSecuencesID;
            // The row stays hidden until the expander image toggles it on the client.
            oInfoRow.Style.Add(HtmlTextWriterStyle.Display, "none");
            HtmlTableCell oCellInfo = new HtmlTableCell();
            // The cell spans 8 columns, so the detail panel takes the full width of the table row.
            oCellInfo.ColSpan = 8;
            oCellInfo.Controls.Add(AddActivityInformation());
            oInfoRow.Cells.Add(oCellInfo);
            tblSecuences.Rows.Add(oInfoRow);
        }

        /// <summary>
        /// Builds the detail panel for the current activity. A header carries the action buttons; a
        /// label and value table lists the ids, description, start and finish users and due
        /// difference; then come the optional attributes table and due panel.
        /// </summary>
        protected Panel AddActivityInformation()
        {
            HtmlTable oTable;
            HtmlTableRow oRow;
            HtmlTableRow oEmptyRow;
            HtmlTableCell oCellHeader = new HtmlTableCell();
            HtmlTableCell oCell;
            Label oLabel = new Label();
            oLabel.Font.Bold = true;
            oLabel.Text = Server.HtmlEncode(m_szActvityDescription);
            oCellHeader.Controls.Add(new LiteralControl(GetLocalResourceObject("zActivityInformation").ToString()));
            oCellHeader.Controls.Add(oLabel);
            oRow = new HtmlTableRow();
            oRow.Attributes.Add("class", "pnlHeader");
            oRow.Cells.Add(oCellHeader);

            oCell = new HtmlTableCell();
            oCell.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
            Button oButtonAttributes = new Button();
            oButtonAttributes.Text = GetLocalResourceObject("zAttributes").ToString();
            oButtonAttributes.SkinID = "FilterLong";
            // The attributes table id is set here and read by AddActivityAttributes, which this
            // method calls further down, so this assignment must come first.
            m_szTableAttributesID = "tblAttributes_" + m_iSecuence.ToString();
            string szUniqueID = pnlTextTrace.UniqueID.Replace(pnlTextTrace.ID, string.Empty).Replace("$", "_") + m_szTableAttributesID;
            // The Attributes button only toggles the hidden attributes table on the client; the
            // return false prevents a postback.
            oButtonAttributes.OnClientClick = "javascript:ShowHideObject('" + szUniqueID + "');return false";
            oCell.Controls.Add(oButtonAttributes);
            // HtmlDecode turns the two entities into two non-breaking space characters that
            // separate the buttons.
            oCell.Controls.Add(new LiteralControl(Server.HtmlDecode("&nbsp;&nbsp;")));

            //Profiles - Users button
            Button oButtonProfilesUsers = new Button();
            oButtonProfilesUsers.Text = GetLocalResourceObject("zProfilesUsers").ToString();
            oButtonProfilesUsers.SkinID = "FilterLong";
            // These parameters go into the shared helper, so the encrypted query strings of both
            // popup buttons carry this activity's ids. SubProID and ActivityID here return the
            // values GetActivityData just set.
            objQueryStringHelper.AddParam("PngId", BussinessProcessID.ToString());
            objQueryStringHelper.AddParam("VersionId", VersionID.ToString());
            objQueryStringHelper.AddParam("PngDesc", string.Empty);
            objQueryStringHelper.AddParam("SubProId", SubProID.ToString());
            objQueryStringHelper.AddParam("ActId", ActivityID.ToString());
            objQueryStringHelper.AddParam("ActDesc", m_szActvityDescription);
            objQueryStringHelper.AddParam("Lng", LanguageID);
            // UserID from the session's Query object is added only when the session holds one with
            // a non-null UserID.
            if (Session["Query"] != null)
            {
                if (((Query)Session["Query"]).UserID != null)
                {
                    objQueryStringHelper.AddParam("UserID", ((Query)Session["Query"]).UserID.ToString());
                }
            }
            // The GUID is URL-encoded and then JavaScript-string-encoded because it sits inside a
            // quoted string in the click script. The popup opens 800 wide and 600 high, with
            // scrollbars.
            oButtonProfilesUsers.OnClientClick = "javascript:window.open('cntActivityProfilesUsers.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
            oCell.Controls.Add(oButtonProfilesUsers);
            oCell.Controls.Add(new LiteralControl(Server.HtmlDecode("&nbsp;&nbsp;")));

            //Documentation button
            Button oButtonDocumentation = new Button();
            oButtonDocumentation.Text = GetLocalResourceObject("zDocumentation").ToString();
            oButtonDocumentation.SkinID = "FilterLong";
            // Uses the same helper state as the previous button, so both popups receive the same
            // parameters.
            oButtonDocumentation.OnClientClick = "javascript:window.open('cntActivityDocumentation.aspx" + objQueryStringHelper.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
            oCell.Controls.Add(oButtonDocumentation);



            oRow.Cells.Add(new HtmlTableCell());
            oRow.Cells.Add(oCell);
            // A blank cell is added and then removed at index 1, which leaves the header cell
            // followed by the button cell.
            oRow.Cells.Remove(oRow.Cells[1]);

            HtmlTable oTblInfo = new HtmlTable();
            oTblInfo.CellSpacing = 1;
            HtmlTableRow oInfoRow = new HtmlTableRow();
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "label");
            oCell.InnerText = GetLocalResourceObject("zSubProIDActID").ToString();
            oInfoRow.Cells.Add(oCell);
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "text");
            // HtmlDecode of '&nbsp;' puts one non-breaking space before the text, and InnerText
            // then HTML-encodes the value. For example, SubProId 2 and ActId 15 show as " 2 / 15".
            oCell.InnerText = Server.HtmlDecode("&nbsp;") + m_lSubProID.ToString() + " / " + m_lActivityID.ToString();
            oInfoRow.Cells.Add(oCell);
            oTblInfo.Rows.Add(oInfoRow);
            oInfoRow = new HtmlTableRow();
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "label");
            oCell.InnerText = GetLocalResourceObject("zActivityDescription").ToString();
            oInfoRow.Cells.Add(oCell);
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "text");
            oCell.InnerText = Server.HtmlDecode("&nbsp;") + m_szActvityDescription;
            oInfoRow.Cells.Add(oCell);
            oTblInfo.Rows.Add(oInfoRow);
            oInfoRow = new HtmlTableRow();
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "label");
            oCell.InnerText = GetLocalResourceObject("zInitUser").ToString();
            oInfoRow.Cells.Add(oCell);
            oCell = new HtmlTableCell();
            oCell.Attributes.Add("class", "text");
            // InnerText sets the date and separator text, and the mailto link added afterwards
            // follows it in the same cell.
            oCell.InnerText = Server.HtmlDecode("&nbsp;") + m_szDateActStarted + " / ";
            HyperLink oLink = new HyperLink();
            oLink.Text = Server.HtmlEncode(m_szStartedUserName);
            oLink.NavigateUrl = "mailto:" + m_szStartedUserMail;
            oCell.Controls.Add(oLink);
            oLink = null;
            oInfoRow.Cells.Add(oCell);
            oTblInfo.Rows.Add(oInfoRow);

            // The finish row appears only when the activity has a finish instance.
            if (m_szDateActFinished != string.Empty)
            {
                oInfoRow = new HtmlTableRow();
                oCell = new HtmlTableCell();
                oCell.Attributes.Add("class", "label");
                oCell.InnerText = GetLocalResourceObject("zFinishUser").ToString();
                oInfoRow.Cells.Add(oCell);
                oCell = new HtmlTableCell();
                oCell.Attributes.Add("class", "text");
                oCell.InnerText = Server.HtmlDecode("&nbsp;") + m_szDateActFinished + " / ";
                oLink = new HyperLink();
                oLink.Text = Server.HtmlEncode(m_szFinishedUserName);
                oLink.NavigateUrl = "mailto:" + m_szFinishedUserMail;
                oCell.Controls.Add(oLink);
                oLink = null;
                oInfoRow.Cells.Add(oCell);
                oTblInfo.Rows.Add(oInfoRow);
            }

            // The due row shows m_szDueDifference, which stays empty for a due activity that has
            // no finish.
            if (m_bDue)
            {
                oInfoRow = new HtmlTableRow();
                oCell = new HtmlTableCell();
                oCell.Attributes.Add("class", "label");
                oCell.InnerText = GetLocalResourceObject("zDueTime").ToString();
                oInfoRow.Cells.Add(oCell);
                oCell = new HtmlTableCell();
                oCell.Attributes.Add("class", "text");
                oCell.InnerText = Server.HtmlDecode("&nbsp;") + m_szDueDifference;
                oInfoRow.Cells.Add(oCell);
                oTblInfo.Rows.Add(oInfoRow);
            }

            oTable = new HtmlTable();
            oTable.Attributes.Add("class", "pnlHeader");
            oTable.Style.Add(HtmlTextWriterStyle.Width, "100%");

            oTable.Rows.Add(oRow);


            //Activity information panel
            HtmlTable oInfoTbl = new HtmlTable();
            oInfoTbl.Style.Add(HtmlTextWriterStyle.Width, "100%");
            HtmlTableRow oInfoTblRow = new HtmlTableRow();
            HtmlTableCell oCellInfo = new HtmlTableCell();
            HtmlTableCell oCellInfo2 = new HtmlTableCell();
            oInfoTblRow.Cells.Add(oCellInfo);
            oInfoTblRow.Cells.Add(oCellInfo2);

            Panel oPanelInfoTable = new Panel();
            oPanelInfoTable.CssClass = "tblFooter";
            oPanelInfoTable.Controls.Add(oTblInfo);

            Panel oPanel = new Panel();
            oPanel.Controls.Add(oTable);
            oPanel.Controls.Add(oPanelInfoTable);
            
            // The attributes table is added only when both the start and the finish have
            // Attributes. The due panel is added only for due activities whose service call
            // returned data.
            HtmlTable oTableAttributes = AddActivityAttributes();
            if (oTableAttributes != null)
                oPanel.Controls.Add(oTableAttributes);
            if (m_bDue)
            {
                Panel oPanelDueInfo = AddActivityDueInfo();
                if (oPanelDueInfo != null)
                    oPanel.Controls.Add(oPanelDueInfo);
            }

            return oPanel;
        }

        /// <summary>
        /// Returns null unless both the start and the finish Attributes nodes are set. Otherwise it
        /// builds a hidden table, toggled by the Attributes button through m_szTableAttributesID,
        /// with a header row and one row per start attribute showing its id, start value, finish
        /// value and an empty fourth cell.
        /// </summary>
        protected HtmlTable AddActivityAttributes()
        {
            if (m_oNodeStartedAttributes == null || m_oNodeFinishedAttributes == null)
            {
                return null;
            }

            HtmlTable oTable = new HtmlTable();
            oTable.Attributes.Add("class", "dataShower");
            oTable.ID = m_szTableAttributesID;
            oTable.Style.Add(HtmlTextWriterStyle.Display, "none");
            oTable.CellPadding = 0;
            oTable.CellSpacing = 1;

            HtmlTableRow oRow = new HtmlTableRow();
            HtmlTableRow oRowAttribute = new HtmlTableRow();
            HtmlTableCell oCell = new HtmlTableCell();
            Image oImage = new Image();
            oImage.ImageAlign = ImageAlign.AbsMiddle;
            oImage.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/trace/BPAttribute.gif";

            oCell.Width = "25%";
            oCell.Align = "center";
            oCell.Controls.Add(oImage);
            oCell.Controls.Add(new LiteralControl(" "));
            oCell.Controls.Add(new LiteralControl(GetLocalResourceObject("zAttribute").ToString()));

            HtmlTableCell oCellInitValue = new HtmlTableCell();
            oCellInitValue.Width = "25%";
            oCellInitValue.Align = "center";
            oCellInitValue.InnerText = GetLocalResourceObject("zInit").ToString();

            HtmlTableCell oCellFinishValue = new HtmlTableCell();
            oCellFinishValue.Width = "25%";
            oCellFinishValue.Align = "center";
            oCellFinishValue.InnerText = GetLocalResourceObject("zFinish").ToString();

            HtmlTableCell oCellChanged = new HtmlTableCell();

            oRow.Cells.Add(oCell);
            oRow.Cells.Add(oCellInitValue);
            oRow.Cells.Add(oCellFinishValue);
            oRow.Cells.Add(oCellChanged);
            oRow.Style.Add(HtmlTextWriterStyle.BackgroundColor, "#e4e4e4");
            oTable.Rows.Add(oRow);

            string szAtrId;
            string szAtrInitValue;
            string szAtrFinishValue;

            // Rows follow the start instance's attributes, so an attribute present only in the
            // finish Attributes gets no row.
            foreach (XmlNode oNode in m_oNodeStartedAttributes.ChildNodes)
            {
                bool bAttrMatch = true;

                oRowAttribute = new HtmlTableRow();
                oRowAttribute.Cells.Add(new HtmlTableCell());
                oRowAttribute.Cells.Add(new HtmlTableCell());
                oRowAttribute.Cells.Add(new HtmlTableCell());
                oRowAttribute.Cells.Add(new HtmlTableCell());
                oRowAttribute.Cells[0].Style.Add(HtmlTextWriterStyle.BackgroundColor, "#e4e4e4");

                szAtrId = oNode.SelectSingleNode("AtrId").InnerText.Trim();
                oRowAttribute.Cells[0].InnerText = szAtrId;

                szAtrInitValue = oNode.SelectSingleNode("AtrValue").InnerText.Trim();
                oRowAttribute.Cells[1].InnerText = szAtrInitValue;

                // The finish value is found by matching AtrId. When nothing matches, the finish
                // cell stays empty and the row is not marked.
                if (m_oNodeFinishedAttributes.SelectSingleNode("Attribute[AtrId='" + szAtrId + "']") != null)
                {
                    szAtrFinishValue = m_oNodeFinishedAttributes.SelectSingleNode("Attribute[AtrId='" + szAtrId + "']").SelectSingleNode("AtrValue").InnerText.Trim();
                    oRowAttribute.Cells[2].InnerText = szAtrFinishValue;
                    // Trimmed values are compared as ordinal strings, so "5" and "5.0" count as
                    // different and turn the finish value red.
                    if (szAtrInitValue.Trim() != szAtrFinishValue.Trim())
                    {
                        bAttrMatch = false;
                    }
                }

                if (!bAttrMatch)
                {
                    oRowAttribute.Cells[2].Style.Add(HtmlTextWriterStyle.Color, "red");
                }

                oTable.Rows.Add(oRowAttribute);
            }

            return oTable;
        }

        /// <summary>
        /// Fetches the current activity's due definition from BusinessProcess|ActivityDueGetOneNode
        /// and renders it as a header table plus a grid. The grid shows the due amount with its
        /// unit, then the start and end work times per day. Returns null when the service body is
        /// empty.
        /// </summary>
        protected Panel AddActivityDueInfo()
        {
            PDGSClient oClient;
            InvokeSimpleRequest poRequest;
            InvokeResponse poResponse;
            XmlDocument oDocument;
            HtmlTable oTable, oTableInfo;
            HtmlTableRow oRow;
            HtmlTableCell oCellHeader = new HtmlTableCell();
            oCellHeader.InnerText = GetLocalResourceObject("zDueInfo").ToString();

            oRow = new HtmlTableRow();
            oRow.Attributes.Add("class", "pnlHeader");
            oRow.Cells.Add(oCellHeader);

            oTable = new HtmlTable();
            oTable.Attributes.Add("class", "pnlHeader");
            oTable.Style.Add(HtmlTextWriterStyle.Width, "100%");

            oTable.Rows.Add(oRow);

            poRequest = new InvokeSimpleRequest();

            ParamList objParameters = new ParamList();
            objParameters.Add("PngId", BussinessProcessID);
            objParameters.Add("VersionId", VersionID);
            objParameters.Add("ActId", ActivityID);
            // NodeBPDef is sent as the literal text "null".
            objParameters.Add("NodeBPDef", "null");

            poRequest.ParamList = objParameters.ToString();
            poRequest.MethodName = "BusinessProcess|ActivityDueGetOneNode";
            oClient = new PDGSClient();

            oDocument = new XmlDocument();

            try
            {
                oClient.Open();
                poResponse = oClient.Invoke(poRequest);

                oClient.Close();

                // An empty body means there is no due definition, and the caller then adds
                // nothing. A non-empty body that is not well-formed XML throws from LoadXml, and
                // the exception propagates.
                if (poResponse.Body != string.Empty)
                {
                    oDocument.LoadXml(poResponse.Body);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                throw;
            }

            oTableInfo = new HtmlTable();
            oTableInfo.CellSpacing = 1;

            oRow = new HtmlTableRow();
            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            oCellHeader.InnerText = GetLocalResourceObject("zDueDateTime").ToString();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            // DueTime and UnitDueTime are each optional. For example, DueTime 8 with UnitDueTime 2
            // shows "8" followed by the localized zDays text.
            if (oDocument.SelectSingleNode("Due/DueTime") != null)
            {
                oCellHeader.InnerText = oDocument.SelectSingleNode("Due/DueTime").InnerText;
            }
            if (oDocument.SelectSingleNode("Due/UnitDueTime") != null)
            {
                oCellHeader.InnerText = oCellHeader.InnerText + " " + UnitToString(int.Parse(oDocument.SelectSingleNode("Due/UnitDueTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            // Empty cells pad the row after the value cell.
            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);




            //DAYS

            oRow = new HtmlTableRow();
            // The header row holds a label cell, then seven day-name columns from zSunday to
            // zSaturday at 12% width each, then an empty trailing cell.
            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            oCellHeader.InnerText = GetLocalResourceObject("zWorksDays").ToString();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            Label oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zSunday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zMonday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zTuesday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zWednesday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zThursday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zFriday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            oLabel.Text = GetLocalResourceObject("zSaturday").ToString();
            oLabel.Font.Bold = true;
            oCellHeader.Controls.Add(oLabel);
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.Width, "12%");
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);

            oRow = new HtmlTableRow();
            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            oCellHeader.InnerText = GetLocalResourceObject("zTimeInitWork").ToString();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            // Start times fill the day columns in WeekPosition order 2, 3, 4, 5, 6, 7 and then 1.
            // A missing WorkDay or StartWorkTime leaves its cell blank.
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='2']/StartWorkTime") != null)
            {
                // TimeLongToDateTime reads the digits as a fraction of a day, so 375 becomes 0.375
                // and is shown as 09:00:00.
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='2']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='3']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='3']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='4']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='4']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='5']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='5']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='6']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='6']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='7']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='7']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='1']/StartWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='1']/StartWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);







            // End times use the same column order and conversion, read from EndWorkTime.
            oRow = new HtmlTableRow();
            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            oCellHeader.InnerText = GetLocalResourceObject("zTimeFinishWork").ToString();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='2']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='2']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='3']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='3']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='4']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='4']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='5']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='5']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='6']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='6']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='7']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='7']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oCellHeader.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            if (oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='1']/EndWorkTime") != null)
            {
                oCellHeader.InnerText = TimeLongToDateTime(0, long.Parse(oDocument.SelectSingleNode("Due/WorkDays/WorkDay[WeekPosition='1']/EndWorkTime").InnerText));
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);

            // Uses the same header-plus-footer panel layout as the other detail panels: a
            // pnlHeader table followed by a tblFooter panel.
            Panel poPanelInfoTable = new Panel();
            poPanelInfoTable.CssClass = "tblFooter";
            poPanelInfoTable.Controls.Add(oTableInfo);

            Panel oPanel = new Panel();
            oPanel.Controls.Add(oTable);
            oPanel.Controls.Add(poPanelInfoTable);
            return oPanel;
        }

        /// <summary>
        /// Builds the summary panel that BuildSecuences adds after all activities, from the fields
        /// the loop left behind. It shows a header, the start, an optional end and the elapsed
        /// time.
        /// </summary>
        protected Panel AddBusinessProcessInfo()
        {
            HtmlTable oTable;
            HtmlTableRow oRow;
            HtmlTableCell oCellHeader;
            Label oLabel;
            string sEntIdent;

            // Without an entity id, the header is the localized process caption. With one, it is
            // the entity type text, and the start and end labels switch from process wording to
            // activity wording.
            if (m_lEntityID == 0)
            {
                sEntIdent = GetLocalResourceObject("zBPInfo").ToString();
            }
            else
            {
                sEntIdent = m_szEntityType;
            }

            oCellHeader = new HtmlTableCell();
            oCellHeader.InnerText = sEntIdent;

            oRow = new HtmlTableRow();
            oRow.Attributes.Add("class", "pnlHeader");
            oRow.Cells.Add(oCellHeader);

            oTable = new HtmlTable();
            oTable.Attributes.Add("class", "pnlHeader");
            oTable.Style.Add(HtmlTextWriterStyle.Width, "100%");

            oTable.Rows.Add(oRow);

            HtmlTable oTableInfo = new HtmlTable();
            oTableInfo.CellSpacing = 1;
            oTableInfo.Attributes.Add("class", "dataShower");

            oRow = new HtmlTableRow();
            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            if (m_lEntityID == 0)
            {
                oCellHeader.InnerText = GetLocalResourceObject("zBPStart").ToString();
            }
            else
            {
                oCellHeader.InnerText = GetLocalResourceObject("zActivitityStart").ToString();
            }
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            // m_szDateProStarted comes from the first activity's start instance.
            oLabel.Text = m_szDateProStarted;
            oLabel.Font.Bold = true;
            oCellHeader.Attributes.Add("class", "text");
            oCellHeader.Controls.Add(oLabel);
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);

            // m_szDateActFinished holds the last activity's finish. When that activity has no
            // finish instance, the end row is left out.
            if (m_szDateActFinished != string.Empty)
            {
                oRow = new HtmlTableRow();
                oCellHeader = new HtmlTableCell();
                oCellHeader.Attributes.Add("class", "label");
                if (m_lEntityID == 0)
                {
                    oCellHeader.InnerText = GetLocalResourceObject("zBPEnd").ToString();
                }
                else
                {
                    oCellHeader.InnerText = GetLocalResourceObject("zActivityEnd").ToString();
                }
                oRow.Cells.Add(oCellHeader);

                oCellHeader = new HtmlTableCell();
                oLabel = new Label();
                oLabel.Text = m_szDateActFinished;
                oLabel.Font.Bold = true;
                oCellHeader.Attributes.Add("class", "text");
                oCellHeader.Controls.Add(oLabel);
                oRow.Cells.Add(oCellHeader);

                oTableInfo.Rows.Add(oRow);
            }

            oRow = new HtmlTableRow();


            oCellHeader = new HtmlTableCell();
            oCellHeader.Attributes.Add("class", "label");
            oCellHeader.InnerText = GetLocalResourceObject("zElapsedTime").ToString();
            oRow.Cells.Add(oCellHeader);

            oCellHeader = new HtmlTableCell();
            oLabel = new Label();
            // Adds the last activity's span to the sum of activity durations. For example, a
            // single activity started 2 hours ago and not finished leaves m_oTimeSpanAmount at
            // zero and m_oTimeSpanLast at about 2:00, shown as "2 zHours 0 zMinutes".
            oLabel.Text = TimeToString(m_oTimeSpanLast + m_oTimeSpanAmount);
            oLabel.Font.Bold = true;
            oCellHeader.Attributes.Add("class", "text");
            oCellHeader.Controls.Add(oLabel);
            oRow.Cells.Add(oCellHeader);

            oTableInfo.Rows.Add(oRow);

            Panel poPanelInfoTable = new Panel();
            poPanelInfoTable.CssClass = "tblFooter";
            poPanelInfoTable.Controls.Add(oTableInfo);

            Panel oPanel = new Panel();
            oPanel.Controls.Add(oTable);
            oPanel.Controls.Add(poPanelInfoTable);
            return oPanel;
        }

        /// <summary>
        /// Combines a day number and time digits into one decimal for DateTime.FromOADate. The date
        /// text is the integer part, and the time digits become a fraction by dividing by 10 to the
        /// power of their length. For example, "45000" and "75" give 45000.75, which is 18:00 on
        /// that day.
        /// </summary>
        protected decimal MergeDateTime(string pDate, string pTime)
        {
            // Empty date or time text is taken as 0, so an empty time means midnight. Other
            // non-numeric text makes decimal.Parse throw.
            if (pDate == string.Empty)
            {
                pDate = "0";
            }
            decimal lDateValue = decimal.Parse(pDate);

            if (pTime == string.Empty)
            {
                pTime = "0";
            }
            decimal lTimeValue = decimal.Parse(pTime);
            // The divisor depends on the digit count, so leading zeros matter: "05" gives 0.05,
            // while "5" gives 0.5.
            lTimeValue = lTimeValue / (decimal)Math.Pow(10, pTime.Length);

            return lDateValue + lTimeValue;
        }

        /// <summary>
        /// Formats a span as days, hours and minutes with localized unit words. Days and hours
        /// appear only when nonzero, and minutes always appear. For example, 1 day and 5 minutes
        /// gives "1 zDays 5 zMinutes", and a span under a minute gives "0 zMinutes". Seconds are
        /// dropped, not rounded.
        /// </summary>
        protected string TimeToString(TimeSpan pTimeSpan)
        {
            string szTime = string.Empty;

            if (pTimeSpan.Days != 0)
            {
                szTime = pTimeSpan.Days.ToString() + " " + GetLocalResourceObject("zDays").ToString() + " ";
            }

            if (pTimeSpan.Hours != 0)
            {
                szTime = szTime + pTimeSpan.Hours.ToString() + " " + GetLocalResourceObject("zHours").ToString() + " ";
            }

            szTime = szTime + pTimeSpan.Minutes.ToString() + " " + GetLocalResourceObject("zMinutes").ToString();
            
            return szTime;
        }

        /// <summary>
        /// Maps the due unit code to a localized word: 1 gives hours, 2 days and 3 month. Any other
        /// value, 0 included, falls back to minutes.
        /// </summary>
        protected string UnitToString(int pUnit)
        {
            string szUnit = string.Empty;

            switch (pUnit)
            {
                case 1:
                    szUnit = GetLocalResourceObject("zHours").ToString();
                    break;
                case 2:
                    szUnit = GetLocalResourceObject("zDays").ToString();
                    break;
                case 3:
                    szUnit = GetLocalResourceObject("zMonth").ToString();
                    break;
                default:
                    szUnit = GetLocalResourceObject("zMinutes").ToString();
                    break;
            }

            return szUnit;
        }

        /// <summary>
        /// Treats the digits of pTimeValue as a fraction of a day, adds pDataValue as the day
        /// number and returns the time-of-day part as text. A long drops leading zeros, so the
        /// divisor comes from the digit count of the number itself: 5 gives 0.5, shown as 12:00:00,
        /// and 25 gives 0.25, shown as 06:00:00.
        /// </summary>
        protected string TimeLongToDateTime(int pDataValue, long pTimeValue)
        {
            if (pTimeValue.ToString() == string.Empty)
            {
                return DateTime.Now.ToString();
            }

            return DateTime.FromOADate((double)((decimal)pTimeValue / (decimal)Math.Pow(10, pTimeValue.ToString().Length) + (decimal)pDataValue)).TimeOfDay.ToString();
        }
        #endregion
    }
}
