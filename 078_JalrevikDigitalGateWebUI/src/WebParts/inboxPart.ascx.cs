/*
 * Shows a business-process inbox as a paged, sortable grid. Page_Load reads the process, activity
 * and organization identifiers from an encrypted query string, and RefreshInstancesGrid either
 * fetches instances through GetInstances or reorders the table cached in ViewState, then binds
 * them; Page_PreRender makes sure that binding happens once per request. Page position lives in
 * Session ("PageIndex", "LastPage") and sort state lives in ViewState. Row scripts fill hidden
 * fields and then post hidden buttons, which either load the sibling preview part or show a
 * connector page in an iframe. An optional filter view builds attribute filter rows from a service
 * response and turns the posted values into InstanceFilter objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Jalrevik.DigitalGate.Web.UI.BPService;
using Jalrevik.DigitalGate.Web.UI.WebParts.Base;
using Jalrevik.DigitalGate.Web.UI.Util;


namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    /// Every field is rebuilt on each request, so only values kept in Session, ViewState or hidden
    /// fields carry over between postbacks. Because of this, the order in which Page_Load, the
    /// event handlers and Page_PreRender run decides what each of them can see.
    /// </summary>
    public class inboxPart : webPartBase
    {
        #region Variables

        /// <summary>
        /// Node key from the "NodeKey" query parameter. When it is not blank, GetConnectors looks
        /// up functions by key instead of by subprocess and activity, and GetInstances sends it as
        /// NodeKey.
        /// </summary>
        private string m_szKey = String.Empty;
        
        /// <summary>
        /// Organization identifier from the "OId" query parameter. It is passed to every service
        /// call and copied into the launch query string.
        /// </summary>
        private string m_szOrgId = String.Empty;
        /// <summary>
        /// Operational unit identifier from the "UoId" query parameter, used the same way as
        /// m_szOrgId.
        /// </summary>
        private string m_szUoId = String.Empty;
        /// <summary>
        /// Profile identifier from the "PId" query parameter, sent as ProfId or PrfId to the
        /// services.
        /// </summary>
        private string m_szProfId = String.Empty;

        //Page Index Session.
        //Current row.
        private long m_lPaginateWhere;
        //Paginate ASC or DESC.
        private int m_iPaginateDirection;
        //Paginate ASC or DESC.
        private int m_iPaginateOrder;

        /// <summary>
        /// Cell position of the Basic_Description column. Like the other index fields here,
        /// UpdateCellsIndex recomputes it by SortExpression, and the code treats a negative value
        /// as meaning the column is absent.
        /// </summary>
        private int m_nDescriptionIndex;
        /// <summary>
        /// Cell position of the Basic_From column. RowDataBound puts the mail link in this cell and
        /// skips it when attaching the row click scripts.
        /// </summary>
        private int m_nFromIndex;
        /// <summary>
        /// Cell position of the Basic_Execute column, which holds the per-row execute button.
        /// </summary>
        private int m_nExecuteIndex;
        private int m_nStartedIndex;
        /// <summary>
        /// Cell position of the Basic_Due column, which RowDataBound colors red or black.
        /// </summary>
        private int m_nDueIndex;
        /// <summary>
        /// Cell position of the Basic_PngInsID column. The row scripts read the instance ID from
        /// this cell, so if it is negative no click scripts are built and the preview does not
        /// load.
        /// </summary>
        private int m_nPngInsIDIndex;
        /// <summary>
        /// Row count of the table last bound in RefreshInstancesGrid, shown as the total in the
        /// pager row.
        /// </summary>
        private int m_nInstancesCount;

        /// <summary>
        /// One-based current page, mirrored in Session["PageIndex"]. GetInstances sends it minus
        /// one: page 3 goes to the service as 2.
        /// </summary>
        private int m_iPageIndex;

        /// <summary>
        /// Process, version, subprocess and activity IDs come from the query string through
        /// Int32.Parse, so a non-numeric value throws, and a missing one leaves zero.
        /// </summary>
        private int m_iPngID;
        private int m_iVersionID;
        private int m_iSubProID;
        private int m_iActivityID;
        /// <summary>
        /// When false, GetInstances clears m_lstFilters so that no attribute filters reach the
        /// service.
        /// </summary>
        private bool m_bIsFilterViewDefault;
        /// <summary>
        /// Set from the inbox configuration in GetInstances. gridInstances_DataBound hides the
        /// instance ID column when this is false.
        /// </summary>
        private bool m_bShowPngInsIDColumn = true;

        /// <summary>
        /// Set only by the Last-page handler. It is sent as LastPage, and Page_PreRender uses it to
        /// show the total page count as the current page.
        /// </summary>
        private bool m_bPaginateLast;

        /// <summary>
        /// User session data, loaded lazily from Session["Query"] by each method that needs the
        /// user, language or profile.
        /// </summary>
        private JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query m_oQuery = null;

        /// <summary>
        /// Guard that limits RefreshInstancesGrid to one real run per request, even though handlers
        /// and Page_PreRender both call it.
        /// </summary>
        private bool m_bIsGridRefreshed;

        /// <summary>
        /// Set by gridInstances_Sorting for any column other than instance ID or start date.
        /// RefreshInstancesGrid then re-sorts the cached table instead of calling the service, and
        /// the First-page handler keeps the current page.
        /// </summary>
        public bool m_bOrderByPage = false;

        /// <summary>
        /// Entries of the form "name|mail", collected while rows bind and stored in
        /// Session["ListFromMail"] by Page_PreRender.
        /// </summary>
        private List<string> m_lstFrom = new List<string>();

        private const string m_SORTEXPRESSION = "SortExpression";
        private const string m_SORTDIRECTION = "SortDirection";
        /// <summary>
        /// Prefix that marks the fixed grid columns. GetInstances removes every column whose
        /// SortExpression lacks it before adding the attribute columns again.
        /// </summary>
        private const string m_BASICCOLUMN = "Basic_";
        /// <summary>
        /// The two values of ddlFilterMode. Page_Load compares the selection with the Filter value
        /// to decide whether to rebuild the filter controls.
        /// </summary>
        private const string m_STANDARDVIEW = "Standard";
        private const string m_FILTERVIEW = "Filter";
        /// <summary>
        /// ID of the per-row execute button. RowDataBound creates it and looks it up by this ID.
        /// </summary>
        private const string m_BUTTONEXECUTE = "btnExecute";

        /// <summary>
        /// Connectors available for the current activity, loaded in Page_Load once the hidden
        /// process fields are filled. The execute handler picks the default entry from this list.
        /// </summary>
        private List<JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector> m_lstConnectors = new List<JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector>();
        /// <summary>
        /// Makes RefreshInstancesGrid call the service even when the sort column is neither
        /// instance ID nor start date. The Back, Next and Last handlers set it.
        /// </summary>
        public bool m_bRealizarOrdenamiento = false;

        /// <summary>
        /// Attribute filters sent with GetInstances. BuildFilters rebuilds the list from the posted
        /// form values.
        /// </summary>
        private List<InstanceFilter> m_lstFilters;

        /// <summary>
        /// Holds the decoded query parameters. btnExecuteFunctionHidden_Click adds values to it and
        /// re-encrypts it for the launch page.
        /// </summary>
        JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper objQueryString = null;
        #endregion

        #region Controls
        protected Panel pnlGeneralContent;
        protected Panel pnlInfo_Header;
        protected Image imgMinusPlus;
        protected Label lblInformation;
        protected Label lblMenuItemName;
        protected Label lblProcessName;
        protected DropDownList ddlFilterMode;
        protected Button btnDocumentation;
        protected Button btnProfilesUsers;
        protected Panel pnlInfo_Content;
        protected Label lblProcessID;
        protected Label lblProcessIDInfo;
        protected Label lblProcessVersionInfo;
        protected Label lblProcessDescription;
        protected Label lblProcessDescriptionInfo;
        protected Label lblActivityID;
        protected Label lblSubProcessInfo;
        protected Label lblActivityIDInfo;
        protected Label lblActivityDescription;
        protected Label lblActivityDescriptionInfo;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeProcessInfo;
        protected Panel pnlFilterView;
        protected Panel pnlFilterView_Header;
        protected Image imgMinusPlusFilterView;
        protected Label lblFilterView;
        protected Button btnFilterView;
        protected Panel pnlFilterView_Content;
        protected HtmlTable tblFilterView;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeFilterView;
        protected Panel pnlFilter;
        protected Panel pnlFilter_Header;
        protected Image imgMinusPlusFilter;
        protected Label lblFilterTitle;
        protected Button btnFilter;
        protected Panel pnlFilter_Content;
        protected Label lblInstanceDescription;
        protected TextBox txtInstanceDescription;
        protected Label lblInstanceFrom;
        protected TextBox txtInstanceFrom;
        protected Label lblInstanceDate;
        protected TextBox txtInstanceDate;
        protected Label lblInstanceID;
        protected TextBox txtInstanceID;
        protected global::AjaxControlToolkit.CollapsiblePanelExtender cpeFilter;
        protected Panel pnlInstances;
        protected GridView gridInstances;
        protected Panel pnlPaging;
        protected Table tblPaging;
        protected HtmlGenericControl divInformationLabel;
        protected Label lblPagingInformation;
        protected HtmlGenericControl divPagingInformation;
        protected Literal ltrPagingInformation;
        protected Label lblPage;
        protected Literal ltrPage;
        protected Label lblCurrentPage;
        protected Literal ltrCurrentPage;
        protected Label lblOf;
        protected Literal ltrOf;
        protected Label lblTotalPages;
        protected Label lblQuantity;
        protected Literal ltrQuantity;
        protected Label lblTotalCount;
        protected Literal ltrTotalCount;
        protected Label lblInstances;
        protected Label lblInstancesByPage;
        protected Panel pnlNumericUpDownContainer;
        protected global::Jalrevik.Web.Controls.NumericUpDown nudInstancesByPage;
        protected Image imgRefreshInbox;
        protected TableCell cellPaging;
        protected Image imgFirstPage;
        protected Image imgBackPage;
        protected Image imgNextPage;
        protected Image imgLastPage;
        /// <summary>
        /// Hidden buttons that the paging images post back through the links attached in
        /// Page_PreRender, so the matching server handlers run.
        /// </summary>
        protected Button btnPaginateFirstHidden;
        protected Button btnPaginateBackHidden;
        protected Button btnPaginateNextHidden;
        protected Button btnPaginateLastHidden;
        /// <summary>
        /// Posted by the row's execute script after hidInstanceID, hidRowIndex and hidSubProID have
        /// been set on the client.
        /// </summary>
        protected Button btnExecuteFunctionHidden;
        /// <summary>
        /// Filled on the client by the row click script. btnExecutePreviewHidden_Click parses it
        /// with int.Parse, so it must hold a number when the preview posts.
        /// </summary>
        protected HiddenField hidRowIndex;
        protected HiddenField hidInstanceID;
        /// <summary>
        /// Posted by the row's single-click script to load the preview part for the clicked
        /// instance.
        /// </summary>
        protected Button btnExecutePreviewHidden;
        protected Button btnRefreshGrid;
        protected Button btnShowPagingInfo;
        /// <summary>
        /// The process and activity hidden fields are filled by GetInstances from the inbox
        /// properties. GetConnectors, the preview and the launch query string all read them on
        /// later postbacks.
        /// </summary>
        protected HiddenField hidPngID;
        protected HiddenField hidVersionID;
        protected HiddenField hidPngDescription;
        protected HiddenField hidSubProID;
        protected HiddenField hidActivityID;
        protected HiddenField hidActivityDescription;
        protected HiddenField hidLanguageID;
        /// <summary>
        /// Total instance count and page count written by btnShowPagingInfo_Click. Page_PreRender
        /// copies them into the pager labels.
        /// </summary>
        protected HiddenField hidInstancesCount;
        protected HiddenField hidTotalPages;
        /// <summary>
        /// Frame that shows the connector launch page in place of the grid when a function is
        /// executed.
        /// </summary>
        protected HtmlGenericControl iFrameShowFunction;
        #endregion

        #region Events
        #region PAGE
        /// <summary>
        /// Runs before the control event handlers. Everything it restores (page index, query
        /// values, filters, connectors) is what the handlers later in this request work with.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Column positions can change when GetInstances inserts or removes columns, so they
            // are looked up again before any cell is indexed.
            this.UpdateCellsIndex();
            // Resets the instance ID column to visible on every request. gridInstances_DataBound
            // hides it again after binding when the configuration says so.
            this.ShowPngInsIDColumn(true);
            // Starts every request in grid mode. The execute handler can switch to the iframe
            // later in the same request.
            this.ShowConnector(false, String.Empty);
            // A first request starts at page 1. A postback takes the page from Session; if Session
            // has no value, the field keeps its default of zero.
            if (!IsPostBack)
            {
                m_iPageIndex = 1;
                Session["PageIndex"] = m_iPageIndex;
            }
            else if (Session["PageIndex"] != null)
            {
                m_iPageIndex = (int)Session["PageIndex"];
            }       

            // Each parameter below is read only when present, so absent keys leave the field
            // default: zero for IDs and an empty string for keys.
            objQueryString = new JALREVIK.BPMSuite.Utils.DigitalGate.QueryStringHelper(Request.QueryString, Request["GUID"]);
            if (objQueryString.GetParam("PngId") != null)
            {
                m_iPngID = Int32.Parse(objQueryString.GetParam("PngId"));
            }
            if (objQueryString.GetParam("VersionId") != null)
            {
                m_iVersionID = Int32.Parse(objQueryString.GetParam("VersionId"));
            }
            if (objQueryString.GetParam("SubProId") != null)
            {
                m_iSubProID = Int32.Parse(objQueryString.GetParam("SubProId"));
            }
            if (objQueryString.GetParam("ActId") != null)
            {
                m_iActivityID = Int32.Parse(objQueryString.GetParam("ActId"));
            }
            if (objQueryString.GetParam("NodeKey") != null)
            {
                m_szKey = objQueryString.GetParam("NodeKey");
            }
            if (objQueryString.GetParam("OId") != null)
            {
                m_szOrgId = objQueryString.GetParam("OId");
            }
            if (objQueryString.GetParam("UoId") != null)
            {
                m_szUoId = objQueryString.GetParam("UoId");
            }
            if (objQueryString.GetParam("PId") != null)
            {
                m_szProfId = objQueryString.GetParam("PId");
            }

            // First-request setup: sort by instance ID ascending with an empty paging cursor, take
            // the page size from the user setting, then open either the filter view or the
            // standard view. The standard view also loads the grid.
            if (!IsPostBack)
            {
                ViewState[m_SORTEXPRESSION] = "Basic_PngInsID";
                ViewState[m_SORTDIRECTION] = SortDirection.Ascending;
                m_lPaginateWhere = 0;
                m_iPaginateOrder = 0;
                m_iPaginateDirection = 0;
                Session["PageIndex"] = m_iPageIndex;
                // GetInstancesCountView falls back to 10 when the setting cannot be read or
                // parsed.
                nudInstancesByPage.Text = this.GetInstancesCountView().ToString();
                if (this.IsFiltersViewDefault())
                {
                    ShowFilterView();
                }
                else
                {
                    ShowStandardView();
                }
            }
            else
            {
                // Controls created at run time do not survive a postback, so in filter view the
                // filter rows are rebuilt here. ShowFilters restores their posted values from
                // Request.Form before BuildFilters reads them.
                if (ddlFilterMode.SelectedValue == m_FILTERVIEW)
                {
                    ShowFilters();
                    m_bIsFilterViewDefault = true;
                    m_lstFilters = BuildFilters();
                }
                // Reloads the preview part on every postback while it is visible, so it keeps
                // showing the instance whose ID is still in the hidden fields.
                if (IsPreviewVisible())
                {
                    btnExecutePreviewHidden_Click(null, null);
                }
            }

            // GetConnectors parses hidPngID and hidVersionID with long.Parse, so it is called only
            // once GetInstances has filled them. Until then the list stays empty.
            if (hidPngID.Value != String.Empty && hidVersionID.Value != String.Empty)
            {
                m_lstConnectors = GetConnectors();
            }
            // Stored even when empty, so Session always holds the list for the current request.
            Session["ConnectorsList"] = m_lstConnectors;

            base.HeaderText = GetLocalResourceObject("zHeader").ToString();
            // The quick filter runs entirely in script with the four text box client IDs.
            // Returning false stops the postback.
            btnFilter.OnClientClick = "javascript:ApplyFilter('" + txtInstanceDescription.ClientID + "', '" + txtInstanceFrom.ClientID + "', '" + txtInstanceDate.ClientID + "', '" + txtInstanceID.ClientID + "');return false;";
            // The raw query string is JavaScript-encoded before it is placed inside the quoted
            // window.open argument. The documentation and profiles windows receive the same query
            // string.
            string szQueryString = HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]);
            btnDocumentation.OnClientClick = "javascript:window.open('cntActivityDocumentation.aspx?" + szQueryString + "', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
            btnProfilesUsers.OnClientClick = "javascript:window.open('cntActivityProfilesUsers.aspx?" + szQueryString + "', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
        }

        /// <summary>
        /// Switches between the grid and the iframe. pszQuery is concatenated directly after the
        /// page name and followed by "&amp;GUID" and "&amp;ToolId=DG", so it must carry its own
        /// leading separator.
        /// </summary>
        protected void ShowConnector(bool pbShow, string pszQuery)
        {
            if (pbShow == true)
            {
                this.HeaderVisible = false;
                pnlGeneralContent.Visible = false;
                iFrameShowFunction.Style[HtmlTextWriterStyle.Display] = String.Empty;
                // Adds the session GUID and ToolId to the launch URL so the launched page gets the
                // same session token as this request.
                iFrameShowFunction.Attributes.Add("src", "cntLaunch.aspx" + pszQuery + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            }
            else
            {
                this.HeaderVisible = true;
                pnlGeneralContent.Visible = true;
                iFrameShowFunction.Style[HtmlTextWriterStyle.Display] = "none";
                // Removing src when the iframe is hidden stops it from reloading the last launch
                // page on later postbacks.
                iFrameShowFunction.Attributes.Remove("src");
            }
        }

        /// <summary>
        /// Runs after every event handler, so it binds the grid with the final page and sort state.
        /// If a handler has already refreshed the grid, the call inside returns at once.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Once paging information has been opened, the count and page total are fetched again
            // on every request.
            if (divPagingInformation.Visible)
            {
                btnShowPagingInfo_Click(null, null);
            }
            RefreshInstancesGrid();
            // A key press inside the page-size box goes through the UpdateGrid script, which can
            // post btnRefreshGrid.
            pnlNumericUpDownContainer.Attributes.Add("onkeypress", "javascript:return UpdateGrid(event, '" + nudInstancesByPage.ClientID + "', '" + btnRefreshGrid.ClientID + "');");
            // The images cannot post back themselves, so each one gets a click link that posts its
            // hidden button and runs that button's server handler.
            imgRefreshInbox.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnRefreshGrid, ""));
            imgFirstPage.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnPaginateFirstHidden, ""));
            imgBackPage.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnPaginateBackHidden, ""));
            imgNextPage.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnPaginateNextHidden, ""));
            imgLastPage.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnPaginateLastHidden, ""));
            divInformationLabel.Attributes.Add("onclick", this.Page.ClientScript.GetPostBackClientHyperlink(btnShowPagingInfo, ""));
            // Hidden values hold the count and page total from the last call to
            // btnShowPagingInfo_Click. They override the values that RowCreated wrote from the
            // bound page.
            if (hidInstancesCount.Value != string.Empty)
            {
                lblTotalCount.Text = hidInstancesCount.Value;
            }
            if (hidTotalPages.Value != string.Empty)
            {
                lblTotalPages.Text = hidTotalPages.Value;
            }
            // After a Last-page request the page index may not match the total, so the label shows
            // the total page count instead.
            if (m_bPaginateLast)
            {
                lblCurrentPage.Text = lblTotalPages.Text;
            }
            else
            {
                lblCurrentPage.Text = m_iPageIndex.ToString();
            }
            // Saves the sender list built during row binding so RefreshFromColumn can restore it
            // on a later request.
            Session["ListFromMail"] = m_lstFrom;
        }
        #endregion
        #region Event Instances
        /// <summary>
        /// Header rows get sort arrows; the pager row is moved into tblPaging and hidden.
        /// </summary>
        protected void gridInstances_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e != null && e.Row.RowType == DataControlRowType.Header)
            {
                e.Row.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                foreach (TableCell cell in e.Row.Cells)
                {
                    if (cell.HasControls())
                    {
                        LinkButton lb = cell.Controls[0] as LinkButton;
                        if (lb != null)
                        {
                            lb.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
                            // GridView stores each column's SortExpression in the header link's
                            // CommandArgument, so a match marks the column currently sorted.
                            if (ViewState[m_SORTEXPRESSION] != null && ViewState[m_SORTEXPRESSION].ToString() == lb.CommandArgument)
                            {
                                Image imgSort = new Image();
                                imgSort.ImageAlign = ImageAlign.AbsMiddle;
                                if (ViewState[m_SORTDIRECTION] != null)
                                {
                                    if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
                                    {
                                        // The arrow image is taken from the current page theme:
                                        // SortAsc.gif for ascending, SortDes.gif otherwise.
                                        imgSort.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/SortAsc.gif";
                                    }
                                    else
                                    {
                                        imgSort.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/SortDes.gif"; 
                                    }
                                }
                                cell.Controls.Add(new LiteralControl(" "));
                                cell.Controls.Add(imgSort);
                                imgSort.Dispose();
                            }
                        }
                        if (lb != null)
                        {
                            lb.Dispose();
                        }
                    }
                }
            }
            if (e.Row != null && e.Row.RowType == DataControlRowType.Pager)
            {
                // GridView page indexes are zero-based: PageIndex 2 is shown as page 3.
                int nCurrentPage = gridInstances.PageIndex + 1;
                lblCurrentPage.Text = nCurrentPage.ToString();
                lblTotalPages.Text = gridInstances.PageCount.ToString();
                lblTotalCount.Text = m_nInstancesCount.ToString();
                // Clears pager controls moved on an earlier call so they do not pile up in the
                // paging cell.
                tblPaging.Rows[0].Cells[1].Controls.Clear();
                // With one page or none, the paging cell is left empty.
                if (gridInstances.PageCount > 1)
                {
                    foreach (Control gridControl in e.Row.Cells[0].Controls)
                    {
                        foreach (Control cntrl in gridControl.Controls)
                        {
                            foreach (Control cntrl2 in cntrl.Controls)
                            {
                                foreach (Control cntrl3 in cntrl2.Controls)
                                {
                                    Image imgPage = cntrl3 as Image;
                                    if (imgPage != null)
                                    {
                                        imgPage.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
                                        imgPage.Dispose();
                                    }
                                }
                            }
                        }
                        // Moves each pager control from the grid's pager cell into cell 1 of
                        // tblPaging.
                        tblPaging.Rows[0].Cells[1].Controls.Add(gridControl);
                    }
                }
                tblPaging.Rows[0].Cells[1].HorizontalAlign = HorizontalAlign.Right;
                // The built-in pager row is hidden because its controls are now shown in
                // tblPaging.
                e.Row.Visible = false;
            }
        }

        /// <summary>
        /// For each data row: colors the due date, marks locked rows, builds the click and execute
        /// scripts, adds the sender mail link, pads the instance ID and copies key values into row
        /// attributes for client script.
        /// </summary>
        protected void gridInstances_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e != null && e.Row.RowType == DataControlRowType.DataRow)
            {
                //Expiration Date.
                if (m_nDueIndex != -1)
                {
                    // Basic_Due is parsed with DateTime.Parse in the current culture. A due time
                    // earlier than now turns the cell red, and an empty value leaves the color
                    // unchanged.
                    if (!String.IsNullOrEmpty(DataBinder.Eval(e.Row.DataItem, "Basic_Due").ToString()))
                    {
                        if (DateTime.Parse(DataBinder.Eval(e.Row.DataItem, "Basic_Due").ToString()) < DateTime.Now)
                        {
                            e.Row.Cells[m_nDueIndex].Style.Add(HtmlTextWriterStyle.Color, "Red");
                        }
                        else
                        {
                            e.Row.Cells[m_nDueIndex].Style.Add(HtmlTextWriterStyle.Color, "Black");
                        }
                    }
                }

                //Buttons.
                bool bLocked = false;
                // Basic_Locked is stored as a bool in GetInstances, and its text form "True"
                // matches "TRUE" once uppercased.
                if (DataBinder.Eval(e.Row.DataItem, "Basic_Locked") != null && DataBinder.Eval(e.Row.DataItem, "Basic_Locked").ToString().ToUpper() == "TRUE")
                {
                    bLocked = true;
                    if (e.Row.FindControl(m_BUTTONEXECUTE) != null)
                    {
                        ((Button)e.Row.FindControl(m_BUTTONEXECUTE)).CssClass = "buttonLocked";
                    }
                    // The isLocked attribute is read again below to choose the locked skin for a
                    // newly created execute button.
                    e.Row.Attributes.Add("isLocked", "true");
                }

                #region Execute Function Radio Button
                int nSubProId = 0;
                if (DataBinder.Eval(e.Row.DataItem, "Basic_SubProID") != null)
                {
                    nSubProId = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "Basic_SubProID"));
                }

                string szOnclickFunction = String.Empty;
                string szDblClickFunction = String.Empty;
                // The scripts are built from the raw cell text before it is padded further down.
                // Each script writes the instance ID, row index and subprocess ID into the hidden
                // fields, then calls a page script with a hidden button's client ID.
                if (m_nPngInsIDIndex > -1)
                {
                    szOnclickFunction = "javascript:document.getElementById('" + hidInstanceID.ClientID + "').value = " + long.Parse(e.Row.Cells[m_nPngInsIDIndex].Text).ToString();
                    szOnclickFunction += "; document.getElementById('" + hidRowIndex.ClientID + "').value = " + e.Row.RowIndex.ToString();
                    szOnclickFunction += "; document.getElementById('" + hidSubProID.ClientID + "').value = " + nSubProId.ToString();
                    // szDblClickFunction ends with the preview call and is attached to onclick;
                    // szOnclickFunction ends with the execute call and is attached to ondblclick
                    // and to the execute button.
                    szDblClickFunction = szOnclickFunction + "; ExecutePreView('" + btnExecutePreviewHidden.ClientID + "');";
                    szOnclickFunction += "; ExecuteFunction('" + btnExecuteFunctionHidden.ClientID + "');";
                }
                // The button is created only if the execute cell does not already contain one with
                // this ID.
                if (e.Row.Cells[m_nExecuteIndex].FindControl(m_BUTTONEXECUTE) == null)
                {
                    Button btnExecute = new Button();
                    btnExecute.ID = m_BUTTONEXECUTE;
                    if (e.Row.Attributes["isLocked"] == "true")
                    {
                        btnExecute.SkinID = "FilterExecuteLocked";    
                    }
                    else
                    {
                        btnExecute.SkinID = "FilterExecute";
                    }
                    btnExecute.Text = "...";
                    e.Row.Cells[m_nExecuteIndex].Controls.Add(btnExecute);
                    btnExecute = null;
                }
                // Every cell except the sender and execute cells gets the scripts, so clicking the
                // mail link or the button does not also fire the row handlers; those two cells get
                // a default cursor instead.
                for (int nAux = 0; nAux < e.Row.Cells.Count; nAux++)
                {
                    if (nAux != m_nFromIndex && nAux != m_nExecuteIndex)
                    {
                        e.Row.Cells[nAux].Attributes.Add("onclick", szDblClickFunction);
                        if (bLocked == false)
                        {
                            e.Row.Cells[nAux].Attributes.Add("ondblclick", szOnclickFunction);
                            if (e.Row.FindControl(m_BUTTONEXECUTE) != null)
                            {
                                ((Button)e.Row.FindControl(m_BUTTONEXECUTE)).OnClientClick = szOnclickFunction;
                            }
                        }
                        else
                        {
                            // For a locked row, a double click only shows an alert and the execute
                            // button is disabled. A single click still loads the preview.
                            e.Row.Cells[nAux].Attributes.Add("ondblclick", "javascript:alert('Instance locked.');return false;");
                            if (e.Row.FindControl(m_BUTTONEXECUTE) != null)
                            {
                                ((Button)e.Row.FindControl(m_BUTTONEXECUTE)).Enabled = false;
                            }
                        }
                    }
                    else
                    {
                        e.Row.Cells[nAux].Style.Add(HtmlTextWriterStyle.Cursor, "default");
                    }
                }
                #endregion

                #region From Mailto
                // Adds a mail icon and a mailto link built from Basic_From and Basic_FromMail, and
                // records "name|mail" in m_lstFrom.
                if (m_nFromIndex > -1)
                {
                    HyperLink hl = new HyperLink();
                    Image imgMail = new Image();
                    imgMail.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/Mail.gif";
                    imgMail.CssClass = "analyze";
                    string szFrom = DataBinder.Eval(e.Row.DataItem, "Basic_From").ToString();
                    hl.Text = szFrom;
                    string szMail = DataBinder.Eval(e.Row.DataItem, "Basic_FromMail").ToString();
                    hl.NavigateUrl = "mailto:" + szMail;
                    e.Row.Cells[m_nFromIndex].Controls.Add(imgMail);
                    e.Row.Cells[m_nFromIndex].Controls.Add(new LiteralControl(" "));
                    e.Row.Cells[m_nFromIndex].Controls.Add(hl);
                    m_lstFrom.Add(szFrom + "|" + szMail);
                    imgMail = null;
                    hl = null;
                }
                #endregion

                if (m_nPngInsIDIndex > -1)
                {
                    // Pads the instance ID to eight digits for display: 42 becomes "00000042".
                    // This runs after the scripts above have captured the unpadded value.
                    e.Row.Cells[m_nPngInsIDIndex].Text = int.Parse(e.Row.Cells[m_nPngInsIDIndex].Text).ToString("00000000");
                }

                // Row attributes for client script. DataBinder.Eval throws when a field is not in
                // the row, and each empty catch lets that attribute simply be left out.
                e.Row.Attributes.Add("instance", "true");
                try
                {
                    e.Row.Attributes.Add("insDescription", DataBinder.Eval(e.Row.DataItem, "Basic_Description").ToString());
                }
                catch
                { }
                try
                {
                    e.Row.Attributes.Add("insFrom", DataBinder.Eval(e.Row.DataItem, "Basic_From").ToString());
                }
                catch
                { }
                try
                {
                    e.Row.Attributes.Add("insStarted", DataBinder.Eval(e.Row.DataItem, "Basic_Started").ToString());
                }
                catch
                { }
                try
                {
                    e.Row.Attributes.Add("insID", DataBinder.Eval(e.Row.DataItem, "Basic_PngInsID").ToString());
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Checks the execute right, picks a connector, adds the user and instance context to the
        /// encrypted query string, and shows the launch page in the iframe.
        /// </summary>
        protected void btnExecuteFunctionHidden_Click(object sender, EventArgs e)
        {
            #region Function.
            string szConnectors;
            long nCnnId = 0;
            long nTrxIdOrigen = 0;
            #endregion
            // Added first so that the access-denied redirect also carries the ExecuteAction flag.
            objQueryString.AddParam("ExecuteAction", "Yes");
            //Verifico si el usuario tiene permiso para ejecutar funciones.            
            if (!RightExecuteFunction())
            {
                // Response.Redirect with a single argument ends the response, so nothing below
                // runs for a user without the right.
                Response.Redirect("cntAccessDenied.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            }            
            // Takes the first connector marked Default. If none is marked, the loop ends with the
            // last connector's ID; for example, IDs 5 (not default), 7 (default), 9 give 7, while
            // 5 and 9 with no default give 9. An empty list leaves FncId at 0.
            if (m_lstConnectors != null && m_lstConnectors.Count > 0)
            {
                foreach (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector oConnector in m_lstConnectors)
                {
                    nCnnId = oConnector.ID;
                    if (oConnector.Default)
                    {
                        break;
                    }
                }
            }
            //Carga de datos de la sesión del usuario para utilizar los datos exactos.
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }
            objQueryString.AddParam("OId", m_szOrgId);
            objQueryString.AddParam("UoId", m_szUoId);
            objQueryString.AddParam("PId", m_szProfId);
            // The user and language come from the session Query object, while the process and
            // activity values come from the hidden fields that GetInstances filled.
            objQueryString.AddParam("UId", m_oQuery.UserID);
            objQueryString.AddParam("Lng", m_oQuery.LanguageID);
            objQueryString.AddParam("ActDesc", hidActivityDescription.Value);
            objQueryString.AddParam("PngDesc", hidPngDescription.Value);
            objQueryString.AddParam("NodeKey", m_szKey);
            objQueryString.AddParam("PngId", hidPngID.Value);
            objQueryString.AddParam("VersionId", hidVersionID.Value);
            objQueryString.AddParam("SubProId", hidSubProID.Value);
            objQueryString.AddParam("ActId", hidActivityID.Value);
            objQueryString.AddParam("InsId", hidInstanceID.Value);
            objQueryString.AddParam("FncId", nCnnId.ToString());
            // The origin transaction ID is always sent as 0 from this handler.
            objQueryString.AddParam("TrxIdOrigen", nTrxIdOrigen.ToString());
            szConnectors = objQueryString.GetEncryptedQueryString();
            ShowConnector(true, szConnectors);
            // Hides the preview so only the launched function is shown.
            ShowPreview(false);
        }

        /// <summary>
        /// Sets the paging order from the current sort, then pushes the selected instance into the
        /// sibling preview part and reloads it.
        /// </summary>
        protected void btnExecutePreviewHidden_Click(object sender, EventArgs e)
        {
            // Only instance ID and start date sorts affect the service order: ascending gives 0
            // and descending gives 1. Every other column gives 0.
            if (ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") || ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started"))
            {
                if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
                {
                    m_iPaginateOrder = 0;
                }
                else
                {
                    m_iPaginateOrder = 1;
                }
            }
            else
            {
                m_iPaginateOrder = 0;
            }

            // Returns quietly when there is no PreviewPart sibling, when it is not a previewPart,
            // or when the grid has no instance ID column.
            if (Parent.FindControl("PreviewPart") == null)
                return;
            if (m_nPngInsIDIndex < 0)
                return;
            previewPart ctlPreviewPart = Parent.FindControl("PreviewPart") as previewPart;
            if (ctlPreviewPart == null)
                return;
            ctlPreviewPart.Visible = true;
            ctlPreviewPart.BusinessProcessID = m_iPngID;
            ctlPreviewPart.VersionID = m_iVersionID;
            ctlPreviewPart.Key = m_szKey;
            ctlPreviewPart.ActivityDescription = hidActivityDescription.Value;
            ctlPreviewPart.BusinessProcessDescription = hidPngDescription.Value;
            // These hidden fields are parsed directly, so the row click script must have filled
            // them before this postback; an empty value throws FormatException.
            ctlPreviewPart.InstanceID = long.Parse(hidInstanceID.Value);
            ctlPreviewPart.ActivityID = long.Parse(hidActivityID.Value);
            ctlPreviewPart.SubProID = long.Parse(hidSubProID.Value);
            ctlPreviewPart.RowIndex = int.Parse(hidRowIndex.Value);
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }
            if (m_oQuery != null)
            {
                ctlPreviewPart.OrganizationID = m_oQuery.OrganizationID;
                ctlPreviewPart.OperationalUnitID = m_oQuery.OperationalUnitID;
                ctlPreviewPart.ProfileID = m_oQuery.ProfileID;
                ctlPreviewPart.UserID = m_oQuery.UserID;
                ctlPreviewPart.LanguageID = m_oQuery.LanguageID;

                // The preview's Page_Load is called directly so it reloads with the properties set
                // above within this same request.
                ctlPreviewPart.Page_Load(null, null);
            }
        }

        /// <summary>
        /// Shared refresh path for paging, sorting and view changes. It hides the preview, because
        /// the selected row may no longer be on screen.
        /// </summary>
        protected void btnRefreshGrid_Click(object sender, EventArgs e)
        {
            this.RefreshInstancesGrid();
            ShowPreview(false);
        }

        /// <summary>
        /// Chooses the data source: a fresh service call when sorting by instance ID or start date
        /// (or when a paging handler forces it) and m_bOrderByPage is not set, otherwise the table
        /// cached in ViewState. It then applies the ViewState sort and binds.
        /// </summary>
        protected void RefreshInstancesGrid()
        {
            if (m_bIsGridRefreshed)
            {
                return;
            }

            //Busco los datos de la grilla.
            DataTable oDataSource = new DataTable();
            bool bIsLoaded = false;
            //Si se ordenó por alguna columna.

            if (!m_bOrderByPage)
            {
                // Assumes ViewState already holds a sort expression; Page_Load sets one on the
                // first request.
                if (ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") || ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started") || m_bRealizarOrdenamiento)
                {
                    oDataSource = GetInstances();
                    bIsLoaded = true;
                    if (ViewState[m_SORTEXPRESSION] == null || ViewState[m_SORTEXPRESSION].ToString() == String.Empty)
                    {
                        ViewState[m_SORTEXPRESSION] = "Basic_PngInsID";
                    }
                    if (ViewState[m_SORTDIRECTION] == null || ViewState[m_SORTDIRECTION].ToString() == String.Empty)
                    {
                        ViewState[m_SORTDIRECTION] = SortDirection.Ascending;
                    }
                }
            }

            if (!bIsLoaded)
            {
                // Reuses the table bound on the previous request. For example, a sort on the
                // sender column reorders only the rows already on this page.
                oDataSource = (DataTable)ViewState["DataSourceGRidInst"];
            }

            // A null source, meaning no response, no instances or no cached table, hides the
            // filter and paging panels but still binds, which leaves the grid empty.
            if (oDataSource != null)
            {
                DataView dv = oDataSource.DefaultView;
                string szSortDirection;
	    	if (ViewState[m_SORTDIRECTION].ToString() == SortDirection.Ascending.ToString())
                {
                   szSortDirection = "ASC";
                }
                else
                {
                   szSortDirection = "DESC";
                }
                // For example, "Basic_From DESC". ToTable then copies the rows in that order, so
                // the cached table keeps the new order.
                dv.Sort = string.Format("{0} {1}", ViewState[m_SORTEXPRESSION], szSortDirection);

                oDataSource = dv.ToTable();
                gridInstances.DataSource = oDataSource;
                // Caches the sorted table in ViewState for later page-only sorts, so view state
                // grows with the number of rows on the page.
                ViewState["DataSourceGRidInst"] = oDataSource;
                m_nInstancesCount = oDataSource.Rows.Count;
                pnlPaging.Visible = true;
            }
            else
            {
                pnlFilter.Visible = false;
                pnlPaging.Visible = false;
            }
            // GridView's own paging splits the returned rows using the page size from the numeric
            // box.
            gridInstances.PageSize = nudInstancesByPage.Value;
            gridInstances.DataBind();
            // Marks the grid as bound so later calls in this request do nothing.
            m_bIsGridRefreshed = true;
        }

        /// <summary>
        /// Restores the sender list saved by Page_PreRender, but only when the grid has a sender
        /// column and Session holds a list.
        /// </summary>
        protected void RefreshFromColumn()
        {
            HyperLink hl = new HyperLink();
            Image imgMail = new Image();
            if (m_nFromIndex < 0)
                return;
            if (Session["ListFromMail"] == null)
                return;
            m_lstFrom = (List<string>)Session["ListFromMail"];
        }

        /// <summary>
        /// Reads the user setting DGBPInstancesView through the PDGSClient Invoke call. Any
        /// failure, whether from the service or from parsing the trimmed body as an int, returns
        /// 10.
        /// </summary>
        protected int GetInstancesCountView()
        {
            #region Variables
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            #endregion
            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "UsrSettings|GetSettingValue";
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            parameters.Add("Key", "DGBPInstancesView");
            request.ParamList = parameters.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
                return int.Parse(response.Body.Trim());
            }
            catch
            {
                return 10;
            }
            finally
            {
                client = null;
                request = null;
                parameters = null;
            }
        }

        /// <summary>
        /// Fetches the total instance count for the current activity, works out the page total,
        /// stores both in hidden fields and labels, shows the paging panel and adds the sender mail
        /// links again.
        /// </summary>
        protected void btnShowPagingInfo_Click(object sender, EventArgs e)
        {
            #region Variables
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            string szOrgId = String.Empty;
            string szUoId = String.Empty;
            string szProfId = String.Empty;
            string szUserId = String.Empty;
            string szLanguageId = String.Empty;
            string szDescription = String.Empty;
            string szKey = String.Empty;
            long nPngId = 0;
            long nVersionId = 0;
            long nSubProId = 0;
            long nActId = 0;
            long nInstancesCount = 0;
            double nInstancesByPage;
            #endregion

            //Carga de datos de la sesión del usuario para utilizar los datos exactos.
            if (m_oQuery == null)
            {
                // m_oQuery is used below without a null check, so Session["Query"] must hold the
                // user's Query object.
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }

            //Datos del BP.
            szOrgId = m_szOrgId;
            szUoId = m_szUoId;
            szProfId = m_szProfId;
            szUserId = m_oQuery.UserID;
            szLanguageId = m_oQuery.LanguageID;
            szKey = m_szKey;
            nPngId = m_iPngID;
            nVersionId = m_iVersionID;
            nSubProId = m_iSubProID;
            nActId = m_iActivityID;

            #region Cantidad de Instancias Totales.
            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "BusinessProcessInboxGetInstancesCount";
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            parameters.Add("OrgID", szOrgId);
            parameters.Add("UoID", szUoId);
            parameters.Add("ProfID", szProfId);
            parameters.Add("UserID", m_oQuery.UserID);
            parameters.Add("PngID", nPngId);
            parameters.Add("VersionID", nVersionId);
            parameters.Add("SubProID", nSubProId);
            parameters.Add("ActivityID", nActId);
            parameters.Add("LanguageID", szLanguageId);
            // The description filter is always sent empty from here.
            parameters.Add("Description", szDescription);
            parameters.Add("Key", szKey);
            request.ParamList = parameters.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
            }
            catch (Exception ex)
            {
                // Service errors are passed to ExceptionRedirecter.HandleException and then
                // rethrown, so the request does not continue with no response.
                ExceptionRedirecter.HandleException(ex);
                throw;
            }
            // A body that does not parse as a long counts as zero instances.
            if (long.TryParse(response.Body, out nInstancesCount))
            {
                nInstancesCount = long.Parse(response.Body);
            }
            else
            {
                nInstancesCount = 0;
            }
            hidInstancesCount.Value = nInstancesCount.ToString();
            lblTotalCount.Text = nInstancesCount.ToString();
            #endregion

            #region Cantidad de Paginas.
            // Page total is the ceiling of count divided by page size: 25 instances at 10 per page
            // gives 2.5, which truncates to 2, and since 2.5 is greater than 2 it becomes 3. 20
            // gives exactly 2, and 0 gives 0. The page-size text must parse as a double.
            nInstancesByPage = double.Parse(nudInstancesByPage.Text);
            int nPagesCounter = (int)(nInstancesCount / nInstancesByPage);
            if (nInstancesCount / nInstancesByPage > nPagesCounter)
            {
                nPagesCounter++;
            }
            hidTotalPages.Value = nPagesCounter.ToString();
            lblTotalPages.Text = nPagesCounter.ToString();
            #endregion

            divPagingInformation.Visible = true;

            // Only rows bound during this request carry a DataItem. Rows rebuilt from view state
            // have none and are skipped.
            foreach (GridViewRow gvr in gridInstances.Rows)
            {
                if (gvr.DataItem != null)
                {
                    //From Mailto.
                    HyperLink hl = new HyperLink();
                    Image imgMail = new Image();
                    imgMail.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/Mail.gif";
                    imgMail.CssClass = "analyze";
                    hl.Text = DataBinder.Eval(gvr.DataItem, "Basic_From").ToString();
                    hl.NavigateUrl = "mailto:" + DataBinder.Eval(gvr.DataItem, "Basic_FromMail").ToString();
                    gvr.Cells[m_nFromIndex].Controls.Add(imgMail);
                    gvr.Cells[m_nFromIndex].Controls.Add(new LiteralControl(" "));
                    gvr.Cells[m_nFromIndex].Controls.Add(hl);
                    imgMail = null;
                    hl = null;
                }
            }   
        }

        #endregion
        #region EVENTS ORDER.
        /// <summary>
        /// Pages with GridView's built-in pager, within the rows already fetched, then refreshes.
        /// </summary>
        protected void gridInstances_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gridInstances.PageIndex = e.NewPageIndex;
            btnRefreshGrid_Click(null, null);
        }
        /// <summary>
        /// Clicking the sorted column again flips its direction, and a new column starts ascending:
        /// clicking Basic_From twice gives ASC, then DESC.
        /// </summary>
        protected void gridInstances_Sorting(object sender, GridViewSortEventArgs e)
        {
            if (ViewState[m_SORTEXPRESSION].ToString() == e.SortExpression)
            {
                ViewState[m_SORTDIRECTION] = ViewState[m_SORTDIRECTION].Equals(SortDirection.Ascending) ? SortDirection.Descending : SortDirection.Ascending;
            }
            else
            {
                ViewState[m_SORTDIRECTION] = SortDirection.Ascending;
            }
            ViewState[m_SORTEXPRESSION] = e.SortExpression;

            //Si el orden es por cualquier columna distinta a InstanceID o Iniciado, entonces se ordena siempre por página.
            if (!ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") && !ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started"))
            {
                m_bOrderByPage = true;
            }

            btnRefreshGrid_Click(null, null);
        }
        #endregion
        #endregion

        #region Functions

        /// <summary>
        /// Asks the service for the functions of the current activity and turns the
        /// Functions/Function XML into Connector objects. It returns null when the body is empty or
        /// the document has no nodes.
        /// </summary>
        public List<JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector> GetConnectors()
        {
            #region Variables
            if (m_oQuery == null)
            {
                m_oQuery = (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query)Session["Query"];
            }

            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters;
            XmlDocument oDocument;
            List<JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector> oColConnectors;
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector oConnector;

            string szOrgId = m_szOrgId;
            string szUoId = m_szUoId;
            string szPrfId = m_szProfId;
            string szUsrId = m_oQuery.UserID;
            string szLngId = m_oQuery.LanguageID;

            request = new TalraNor.InvokeSimpleRequest();
            parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            #endregion

            // A non-blank node key selects the lookup by key; otherwise the lookup uses the
            // subprocess and activity IDs from the hidden fields. Both paths parse hidden fields
            // with long.Parse.
            if (m_szKey.Trim() != String.Empty)
            {
                request.MethodName = "BusinessProcess|GetAllByKey";
                parameters.Add("OrgId", szOrgId);
                parameters.Add("UoId", szUoId);
                parameters.Add("PrfId", szPrfId);
                parameters.Add("UsrId", szUsrId);
                parameters.Add("PngId", long.Parse(hidPngID.Value));
                parameters.Add("VersionId", long.Parse(hidVersionID.Value));
                parameters.Add("NodeKey", m_szKey);
                parameters.Add("LanguageId", szLngId);
            }
            else
            {
                request.MethodName = "BusinessProcess|GetAllByAct";
                parameters.Add("OrgId", szOrgId);
                parameters.Add("UoId", szUoId);
                parameters.Add("PrfId", szPrfId);
                parameters.Add("UsrId", szUsrId);
                parameters.Add("PngId", long.Parse(hidPngID.Value));
                parameters.Add("VersionId", long.Parse(hidVersionID.Value));
                parameters.Add("SubProId", long.Parse(hidSubProID.Value));
                parameters.Add("ActId", long.Parse(hidActivityID.Value));
                parameters.Add("LanguageId", szLngId);
            }
            request.ParamList = parameters.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }
            // An empty body returns null instead of a list, and Page_Load stores that null in
            // Session as is.
            if (response.Body.Trim() == String.Empty)
            {
                return null;
            }
            oDocument = new XmlDocument();
            oDocument.LoadXml(response.Body.Trim());
            if (!oDocument.HasChildNodes)
            {
                return null;
            }
            oColConnectors = new List<JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector>();
            foreach (XmlNode oNodeFunction in oDocument.SelectNodes("Functions/Function"))
            {
                oConnector = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.Connector();
                // Functions of one excluded TypeId are skipped. The TypeId is compared after
                // trimming and uppercasing.
                if (oNodeFunction.SelectSingleNode("Properties/TypeId").InnerText.Trim().ToUpper() != "PECTRAMOBILE")
                {
                    oConnector.ID = long.Parse(oNodeFunction.SelectSingleNode("Properties/Id").InnerText.Trim());
                    oConnector.Description = oNodeFunction.SelectSingleNode("Properties/Description").InnerText.Trim();
                    // Only the text "1" marks a connector as default; any other value leaves it
                    // non-default.
                    if (oNodeFunction.SelectSingleNode("Properties/Default").InnerText.Trim() == "1")
                    {
                        oConnector.Default = true;
                    }
                    else
                    {
                        oConnector.Default = false;
                    }
                    oColConnectors.Add(oConnector);
                }
            }
            return oColConnectors;
        }


        /// <summary>
        /// Asks ProfileGetRight for the profile's BPW/EjecFnc right and returns true only when the
        /// trimmed body is exactly "1".
        /// </summary>
        protected bool RightExecuteFunction()
        {
            #region Variables
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters;

            bool bResult = false;
            #endregion

            //Carga de datos de la sesión del usuario para utilizar los datos exactos.
            if (m_oQuery == null)
            {
                m_oQuery = (JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query)Session["Query"];
            }

            //Datos del BP.
            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "ProfileGetRight";
            parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            parameters.Add("ProfileID", m_oQuery.ProfileID);
            parameters.Add("GroupID", "BPW");
            parameters.Add("ItemID", "EjecFnc");
            request.ParamList = parameters.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            if (response.Body.Trim() == "1")
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Calls BPService.GetInbox with the current page, order, cursor and filters. It fills the
        /// process header fields, rebuilds the attribute columns from the first instance, drops
        /// fixed columns that the configuration turns off, and returns one DataTable row per
        /// instance, or null.
        /// </summary>
        protected DataTable GetInstances()
        {
            #region Variables
            int nInstancesByPage;

            bool bIsDescriptionColumn = false;
            bool bLocked = false;
            #endregion

            try
            {
                // Any failure reading the page size becomes a DGException, whose message says only
                // numbers may be entered.
                nInstancesByPage = nudInstancesByPage.Value;
            }
            catch
            {
                throw new DGException("Solo se pueden ingresar números.");
            }

            //Carga de datos de la sesión del usuario para utilizar los datos exactos.
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }
            hidLanguageID.Value = m_oQuery.LanguageID;
            // Filters are sent only while the filter view is active.
            if (!m_bIsFilterViewDefault)
            {
                m_lstFilters = null;
            }

            // A paging cursor of -1 is sent whenever the sort is not exactly Basic_PngInsID.
            if (ViewState[m_SORTEXPRESSION].ToString() != "Basic_PngInsID")
            {
                m_lPaginateWhere = -1;
            }

            GetInboxResponse oGetInboxResponse = null;
            BPServiceClient oBPService = new BPServiceClient();
            oBPService.Open();
            if (m_oQuery != null)
            {
                GetInboxRequest oRequest = new GetInboxRequest();
                oRequest.ActId = m_iActivityID;
                oRequest.InsId = 0;
                // InsOrder comes from the sort direction (0 or 1), and PaginateCurrentPage is
                // zero-based. OverrideExistingFilters is always true.
                oRequest.InsOrder = m_iPaginateOrder;
                if (m_lstFilters != null && m_lstFilters.Count > 0)
                {
                    oRequest.InstanceFilters = m_lstFilters;
                }
                oRequest.InsWhere = m_lPaginateWhere.ToString();
                oRequest.LanguageId = m_oQuery.LanguageID;
                oRequest.LastPage = m_bPaginateLast;
                oRequest.NodeKey = m_szKey;
                oRequest.OrgId = m_szOrgId;
                oRequest.OverrideExistingFilters = true;
                oRequest.PaginateCurrentPage = m_iPageIndex - 1;
                oRequest.PaginateRowsByPage = nInstancesByPage;
                oRequest.PngId = m_iPngID;
                oRequest.ProfId = m_szProfId;
                // The session token is the GUID query parameter taken straight from the request,
                // not from the encrypted helper.
                oRequest.SessionToken = Request.QueryString["GUID"];
                oRequest.SubProId = m_iSubProID;
                oRequest.UoId = m_szUoId;
                oRequest.UsrId = m_oQuery.UserID;
                oRequest.VersionId = m_iVersionID;
                oRequest.ISPAState = 1;
                try
                {
                    oGetInboxResponse = oBPService.GetInbox(oRequest);
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }
            }
            oBPService.Close();

            #region Procesamiento de la respuesta.
            // A null response or inbox returns null, which makes RefreshInstancesGrid hide the
            // filter and paging panels.
            if (oGetInboxResponse == null || oGetInboxResponse.Inbox == null)
            {
                return null;
            }
            Inbox oInboxService = oGetInboxResponse.Inbox;

            //Va a ser igual para cada instancia.
            if (lblActivityIDInfo.Text.Trim() == String.Empty || lblProcessIDInfo.Text.Trim() == String.Empty)
            {
                hidPngID.Value = oInboxService.Properties.PngId.ToString();
                lblProcessIDInfo.Text = hidPngID.Value;
                hidVersionID.Value = oInboxService.Properties.VersionId.ToString();
                lblProcessVersionInfo.Text = hidVersionID.Value;
                hidPngDescription.Value = oInboxService.Properties.PngDescription;
                lblProcessDescriptionInfo.Text = hidPngDescription.Value;
                hidSubProID.Value = oInboxService.Properties.SubProId.ToString();
                lblSubProcessInfo.Text = hidSubProID.Value;
                hidActivityID.Value = oInboxService.Properties.ActId.ToString();
                lblActivityIDInfo.Text = hidActivityID.Value;
                hidActivityDescription.Value = oInboxService.Properties.ActDescription;
                lblActivityDescriptionInfo.Text = hidActivityDescription.Value;

                //Completo el menú titulo de la tarea.
                lblMenuItemName.Text = hidActivityDescription.Value;

                ////Completo el label del titulo del título del Proceso.
                lblProcessName.Text = hidPngDescription.Value;
            }


            // Comes after the header fill, so the process information is shown even when the
            // activity has no instances.
            if (oInboxService.Instances == null || oInboxService.Instances.Count < 1)
            {
                return null;
            }
            #endregion

            DataTable oTableResult = new DataTable();

            //Hago el Clean de las columnas.
            for (int nAux = 0; nAux < gridInstances.Columns.Count; nAux++)
            {
                if (!gridInstances.Columns[nAux].SortExpression.StartsWith(m_BASICCOLUMN))
                {
                    gridInstances.Columns.RemoveAt(nAux);
                    nAux--;
                }
            }

            //Busco los atributos asociados a cada instancia.
            InboxInstance oInboxInstance = oInboxService.Instances[0];
            bIsDescriptionColumn = false;
            if (oInboxInstance.Attributes != null)
            {
                int nColumnIndex = 0;
                foreach (InboxAttribute oInboxAttribute in oInboxInstance.Attributes)
                {
                    // Insertion starts at index 1, so attribute columns go after the first grid
                    // column in response order. UpdateCellsIndex runs after each insert because
                    // the fixed columns shift right.
                    nColumnIndex++;
                    oTableResult.Columns.Add(oInboxAttribute.Id);
                    // Once any attribute exists, Basic_Description is not added to the table, so
                    // the attribute columns take the place of the description column.
                    if (!bIsDescriptionColumn)
                    {
                        bIsDescriptionColumn = true;
                    }

                    BoundField bfTemp = new BoundField();
                    bfTemp.DataField = oInboxAttribute.Id;
                    bfTemp.SortExpression = oInboxAttribute.Id;
                    bfTemp.HeaderText = oInboxAttribute.Id;
                    bfTemp.ItemStyle.Width = Unit.Percentage(10);
                    gridInstances.Columns.Insert(nColumnIndex, bfTemp);
                    this.UpdateCellsIndex();
                }
            }
            // Without a configuration, none of the Basic_ data columns are created, including the
            // instance ID.
            InboxConfig oInboxConfig = oInboxService.Properties.Config;
            if (oInboxConfig != null)
            {
                if (!bIsDescriptionColumn)
                {
                    oTableResult.Columns.Add("Basic_Description");
                }

                //Name and mail address of the sender.
                if (oInboxConfig.FromIsVisible)
                {
                    oTableResult.Columns.Add("Basic_From");
                    oTableResult.Columns.Add("Basic_FromMail");
                }

                //Date/total: start time.
                if (oInboxConfig.StartedIsVisible)
                {
                    oTableResult.Columns.Add("Basic_Started");
                }
                //Expiration date (for the activity.
                if (oInboxConfig.DueIsVisible)
                {
                    oTableResult.Columns.Add("Basic_Due");
                }

                if (oInboxConfig.InstanceIsVisible)
                {
                    m_bShowPngInsIDColumn = true;
                }
                else
                {
                    m_bShowPngInsIDColumn = false;
                }
                //I want it always, so that the command sends the instanceID
                oTableResult.Columns.Add("Basic_PngInsID", typeof(long));

                //Is locked?
                oTableResult.Columns.Add("Basic_Locked");

                //SubProId
                oTableResult.Columns.Add("Basic_SubProID");
            }

            //Clean Inbox Columns.
            if (!oTableResult.Columns.Contains("Basic_Description") && m_nDescriptionIndex > -1)
            {
                gridInstances.Columns.RemoveAt(m_nDescriptionIndex);
                this.UpdateCellsIndex();
            }
            if (!oTableResult.Columns.Contains("Basic_From") && m_nFromIndex > -1)
            {
                gridInstances.Columns.RemoveAt(m_nFromIndex);
                this.UpdateCellsIndex();
            }
            if (!oTableResult.Columns.Contains("Basic_Started") && m_nStartedIndex > -1)
            {
                gridInstances.Columns.RemoveAt(m_nStartedIndex);
                this.UpdateCellsIndex();
            }
            if (!oTableResult.Columns.Contains("Basic_Due") && m_nDueIndex > -1)
            {
                gridInstances.Columns.RemoveAt(m_nDueIndex);
                this.UpdateCellsIndex();
            }
            if (!oTableResult.Columns.Contains("Basic_PngInsID") && m_nPngInsIDIndex > -1)
            {
                gridInstances.Columns.RemoveAt(m_nPngInsIDIndex);
                this.UpdateCellsIndex();
            }

            //Filling Columns.
            foreach (InboxInstance oIntance in oInboxService.Instances)
            {
                DataRow oNewRow = oTableResult.NewRow();

                //My values.
                if (bIsDescriptionColumn)
                {
                    // Copies each attribute value into the column named by its Id.
                    foreach (InboxAttribute oAttribute in oIntance.Attributes)
                    {
                        if (oNewRow[oAttribute.Id] != null)
                        {
                            oNewRow[oAttribute.Id] = oAttribute.Value;
                        }
                    }
                }

                //Fixed Values.
                if (oTableResult.Columns.Contains("Basic_Description"))
                {
                    if (oIntance.Description != null)
                    {
                        oNewRow["Basic_Description"] = oIntance.Description;
                    }
                    else
                    {
                        oNewRow["Basic_Description"] = String.Empty;
                    }
                }
                if (oTableResult.Columns.Contains("Basic_From"))
                {
                    if (oIntance.From != null)
                    {
                        // The sender is shown as "Last, First" and the mail goes to a separate
                        // column. A missing sender leaves both empty.
                        oNewRow["Basic_From"] = String.Format("{0}, {1}", oIntance.From.LastName, oIntance.From.FirstName);
                        oNewRow["Basic_FromMail"] = oIntance.From.Email;
                    }
                    else
                    {
                        oNewRow["Basic_From"] = String.Empty;
                        oNewRow["Basic_FromMail"] = String.Empty;
                    }
                }
                if (oTableResult.Columns.Contains("Basic_Started"))
                {
                    DateTime oStarted = oIntance.Started;
                    oNewRow["Basic_Started"] = oStarted;
                }
                if (oTableResult.Columns.Contains("Basic_Due"))
                {
                    // DueLog is nullable. An empty string is stored when it has no value, and
                    // RowDataBound skips coloring empty values.
                    if (oIntance.DueLog.HasValue)
                    {
                        oNewRow["Basic_Due"] = oIntance.DueLog;
                    }
                    else
                    {
                        oNewRow["Basic_Due"] = String.Empty;
                    }
                }
                if (oTableResult.Columns.Contains("Basic_PngInsID"))
                {
                    oNewRow["Basic_PngInsID"] = oIntance.InsId;
                }

                if (oTableResult.Columns.Contains("Basic_Locked"))
                {
                    if (oIntance.Locked)
                    {
                        bLocked = true;
                    }
                    else
                    {
                        bLocked = false;
                    }
                    // Stored as a bool; RowDataBound compares its text form with "TRUE".
                    oNewRow["Basic_Locked"] = bLocked;
                }

                if (oTableResult.Columns.Contains("Basic_SubProID"))
                {
                    oNewRow["Basic_SubProID"] = oIntance.SubProId;
                }
                oTableResult.Rows.Add(oNewRow);
            }

            return oTableResult;
        }

        /// <summary>
        /// Splits on spaces: the first token is day/month/year, and the second and third are the
        /// time and the meridiem marker. For example, "p.m." is uppercased and has its dots removed
        /// to give "PM", and the result is built from the year, month and day plus the parsed hour,
        /// minute and second.
        /// </summary>
        protected DateTime CastFechaInicioToDateTime(string pszFechaInicio)
        {
            string[] aFechaInicio = pszFechaInicio.Split(' ');
            string[] aFecha = aFechaInicio[0].Split('/');
            string[] aHora = aFechaInicio[1].Split(':');
            DateTime oDate = DateTime.Parse(aFechaInicio[1] + " " + aFechaInicio[2].ToUpper().Replace(".", ""));
            return new DateTime(Convert.ToInt32(aFecha[2]), Convert.ToInt32(aFecha[1]), Convert.ToInt32(aFecha[0]), oDate.Hour, oDate.Minute, oDate.Second);
        }

        /// <summary>
        /// Reads DateValue and TimeValue from the first child record only, merges them with
        /// MergeDateTime into an OLE Automation date value and returns it formatted with
        /// DateTime.ToString(). Missing nodes or any parse error return an empty string.
        /// </summary>
        protected string GetDueTime(XmlNode oNodeDueLog)
        {
            #region Validation.
            if (oNodeDueLog == null)
            {
                return String.Empty;
            }
            if (!oNodeDueLog.HasChildNodes)
            {
                return String.Empty;
            }
            if (oNodeDueLog.FirstChild == null)
            {
                return String.Empty;
            }
            #endregion
            try
            {
                //Only execute the first record.
                XmlNode oNode = oNodeDueLog.FirstChild;

                string pszDateDue = oNode.SelectSingleNode("DateValue").InnerText;
                string pszHour = oNode.SelectSingleNode("TimeValue").InnerText;

                //MergeDateTime StrToDoubleDateTimeDecimale.
                decimal oDecimalDateTime = MergeDateTime(pszDateDue, pszHour);

                //Convert double to DateTime.

                DateTime oDateDue = DateTime.FromOADate(double.Parse(oDecimalDateTime.ToString()));

                return oDateDue.ToString();
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Adds the date digits as the whole part and the time digits shifted behind the decimal
        /// point: date "43831" with time "5" gives 0.5 and 43831.5, and time "25" gives 25/100 =
        /// 0.25. An empty part counts as "0". The time is parsed in es-AR, where the comma is the
        /// decimal separator, so any dot is first replaced by a comma.
        /// </summary>
        protected decimal MergeDateTime(string pDate, string pTime)
        {
            //Checking Int.
            if (pDate == String.Empty)
            {
                pDate = "0";
            }
            decimal decInt = decimal.Parse(pDate);
            //checking DateTime.
            if (pTime == String.Empty)
            {
                pTime = "0";
            }
            decimal decDateTime;
            NumberStyles nsStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent;
            CultureInfo ciFormat = new CultureInfo("es-AR");
            decDateTime = decimal.Parse(pTime.Replace(".", ","), nsStyle, ciFormat);
            decDateTime /= (decimal)Math.Pow(10, pTime.Length);
            return decInt + decDateTime;
        }


        /// <summary>
        /// Looks up each fixed column by SortExpression. It must run again after every column
        /// insert or removal, because the stored indexes are otherwise stale.
        /// </summary>
        protected void UpdateCellsIndex()
        {
            m_nExecuteIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_Execute");
            m_nDescriptionIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_Description");
            m_nFromIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_From");
            m_nStartedIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_Started");
            m_nDueIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_Due");
            m_nPngInsIDIndex = JALREVIK.BPMSuite.DigitalGate.SiteHelper.Helper.GetCellIndex(gridInstances, "Basic_PngInsID");
        }

        /// <summary>
        /// Shows the quick filter panel and the grid, loads the grid and selects Standard in the
        /// dropdown.
        /// </summary>
        protected void ShowStandardView()
        {
            m_bIsFilterViewDefault = false;
            pnlFilterView.Visible = false;
            pnlFilter.Visible = !pnlFilterView.Visible;
            pnlInstances.Visible = true;
            btnRefreshGrid_Click(null, null);
            ddlFilterMode.SelectedValue = m_STANDARDVIEW;
            ShowPreview(false);
        }

        /// <summary>
        /// Builds the attribute filter table and hides the grid until btnFilterView_Click applies
        /// the filters.
        /// </summary>
        protected void ShowFilterView()
        {
            m_bIsFilterViewDefault = true;
            pnlFilterView.Visible = true;
            pnlFilter.Visible = !pnlFilterView.Visible;
            ShowFilters();
            pnlInstances.Visible = false;
            ddlFilterMode.SelectedValue = m_FILTERVIEW;
            ShowPreview(false);
        }

        protected void ddlFilterMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matching ignores case and surrounding spaces. Only "FILTER" opens the filter view;
            // every other value, including the Standard constant, opens the standard view.
            switch (ddlFilterMode.SelectedValue.Trim().ToUpper())
            {
                case "FILTER":
                    ShowFilterView();
                    break;
                case "DEFAULT":
                default:
                    ShowStandardView();
                    break;
            }
        }

        /// <summary>
        /// Returns to page 1, unless the sort is page-only, in which case the current page is kept.
        /// It also clears the last-page flag and sets the service order from the sort direction.
        /// </summary>
        protected void btnPaginateFirstHidden_Click(object sender, EventArgs e)
        {
            //To display the "Next" button and hide the "End" button.
            m_bPaginateLast = false;
            if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
            {
                m_iPaginateOrder = 0;
            }
            else
            {
                m_iPaginateOrder = 1;
            }
            if (!m_bOrderByPage)
            {
                m_iPageIndex = 1;
            }
            Session["PageIndex"] = m_iPageIndex;
            Session["LastPage"] = false;
            btnRefreshGrid_Click(null, null);
            ShowPreview(false);
        }

        protected void btnPaginateBackHidden_Click(object sender, EventArgs e)
        {
            //To display the "Next" button and hide the "End" button.
            m_bPaginateLast = false;
            // For page-only sort columns, the order is reset to 0 and a service fetch is forced so
            // the neighbouring page actually loads.
            if (!ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") && !ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started"))
            {
                m_iPaginateOrder = 0;
                m_bRealizarOrdenamiento = true;
            }
            else if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
            {
                m_iPaginateOrder = 0;
            }
            else
            {
                m_iPaginateOrder = 1;
            }
            // Moving back from page 1 raises a DGException with the localized first-page message.
            if ((int)Session["PageIndex"] == 1)
            {
                throw new DGException(GetLocalResourceObject("zCurrentFistPage").ToString());
            }
            // After a Last-page request the stored index may not match the real total, so the
            // total is fetched again and the page becomes total minus one: with 3 pages it goes to
            // page 2.
            if (Session["LastPage"] != null && (bool)Session["LastPage"])
            {
                btnShowPagingInfo_Click(null, null);
                m_iPageIndex = int.Parse(hidTotalPages.Value) - 1;
            }
            else
            {
                m_iPageIndex = (int)Session["PageIndex"] - 1;
                
            }
            Session["PageIndex"] = m_iPageIndex;
            Session["LastPage"] = false;
            btnRefreshGrid_Click(null, null);
            ShowPreview(false);
        }

        /// <summary>
        /// Moves one page forward. If the refresh returns no data, the previous page index is
        /// restored, the Last image is hidden and a DGException with the localized last-page
        /// message is raised.
        /// </summary>
        protected void btnPaginateNextHidden_Click(object sender, EventArgs e)
        {
            int nPageIndex = 0;

            //To display the "Next" button and hide the "End" button.
            m_bPaginateLast = false;
            if (!ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") && !ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started"))
            {
                m_iPaginateOrder = 0;
                m_bRealizarOrdenamiento = true;
            }
            else if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
            {
                m_iPaginateOrder = 0;
            }
            else
            {
                m_iPaginateOrder = 1;
            }
            if (Session["PageIndex"] != null)
            {
                nPageIndex = (int)Session["PageIndex"];
                m_iPageIndex = (int)Session["PageIndex"] + 1;
            }
            Session["PageIndex"] = m_iPageIndex;
            Session["LastPage"] = false;
            btnRefreshGrid_Click(null, null);
            // DataSource is set only when RefreshInstancesGrid found rows, so null here means the
            // next page was empty.
            if (gridInstances.DataSource == null)
            {
                m_iPageIndex = nPageIndex;
                Session["PageIndex"] = nPageIndex;
                imgLastPage.Visible = false;

                throw new DGException(GetLocalResourceObject("zCurrentLastPage").ToString());
            }
            ShowPreview(false);
        }

        /// <summary>
        /// Gets the total page count from btnShowPagingInfo_Click, jumps to that page and records
        /// LastPage in Session so Back can go to the page before the last.
        /// </summary>
        protected void btnPaginateLastHidden_Click(object sender, EventArgs e)
        {
            //Not to display the "Next" button and show the "End" button.
            m_bPaginateLast = true;
            if (!ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_PngInsID") && !ViewState[m_SORTEXPRESSION].ToString().Contains("Basic_Started"))
            {
                m_iPaginateOrder = 0;
                m_bRealizarOrdenamiento = true;
            }
            else if ((SortDirection)ViewState[m_SORTDIRECTION] == SortDirection.Ascending)
            {
                m_iPaginateOrder = 0;
            }
            else
            {
                m_iPaginateOrder = 1;
            }

            //Viene con el total de paginas.
            btnShowPagingInfo_Click(null, null);
            m_iPageIndex = int.Parse(hidTotalPages.Value);

            Session["PageIndex"] = m_iPageIndex;
            Session["LastPage"] = true;
            btnRefreshGrid_Click(null, null);
            ShowPreview(false);
        }

        /// <summary>
        /// Builds one row per filterable attribute, each with an operator dropdown, a value text
        /// box and a conversion dropdown, and restores each control's value from Request.Form so
        /// the posted choices survive postbacks.
        /// </summary>
        protected void ShowFilters()
        {
            #region Get FormAttributes.
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            XmlDocument oDocument;
            string szAtrId;
            string szDescription;
            // The table's UniqueID with its own ID removed leaves the naming container prefix:
            // "ctl00$part$tblFilterView" becomes "ctl00$part$", and adding the control ID gives
            // the form key of a posted field.
            string szAux = tblFilterView.UniqueID.Replace(tblFilterView.ID, String.Empty);

            //Carga de datos de la sesión del usuario para utilizar los datos exactos.
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }
            hidLanguageID.Value = m_oQuery.LanguageID;
            //Datos del BP.
            request = new TalraNor.InvokeSimpleRequest();

            request.MethodName = "BusinessProcessBusinessProcessFilterAttributesGet";
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            parameters.Add("OrgId", m_szOrgId);
            parameters.Add("UoId", m_szUoId);
            parameters.Add("PrfId", m_szProfId);
            parameters.Add("UsrId", m_oQuery.UserID);
            parameters.Add("PngId", m_iPngID);
            parameters.Add("VersionId", m_iVersionID);
            request.ParamList = parameters.ToString();

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }
            // Only a null response stops here; an empty body would still reach LoadXml below.
            if (response == null)
            {
                return;
            }
            #endregion

            // Each row uses two tab indexes and the filter button takes the next one. Starting at
            // 8, the first row's dropdown gets 8, its text box 9 and the button 10; the second
            // row's dropdown then gets 10.
            short nTabIndex = 8;

            oDocument = new XmlDocument();
            oDocument.LoadXml(response.Body.Trim());
            if (oDocument.SelectSingleNode("Attributes") != null)
            {
                if (oDocument.SelectSingleNode("Attributes/Attribute") != null)
                {
                    foreach (XmlNode oNode in oDocument.SelectNodes("Attributes/Attribute"))
                    {
                        if (oNode.SelectSingleNode("VisibleFilterInbox") != null)
                        {
                            // An attribute is shown only when VisibleFilterInbox exists and is not
                            // "0". The attribute with ID RETURNDATA is always skipped.
                            if (oNode.SelectSingleNode("VisibleFilterInbox").InnerText.Trim() != "0")
                            {
                                #region Start Code
                                szAtrId = oNode.SelectSingleNode("AtrId").InnerText.Trim();
                                if (szAtrId.ToUpper() == "RETURNDATA")
                                {
                                    continue;
                                }
                                szDescription = GetAttributeDescription(oNode.SelectSingleNode("Description/Languages"), hidLanguageID.Value.Trim());

                                HtmlTableRow oRow = new HtmlTableRow();
                                //Header Attribute.
                                HtmlTableCell oCellHeader = new HtmlTableCell();
                                oCellHeader.Attributes.Add("class", "label");
                                oCellHeader.InnerText = szDescription + ":";
                                oRow.Cells.Add(oCellHeader);

                                //Detail Attribute.
                                HtmlTableCell oCellDetail = new HtmlTableCell();
                                DropDownList ddlCompareFilter = new DropDownList();
                                ddlCompareFilter.ID = "ddlCompare" + szAtrId;
                                ddlCompareFilter.SkinID = m_FILTERVIEW;
                                ddlCompareFilter.TabIndex = nTabIndex;

                                // These operator values are the ones BuildFilters maps to
                                // InstanceEvalOperatorType. The empty first item is treated as
                                // "=".
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zSelect").ToString(), String.Empty));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zEqual").ToString(), "="));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zMajor").ToString(), ">"));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zMinor").ToString(), "<"));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zMajorEqual").ToString(), ">="));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zMinorEqual").ToString(), "<="));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zUnlike").ToString(), "<>"));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zLike").ToString(), "LIKE"));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zLikeRight").ToString(), "LIKER"));
                                ddlCompareFilter.Items.Add(new ListItem(GetLocalResourceObject("zLikeLeft").ToString(), "LIKEL"));
                                if (Request.Form[szAux + "ddlCompare" + szAtrId] != null)
                                {
                                    ddlCompareFilter.SelectedValue = Request.Form[szAux + "ddlCompare" + szAtrId].Trim();
                                }

                                // If a control with this ID already exists under this part, the
                                // whole method stops, so a second call in the same request adds no
                                // rows.
                                if (FindControl(ddlCompareFilter.ID) != null)
                                {
                                    return;
                                }

                                oCellDetail.Controls.Add(ddlCompareFilter);
                                oCellDetail.Controls.Add(new LiteralControl(" "));

                                TextBox txtFilterDetail = new TextBox();
                                txtFilterDetail.ID = "txtFilterAttribute" + szAtrId;
                                // BuildFilters finds the value boxes through this attributeID
                                // attribute.
                                txtFilterDetail.Attributes.Add("attributeID", szAtrId);
                                txtFilterDetail.SkinID = m_FILTERVIEW;
                                if (Request.Form[szAux + "txtFilterAttribute" + szAtrId] != null)
                                {
                                    txtFilterDetail.Text = Request.Form[szAux + "txtFilterAttribute" + szAtrId].Trim();
                                }
                                oCellDetail.Controls.Add(txtFilterDetail);
                                oCellDetail.Controls.Add(new LiteralControl(" "));

                                nTabIndex++;
                                DropDownList ddlFilterConvert = new DropDownList();
                                ddlFilterConvert.ID = "ddlFilterAttributeConvert" + szAtrId;
                                ddlFilterConvert.SkinID = m_FILTERVIEW;
                                txtFilterDetail.TabIndex = nTabIndex;
                                ddlFilterConvert.Items.Add(new ListItem(GetLocalResourceObject("zSelect").ToString(), String.Empty));
                                // The conversion codes are "N" and "D". BuildFilters maps any
                                // other value, including the empty default, to String.
                                ddlFilterConvert.Items.Add(new ListItem(GetLocalResourceObject("zNumeric").ToString(), "N"));
                                ddlFilterConvert.Items.Add(new ListItem(GetLocalResourceObject("zDecimal").ToString(), "D"));
                                if (Request.Form[szAux + "ddlFilterAttributeConvert" + szAtrId] != null)
                                {
                                    ddlFilterConvert.SelectedValue = Request.Form[szAux + "ddlFilterAttributeConvert" + szAtrId].Trim();
                                }
                                oCellDetail.Controls.Add(ddlFilterConvert);
                                oRow.Cells.Add(oCellDetail);

                                tblFilterView.Rows.Add(oRow);

                                nTabIndex++;
                                btnFilterView.TabIndex = nTabIndex;
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the description for the requested language, falling back to the entry marked
        /// Default='1' and then to the first Language entry. It returns an empty string when the
        /// node is null, has no children or has no Description.
        /// </summary>
        protected string GetAttributeDescription(XmlNode poNodeLanguages, string pszLanguageID)
        {
            XmlNode oNode;
            string szResult = String.Empty;

            if (poNodeLanguages != null)
            {
                if (poNodeLanguages.HasChildNodes)
                {
                    // The language ID is inserted into the XPath predicate as a quoted literal.
                    oNode = poNodeLanguages.SelectSingleNode("Language[LanguageId='" + pszLanguageID + "']");
                    if (oNode == null)
                    {
                        oNode = poNodeLanguages.SelectSingleNode("Language[Default='1']");
                        if (oNode == null)
                        {
                            oNode = poNodeLanguages.SelectSingleNode("Language");
                        }
                    }
                    if (oNode.SelectSingleNode("Description") != null)
                    {
                        szResult = oNode.SelectSingleNode("Description").InnerText.Trim();
                    }
                    else
                    {
                        szResult = String.Empty;
                    }
                }
            }
            return szResult;
        }

        /// <summary>
        /// Asks ProfileGetRight for the DG right named "DefautlView" (spelled as in the code). Only
        /// a trimmed body of "1" makes the filter view the default.
        /// </summary>
        protected bool IsFiltersViewDefault()
        {
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query;
            }

            #region Variables
            TalraNor.PDGSClient client;
            TalraNor.InvokeSimpleRequest request;
            TalraNor.InvokeResponse response;
            JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList parameters;

            request = new TalraNor.InvokeSimpleRequest();
            request.MethodName = "ProfileGetRight";
            parameters = new JALREVIK.BPMSuite.DigitalGate.SiteHelper.ParamList();
            parameters.Add("ProfileID", m_oQuery.ProfileID);
            parameters.Add("GroupID", "DG");
            parameters.Add("ItemID", "DefautlView");
            request.ParamList = parameters.ToString();
            #endregion

            client = new TalraNor.PDGSClient();
            try
            {
                client.Open();
                response = client.Invoke(request);
                client.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);
                throw;
            }

            if (response.Body.Trim() == "1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the filter rows, reads the posted filters, reloads the grid with them and shows
        /// the grid that ShowFilterView hid.
        /// </summary>
        protected void btnFilterView_Click(object sender, EventArgs e)
        {
            ShowFilterView();
            m_lstFilters = BuildFilters();

            btnRefreshGrid_Click(null, null);
            pnlInstances.Visible = true;
        }

        /// <summary>
        /// Shows or hides the sibling PreviewPart; it does nothing when there is no such control or
        /// when it is not a previewPart.
        /// </summary>
        protected void ShowPreview(Boolean pbMostrar)
        {
            if (Parent.FindControl("PreviewPart") != null)
            {
                previewPart ctlPreviewPart = Parent.FindControl("PreviewPart") as previewPart;
                if (ctlPreviewPart != null)
                {
                    ctlPreviewPart.Visible = pbMostrar;
                }
            }
        }

        /// <summary>
        /// For each filter row, reads the first text box that has an attributeID, and only when its
        /// posted value is not blank creates one InstanceFilter. For example, the operator "&gt;=",
        /// the value "100" and the conversion "N" give HigherOrEqual, "100" and Numeric.
        /// </summary>
        protected List<InstanceFilter> BuildFilters()
        {
            InstanceFilter oFilter;
            TextBox txt;

            string szUniqueIDComplete = string.Empty;
            string szAttributeID = string.Empty;
            string szOperator = string.Empty;
            string szValue = string.Empty;
            string szConvert = string.Empty;

            int nFilterCount = 0;

            m_lstFilters = new List<InstanceFilter>();

            szUniqueIDComplete = tblFilterView.UniqueID.Replace(tblFilterView.ID, String.Empty);
            foreach (HtmlTableRow Row in tblFilterView.Rows)
            {
                // Cell 1 is the detail cell that ShowFilters fills with the dropdowns and the text
                // box.
                foreach (Control Ctrle in Row.Cells[1].Controls)
                {
                    txt = Ctrle as TextBox;
                    if (txt != null && txt.Attributes["attributeID"] != null && txt.Attributes["attributeID"].Trim() != string.Empty)
                    {
                        szAttributeID = txt.Attributes["attributeID"].Trim();
                        if (Request.Form[szUniqueIDComplete + "txtFilterAttribute" + szAttributeID] != null && Request.Form[szUniqueIDComplete + "txtFilterAttribute" + szAttributeID].Trim() != string.Empty)
                        {
                            if (Request.Form[szUniqueIDComplete + "ddlCompare" + szAttributeID] != null)
                            {
                                if (Request.Form[szUniqueIDComplete + "ddlCompare" + szAttributeID].Trim() == string.Empty)
                                {
                                    szOperator = "=";
                                }
                                else
                                {
                                    szOperator = Request.Form[szUniqueIDComplete + "ddlCompare" + szAttributeID].Trim();
                                }
                            }
                            szValue = Request.Form[szUniqueIDComplete + "txtFilterAttribute" + szAttributeID].Trim();
                            // A value containing an apostrophe is rejected with a DGException
                            // before any filter is sent.
                            if (szValue.Contains("'"))
                            {
                                throw new DGException("Cannot input invalid characters.");
                            }

                            if (Request.Form[szUniqueIDComplete + "ddlFilterAttributeConvert" + szAttributeID] != null)
                            {
                                szConvert = Request.Form[szUniqueIDComplete + "ddlFilterAttributeConvert" + szAttributeID].Trim();
                            }

                            nFilterCount++;
                            oFilter = new InstanceFilter();
                            oFilter.AttributeId = szAttributeID;
                            oFilter.AttributeValue = szValue;

                            switch (szOperator)
                            {
                                case ">":
                                    oFilter.EvalType = InstanceEvalOperatorType.Major;
                                    break;
                                case "<":
                                    oFilter.EvalType = InstanceEvalOperatorType.Minor;
                                    break;
                                case ">=":
                                    oFilter.EvalType = InstanceEvalOperatorType.HigherOrEqual;
                                    break;
                                case "<=":
                                    oFilter.EvalType = InstanceEvalOperatorType.LessOrEqual;
                                    break;
                                case "<>":
                                    oFilter.EvalType = InstanceEvalOperatorType.Unlike;
                                    break;
                                case "LIKE":
                                    oFilter.EvalType = InstanceEvalOperatorType.Like;
                                    break;
                                case "LIKER":
                                    oFilter.EvalType = InstanceEvalOperatorType.LikeRight;
                                    break;
                                case "LIKEL":
                                    oFilter.EvalType = InstanceEvalOperatorType.LikeLeft;
                                    break;
                                case "=":
                                case "":
                                default:
                                    oFilter.EvalType = InstanceEvalOperatorType.Equal;
                                    break;
                            }

                            switch (szConvert)
                            {
                                case "N":
                                    oFilter.ConvertType = InstanceConvertType.Numeric;
                                    break;
                                case "D":
                                    oFilter.ConvertType = InstanceConvertType.Decimal;
                                    break;
                                default:
                                    oFilter.ConvertType = InstanceConvertType.String;
                                    break;
                            }
                            m_lstFilters.Add(oFilter);
                            // Stops after the first matching text box, so each row adds at most
                            // one filter.
                            break;
                        }
                    }
                }
            }
            return m_lstFilters;
        }
        #endregion

        #region Validation

        /// <summary>
        /// True only when a PreviewPart sibling exists and is visible. Page_Load uses it to reload
        /// the preview on postbacks.
        /// </summary>
        protected bool IsPreviewVisible()
        {
            if (Parent.FindControl("PreviewPart") == null)
            {
                return false;
            }
            return Parent.FindControl("PreviewPart").Visible;
        }
        #endregion

        /// <summary>
        /// Hides the instance ID column only after binding has finished. Page_Load sets it back to
        /// visible at the start of each request.
        /// </summary>
        protected void gridInstances_DataBound(object sender, EventArgs e)
        {
            if (!m_bShowPngInsIDColumn)
            {
                this.ShowPngInsIDColumn(false);
            }
        }

        /// <summary>
        /// Sets the visibility of every column whose SortExpression equals Basic_PngInsID, ignoring
        /// case.
        /// </summary>
        protected void ShowPngInsIDColumn(bool pbShow)
        {
            for (int i = 0; i < gridInstances.Columns.Count; i++)
            {
                if (gridInstances.Columns[i].SortExpression.ToUpper() == m_BASICCOLUMN.ToUpper() + "PNGINSID")
                {
                    gridInstances.Columns[i].Visible = pbShow;
                }
            }
        }

    }
}
