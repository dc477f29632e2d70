/*
 * Lets an operator choose which languages a user has and which one is the user's default, and
 * stores that choice inside the user's XML definition. Page_Init checks the caller's profile right
 * and translates the page. Page_Load loads the user entity into ViewState on the first request and
 * binds the full language list on every request. The grid's DataBound then checks the rows saved
 * in the user's Languages node and adds icons and client handlers. btnOk_Click rebuilds that node
 * from the checked rows, saves it through the user engine, writes an audit entry and puts the
 * returned entity back in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

using Jalrevik.Common.WebControls;
using Jalrevik.WebSettings;
using Jalrevik.AuditInterface;

using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

public partial class Users_User_Languages_Start : ObneDex
{
    /// <summary>
    /// Set once in Page_Init from Session["Lng"]: only "Spanish" selects Spanish, and any other
    /// value or no value selects English.
    /// </summary>
    Cultures m_eCulture;

    protected void Page_Init(object sender, EventArgs e)
    {
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

        Jalrevik.ProfRights.Engine engineProfileRight = new Jalrevik.ProfRights.Engine();

        // The right for "USRSEC"/"UsrLng" on the profile in the PId query parameter must be
        // neither empty nor "0". Otherwise the request ends with a redirect to the access-denied
        // page, carrying the original query string. The right is fetched once for each test.
        if (
            Convert.ToString(engineProfileRight.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"),
                                           "USRSEC", "UsrLng")) ==
            "0" ||
            string.IsNullOrEmpty(
                engineProfileRight.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"),
                                                             "USRSEC", "UsrLng"))
            )
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        engineProfileRight = null;
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
        {
            m_eCulture = Cultures.English;
        }

        CultureHelper.TranslatePage(m_eCulture, this);

        // Set after TranslatePage, so these custom strings are the column headers that get shown.
        gridIdiomas.Columns[0].HeaderText = CultureHelper.GetCustomString(m_eCulture, "lngDescrption", this);
        gridIdiomas.Columns[1].HeaderText = CultureHelper.GetCustomString(m_eCulture, "lngSelect", this);
        gridIdiomas.Columns[2].HeaderText = CultureHelper.GetCustomString(m_eCulture, "lngdefault", this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Each button passes 'chkSeleccionar', the shared name that gridIdiomas_RowCreated gives
        // every row checkbox.
        btnCheckAllUsers.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('CHECKALL', 'chkSeleccionar')");
        btnUnCheckAllUsers.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('UNCHECKALL', 'chkSeleccionar')");
        btnReverseUsers.Attributes.Add("onclick", "javascript:return ChangeStatusCheckBox('REVERSE', 'chkSeleccionar')");
        btnOk.Attributes.Add("onclick", "javascript:return ValidGrid()");
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../Users.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "'";

        // The user is read only on the first request; postbacks reuse the ViewState copy, which
        // btnOk_Click replaces after saving.
        if (!IsPostBack)
        {
            QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            string strUsrId = qs.GetParam("UsrId");
            if (!String.IsNullOrEmpty(strUsrId))
            {
                Jalrevik.UsrInterface.Engine engineUser = new Jalrevik.UsrInterface.Engine();
                Users engineEntitiesUser = engineUser.UsrGetOneUser(strUsrId);
                ViewState["__EntitiesUser"] = engineEntitiesUser;
            }
        }

        // Bound on every request, postbacks included, so gridIdiomas_DataBound runs each time and
        // reapplies the saved selection and the icons.
        DataSet ds = new Jalrevik.WebSettings.Languages().LngGetAllNode();
        gridIdiomas.DataSource = ds;
        gridIdiomas.DataBind();
    }
    
    protected void gridIdiomas_DataBound(object sender, EventArgs e)
    {
        // SetLanguagesGrid reads cell 0's text to find rows, and SetFunctionsJSGrid then adds an
        // icon and a literal to that same cell.
        SetLanguagesGrid();
        SetFunctionsJSGrid();
    }
 
    protected void gridIdiomas_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row != null)
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Every row's checkbox gets the same name, and the check-all, uncheck-all and
                // reverse buttons pass that name to their client script.
                CheckBox chk = e.Row.FindControl("chkSeleccionar") as CheckBox;
                if (chk != null)
                {
                    chk.Attributes.Remove("name");
                    chk.Attributes.Add("name", "chkSeleccionar");
                }
            }
    }
    
    protected void btnOk_Click(object sender, EventArgs e)
    {
        // Nothing is saved when no user was loaded, as happens when the UsrId query parameter was
        // empty.
        if (ViewState["__EntitiesUser"] != null)
        {
            string strDef;
            Users engineEntitiesUser = (Users)ViewState["__EntitiesUser"];

            QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);

            XmlDocument objDocXML = new XmlDocument();
            // The definition is stored as UTF-16 bytes (Encoding.Unicode), so it is decoded here
            // and re-encoded the same way before saving.
            objDocXML.LoadXml(System.Text.Encoding.Unicode.GetString(engineEntitiesUser[0].UsrDefinition));
            XmlNode objNodeRoot = objDocXML.SelectSingleNode("UsrDefinition/Languages");

            // RemoveAll drops every child and attribute of Languages, so the saved list is exactly
            // the checked rows. If no row is checked the node stays empty.
            objNodeRoot.RemoveAll();
            for (int i = 0; i < gridIdiomas.Rows.Count; i++)
            {
                CheckBox chk = gridIdiomas.Rows[i].FindControl("chkSeleccionar") as CheckBox;
                if (chk != null)
                {
                    if (chk.Checked)
                    {
                        // Example: English checked with its radio on gives Default "1", and
                        // Spanish checked without its radio gives "0". An unchecked row is not
                        // written at all, even if its radio is on.
                        strDef = "0";
                        RadioButton opt = gridIdiomas.Rows[i].FindControl("optDefault") as RadioButton;
                        if (opt != null)
                        {
                            if (opt.Checked)
                            {
                                strDef = "1";
                            }
                        }
                        // Cell 0's Text still returns the description, even though
                        // SetFunctionsJSGrid added an icon and a literal to that cell.
                        AddNodeLanguage(ref objDocXML, gridIdiomas.Rows[i].Cells[0].Text, strDef);
                    }
                }
            }

            engineEntitiesUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(objDocXML.OuterXml);

            Jalrevik.UsrInterface.Engine usr1 = new Jalrevik.UsrInterface.Engine();
            // The engine's returned entity replaces the local one, so the audit and the ViewState
            // copy use what came back.
            engineEntitiesUser = usr1.UsrUpdateDefinition(engineEntitiesUser);


            Jalrevik.AuditInterface.Engine Audit_GrupoUsuario = new Jalrevik.AuditInterface.Engine();
            // The acting user comes from the UId query parameter, and the edited user's id comes
            // from the saved entity.
            Audit_GrupoUsuario.AddUsrAudit(qs.GetParam("UId"), (Int32)AuditType.ACT_USU,
                                            (Int32)AuditAction.UPD_REG,
                                            (Int32)AuditReason.UPD_UMG_UPD, null, engineEntitiesUser[0].UsrId,null);

            //Volvemos a guardar en memoria
            ViewState["__EntitiesUser"] = engineEntitiesUser;
        }
    }

    /// <summary>
    /// Checks each row whose cell 0 text exactly equals the Description of a saved Language node.
    /// It also turns on that row's radio when the node's Default is "1".
    /// </summary>
    protected void SetLanguagesGrid()
    {
        if (ViewState["__EntitiesUser"] != null)
        {
            Users engineEntitiesUser = (Users)ViewState["__EntitiesUser"];

            XmlDocument objDocXML = new XmlDocument();
            objDocXML.LoadXml(System.Text.Encoding.Unicode.GetString(engineEntitiesUser[0].UsrDefinition));

            string lng;
            string strDef;
            for (int j = 0; j < objDocXML.SelectNodes("UsrDefinition/Languages/Language").Count; j++)
            {
                // Children are read by position: the j-th child of Languages is paired with the
                // j-th Language node. Within it, child 0 is Description and child 1 is Default,
                // the order AddNodeLanguage writes them in.
                lng = objDocXML.SelectSingleNode("UsrDefinition/Languages").ChildNodes[j].ChildNodes[0].InnerText;
                strDef = objDocXML.SelectSingleNode("UsrDefinition/Languages").ChildNodes[j].ChildNodes[1].InnerText;

                for (int i = 0; i < gridIdiomas.Rows.Count; i++)
                {
                    if (gridIdiomas.Rows[i].Cells[0].Text == lng) 
                    {
                        CheckBox chk = gridIdiomas.Rows[i].FindControl("chkSeleccionar") as CheckBox;
                        if (chk != null)
                        {
                            chk.Checked = true;
                            if (strDef == "1")
                            {
                                RadioButton opt = gridIdiomas.Rows[i].FindControl("optDefault") as RadioButton;
                                if (opt != null)
                                {
                                    opt.Attributes.Add("onClick", "javascript: ChangeStatusRadioButton(" + opt.ClientID + "," + chk.ClientID + ")");
                                    opt.Checked = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
   
    //Magic with the images
    protected void SetFunctionsJSGrid()
    {
        // Puts a language icon before each description and wires each row's radio and checkbox to
        // client functions, passing both client ids.
        int i = 0;
        while (i < gridIdiomas.Rows.Count)
        {
            Image imgIcon = new Image();
            imgIcon.ImageUrl = "~/Images/Language16.gif";
            imgIcon.ImageAlign = ImageAlign.AbsMiddle;

            string strValueToCompare = string.Empty;
            // A table cell that has child controls renders them instead of its Text, so the
            // description is added back as a literal after the icon.
            gridIdiomas.Rows[i].Cells[0].Controls.Add(imgIcon);
            strValueToCompare = gridIdiomas.Rows[i].Cells[0].Text.Trim();

            gridIdiomas.Rows[i].Cells[0].Controls.Add(new LiteralControl(" " + strValueToCompare));

            RadioButton opt = gridIdiomas.Rows[i].FindControl("optDefault") as RadioButton;
            CheckBox chk = gridIdiomas.Rows[i].FindControl("chkSeleccionar") as CheckBox;

            if (opt != null && chk != null)
            {
                opt.Attributes.Add("onClick", "javascript: ChangeStatusRadioButton(" + opt.ClientID + "," + chk.ClientID + ")");
                chk.Attributes.Add("onClick", "javascript: NothingCheck(" + chk.ClientID + "," + opt.ClientID + ")");
            }

            i++;
        }
    }

    // Adds the Node Languages to the Xmldocument
    void AddNodeLanguage(ref XmlDocument pXmlDoc, string pValueNodeDesc, string pValueNodeDef)
    {
        // Builds a Language element holding Description then Default, each wrapped in CDATA, and
        // appends it under UsrDefinition/Languages, which must already exist.
        XmlNode objNode = pXmlDoc.CreateNode(XmlNodeType.Element, "Language", null);
        AddNodeElement(ref objNode, "Description", pValueNodeDesc);
        AddNodeElement(ref objNode, "Default", pValueNodeDef);

        XmlNode objNodeRoot = pXmlDoc.SelectSingleNode("UsrDefinition/Languages");
        objNodeRoot.AppendChild(objNode);
    }

    //Adds nodes to the languages node

    void AddNodeElement(ref XmlNode pXmlNode, string pNameNode, string pValueNode)
    {
        // Created through the owner document so the element belongs to the same document it is
        // appended to.
        XmlNode objNode = pXmlNode.OwnerDocument.CreateElement(pNameNode);

        AddNodeCDATA(ref objNode, pValueNode);

        pXmlNode.AppendChild(objNode);
    }
    
    //adds a CDATA element into the node
    void AddNodeCDATA(ref XmlNode pXmlNode, string pValueNode)
    {
        XmlCDataSection cdataNode;
            // CDATA keeps the value as literal text, so characters such as & or < in a description
            // need no escaping.
            cdataNode = pXmlNode.OwnerDocument.CreateCDataSection(pValueNode);
        pXmlNode.AppendChild(cdataNode);

    }
}
