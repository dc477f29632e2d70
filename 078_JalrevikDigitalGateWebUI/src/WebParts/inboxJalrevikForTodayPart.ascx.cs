using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.DigitalGate.Web.UI.TalraNor;
using Jalrevik.DigitalGate.Web.UI.BPService;
using Jalrevik.DigitalGate.Web.UI.Util;
using System.Resources;

namespace Jalrevik.DigitalGate.Web.UI.WebParts
{
    /// <summary>
    /// Web part control; HeaderText and HeaderVisible, used throughout, come from webPartBase.
    /// </summary>
    public class inboxJalrevikForTodayPart : Jalrevik.DigitalGate.Web.UI.WebParts.Base.webPartBase
    {
        #region Variables Privadas
        /// <summary>
        /// Passed to the preview control as its Key in btnExecutePreviewHidden_Click; no member of
        /// this class assigns it.
        /// </summary>
        private string m_szKey = string.Empty;
        /// <summary>
        /// Prefix of every column name this class adds to an inbox table. Header lookups uppercase
        /// it to match the uppercased header text, so "BASIC_" plus "DUE" finds the column created
        /// as "BASIC_Due".
        /// </summary>
        private const string m_BASICCOLUMN = "BASIC_";
        /// <summary>
        /// ID given to the per-row execute button that gridInstances_RowDataBound creates inside
        /// the execute cell.
        /// </summary>
        private const string m_BUTTONEXECUTE = "btnExecute";
        #endregion

        #region Variables Miembro Privadas

        /// <summary>
        /// Identity and language context of the current user: organization, operational unit,
        /// profile, user and language. GetInboxs creates it fresh from query parameters, while the
        /// grid and button handlers fall back to the copy in Session["Query"] when it is null.
        /// </summary>
        private JALREVIK.BPMSuite.DigitalGate.SiteHelper.Query m_oQuery;
        private XmlNode m_oNodeFilter;
        /// <summary>
        /// Maps each uppercased original header text to its cell position. It is filled by
        /// gridInstances_RowCreated for the header row and read by gridInstances_RowDataBound, so
        /// header creation must come first.
        /// </summary>
        private Dictionary<string, int> m_oColumnIndexDictionary;
        /// <summary>
        /// Search mode as an int cast of BPModeSearch. GetInboxs sets it, and it later decides row
        /// locking and whether the documentation and profile buttons are shown.
        /// </summary>
        private int m_iFilterMode;
        /// <summary>
        /// Business process and version IDs from the query string, zero when the parameter is
        /// absent; used by the filter and business-process search modes.
        /// </summary>
        private int m_iPngID;
        private int m_iVersionID;

        /// <summary>
        /// Single query-string helper for the request. Page_Load creates it and the launch,
        /// documentation and profile handlers add parameters to this same instance before
        /// encrypting it.
        /// </summary>
        private QueryStringHelper objQueryString;

        /// <summary>
        /// Attribute filters built by BuildFilters from the posted filter view; GetInboxs sends
        /// them to the service only when the list has entries.
        /// </summary>
        private List<InstanceFilter> m_lstFilters;
        /// <summary>
        /// Set once ShowFilters has added the filter rows, so a second call in the same request
        /// does not add them again; as an instance field it starts false on every request.
        /// </summary>
        private bool m_EstanFiltrosCreadosVisibles = false;
        /// <summary>
        /// Index of the repeater item most recently created, embedded in each row's preview script
        /// so the preview opens in the item that holds that grid.
        /// </summary>
        private int m_iItemRepeaterIndex;
        #endregion

        #region Controles
        protected Panel pnlGeneralContent;
        protected Panel pnlFilterView;
        protected Panel pnlFilterView_Header;
        protected Image imgMinusPlusFilterView;
        protected Label lblFilterView;
        protected DropDownList ddlFilterMode;
        protected Button btnFilterView;
        protected Panel pnlFilterView_Content;
        protected HtmlTable tblFilterView;
        protected AjaxControlToolkit.CollapsiblePanelExtender cpeFilterView;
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
        protected AjaxControlToolkit.CollapsiblePanelExtender cpeFilter;
        protected Label lblNoRows;
        protected Repeater rptInbox;
        /// <summary>
        /// Hidden postback targets: ExecuteFunction posts through btnExecuteFunctionHidden and
        /// ExecutePreView through btnExecutePreviewHidden, after row script has filled the hidden
        /// fields below.
        /// </summary>
        protected Button btnExecuteFunctionHidden;
        /// <summary>
        /// Hidden fields written by row click script in gridInstances_RowDataBound and read on
        /// postback by the launch, connector, rights and preview code; they carry the selected
        /// row's identifiers from client to server.
        /// </summary>
        protected HiddenField hidPngInsID;
        protected HiddenField hidOrganizationID;
        protected HiddenField hidOperationalUnitID;
        protected HiddenField hidProfileID;
        protected HiddenField hidUserID;
        protected HiddenField hidLanguageID;
        protected HiddenField hidActivityDescription;
        protected HiddenField hidPngDescription;
        protected HiddenField hidPngID;
        protected HiddenField hidVersionID;
        protected HiddenField hidSubProID;
        protected HiddenField hidActivityID;
        /// <summary>
        /// Holds the repeater item index of the current preview; an empty value means no preview is
        /// open.
        /// </summary>
        protected HiddenField hidCurrentRepeaterItem;
        protected HiddenField hidRowIndex;
        protected Button btnExecutePreviewHidden;
        /// <summary>
        /// Frame that shows the launch page; btnExecuteFunctionHidden_Click clears its display
        /// style and sets its src.
        /// </summary>
        protected HtmlGenericControl iFrameShowFunction;
        #endregion

        #region Eventos

        /// <summary>
        /// Reads the ids, then picks one of two layouts: the business-process filter view when
        /// NodeType is BUSINESSPROCESS, otherwise the plain inbox with client-side filtering. On
        /// postback the inbox is rebuilt before events run, so handlers that search rptInbox.Items
        /// find the rows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing event target becomes an empty string so Contains can be called without a
            // null check.
            string szEventTarget = Request.Form["__EVENTTARGET"] ?? string.Empty;
            // Postbacks raised by controls whose ID contains btn004 or btn005 skip all setup
            // below, so neither objQueryString nor the inbox is built for them.
            if (szEventTarget.Contains("btn004") || szEventTarget.Contains("btn005"))
            {
                return;
            }
            // All later parameter reads, and the launch and popup URLs, go through this helper,
            // which is given the raw query string and the GUID value.
            objQueryString = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            if (objQueryString.GetParam("PngId") != null)
            {
                // int.Parse throws on a value that is not a whole number; an absent parameter
                // leaves the id at zero.
                m_iPngID = int.Parse(objQueryString.GetParam("PngId"));
            }
            else
            {
                m_iPngID = 0;
            }
            if (objQueryString.GetParam("VersionId") != null)
            {
                m_iVersionID = int.Parse(objQueryString.GetParam("VersionId"));
            }
            else
            {
                m_iVersionID = 0;
            }

            // On first load only the visible layout is chosen; on postback the same choice is
            // rebuilt from the query string, because nothing below depends on view state for it.
            if (!this.IsPostBack)
            {
                if (Request.QueryString["NodeType"] != null && Request.QueryString["NodeType"].ToUpper() == "BUSINESSPROCESS")
                {
                    // The dropdown starts on the business-process search, and its item text
                    // becomes the part header.
                    ddlFilterMode.SelectedValue = "ByBusinessProcess";
                    this.HeaderText = ddlFilterMode.SelectedItem.Text;                    
                    pnlFilter.Visible = false;
                    pnlFilterView.Visible = !pnlFilter.Visible;
                    ddlFilterMode.Visible = true;
                    // Builds the filter rows and hides the repeater, so no instances are fetched
                    // until the user applies a filter.
                    ShowFilterView();
                }
                else
                {
                    pnlFilter.Visible = true;
                    pnlFilterView.Visible = !pnlFilter.Visible;
                    ddlFilterMode.Visible = false;
                    // Plain inbox: the dropdown is hidden, and GetInboxs takes the mode from the
                    // FilterMode query parameter.
                    BuildInboxs();
                }

            }
            else
            {
                // Business-process layout on postback: the filter view is shown again and the
                // inbox is rebuilt from the posted filter values.
                if (Request.QueryString["NodeType"] != null && Request.QueryString["NodeType"].ToUpper() == "BUSINESSPROCESS")
                {
                    pnlFilterView.Visible = true;
                    pnlFilter.Visible = !pnlFilterView.Visible;
                    // Runs the filter view steps directly, so every postback in this layout
                    // re-reads the posted filters and reloads the inbox, not only a click on the
                    // filter button.
                    btnFilterView_Click(null, null);
                    // Returns at once when btnFilterView_Click has already built the rows in this
                    // request.
                    ShowFilters();

                }
                else
                {                    
                    BuildInboxs();
                    // Reapplies the client-side filter after the rebuilt grids render, so the
                    // values typed in the four filter boxes still hide non-matching rows.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "executeFilter", "javascript:ApplyFilter('" + txtInstanceDescription.ClientID + "', '" + txtInstanceFrom.ClientID + "', '" + txtInstanceDate.ClientID + "', '" + txtInstanceID.ClientID + "');", true);

                }
                // Reopens the preview for the repeater item recorded in hidCurrentRepeaterItem; it
                // does nothing when that field is empty.
                btnExecutePreviewHidden_Click(null, null);

            }
            // The plain filter button filters on the client only; the trailing return false stops
            // the postback.
            btnFilter.OnClientClick = "javascript:ApplyFilter('" + this.txtInstanceDescription.ClientID + "', '" + this.txtInstanceFrom.ClientID + "', '" + this.txtInstanceDate.ClientID + "', '" + this.txtInstanceID.ClientID + "');return false;";
        }

        /// <summary>
        /// Poebla la gril con los datos seleccionados
        /// </summary>
        protected void BuildInboxs()
        {
            // GetInboxs returns null when the service gives no inboxes, and an empty list when
            // every inbox had no rows; both show the no-rows label.
            List<InboxInstances> movInstances = GetInboxs();
            // Clearing the source first means DataBind empties the repeater when there is nothing
            // to show, instead of leaving earlier items.
            rptInbox.DataSource = null;
            if (movInstances != null && movInstances.Count > 0)
            {
                rptInbox.DataSource = movInstances;
                lblNoRows.Visible = false;
            }
            else
            {
                lblNoRows.Visible = true;
            }
            rptInbox.DataBind();
        }


        /// <summary>
        /// Runs for each grid row as it is created. For the header it records each column's
        /// original name and position, then swaps the technical names for localized captions and
        /// adds a columnID attribute for client script.
        /// </summary>
        protected void gridInstances_RowCreated(Object sender, GridViewRowEventArgs e)
        {
            int iIndex = 0;

            if (e != null)
            {
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    e.Row.Style.Add(HtmlTextWriterStyle.Cursor, "default");
                    // A new dictionary per header, so each grid gets its own column positions; the
                    // data rows bound right after this header use them.
                    this.m_oColumnIndexDictionary = new Dictionary<string, int>();
                    foreach (TableCell oTableCell in e.Row.Cells)
                    {
                        // The key is taken before the text is replaced below, so lookups use the
                        // column name rather than the localized caption. A repeated header text
                        // would make Add throw.
                        this.m_oColumnIndexDictionary.Add(oTableCell.Text.ToUpper(), iIndex);
                        switch (oTableCell.Text.ToUpper())
                        {
                            // The execute column takes 1% width with no caption; it only holds the
                            // per-row button.
                            case "BASIC_EXECUTE":
                                oTableCell.Width = Unit.Percentage(1);
                                oTableCell.HorizontalAlign = HorizontalAlign.Center;
                                oTableCell.Text = string.Empty;
                                oTableCell.Attributes.Add("columnID", "EXECUTE");
                                break;
                            case "BASIC_DESCRIPTION":
                                oTableCell.Text = GetLocalResourceObject("zColumnDescription").ToString();
                                oTableCell.Attributes.Add("columnID", "DESCRIPTION");
                                break;
                            case "BASIC_FROM":
                                oTableCell.Text = GetLocalResourceObject("zColumnFrom").ToString();
                                oTableCell.Attributes.Add("columnID", "FROM");
                                break;
                            case "BASIC_STARTED":
                                oTableCell.Text = GetLocalResourceObject("zColumnStarted").ToString();
                                oTableCell.Attributes.Add("columnID", "STARTED");
                                break;
                            case "BASIC_DUE":
                                oTableCell.Text = GetLocalResourceObject("zColumnDue").ToString();
                                oTableCell.Attributes.Add("columnID", "DUE");
                                break;
                            case "BASIC_PNGINSID":
                                oTableCell.Text = GetLocalResourceObject("zColumnInsID").ToString();
                                oTableCell.Attributes.Add("columnID", "PNGINSID");
                                break;
                        }
                        iIndex += 1;
                    }
                }
            }
        }
        /// <summary>
        /// Runs per bound row. It looks up column positions, then for data rows works out locking,
        /// styles description, date and id cells, builds the click script, adds the execute button
        /// and sender link, and sets row attributes for the client filter. Technical columns are
        /// hidden on header and data rows.
        /// </summary>
        protected void gridInstances_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            GridView gridInstances;
            int iFromIndex, iPngInsIDIndex, iDescriptionIndex, iStartedIndex, iDueIndex, iFromMailIndex, iLockedIndex, iExecuteIndex, iSubProIDIndex;
            string szSubProID = string.Empty;

            #region Casteo de variables
            //casteo
            gridInstances = (GridView)sender;
            #endregion

            #region Instanciación de queryString y Query

            // A fresh Query from GetInboxs with a blank profile, or no Query at all, is replaced
            // by the one in Session["Query"]; its UserID and LanguageID go into the row script.
            if (this.m_oQuery == null || this.m_oQuery.ProfileID.Trim() == string.Empty)
            {
                this.m_oQuery = (Query)Session["Query"];
            }
            #endregion

            #region Columnas de cabecera del grid.
            // Each index is -1 when the table has no such column, which happens when the inbox
            // configuration hides it. Every cell access below checks for -1 first.
            iExecuteIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "EXECUTE") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "EXECUTE"] : -1;
            iFromIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "FROM") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "FROM"] : -1;
            iPngInsIDIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "PNGINSID") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "PNGINSID"] : -1;
            iDescriptionIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "DESCRIPTION") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "DESCRIPTION"] : -1;
            iStartedIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "STARTED") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "STARTED"] : -1;
            iDueIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "DUE") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "DUE"] : -1;
            iFromMailIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "FROMMAIL") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "FROMMAIL"] : -1;
            iLockedIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "LOCKED") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "LOCKED"] : -1;
            iSubProIDIndex = m_oColumnIndexDictionary.ContainsKey(m_BASICCOLUMN.ToUpper() + "SUBPROID") ? m_oColumnIndexDictionary[m_BASICCOLUMN.ToUpper() + "SUBPROID"] : -1;
            #endregion

            if (e != null)
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    string szRedirectExecuteAction = string.Empty;
                    string szRedirectPreView = string.Empty;
                    string pszJs = string.Empty;
                    bool bLocked = false;                    

                    // A row is locked when its BASIC_Locked value reads "True" in any case; the
                    // isLocked attribute exposes this to client script.
                    if (DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Locked") != null && DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Locked").ToString().ToUpper() == "TRUE")
                    {
                        bLocked = true;
                        e.Row.Attributes.Add("isLocked", "true");
                    }

                    // The subprocess id goes into the row script unquoted, so it must be numeric
                    // for the script to run.
                    if (DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "SubProID") != null)
                    {                       
                        szSubProID = DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "SubProID").ToString();
                    }

                    // Every mode except the two today modes and the default mode locks all rows,
                    // so instances found by search can be previewed but not executed from this
                    // grid.
                    if (m_iFilterMode == (int)BPModeSearch.VistaFiltro
                        || m_iFilterMode == (int)BPModeSearch.BuscarEnPerfiles
                        || m_iFilterMode == (int)BPModeSearch.BuscarEnProcesoDeNegocio
                         || m_iFilterMode == (int)BPModeSearch.FullSearch
                        || m_iFilterMode == (int)BPModeSearch.FullSearchOnlyHistoric)
                    {
                        bLocked = true;
                        e.Row.Attributes.Add("isLocked", "true");

                    }

                    #region Seteo de descripcion en grilla                        
                    if (iDescriptionIndex > -1)
                    {
                        // Decoding before encoding leaves the text encoded exactly once, whether
                        // or not it arrived encoded: "A &amp; B" decodes to "A & B" and encodes
                        // back to "A &amp; B", and plain "A & B" gives the same result.
                        e.Row.Cells[iDescriptionIndex].Text = Server.HtmlEncode(Server.HtmlDecode(e.Row.Cells[iDescriptionIndex].Text));
                    }
                    #endregion

                    #region Alineacion del parametro Instancia, Fecha de inicio, Fecha debido.
                    //Centrar las columnas de Instancia, Fecha inicio, Fecha debido.
                    if (iStartedIndex > -1)
                    {
                        e.Row.Cells[iStartedIndex].Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                    }
                    if (iDueIndex > -1)
                    {
                        // Empty due values are neither centred nor colored. A non-empty value must
                        // parse as a date, or DateTime.Parse throws.
                        if (!string.IsNullOrEmpty(DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Due").ToString()))
                        {
                            e.Row.Cells[iDueIndex].Style.Add(HtmlTextWriterStyle.TextAlign, "center");

                            // Due dates already past in server local time show in red, later ones
                            // in black.
                            if (DateTime.Parse(DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Due").ToString()) < DateTime.Now)
                            {
                                e.Row.Cells[iDueIndex].Style.Add(HtmlTextWriterStyle.Color, "red");
                            }
                            else
                            {
                                e.Row.Cells[iDueIndex].Style.Add(HtmlTextWriterStyle.Color, "black");
                            }
                        }
                    }
                    if (iPngInsIDIndex > -1)
                    {
                        e.Row.Cells[iPngInsIDIndex].Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                    }
                    #endregion

                    #region Seteo de JavaScript
                    // The script exists only when the instance id column is shown, because it
                    // reads the id from that cell; without it, clicks get empty handlers and the
                    // button runs no script.
                    if (iPngInsIDIndex > -1)
                    {
                        //Seteo valores al hidden.
                        szRedirectExecuteAction = "javascript:"
                            + "document.getElementById('" + hidPngInsID.ClientID + "').value" + " = " + long.Parse(e.Row.Cells[iPngInsIDIndex].Text).ToString()
                            + "; document.getElementById('" + hidRowIndex.ClientID + "').value" + " = " + e.Row.RowIndex.ToString()
                            + "; document.getElementById('" + hidOrganizationID.ClientID + "').value" + " = '" + gridInstances.Attributes["OrgId"] + "'"
                            + "; document.getElementById('" + hidOperationalUnitID.ClientID + "').value" + " = '" + gridInstances.Attributes["UoId"] + "'"
                            + "; document.getElementById('" + hidProfileID.ClientID + "').value" + " = '" + gridInstances.Attributes["ProfId"] + "'"
                            + "; document.getElementById('" + hidUserID.ClientID + "').value" + " = '" + this.m_oQuery.UserID + "'"
                            + "; document.getElementById('" + hidLanguageID.ClientID + "').value" + " = '" + this.m_oQuery.LanguageID + "'"
                            + "; document.getElementById('" + hidActivityDescription.ClientID + "').value" + " = '" + HttpUtility.JavaScriptStringEncode(gridInstances.Attributes["activityDescription"]) + "'"
                            + "; document.getElementById('" + hidPngDescription.ClientID + "').value" + " = '" + HttpUtility.JavaScriptStringEncode(gridInstances.Attributes["businessProcessDescription"]) + "'"
                            + "; document.getElementById('" + hidPngID.ClientID + "').value" + " = " + long.Parse(gridInstances.Attributes["businessProcessID"]).ToString()
                            + "; document.getElementById('" + hidVersionID.ClientID + "').value" + " = " + long.Parse(gridInstances.Attributes["versionID"]).ToString()
                            + "; document.getElementById('" + hidActivityID.ClientID + "').value" + " = " + long.Parse(gridInstances.Attributes["activityID"]).ToString()
                            + "; document.getElementById('" + hidSubProID.ClientID + "').value" + " = " + szSubProID;                        
                        // Double-click and execute script: fill the hidden fields, then post back
                        // through the hidden execute button.
                        pszJs = szRedirectExecuteAction
                            + "; ExecuteFunction('" + btnExecuteFunctionHidden.ClientID + "');";

                        // Single-click script: fill the same fields, then post back through the
                        // hidden preview button, passing the repeater item index captured in
                        // m_iItemRepeaterIndex.
                        szRedirectPreView = szRedirectExecuteAction
                            +"; ExecutePreView('" + btnExecutePreviewHidden.ClientID + "'," + m_iItemRepeaterIndex.ToString() + ");";
                    }
                    #endregion

                    //Seteo de seleccion de cursor
                    if (iFromIndex > -1)
                    {
                        e.Row.Cells[iFromIndex].Style.Add(HtmlTextWriterStyle.Cursor, "default");
                    }
                    // The sender column gets no click handlers, so its mail link works without
                    // opening a preview. The execute column keeps double-click but not
                    // single-click, so pressing its button does not also open a preview.
                    for (int j = 0; j < e.Row.Cells.Count; j++)
                    {
                        if (j != iFromIndex)
                        {
                            if (j != iExecuteIndex)
                            {
                                e.Row.Cells[j].Attributes.Add("onclick", szRedirectPreView);
                            }
                            if (!bLocked)
                            {
                                e.Row.Cells[j].Attributes.Add("ondblclick", pszJs);
                            }
                            else
                            {
                                // On locked rows a double-click shows an alert and does not post
                                // back.
                                e.Row.Cells[j].Attributes.Add("ondblclick", "javascript:alert('Instance locked.');return false;");
                            }
                        }
                    }
                    if (iExecuteIndex > -1)
                    {
                        // A new button per row, all sharing the same ID inside each row's naming
                        // container. Its server click goes to btnExecuteFunctionHidden_Click
                        // through oBtnExecute_Click.
                        Button oBtnExecute = new Button();
                        oBtnExecute.ID = m_BUTTONEXECUTE;
                        oBtnExecute.Text = "...";
                        oBtnExecute.Click += new EventHandler(oBtnExecute_Click);
                        if (bLocked)
                        {
                            // Locked rows get a disabled button with the locked skin; only
                            // unlocked rows get the execute script.
                            oBtnExecute.SkinID = "FilterExecuteLocked";
                            oBtnExecute.Enabled = false;
                        }
                        else
                        {
                            oBtnExecute.SkinID = "FilterExecute";
                            oBtnExecute.OnClientClick = pszJs;
                        }

                        e.Row.Cells[iExecuteIndex].Controls.Add(oBtnExecute);

                        oBtnExecute = null;
                    }
                    //Seteo de columna de De.
                    if (iFromIndex > -1
                        && DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "From") != null && DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "FromMail") != null)
                    {
                        HyperLink hlkFrom = new HyperLink();
                        Image imgFrom = new Image();
                        imgFrom.ImageUrl = "../App_Themes/" + Page.Theme + "/Images/grid/Mail.gif";
                        imgFrom.CssClass = "analyze";

                        //Text
                        hlkFrom.Text = DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "From").ToString();
                        hlkFrom.NavigateUrl = "mailto:" + DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "FromMail").ToString();

                        e.Row.Cells[iFromIndex].Controls.Add(imgFrom);
                        e.Row.Cells[iFromIndex].Controls.Add(new LiteralControl(" "));
                        e.Row.Cells[iFromIndex].Controls.Add(hlkFrom);

                        imgFrom = null;
                        hlkFrom = null;
                    }

                    //Seteo de numero de instancia.
                    if (iPngInsIDIndex > -1)
                    {
                        // Zero-pads the shown instance number to eight digits, e.g. 123 becomes
                        // "00000123". This runs after the script above has taken the unpadded
                        // value.
                        e.Row.Cells[iPngInsIDIndex].Text = int.Parse(e.Row.Cells[iPngInsIDIndex].Text).ToString("00000000");
                    }

                    //Set grid attributes
                    e.Row.Attributes.Add("instance", "true");
                    try { e.Row.Attributes.Add("insDescription", DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Description").ToString()); }
                    catch { }
                    try { e.Row.Attributes.Add("insFrom", DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "From").ToString()); }
                    catch { }
                    try { e.Row.Attributes.Add("insStarted", DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "Started").ToString()); }
                    catch { }
                    try { e.Row.Attributes.Add("insID", DataBinder.Eval(e.Row.DataItem, m_BASICCOLUMN + "PngInsID").ToString()); }
                    catch { }
                }
                // Mail address, lock flag and subprocess id stay bound so this handler can read
                // them, but their cells are hidden on both header and data rows so the columns do
                // not appear.
                if (e.Row.RowType == DataControlRowType.Header
                    || e.Row.RowType == DataControlRowType.DataRow)
                {
                    if (iFromMailIndex > -1)
                    {
                        e.Row.Cells[iFromMailIndex].Visible = false;
                    }
                    if (iLockedIndex > -1)
                    {
                        e.Row.Cells[iLockedIndex].Visible = false;
                    }
                    if (iSubProIDIndex > -1)
                    {
                        e.Row.Cells[iSubProIDIndex].Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Delegado que se activa al clickear el boton Execute.
        /// </summary>
        /// <param name="sender">El objeto que llama al metodo handler.</param>
        /// <param name="e">EventArgs que contiene la informacion del Evento en cuestion.</param>
        private void oBtnExecute_Click(object sender, EventArgs e)
        {
            // Sends the dynamic row button's click through the same launch path as the hidden
            // execute button, which reads the hidden fields the button's client script filled.
            btnExecuteFunctionHidden_Click(sender, e);
        }

        /// <summary>
        /// Launches the selected instance's function inside the part. It checks the execute right,
        /// picks a connector, copies the hidden-field values into the shared query string, encrypts
        /// it and shows the launch page in the frame in place of the inbox.
        /// </summary>
        protected void btnExecuteFunctionHidden_Click(object sender, EventArgs e)
        {
            List<Connector> moFunctions;
            string queryString;

            long fncId = 0;
            long trxIdOrigen = 0;

            objQueryString.AddParam("ExecuteAction", "Yes");

            #region Validacion de derechos
            // Without the right the user is redirected to the access-denied page;
            // Response.Redirect ends the response, so nothing below runs in that case.
            if (!RightExecuteFunction())
            {
                Response.Redirect("cntAccessDenied.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + Request["GUID"] + "&ToolId=DG");
            }
            #endregion

            // GetConnectors makes its own rights check and returns null when it fails, when the
            // service body is empty or when the XML has no nodes.
            moFunctions = GetConnectors();

            if (moFunctions != null && moFunctions.Count > 0)
            {
                // Chooses the first connector marked Default. With no default the last connector's
                // id remains, and with no connectors fncId stays 0.
                foreach (Connector oFunction in moFunctions)
                {
                    fncId = oFunction.ID;

                    if (oFunction.Default)
                        break;
                }
            }
            
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as Query;
            }            

            // These values come from the hidden fields the row script filled before posting, so
            // they describe the clicked row rather than the page's own query.
            objQueryString.AddParam("OId", hidOrganizationID.Value);
            objQueryString.AddParam("UoId", hidOperationalUnitID.Value);
            objQueryString.AddParam("PId", hidProfileID.Value);
            objQueryString.AddParam("UId", hidUserID.Value);
            objQueryString.AddParam("Lng", hidLanguageID.Value);
            objQueryString.AddParam("ActDesc", hidActivityDescription.Value);
            objQueryString.AddParam("PngDesc", hidPngDescription.Value);
            objQueryString.AddParam("NodeKey", string.Empty);
            objQueryString.AddParam("PngId", hidPngID.Value);
            objQueryString.AddParam("VersionId", hidVersionID.Value);
            objQueryString.AddParam("SubProId", hidSubProID.Value);
            objQueryString.AddParam("ActId", hidActivityID.Value);
            objQueryString.AddParam("InsId", hidPngInsID.Value);            
            objQueryString.AddParam("FncId", fncId.ToString());
            objQueryString.AddParam("TrxIdOrigen", trxIdOrigen.ToString());

            // The encrypted string begins with the query part the launch URL needs; GUID and
            // ToolId are appended to it in plain form.
            queryString = objQueryString.GetEncryptedQueryString();

            // The header and the inbox content are hidden and the frame is shown, so the launched
            // function takes the part's whole area.
            base.HeaderVisible = false;
            pnlGeneralContent.Visible = false;
            iFrameShowFunction.Style[HtmlTextWriterStyle.Display] = string.Empty;

            iFrameShowFunction.Attributes.Add("src", "cntLaunch.aspx" + queryString + "&GUID=" + Request["GUID"] + "&ToolId=DG");
        }
        /// <summary>
        /// Determina si el usuario tiene permisos para poder lanzar la funcion.
        /// </summary>
        /// <returns>verdadero si el usuario tiene los derechos, falso en caso contrario.</returns>
        protected bool RightExecuteFunction()
        {
                PDGSClient oTransportClient;
                InvokeSimpleRequest oInvokeMessage;
                InvokeResponse oInvokeResponse;
                ParamList oParamList;
                bool bExecuteFunction = false;

                oInvokeMessage = new InvokeSimpleRequest();
                oInvokeMessage.MethodName = "ProfileGetRight";

                // The posted profile counts only where an inbox of this request holds it for the row's activity.
                string szProfileID = string.Empty;
                // Matches the posted profile, process, version and activity against the attributes
                // of each grid rebuilt in this request. When no grid matches, an empty profile id
                // is sent.
                foreach (RepeaterItem oItem in rptInbox.Items)
                {
                    GridView oGrid = oItem.FindControl("gridInstances") as GridView;
                    if (oGrid != null && oGrid.Attributes["ProfId"] == hidProfileID.Value && oGrid.Attributes["businessProcessID"] == hidPngID.Value
                        && oGrid.Attributes["versionID"] == hidVersionID.Value && oGrid.Attributes["activityID"] == hidActivityID.Value)
                    {
                        szProfileID = hidProfileID.Value;
                    }
                }

                oParamList = new ParamList();
                oParamList.Add("ProfileID", szProfileID);
                oParamList.Add("GroupID", "BPW");
                oParamList.Add("ItemID", "EjecFnc");
                oInvokeMessage.ParamList = oParamList.ToString();

                // The client is opened, used and closed within one call. A transport error goes to
                // ExceptionRedirecter and is then rethrown, so callers never see an unchecked
                // result.
                oTransportClient = new PDGSClient();
                try
                {
                    oTransportClient.Open();
                    oInvokeResponse = oTransportClient.Invoke(oInvokeMessage);
                    oTransportClient.Close();
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }
                if (oInvokeResponse.Body.Trim() == "1")
                {
                    bExecuteFunction = true;
                }
                else
                {
                    bExecuteFunction = false;
                }
                return bExecuteFunction;
        }

        /// <summary>
        /// Before rendering, hides the activity documentation button in full-search mode. It
        /// disables the button when any of the six activity attributes set on it is missing, and
        /// otherwise makes it open the documentation page in an 800 by 600 window.
        /// </summary>
        protected void btnDocumentation_PreRender(object sender, EventArgs e)
        {
            Button btnDocumentation = (Button)sender;

            if (m_iFilterMode == (int)BPModeSearch.FullSearch)
            {
                btnDocumentation.Visible = false;
                return;
            }

            if (m_oQuery == null)
            {
                m_oQuery = (Query)Session["Query"];
            }
            // With any attribute missing the click only returns false, so no window opens and no
            // postback occurs.
            if (btnDocumentation.Attributes["businessProcessID"] == null
            || btnDocumentation.Attributes["versionID"] == null
            || btnDocumentation.Attributes["businessProcessDescription"] == null
            || btnDocumentation.Attributes["subProID"] == null
            || btnDocumentation.Attributes["activityID"] == null
            || btnDocumentation.Attributes["activityDescription"] == null
            )
            {
                btnDocumentation.OnClientClick = "javascript:return false;";
                return;
            }
            // Parameters are added to the shared helper used by the other handlers. Descriptions
            // lose carriage returns and line feeds, which cannot appear inside the single-line
            // script string.
            objQueryString.AddParam("PngId", btnDocumentation.Attributes["businessProcessID"]);
            objQueryString.AddParam("VersionId", btnDocumentation.Attributes["versionID"]);
            objQueryString.AddParam("PngDesc", btnDocumentation.Attributes["businessProcessDescription"].Replace("\r", string.Empty).Replace("\n", string.Empty));
            objQueryString.AddParam("SubProId", btnDocumentation.Attributes["subProID"]);
            objQueryString.AddParam("ActId", btnDocumentation.Attributes["activityID"]);
            objQueryString.AddParam("ActDesc", btnDocumentation.Attributes["activityDescription"].Replace("\r", string.Empty).Replace("\n", string.Empty));
            objQueryString.AddParam("Lng", m_oQuery.LanguageID);
            objQueryString.AddParam("PId", m_oQuery.ProfileID);

            // The GUID is URL-encoded and then script-encoded because it is placed inside a quoted
            // script argument.
            btnDocumentation.OnClientClick = "javascript:window.open('cntActivityDocumentation.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
        }

        /// <summary>
        /// Same steps as btnDocumentation_PreRender, aimed at the activity profiles and users page,
        /// except that no profile id is added to the query.
        /// </summary>
        protected void btnProfilesUsers_PreRender(object sender, EventArgs e)
        {
            Button btnProfilesUsers = (Button)sender;

            if (m_iFilterMode == (int)BPModeSearch.FullSearch)
            {
                btnProfilesUsers.Visible = false;
                return;
            }

            if (m_oQuery == null)
            {
                m_oQuery = (Query)Session["Query"];
            }
            if (btnProfilesUsers.Attributes["businessProcessID"] == null
            || btnProfilesUsers.Attributes["versionID"] == null
            || btnProfilesUsers.Attributes["businessProcessDescription"] == null
            || btnProfilesUsers.Attributes["subProID"] == null
            || btnProfilesUsers.Attributes["activityID"] == null
            || btnProfilesUsers.Attributes["activityDescription"] == null
            )
            {
                btnProfilesUsers.OnClientClick = "javascript:return false;";
                return;
            }
            objQueryString.AddParam("PngId", btnProfilesUsers.Attributes["businessProcessID"]);
            objQueryString.AddParam("VersionId", btnProfilesUsers.Attributes["versionID"]);
            objQueryString.AddParam("PngDesc", btnProfilesUsers.Attributes["businessProcessDescription"].Replace("\r", string.Empty).Replace("\n", string.Empty));
            objQueryString.AddParam("SubProId", btnProfilesUsers.Attributes["subProID"]);
            objQueryString.AddParam("ActId", btnProfilesUsers.Attributes["activityID"]);
            objQueryString.AddParam("ActDesc", btnProfilesUsers.Attributes["activityDescription"].Replace("\r", string.Empty).Replace("\n", string.Empty));
            objQueryString.AddParam("Lng", m_oQuery.LanguageID);

            btnProfilesUsers.OnClientClick = "javascript:window.open('cntActivityProfilesUsers.aspx" + objQueryString.GetEncryptedQueryString() + "&GUID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["GUID"])) + "&ToolId=DG', '', 'scrollbars=yes, status=no, height=600, width=800');return false;";
        }

        /// <summary>
        /// Asks the service for the functions attached to the selected activity, using the hidden
        /// fields the row script posted. Each Function node becomes a Connector with id,
        /// description and default flag, except those with one TypeId value, which are skipped.
        /// </summary>
        public List<Connector> GetConnectors()
        {
                PDGSClient oTransportClient;
                InvokeSimpleRequest oInvokeMessage = new InvokeSimpleRequest();
                InvokeResponse oInvokeResponse;

                ParamList oParamList = new ParamList();               
                                
                oInvokeMessage.MethodName = "BusinessProcess|GetAllByAct";

                oParamList.Add("OrgId", this.hidOrganizationID.Value);
                oParamList.Add("UoId", this.hidOperationalUnitID.Value);
                oParamList.Add("PrfId", this.hidProfileID.Value);
                oParamList.Add("UsrId", this.hidUserID.Value);
                // long.Parse throws when a hidden id field is empty or not numeric, which is the
                // case if no row script filled it before the postback.
                oParamList.Add("PngId", long.Parse(this.hidPngID.Value));
                oParamList.Add("VersionId", long.Parse(this.hidVersionID.Value));
                oParamList.Add("SubProId", long.Parse(this.hidSubProID.Value));
                oParamList.Add("ActId", long.Parse(this.hidActivityID.Value));
                oParamList.Add("LanguageId", this.hidLanguageID.Value);
                oInvokeMessage.ParamList = oParamList.ToString();

                oTransportClient = new PDGSClient();
                try
                {
                    oTransportClient.Open();
                    oInvokeResponse = oTransportClient.Invoke(oInvokeMessage);
                    oTransportClient.Close();
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }
                // An empty body returns null, which the caller treats the same as having no
                // connectors.
                if (oInvokeResponse.Body.Trim() == string.Empty)
                {
                    return null;
                }
                else
                {
                    XmlDocument oXmlDocumentFunctions = new XmlDocument();
                    oXmlDocumentFunctions.LoadXml(oInvokeResponse.Body.Trim());

                    if(oXmlDocumentFunctions.HasChildNodes == false)
                        return null;

                    List<Connector> oListFunctions = new List<Connector>();

                    // The right is checked only after the XML has loaded; without it the method
                    // returns null even when functions exist.
                    if (!RightExecuteFunction())
                    {
                        return null;
                    }

                    Connector oFunction;

                    foreach (XmlNode oNodeFunction in oXmlDocumentFunctions.SelectNodes("Functions/Function"))
                    {
                        oFunction = new Connector();
                        if (!(oNodeFunction.SelectSingleNode("Properties/TypeId").InnerText.Trim().ToUpper() == "PECTRAMOBILE"))
                        {
                            oFunction.ID = long.Parse(oNodeFunction.SelectSingleNode("Properties/Id").InnerText.Trim());
                            oFunction.Description = oNodeFunction.SelectSingleNode("Properties/Description").InnerText.Trim();

                            // Only the text "1" marks a default; any other value, including
                            // "true", is not a default.
                            if (oNodeFunction.SelectSingleNode("Properties/Default").InnerText.Trim() == "1")
                            {
                                oFunction.Default = true;
                            }
                            else
                            {
                                oFunction.Default = false;
                            }
                            oListFunctions.Add(oFunction);
                        }
                    }

                    return oListFunctions;
                }
        }

        #endregion

        #region Metodos Privados


        /// <summary>
        /// Trae todas las instancias activiadas que cumplent con las propiedades de INBOX.
        /// </summary>
        /// <returns>Lista de instancias que cumplen con las condiciones de Filter</returns>
		protected List<InboxInstances> GetInboxs()
        {            

            Jalrevik.DigitalGate.Web.UI.BPService.BPServiceClient oBPServiceClient;
            GetInboxAllRequest oGetInboxAllRequest;
            GetInboxAllResponse oGetInboxAllResponse = null;

            Jalrevik.DigitalGate.Web.UI.BPService.InboxConfig oMoInboxConfig;

            List<InboxInstances> moInbox = new List<InboxInstances>();
            DataTable moDataTableSource;
            DataRow oDataRow;
            InboxInstances oInboxInstances;
            bool bEntraQuery = false;
            bool bIsLocked;
            // Page size of 10 and instance state 1 are sent on every request; the two full-search
            // modes change the state to -1.
            int iPaginateRowsByPage = 10;
            int iISPAState = 1;
          
            // Starts in the today mode; the query string or dropdown below replace it.
            m_iFilterMode = (int)BPModeSearch.JalrevikParaHoy;
            #region Instanciacion de variables

            
            // A fresh Query built from the query string replaces any earlier one. Missing
            // organization, unit and profile become empty strings, while a missing user or
            // language leaves those properties untouched.
            m_oQuery = new Query();
            if (objQueryString.GetParam("OId") != null)
            {
                m_oQuery.OrganizationID = objQueryString.GetParam("OId");
            }
            else
            {
                m_oQuery.OrganizationID = string.Empty;
            }
            if (objQueryString.GetParam("UoId") != null)
            {
                m_oQuery.OperationalUnitID = objQueryString.GetParam("UoId");
            }
            else
            {
                m_oQuery.OperationalUnitID = string.Empty;
            }
            if (objQueryString.GetParam("PId") != null)
            {
                m_oQuery.ProfileID = objQueryString.GetParam("PId");
            }
            else
            {
                m_oQuery.ProfileID = string.Empty;
            }
            if (objQueryString.GetParam("UId") != null)
            {
                m_oQuery.UserID = objQueryString.GetParam("UId");
            }
            if (objQueryString.GetParam("Lng") != null)
            {
                m_oQuery.LanguageID = objQueryString.GetParam("Lng");
            }
            // Without NodeType the mode comes from the FilterMode parameter; int.Parse throws when
            // that parameter is missing or not a number.
            if(Request.QueryString["NodeType"] == null)
            {
                m_iFilterMode = int.Parse(objQueryString.GetParam("FilterMode"));
            }
            else
            {
                // In the business-process layout the dropdown value chooses the mode; any
                // unmatched value falls back to the historic full search.
                switch (ddlFilterMode.SelectedValue.Trim().ToUpper())
                {                    
                    case "BYBUSINESSPROCESSFULLHISTORIC":
                        m_iFilterMode = (int)BPModeSearch.FullSearchOnlyHistoric;
                        break;
                    case "FILTER":
                        m_iFilterMode = (int)BPModeSearch.VistaFiltro;
                        break;
                    case "BYPROFILE":
                        m_iFilterMode = (int)BPModeSearch.BuscarEnPerfiles;
                        break;
                    case "BYBUSINESSPROCESS":
                        m_iFilterMode = (int)BPModeSearch.BuscarEnProcesoDeNegocio;
                        break;
                    case "BYBUSINESSPROCESSFULL":
                        m_iFilterMode = (int)BPModeSearch.FullSearch;
                        break;
                    default:
                        m_iFilterMode = (int)BPModeSearch.FullSearchOnlyHistoric;
                        break;
                }
            }

            // Search modes take the header from the selected dropdown text, the two today modes
            // from localized resources, and unknown modes get an empty header.
            switch (m_iFilterMode)
            {
                case (int)BPModeSearch.VistaFiltro:
                    if (ddlFilterMode.SelectedItem != null)
                        this.HeaderText = ddlFilterMode.SelectedItem.Text;
                    break;
                case (int)BPModeSearch.BuscarEnPerfiles:
                case (int)BPModeSearch.BuscarEnProcesoDeNegocio:
                    if (ddlFilterMode.SelectedItem != null)
                        this.HeaderText = ddlFilterMode.SelectedItem.Text;
                    break;
                case (int)BPModeSearch.JalrevikParaHoy:
                    this.HeaderText = GetLocalResourceObject("zJalrevikForToday").ToString();
                    break;
                case (int)BPModeSearch.JalrevikParaHoyExtendido:
                    this.HeaderText = GetLocalResourceObject("zJalrevikForTodayExtended").ToString();
                    break;
                case (int)BPModeSearch.FullSearch:
                    if (ddlFilterMode.SelectedItem != null)
                        this.HeaderText = ddlFilterMode.SelectedItem.Text;
                    iISPAState = -1;
                    break;
                case (int)BPModeSearch.FullSearchOnlyHistoric:
                    if (ddlFilterMode.SelectedItem != null)
                        this.HeaderText = ddlFilterMode.SelectedItem.Text;
                    iISPAState = -1;
                    break;
                default:
                    HeaderText = string.Empty;
                    break;
            }
                        
            // The service client is opened before the request and closed after it. A failure in
            // GetInboxAll is passed to ExceptionRedirecter and rethrown, and in that case the
            // client is not closed here.
            oBPServiceClient = new Jalrevik.DigitalGate.Web.UI.BPService.BPServiceClient();
            oBPServiceClient.Open();
            if (m_oQuery != null)
            {
                
                    oGetInboxAllRequest = new GetInboxAllRequest();
                    oGetInboxAllRequest.LanguageId = m_oQuery.LanguageID;
                    if (m_lstFilters != null && m_lstFilters.Count > 0)
                    {
                        // Filters are attached only when BuildFilters produced at least one, so an
                        // empty filter view sends none.
                        oGetInboxAllRequest.InstanceFilters = m_lstFilters;
                    }
                    oGetInboxAllRequest.PaginateRowsByPage = iPaginateRowsByPage;
                    oGetInboxAllRequest.ISPAState = iISPAState;
                    oGetInboxAllRequest.SessionToken = Request.QueryString["GUID"];
                    // Filter and profile searches send both identity and process ids.
                    // Business-process and full searches send only process and version, the today
                    // modes only identity, and unknown modes send identity with zero ids and
                    // NoAplica.
                    switch (m_iFilterMode)
                    {
                        case (int)BPModeSearch.VistaFiltro:
                            oGetInboxAllRequest.OrgId = m_oQuery.OrganizationID;
                            oGetInboxAllRequest.UoId = m_oQuery.OperationalUnitID;
                            oGetInboxAllRequest.ProfId = m_oQuery.ProfileID;
                            oGetInboxAllRequest.UsrId = m_oQuery.UserID;
                            oGetInboxAllRequest.PngId = m_iPngID;
                            oGetInboxAllRequest.VersionId = m_iVersionID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.VistaFiltro;
                            break;
                        case (int)BPModeSearch.BuscarEnPerfiles:
                            oGetInboxAllRequest.OrgId = m_oQuery.OrganizationID;
                            oGetInboxAllRequest.UoId = m_oQuery.OperationalUnitID;
                            oGetInboxAllRequest.ProfId = m_oQuery.ProfileID;
                            oGetInboxAllRequest.UsrId = m_oQuery.UserID;
                            oGetInboxAllRequest.PngId = m_iPngID;
                            oGetInboxAllRequest.VersionId = m_iVersionID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.BuscarEnPerfiles;
                            break;
                        case (int)BPModeSearch.BuscarEnProcesoDeNegocio:
                            oGetInboxAllRequest.PngId = m_iPngID;
                            oGetInboxAllRequest.VersionId = m_iVersionID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.BuscarEnProcesoDeNegocio;
                            break;
                        case (int)BPModeSearch.JalrevikParaHoy:
                            oGetInboxAllRequest.OrgId = m_oQuery.OrganizationID;
                            oGetInboxAllRequest.UoId = m_oQuery.OperationalUnitID;
                            oGetInboxAllRequest.ProfId = m_oQuery.ProfileID;
                            oGetInboxAllRequest.UsrId = m_oQuery.UserID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.JalrevikParaHoy;
                            break;
                        case (int)BPModeSearch.JalrevikParaHoyExtendido:
                            oGetInboxAllRequest.OrgId = m_oQuery.OrganizationID;
                            oGetInboxAllRequest.UoId = m_oQuery.OperationalUnitID;
                            oGetInboxAllRequest.ProfId = m_oQuery.ProfileID;
                            oGetInboxAllRequest.UsrId = m_oQuery.UserID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.JalrevikParaHoyExtendido;
                            break;
                        case (int)BPModeSearch.FullSearch:
                            oGetInboxAllRequest.PngId = m_iPngID;
                            oGetInboxAllRequest.VersionId = m_iVersionID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.FullSearch;
                            break;
                        case (int)BPModeSearch.FullSearchOnlyHistoric:
                            oGetInboxAllRequest.PngId = m_iPngID;
                            oGetInboxAllRequest.VersionId = m_iVersionID;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.FullSearchOnlyHistoric;
                            break;
                        default:
                            oGetInboxAllRequest.OrgId = m_oQuery.OrganizationID;
                            oGetInboxAllRequest.UoId = m_oQuery.OperationalUnitID;
                            oGetInboxAllRequest.ProfId = m_oQuery.ProfileID;
                            oGetInboxAllRequest.UsrId = m_oQuery.UserID;
                            oGetInboxAllRequest.PngId = 0;
                            oGetInboxAllRequest.VersionId = 0;
                            oGetInboxAllRequest.ModeSearch = BPModeSearch.NoAplica;
                            break;
                    }
                    try
                    {
                        oGetInboxAllResponse = oBPServiceClient.GetInboxAll(oGetInboxAllRequest);
                    }
                    catch (Exception ex)
                    {
                        ExceptionRedirecter.HandleException(ex);
                        throw;
                    }
                
            }
            oBPServiceClient.Close();

            if (oGetInboxAllResponse == null || oGetInboxAllResponse.InstanceViewer == null)
                return null;

            if (oGetInboxAllResponse.InstanceViewer.Inboxes == null || 
                oGetInboxAllResponse.InstanceViewer.Inboxes.Count < 1)
                   return null;
            #endregion

            #region Creacion de DataSource
           // One InboxInstances per service inbox, carrying the process, version, subprocess,
           // activity and identity values for that inbox's grid.
           foreach (Jalrevik.DigitalGate.Web.UI.BPService.Inbox inbox in oGetInboxAllResponse.InstanceViewer.Inboxes)
           {

                oInboxInstances = new InboxInstances();

                oInboxInstances.BusinessProcessID = inbox.Properties.PngId;
                oInboxInstances.BusinessProcessDescription = inbox.Properties.PngDescription;
                oInboxInstances.VersionID = inbox.Properties.VersionId;
                oInboxInstances.SubProID = inbox.Properties.SubProId;                
                oInboxInstances.ActivityID = inbox.Properties.ActId;
                oInboxInstances.ActivityDescription = inbox.Properties.ActDescription;
                oInboxInstances.OrgId = inbox.Properties.OrgId;
                oInboxInstances.UoId = inbox.Properties.UoId;
                oInboxInstances.ProfId = inbox.Properties.PrfId;

                moDataTableSource = new DataTable();
                // In full-search modes an inbox with activity id 0 is labelled with a localized
                // search-results caption instead of an activity description.
                if (oInboxInstances.ActivityID == 0)
                {
                    switch (m_iFilterMode)
                    {
                        case (int)BPModeSearch.FullSearch:
                        case (int)BPModeSearch.FullSearchOnlyHistoric:
                            oInboxInstances.ActivityDescription = GetLocalResourceObject("zResultadosBusqueda").ToString();
                            break;
                    }
                }
                

                oMoInboxConfig = null;

                oMoInboxConfig = inbox.Properties.Config;

                // This loop only builds columns. Both branches end in break, so only the first
                // instance is examined and the table's columns come from it alone; an inbox with
                // no instances gets no columns.
                foreach (Jalrevik.DigitalGate.Web.UI.BPService.InboxInstance oInstance in inbox.Instances)
                {

                    bEntraQuery = false;
                    // The execute column always comes first, which is why the execute button sits
                    // in the leftmost cell.
                    moDataTableSource.Columns.Add("BASIC_Execute", typeof(string));
                   if(oInstance.Attributes != null)
                   {

                       foreach (Jalrevik.DigitalGate.Web.UI.BPService.InboxAttribute oAttribute in oInstance.Attributes)
                        {
                            if (oAttribute.Id != null)
                            {
                                // Each attribute id becomes a string column. Once any attribute is
                                // present the description column is left out, so the attributes
                                // replace the description.
                                moDataTableSource.Columns.Add(oAttribute.Id.Trim(), typeof(string));
                                if (!bEntraQuery)
                                {
                                    bEntraQuery = true;
                                }
                            }
                        }

                   }
                    // With a configuration, From and FromMail, Started, Due and the instance id
                    // are added only when their visibility flags are set. Locked and SubProID are
                    // always added, for script and locking, and stay hidden in the grid.
                    if (oMoInboxConfig != null)
                    {
                        if (!bEntraQuery)
                            moDataTableSource.Columns.Add("BASIC_Description", typeof(string));

                        if (oMoInboxConfig.FromIsVisible)
                        {
                            moDataTableSource.Columns.Add("BASIC_From", typeof(string));
                            moDataTableSource.Columns.Add("BASIC_FromMail", typeof(string));
                        }

                        if (oMoInboxConfig.StartedIsVisible)
                            moDataTableSource.Columns.Add("BASIC_Started", typeof(string));

                        if (oMoInboxConfig.DueIsVisible)
                            moDataTableSource.Columns.Add("BASIC_Due", typeof(string));

                        if (oMoInboxConfig.InstanceIsVisible)
                            moDataTableSource.Columns.Add("BASIC_PngInsID", typeof(string));

                        moDataTableSource.Columns.Add("BASIC_Locked", typeof(bool));
                        //Columna para almacenar id del subproceso
                        moDataTableSource.Columns.Add("BASIC_SubProID", typeof(string));
                        break;
                    }
                    else
                    {
                       // Without a configuration every basic column is added.
                       if (!bEntraQuery)
                            moDataTableSource.Columns.Add("BASIC_Description", typeof(string));

                        moDataTableSource.Columns.Add("BASIC_From", typeof(string));
                        moDataTableSource.Columns.Add("BASIC_FromMail", typeof(string));
                        moDataTableSource.Columns.Add("BASIC_Started", typeof(string));
                        moDataTableSource.Columns.Add("BASIC_Due", typeof(string));
                        moDataTableSource.Columns.Add("BASIC_PngInsID", typeof(string));
                        moDataTableSource.Columns.Add("BASIC_Locked", typeof(bool));
                        //Columna para almacenar id del subproceso
                        moDataTableSource.Columns.Add("BASIC_SubProID", typeof(string));
                        break;
                    }
                }



                // Fills one row per instance. Attribute values are written by column name, so each
                // instance's attribute ids are expected to match the columns taken from the first
                // instance.
                foreach (Jalrevik.DigitalGate.Web.UI.BPService.InboxInstance oInstance in inbox.Instances)
                {
                    oDataRow = moDataTableSource.NewRow();
                    if (bEntraQuery)
                    {
                        foreach (Jalrevik.DigitalGate.Web.UI.BPService.InboxAttribute oAttribute in oInstance.Attributes)
                        {
                            if (oDataRow[oAttribute.Id] != null)
                            {
                                oDataRow[oAttribute.Id] = oAttribute.Value;
                            }

                        }
                    }

                    // Basic values are written only when their column exists, which mirrors the
                    // configuration checks above. A null description or due value becomes an empty
                    // string.
                    if (moDataTableSource.Columns.Contains("BASIC_Description"))
                        if (oInstance.Description != null)
                        {
                            oDataRow["BASIC_Description"] = oInstance.Description;
                        }
                        else
                        {
                            oDataRow["BASIC_Description"] = string.Empty;
                        }
                    if (moDataTableSource.Columns.Contains("BASIC_From"))
                        if (oInstance.From != null)
                        {
                            // The sender shows as "LastName, FirstName", e.g. "Diaz, Ana"; its
                            // mail address fills the hidden mail column used for the mailto link.
                            oDataRow["BASIC_From"] = string.Format("{0}, {1}", oInstance.From.LastName, oInstance.From.FirstName);
                            oDataRow["BASIC_FromMail"] = oInstance.From.Email;
                        }
                        else
                        {
                            oDataRow["BASIC_From"] = string.Empty;
                            oDataRow["BASIC_FromMail"] = string.Empty;
                        }
                    if (moDataTableSource.Columns.Contains("BASIC_Started"))
                        if (oInstance.Started != null)
                        {
                            oDataRow["BASIC_Started"] = oInstance.Started;
                        }
                        else
                        {
                            oDataRow["BASIC_Started"] = oInstance.Started;
                        }
                    if (moDataTableSource.Columns.Contains("BASIC_Due"))
                        if (oInstance.DueLog != null)
                        {
                            oDataRow["BASIC_Due"] = oInstance.DueLog;
                        }
                        else
                        {
                            oDataRow["BASIC_Due"] = string.Empty;
                        }
                    if (moDataTableSource.Columns.Contains("BASIC_PngInsID"))
                        oDataRow["BASIC_PngInsID"] = oInstance.InsId;

                    if (moDataTableSource.Columns.Contains("BASIC_Locked"))
                    {
                        if(oInstance.Locked)
                        {
                            bIsLocked = true;
                        }
                        else
                        {
                            bIsLocked = false;
                        }
                        oDataRow["BASIC_Locked"] = bIsLocked;
                    }
                    //SubProId
                    if (moDataTableSource.Columns.Contains("BASIC_SubProID"))                   
                        oDataRow["BASIC_SubProID"] = oInstance.SubProId;                 

                    moDataTableSource.Rows.Add(oDataRow);
                }

                // Attaching the table and then checking its row count drops inboxes with no
                // instances, so they get no empty grid.
                oInboxInstances.Instances = moDataTableSource;

                if (oInboxInstances.Instances != null && oInboxInstances.Instances.Rows.Count > 0)
                {
                    moInbox.Add(oInboxInstances);
                }
            }
            #endregion

            return moInbox;
        }



        /// <summary>
        /// Pasa fecha de formato "Sab 02/02/08 12:59" a DateTime.
        /// </summary>
        /// <param name="pszFechaInicio">Fecha a convertir a DateTim</param>
        /// <returns></returns>
        protected DateTime CastFechaInicioToDateTime(string pszFechaInicio)
        {
            //pasa fecha de formato "Sab 02/02/08 12:59" a DateTime
            string[] aFechaHora = pszFechaInicio.Split(Convert.ToChar(" "));
            string[] aFecha = aFechaHora[0].Split(Convert.ToChar("/"));
            string[] aHora = aFechaHora[1].Split(Convert.ToChar(":"));
            DateTime oTime = DateTime.Parse(aFechaHora[1] + " " + aFechaHora[2].ToUpper().Replace(".", ""));
            return new DateTime(Convert.ToInt32(aFecha[2]),
                                  Convert.ToInt32(aFecha[1]),
                                  Convert.ToInt32(aFecha[0]),
                                  oTime.Hour, oTime.Minute, oTime.Second);
        }

        /// <summary>
        /// Turns a due log node into a local date string. It reads DateValue and TimeValue from the
        /// first child, merges them into one number and converts it as an OLE Automation date. It
        /// returns empty for a null or childless node and throws DGException if any step fails.
        /// </summary>
        protected string GetDueTime(XmlNode oNodeDueLog)
        {
            if (oNodeDueLog == null)
            {
                return string.Empty;
            }
            if (oNodeDueLog.HasChildNodes == false)
            {
                return string.Empty;
            }
            if (oNodeDueLog.FirstChild == null)
            {
                return string.Empty;
            }

            string szDateValue;
            string szTimeValue;
            decimal dTime;
            DateTime moLocalDate;

            try
            {
                XmlNode oNodeFirstChild = oNodeDueLog.FirstChild;
                szDateValue = oNodeFirstChild.SelectSingleNode("DateValue").InnerText;
                szTimeValue = oNodeFirstChild.SelectSingleNode("TimeValue").InnerText;

                dTime = MergeDateTime(szDateValue, szTimeValue);

                // The whole part counts days and the fraction the time of day, so 0.5 gives 12:00
                // on the given day.
                moLocalDate = DateTime.FromOADate((double)dTime);

                return moLocalDate.ToString();
            }
            catch
            {
                throw new DGException("Cannot obtain due date.");
            }
        }

        /// <summary>
        /// Joins a whole-number date and a time string into one decimal by dividing the time by ten
        /// to the power of its digit count. "39478" with "5" gives 39478.5, and with "25" gives
        /// 39478.25. An empty part counts as "0", so an empty time adds 0.
        /// </summary>
        protected decimal MergeDateTime(string pDate, string pTime)
        {
            decimal dDate;
            decimal dTime;

            if (pDate == string.Empty)
            {
                pDate = "0";
            }
            dDate = decimal.Parse(pDate);

            if (pTime == string.Empty)
            {
                pTime = "0";
            }
            dTime = decimal.Parse(pTime);
            dTime = dTime / (decimal)Math.Pow(10, (double)pTime.Length);
            return dDate + dTime;
        }

        #endregion

        #region Filtros
        /// <summary>
        /// Acciones que se ejecutar al presionar boton filtro en modo diferentes a MODE_FILTER
        /// </summary>
        protected void ShowFilterView()
        {
            pnlFilterView.Visible = true;
            pnlFilter.Visible = !pnlFilterView.Visible;
            
            ShowFilters();
            rptInbox.Visible = false;            
        }


        /// <summary>
        /// Asks the rights service whether the profile may search with no conditions ("FindAll" in
        /// group "DG"). The profile comes from the PId parameter, or failing that from m_oQuery.
        /// Only a body exactly equal to "1", with no trimming, returns true.
        /// </summary>
        protected bool CheckRightSearchWithoutCondition()
        {
                PDGSClient oTransportClient;
                InvokeSimpleRequest oInvokeMessage;
                InvokeResponse oInvokeResponse;
                ParamList oParamList;
                string psProfileID = string.Empty;

                if (objQueryString.GetParam("PId") != null)
                {
                    psProfileID = objQueryString.GetParam("PId");
                }
                else if (m_oQuery != null)
                {
                    psProfileID = m_oQuery.ProfileID;
                }

                oInvokeMessage = new InvokeSimpleRequest();
                oInvokeMessage.MethodName = "ProfileGetRight";

                oParamList = new ParamList();
                oParamList.Add("ProfileID", psProfileID);
                oParamList.Add("GroupID", "DG");
                oParamList.Add("ItemID", "FindAll");
                oInvokeMessage.ParamList = oParamList.ToString();

                oTransportClient = new PDGSClient();
                try
                {
                    oTransportClient.Open();
                    oInvokeResponse = oTransportClient.Invoke(oInvokeMessage);
                    oTransportClient.Close();
                }
                catch (Exception ex)
                {
                    ExceptionRedirecter.HandleException(ex);
                    throw;
                }  
                
                if (oInvokeResponse.Body == "1")
                {
                    return true;
                }
            
            return false;
        }


        /// <summary>
        /// Builds one row per filterable attribute of the selected process and version: a label, a
        /// comparison dropdown, a value box and a type dropdown. The rows are built again on every
        /// request that calls this, and each control takes back its value from the posted form.
        /// </summary>
        protected void ShowFilters()
        {
            /*Los filtros solo se completan si se ven por primera vez*/
            if (m_EstanFiltrosCreadosVisibles == true)
                return;
            
            Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient oTransportClient;
            InvokeSimpleRequest oInvokeMessage;
            InvokeResponse oInvokeResponse;
            XmlDocument oXmlDocumentFunctions;
            // Prefix the controls' posted names carry: the table's UniqueID with its own ID
            // removed, e.g. "part$tblFilterView" gives "part$". BuildFilters builds the same
            // prefix to read the same fields.
            string pszUniqueID = this.tblFilterView.UniqueID.Replace(this.tblFilterView.ID, string.Empty);

            // Falls back to the session Query; the parameters below dereference it, so the session
            // must hold one when no earlier step built it.
            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as Query;
            }

            oInvokeMessage = new InvokeSimpleRequest();
            oInvokeMessage.MethodName = "BusinessProcessBusinessProcessFilterAttributesGet";
            ParamList oParamList = new ParamList();
            oParamList.Add("OrgId", m_oQuery.OrganizationID);
            oParamList.Add("UoId", m_oQuery.OperationalUnitID);
            oParamList.Add("PrfId", m_oQuery.ProfileID);
            oParamList.Add("UsrId", m_oQuery.UserID);
            oParamList.Add("PngId", m_iPngID);
            oParamList.Add("VersionId", int.Parse(m_iVersionID.ToString()));
            oInvokeMessage.ParamList = oParamList.ToString();

            oTransportClient = new Jalrevik.DigitalGate.Web.UI.TalraNor.PDGSClient();
            try
            {
                oTransportClient.Open();
                oInvokeResponse = oTransportClient.Invoke(oInvokeMessage);
                oTransportClient.Close();
            }
            catch (Exception ex)
            {
                ExceptionRedirecter.HandleException(ex);

                throw;
            }

            // A null response returns before the flag is set, so a later call in the request tries
            // again.
            if (oInvokeResponse == null)
            {
                return;
            }

            // Tab order starts at 8. Each row uses three numbers and then skips one, so the first
            // row gets 8, 9 and 10 and the filter button 12; after the last row the button holds
            // the highest number.
            short ishortX = 8;

            oXmlDocumentFunctions = new XmlDocument();
            oXmlDocumentFunctions.LoadXml(oInvokeResponse.Body.Trim());

            #region Declaracion de variables para la creacion de filtros.
                                      
            System.Web.UI.HtmlControls.HtmlTableRow oHtmlTableRow;
            System.Web.UI.HtmlControls.HtmlTableCell oHtmlTableCellLabel;
            System.Web.UI.HtmlControls.HtmlTableCell oHtmlTableCellControls;
            string szAttributeID = string.Empty;
            string szAttributeDescription = string.Empty;

            DropDownList ddlCompare;
            TextBox txtFilterAttribute;
            DropDownList ddlFilterAttributeConvert;
            #endregion


            if (oXmlDocumentFunctions.SelectSingleNode("Attributes") != null)
            {

                if (oXmlDocumentFunctions.SelectSingleNode("Attributes/Attribute") != null)
                {
                    foreach (XmlNode oNodeAttribute in oXmlDocumentFunctions.SelectNodes("Attributes/Attribute"))
                    {
                        // Only attributes whose VisibleFilterInbox is present and not "0" get a
                        // row, and the RETURNDATA attribute is always skipped.
                        if (oNodeAttribute.SelectSingleNode("VisibleFilterInbox") != null
                            && oNodeAttribute.SelectSingleNode("VisibleFilterInbox").InnerText.Trim() != "0")
                        {
                            szAttributeID = oNodeAttribute.SelectSingleNode("AtrId").InnerText.Trim();

                            if (szAttributeID.ToUpper() == "RETURNDATA")
                            {
                                continue;
                            }

                            szAttributeDescription = GetAttributeDescription(oNodeAttribute.SelectSingleNode("Description/Languages"), m_oQuery.LanguageID);

                            oHtmlTableRow = new System.Web.UI.HtmlControls.HtmlTableRow();
                            oHtmlTableCellLabel = new System.Web.UI.HtmlControls.HtmlTableCell();
                            oHtmlTableCellControls = new System.Web.UI.HtmlControls.HtmlTableCell();
                            oHtmlTableCellLabel.Attributes.Add("class", "label");
                            oHtmlTableCellLabel.InnerText = szAttributeDescription + ":";
                            oHtmlTableRow.Cells.Add(oHtmlTableCellLabel);

                            ddlCompare = new DropDownList();
                            // IDs are built from the attribute id so BuildFilters can rebuild the
                            // same posted names; the value box also keeps the id in an attributeID
                            // attribute.
                            ddlCompare.ID = "ddlCompare" + szAttributeID;
                            ddlCompare.SkinID = "Filter";
                            // The empty first item means no operator chosen; BuildFilters then
                            // uses "=".
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zSelect").ToString(), ""));

                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zEqual").ToString(), "="));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zMajor").ToString(), ">"));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zMinor").ToString(), "<"));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zMajorEqual").ToString(), ">="));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zMinorEqual").ToString(), "<="));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zUnlike").ToString(), "<>"));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zLike").ToString(), "LIKE"));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zLikeRight").ToString(), "LIKER"));
                            ddlCompare.Items.Add(new ListItem(GetLocalResourceObject("zLikeLeft").ToString(), "LIKEL"));
                            // Restores the posted choice by reading Request.Form under the
                            // control's full posted name.
                            if (Request.Form[pszUniqueID + "ddlCompare" + szAttributeID] != null)
                            {
                                ddlCompare.SelectedValue = Request.Form[pszUniqueID + "ddlCompare" + szAttributeID].Trim();
                            }

                            oHtmlTableCellControls.Controls.Add(ddlCompare);
                            oHtmlTableCellControls.Controls.Add(new LiteralControl(" "));
                            ddlCompare.TabIndex = ishortX;
                            ishortX += 1;

                            txtFilterAttribute = new TextBox();
                            txtFilterAttribute.ID = "txtFilterAttribute" + szAttributeID;
                            txtFilterAttribute.Attributes.Add("attributeID", szAttributeID);
                            txtFilterAttribute.SkinID = "Filter";
                            
                            if (Request.Form[pszUniqueID + "txtFilterAttribute" + szAttributeID] != null)
                            {
                                txtFilterAttribute.Text = Request.Form[pszUniqueID + "txtFilterAttribute" + szAttributeID].Trim();
                            }

                            oHtmlTableCellControls.Controls.Add(txtFilterAttribute);
                            oHtmlTableCellControls.Controls.Add(new LiteralControl(" "));
                            txtFilterAttribute.TabIndex = ishortX;
                            ishortX += 1;

                            ddlFilterAttributeConvert = new DropDownList();
                            ddlFilterAttributeConvert.ID = "ddlFilterAttributeConvert" + szAttributeID;
                            ddlFilterAttributeConvert.SkinID = "Filter";
                            ddlFilterAttributeConvert.Items.Add(new ListItem(GetLocalResourceObject("zSelect").ToString(), ""));
                            ddlFilterAttributeConvert.Items.Add(new ListItem(GetLocalResourceObject("zNumeric").ToString(), "N"));
                            ddlFilterAttributeConvert.Items.Add(new ListItem(GetLocalResourceObject("zDecimal").ToString(), "D"));
                            if (Request.Form[pszUniqueID + "ddlFilterAttributeConvert" + szAttributeID] != null)
                            {
                                ddlFilterAttributeConvert.SelectedValue = Request.Form[pszUniqueID + "ddlFilterAttributeConvert" + szAttributeID].Trim();
                            }
                            oHtmlTableCellControls.Controls.Add(ddlFilterAttributeConvert);
                            ddlFilterAttributeConvert.TabIndex = ishortX;
                            ishortX += 1;
                            oHtmlTableRow.Cells.Add(oHtmlTableCellControls);
                            this.tblFilterView.Rows.Add(oHtmlTableRow);
                            ishortX += 1;
                            btnFilterView.TabIndex = ishortX;
                        }
                    }
                }
            }
            m_EstanFiltrosCreadosVisibles = true;
        }

        /// <summary>
        /// Finds the attribute's description in the requested language. If that language is missing
        /// it uses the entry marked Default='1', and if none is marked, the first Language entry.
        /// It returns empty when the languages node is null or empty, or the chosen entry has no
        /// Description.
        /// </summary>
        protected string GetAttributeDescription(XmlNode poNodeLanguages, string pszLanguageID)
        {
            XmlNode poNode;
            string szAttributeDescription = string.Empty;

            if (poNodeLanguages != null && poNodeLanguages.HasChildNodes == true)
            {
                // The language id is placed into the XPath inside single quotes.
                poNode = poNodeLanguages.SelectSingleNode("Language[LanguageId='" + pszLanguageID + "']");
                if (poNode == null)
                {
                    poNode = poNodeLanguages.SelectSingleNode("Language[Default='1']");
                    if (poNode == null)
                    {
                        poNode = poNodeLanguages.SelectSingleNode("Language");
                    }
                }
                if (poNode.SelectSingleNode("Description") != null)
                {
                    szAttributeDescription = poNode.SelectSingleNode("Description").InnerText.Trim();
                }
                else
                {
                    szAttributeDescription = string.Empty;
                }
            }
            return szAttributeDescription;
        }

        /// <summary>
        /// Without the search-without-conditions right, the filter button first runs the client
        /// check CheckConditionsEmpty with a localized message, which can cancel the postback; with
        /// the right, no client check is added.
        /// </summary>
        protected void btnFilterView_PreRender(object sender, EventArgs e)
        {
            Button btnFilterView = (Button)sender;
            if ( CheckRightSearchWithoutCondition() == false)
                btnFilterView.OnClientClick = "javascript:return CheckConditionsEmpty('" + GetLocalResourceObject("zInputCondition").ToString() + "');";
        }
        /// <summary>
        /// Rebuilds the filter rows if needed, collects the posted filters and reloads the inbox
        /// with them. It then shows the repeater that ShowFilterView has just hidden.
        /// </summary>
        protected void btnFilterView_Click(object sender, EventArgs e)
        {            
            ShowFilterView();
            m_lstFilters = BuildFilters();
            BuildInboxs();
            rptInbox.Visible = true;
            return;
        }

        /// <summary>
        /// Turns each filter row with a non-empty posted value into an InstanceFilter with
        /// attribute id, value, operator and conversion type. Rows left blank add nothing, so an
        /// empty view gives an empty list.
        /// </summary>
        protected List<Jalrevik.DigitalGate.Web.UI.BPService.InstanceFilter> BuildFilters()
        {
            Jalrevik.DigitalGate.Web.UI.BPService.InstanceFilter oFilter;
            TextBox txtFilterAttribute;
            
            string pszUniqueID = string.Empty;
           
            string pszattributeID = string.Empty;
            string pszccompareOperator = string.Empty;
            string pszValue = string.Empty;
            string pszConvert = string.Empty;
            
            int piX = 0;

            m_lstFilters = new List<Jalrevik.DigitalGate.Web.UI.BPService.InstanceFilter>();

            pszUniqueID = this.tblFilterView.UniqueID.Replace(this.tblFilterView.ID, string.Empty);
            // The controls of a row sit in its second cell, and the value box carries the
            // attribute id that names the row's posted fields.
            foreach (System.Web.UI.HtmlControls.HtmlTableRow oHtmlTableRow in this.tblFilterView.Rows)
            {
                foreach (Control oControl in oHtmlTableRow.Cells[1].Controls)
                    {

                        #region Filtro de atributo.
                        txtFilterAttribute = oControl as TextBox;
                        if (txtFilterAttribute != null)
                        {
                            if (txtFilterAttribute.Attributes["attributeID"] != null && txtFilterAttribute.Attributes["attributeID"].Trim() != string.Empty)
                            {
                                pszattributeID = txtFilterAttribute.Attributes["attributeID"].Trim();

                                if (Request.Form[pszUniqueID + "txtFilterAttribute" + pszattributeID] != null
                                    && Request.Form[pszUniqueID + "txtFilterAttribute" + pszattributeID].Trim() != string.Empty)
                                {
                                    if (Request.Form[pszUniqueID + "ddlCompare" + pszattributeID] != null)
                                    {
                                        // A blank operator choice becomes "=".
                                        if (Request.Form[pszUniqueID + "ddlCompare" + pszattributeID].Trim() == string.Empty)
                                        {
                                            pszccompareOperator = "=";
                                        }
                                        else
                                        {
                                            pszccompareOperator = Request.Form[pszUniqueID + "ddlCompare" + pszattributeID].Trim();
                                        }
                                    }

                                    pszValue = Request.Form[pszUniqueID + "txtFilterAttribute" + pszattributeID].Trim();

                                    // A value containing a single quote stops the whole request
                                    // with DGException, and no filters are returned.
                                    if (pszValue.Contains("'"))
                                    {
                                        throw new DGException("Cannot input invalid characters.");
                                    }
                                    if (Request.Form[pszUniqueID + "ddlFilterAttributeConvert" + pszattributeID] != null)
                                    {
                                        pszConvert = Request.Form[pszUniqueID + "ddlFilterAttributeConvert" + pszattributeID].Trim();
                                    }

                                    piX += 1;
                                    oFilter = new Jalrevik.DigitalGate.Web.UI.BPService.InstanceFilter();
                                    oFilter.AttributeId = pszattributeID;
                                    oFilter.AttributeValue = pszValue;
                                   
                                    // The dropdown values map to service operators; any value not
                                    // listed becomes Equal.
                                    switch (pszccompareOperator)
                                    {
                                        case "=":
                                            oFilter.EvalType = InstanceEvalOperatorType.Equal;
                                            break;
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
                                        default:
                                            oFilter.EvalType = InstanceEvalOperatorType.Equal;
                                            break;
                                    }
                                    // "N" converts to Numeric and "D" to Decimal; anything else,
                                    // including the blank choice, compares as String.
                                    switch (pszConvert)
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
                                    // Leaves the row's control loop once its value box has been
                                    // handled, since each row has only one.
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
            }
            return m_lstFilters;
        }

        #endregion
        /// <summary>
        /// Reports whether the preview control in the repeater item named by hidCurrentRepeaterItem
        /// is visible. An empty field or a missing preview control gives false.
        /// </summary>
        protected bool IsPreviewVisible()
        {
            if (string.IsNullOrEmpty(this.hidCurrentRepeaterItem.Value))
            {
                return false;
            }

            int index = int.Parse(this.hidCurrentRepeaterItem.Value);
            if (this.rptInbox.Items[index].FindControl("ctrPreviewPart") == null)
            {
                return false;
            }

            return this.rptInbox.Items[index].FindControl("ctrPreviewPart").Visible;
        }


        /// <summary>
        /// Opens the preview control inside the repeater item named by hidCurrentRepeaterItem and
        /// fills it from the hidden fields. It returns quietly when no item is recorded or the item
        /// has no preview control.
        /// </summary>
        protected void btnExecutePreviewHidden_Click(object sender,  EventArgs e)
        {
            if (string.IsNullOrEmpty(this.hidCurrentRepeaterItem.Value))
            {
                return;
            }
            int index = int.Parse(this.hidCurrentRepeaterItem.Value);
            previewPart oPreviwUserControl;
            // Collapses the simple filter panel so the preview gets the room.
            this.cpeFilter.Collapsed = true;
            if (this.rptInbox.Items[index].FindControl("ctrPreviewPart") == null)
            {
                return;
            }
            oPreviwUserControl = this.rptInbox.Items[index].FindControl("ctrPreviewPart") as previewPart;

            if (oPreviwUserControl == null)
            {
                return;
            }

            oPreviwUserControl.Visible = true;

            // In the business-process layout the process and version come from the query string,
            // elsewhere from the row's hidden fields.
            if (Request.QueryString["NodeType"] != null && Request.QueryString["NodeType"].ToUpper() == "BUSINESSPROCESS")
            {
                oPreviwUserControl.BusinessProcessID = this.m_iPngID;
                oPreviwUserControl.VersionID = this.m_iVersionID;
            }
            else
            {
                oPreviwUserControl.BusinessProcessID = long.Parse(this.hidPngID.Value);
                oPreviwUserControl.VersionID = long.Parse(this.hidVersionID.Value);
            }

            
            oPreviwUserControl.Key = this.m_szKey;
            oPreviwUserControl.ActivityDescription = this.hidActivityDescription.Value;
            oPreviwUserControl.BusinessProcessDescription = this.hidPngDescription.Value;
            // long.Parse requires the row script to have filled these hidden fields; an empty
            // value throws.
            oPreviwUserControl.InstanceID = long.Parse(this.hidPngInsID.Value);
            oPreviwUserControl.ActivityID = long.Parse(this.hidActivityID.Value);
            oPreviwUserControl.SubProID = long.Parse(this.hidSubProID.Value);
            oPreviwUserControl.RowIndex = int.Parse(this.hidRowIndex.Value);


            if (m_oQuery == null)
            {
                m_oQuery = Session["Query"] as Query;
            }

            // Identity values come from the Query when one is available; without one the preview
            // keeps whatever it already had.
            if (m_oQuery != null)
            {
                oPreviwUserControl.OrganizationID = this.m_oQuery.OrganizationID;
                oPreviwUserControl.OperationalUnitID = this.m_oQuery.OperationalUnitID;
                oPreviwUserControl.ProfileID = this.m_oQuery.ProfileID;
                oPreviwUserControl.UserID = this.m_oQuery.UserID;
                oPreviwUserControl.LanguageID = this.m_oQuery.LanguageID;
            }
        }

        /// <summary>
        /// Records each item's index as it is created. The grid inside the item is bound before the
        /// next item is created, so its rows embed this index.
        /// </summary>
        protected void rptInbox_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            if (this.m_iItemRepeaterIndex != e.Item.ItemIndex)
            {
                this.m_iItemRepeaterIndex = e.Item.ItemIndex;
            }
        }
        #region Ventana Modal
        
        /// <summary>
        /// Muestra la ventana modal con el control que fue redireccionado.
        /// </summary>
        /// <param name="purlModal">Url de contro a cargar en ventana modal.</param>
        public void MostrarTraceVentanaModal(string purlModal)
        {         

            if (purlModal.Contains("cntTextTrace"))
            {            
                ScriptManager.RegisterStartupScript(this, GetType(), "modalTrace", "OpenModalWindow('" + purlModal + "',false);", true);
            }
            else
            {             
                ScriptManager.RegisterStartupScript(this, GetType(), "modalTrace", "OpenModalWindow('" + purlModal + "',true);", true);
            }
            
        
        }

        /// <summary>
        /// Chequeo de existencia de variablar de Session "UrlModalTrace" para poder cargar control en ventana modal .
        /// </summary>
        /// <param name="sender">Objeto que realiza el evento.</param>
        /// <param name="e">EventArg del evento.</param>
        protected void Page_PreRender(object sender, EventArgs e)
        {            
            if (Session["UrlModalTrace"] == null)
            {
                return;
            }            

            string pszURL = Session["UrlModalTrace"].ToString();                        
            MostrarTraceVentanaModal(pszURL);
            Session.Remove("UrlModalTrace");
            
        }
        #endregion

    }

}
