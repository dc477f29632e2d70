/*
 * Shows read-only system and login information, after checking that the caller's profile has the
 * FirstLoguin right. Page_Init asks the rights engine for the access value of the profile taken
 * from the query string. It redirects to the access-denied page when that value is "0" or empty,
 * then picks the culture and translates on first load. Page_Load fills the text boxes from the XML
 * node returned by the tools engine. The version box is filled from a value in a local-machine
 * registry key.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jalrevik.ToolsInterface;
using Jalrevik.ProfRights;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Jalrevik.Common.WebControls;
using System.Xml;

public partial class StartFirstLogin : ObneDex
{
    Cultures m_eCulture = new Cultures();

    protected void Page_Init(object sender, EventArgs e)
    {
        //*** VERIFICO SI EL PERFIL RECIBIDO CUENTA CON DERECHOS DE ACCESO CORRECTOS PARA VISUALIZAR ESTA PAGINA.
        QueryStringHelper helper = new QueryStringHelper(this.Request.QueryString, this.Request["GUID"]);
        Jalrevik.ProfRights.Engine objRgt = new Jalrevik.ProfRights.Engine();
        // The access value is fetched twice, once per test. Only "0", null or empty denies access.
        // Redirect with true ends the request, so the rest of Page_Init does not run for a denied
        // profile.
        if ((objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "FirstLoguin") == "0") ||
            (string.IsNullOrEmpty(objRgt.USR_RGT_RgtGetAccessByPrf(helper.GetParam("PId"), "USR", "FirstLoguin"))))
        {
                //*** REDIRECCIONO A LA PAGINA DE ACCESO DENEGADO.
                Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + this.Request["QUERY_STRING"], true);
        }
        objRgt = null;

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

        if (!IsPostBack)
        {
            //----------------------------------
            // LLAMADA A función de traducción
            //----------------------------------
            CultureHelper.TranslatePage(m_eCulture, this.Page);
        }
    }
    //___________________________________________________________________________
    // Procedimiento del evento Page_Load que se produce cada vez que cargamos
    // la página el servidor
    protected void Page_Load(object sender, EventArgs e)
    {
        Jalrevik.ToolsInterface.Engine objTls = new Jalrevik.ToolsInterface.Engine();
        XmlNode xmlDoc ;
        
        // The key is opened read-only; the second argument false means no write access.
        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Jalrevik Technology\\Suite\\Licenses\\SRV4500", false);

        // Each lookup below takes a direct child by name. SelectSingleNode returns null when the
        // child is absent, and reading InnerText then throws.
        xmlDoc = objTls.Frst_GetAllInfo();

        txtFirstDate.Text = xmlDoc.SelectSingleNode("Date").InnerText;
        txtOrgId.Text = xmlDoc.SelectSingleNode("OrgId").InnerText;
        txtJalrevikVer.Text = key.GetValue("Version").ToString();
        txtProfId.Text= xmlDoc.SelectSingleNode("PrfId").InnerText;
        txtServer.Text = xmlDoc.SelectSingleNode("ServerName").InnerText;
        txtSoInfo.Text = xmlDoc.SelectSingleNode("SOVersionEx").InnerText;
        // The OS version text is the last child of SystemInfo, not a named element.
        txtSOVer.Text = xmlDoc.SelectSingleNode("SystemInfo").LastChild.InnerText;
        txtUsrId.Text = xmlDoc.SelectSingleNode("UsrId").InnerText;
        txtUsrLog.Text = xmlDoc.SelectSingleNode("LoguedUsrId").InnerText;

        
 
        xmlDoc = null;
        GC.Collect();

    }
}
