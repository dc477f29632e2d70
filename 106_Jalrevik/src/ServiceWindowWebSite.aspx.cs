/*
 * Edits the general settings of the service window held in Session["_SvcWnd"], which an earlier
 * page must have stored. Each request decodes the window's XML definition from UTF-16 bytes and
 * shows a title image chosen by type. On first load the description, title, access key, image and
 * toolbar type are copied from that XML into the form. OK writes the edited values back into the
 * XML, saves the dataset through the SrvWndInterface engine, records an audit entry, refreshes the
 * session and shows a localized alert. The cancel handler sets a ViewState flag and re-runs
 * Page_Load, which clears the session and registers a script that returns the parent window to
 * ServicesWindows.aspx.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.Xml.Linq;
using Jalrevik.Common.WebControls;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;

public class ServiceWindowWebSite : ObneDex
{
    protected HtmlHead Head1;
    protected HtmlForm form1;
    protected Panel pnlFilter;
    protected Image ImgSvcWnd;
    protected HtmlGenericControl SvcWndWebSite;
    protected HtmlGenericControl spanSvcWndId;
    protected TextBox txtId;
    protected HtmlGenericControl spanSvcWndDes;
    protected TextBox txtDescripcion;
    protected HtmlGenericControl spanSvcWndTitle;
    protected TextBox txtTitulo;
    protected HtmlGenericControl spanSvcWndAcceso;
    protected TextBox txtAcceso;
    protected HtmlGenericControl spanSvcWndImg;
    protected TextBox txtImagen;
    protected HtmlGenericControl spanSvcWndType;
    protected DropDownList ddlType;
    protected Button btnOk;
    protected Button btnCancel;
    
    // String Formas:
    Cultures m_eCulture;
    /// <summary>
    /// Set only in Page_Init and Page_Load, and holds the localized text of the confirmation alert
    /// that btnOk_Click1 shows after saving.
    /// </summary>
    string strAlert;
    protected System.Web.UI.WebControls.PlaceHolder phCtl;

    // Varriables


    JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet objEntity = new JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet();
    XmlDocument strXML = new System.Xml.XmlDocument();

    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
            {
                m_eCulture = Cultures.Spanish;
            }
            else
            {
                m_eCulture = Cultures.English;
            }
        }
        else
        {
            m_eCulture = Cultures.English;
        }
        if (!Page.IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, Page);
            // Relies on the drop-down list declaring at least two items in markup, with index 0
            // for the buttons toolbar and index 1 for the simple one.
            ddlType.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndBotones", Page);
            ddlType.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndSimple", Page);
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        // Page_Load runs before the click handlers, so objEntity holds the session dataset by the
        // time btnOk_Click1 uses it; a missing session entry makes the next line throw.
        objEntity = (JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd.NewDataSet)(Session["_SvcWnd"]);

        // A type code outside these six cases leaves the title image unchanged.
        switch (objEntity[0].SvcWndType.ToString())
        {
            case "ANL":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndAnlTitle.gif";
                break;
            case "SSR":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndSsrTitle.gif";
                break;
            case "RSS":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndRssTitle.gif";
                break;
            case "JOB":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndJobTitle.gif";
                break;
            case "BPR":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndBprTitle.gif";
                break;
            case "BAM":
                ImgSvcWnd.ImageUrl = "~/Images/SvcWndBamTitle.gif";
                break;

        }
        // The definition is stored as UTF-16 (Encoding.Unicode) bytes, so it must be decoded with
        // that same encoding before parsing.
        strXML.LoadXml(Encoding.Unicode.GetString(objEntity[0].SvcWndDefinition));

        // Codigo para la variable txtId.
        txtId.Text = strXML.SelectSingleNode("//SvcWndId").InnerText;


        // Fields are filled from the XML only on first load, so on a postback the text boxes keep
        // the user's edits for btnOk_Click1 to read; txtId is outside this guard and is always
        // reset from the XML.
        if (!Page.IsPostBack)
        {
            // Carga del Codigo del Webservices.

            txtId.Text = strXML.SelectSingleNode("//SvcWndId").InnerText;


            // Descripcion
            txtDescripcion.Text = strXML.SelectSingleNode("//SvcWndDescription").InnerText;

            // Title
            txtTitulo.Text = strXML.SelectSingleNode("//Title").InnerText;

            // AccessKey
            txtAcceso.Text = strXML.SelectSingleNode("//AccessKey").InnerText;
           

            //Image.
            if (strXML.SelectSingleNode("//Image").InnerText != null)
            {
                txtImagen.Text = strXML.SelectSingleNode("//Image").InnerText;
            }
            else
            {
                txtImagen.Text = "";
            }

            //SvcWndType ToolBarType
            ddlType.SelectedIndex = Int32.Parse(strXML.SelectSingleNode("//ToolBarType").InnerText.ToString()) -1;
        }

        // Navigates the parent frame in the browser and cancels the postback; validNavigation is
        // set to true on the parent before the location changes.
        btnCancel.OnClientClick = "javascript:parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx?" + HttpUtility.JavaScriptStringEncode(Request["QUERY_STRING"]) + "';return false;";

        // This flag is set only by btnCancel_Click1, which calls Page_Load again in the same
        // request, so this branch runs on that second pass.
        if (this.ViewState["ReturnParent"] != null && this.ViewState["ReturnParent"].ToString() == "S")
        {
            // Limpiamos Sesion
            Session.Remove("_SvcWnd");

            string strScriptCode = "parent.validNavigation=true;window.parent.location='../../ServicesWindows.aspx'";

            if (!Page.ClientScript.IsClientScriptBlockRegistered("returnParent"))
            {
                Page.ClientScript.RegisterClientScriptBlock(typeof(string), "returnParent", strScriptCode, true);
            }

            CultureHelper.TranslatePage(m_eCulture, Page);
            ddlType.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndBotones", Page);
            ddlType.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndSimple", Page);
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
        }
        // Translation and the list captions are reapplied on every request, so strAlert is also
        // available on postbacks, when Page_Init skips it.
        CultureHelper.TranslatePage(m_eCulture, Page);
        ddlType.Items[0].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndBotones", Page);
        ddlType.Items[1].Text = CultureHelper.GetCustomString(m_eCulture, "SvcWndSimple", Page);
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", Page);
    }
    protected void TextBox2_TextChanged(object sender, EventArgs e)
    {

    }
    protected void btnOk_Click1(object sender, EventArgs e)
    {
        // Actualiza el XML Con los valores de los hidden del formulario.
        Jalrevik.SrvWndInterface.Engine objEng;
        objEng = new Jalrevik.SrvWndInterface.Engine();
        // The XML is reloaded from the entity bytes rather than reused from Page_Load, so only the
        // fields below change relative to the stored definition.
        strXML.LoadXml(Encoding.Unicode.GetString(objEntity[0].SvcWndDefinition));


        //  Descripcion
        strXML.SelectSingleNode("//SvcWndDescription").InnerText = txtDescripcion.Text.Trim();
        // The description is written both to the XML and to the entity column, so both copies stay
        // in step.
        objEntity[0].SvcWndDescription = txtDescripcion.Text.Trim();


        //  Titulo
        strXML.SelectSingleNode("//Title").InnerText = txtTitulo.Text.Trim();

        //  Teclado
        strXML.SelectSingleNode("//AccessKey").InnerText = txtAcceso.Text.Trim();


        //  Imagen
        if (txtImagen.Text.Trim() != "")
        {
            strXML.SelectSingleNode("//Image").InnerText = txtImagen.Text.Trim();
        }
        else
        {
            strXML.SelectSingleNode("//Image").InnerText = "";
        }


        // Converts the 0-based list index back to the 1-based stored value: index 0 is saved as
        // "1".
        int iValue = ddlType.SelectedIndex + 1;

        strXML.SelectSingleNode("//ToolBarType").InnerText = iValue.ToString();


        // The edited XML is encoded back to UTF-16 bytes, the same encoding Page_Load uses to read
        // it, before the whole dataset is sent to SrvWndModifyData.
        objEntity[0].SvcWndDefinition = Encoding.Unicode.GetBytes(strXML.InnerXml);
        objEng.SrvWndModifyData(objEntity);

        // Guarda auditoria.
        QueryStringHelper QS = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.AuditInterface.Engine auditInt = new Jalrevik.AuditInterface.Engine();
        // The audit call takes the UId query parameter and three fixed numeric codes.
        auditInt.AddUsrAudit(QS.GetParam("UId"), 7, 8, 19);

        // Carga nueva sesion.
        Session["_SvcWnd"] = objEntity;

        //Alert
        objEntity = null;
        strXML = null;
        HtmlGenericControl strScript = new HtmlGenericControl("script");

        strScript.Attributes.Add("language", "javascript");
        strScript.Attributes.Add("type", "text/javascript");
        // The alert text is strAlert with "!!" appended; the script element is added to the
        // placeholder, so it runs when the returned page loads.
        strScript.InnerHtml = @"alert(""" + strAlert + @"!!"");";
        phCtl.Controls.Add(strScript);
        strScript = null;
    }
    protected void btnCancel_Click1(object sender, EventArgs e)
    {
        // Setting the flag and calling Page_Load directly makes the second pass remove the session
        // entry and register the return script in this same response.
        this.ViewState["ReturnParent"] = "S";
        Page_Load(null,null);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {

    }
}
