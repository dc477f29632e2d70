using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using JALREVIK.BPMSuite.Utils.Culture;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using JALREVIK.BPMSuite.Utils.Sessions;
using Jalrevik.ProfRights;
using Jalrevik.UsrSettings;
using Jalrevik.AuditInterface;

public partial class ToolsWebSite : Jalrevik.Common.WebControls.ObneDex
{
    #region Internal Declarations
    private Jalrevik.UsrSettings.Tools oEngine = new Tools();
    private Cultures m_eCulture;
    string strAlert;
    #endregion Internal Declarations

    #region Event Handlers

    protected void Page_Init(object sender, System.EventArgs e)
    {
        QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
        Jalrevik.ProfRights.Engine oPrfRgtEngine= new Jalrevik.ProfRights.Engine();
        // Access is denied when the profile right for USR/WebSite is "0" or null/empty. Redirect
        // with true ends the request, so nothing below runs for a denied profile.
        if (oPrfRgtEngine.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"), "USR", "WebSite") == "0" || string.IsNullOrEmpty(oPrfRgtEngine.USR_RGT_RgtGetAccessByPrf(qs.GetParam("PId"), "USR", "WebSite")))
        {
            Response.Redirect("~/AccessDenied/AccessDenied.aspx?" + Request["QUERY_STRING"], true);
        }
        oPrfRgtEngine = null;
        // Only the exact session value "Spanish" selects Spanish. A missing or any other value
        // falls back to English.
        if (Session["Lng"] != null)
        {
            if (Session["Lng"].ToString() == "Spanish")
                m_eCulture = Cultures.Spanish;
            else
                m_eCulture = Cultures.English;
        }
        else
            m_eCulture = Cultures.English;

        if (!IsPostBack)
        {
            CultureHelper.TranslatePage(m_eCulture, this);
            strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this);
        }
        CultureHelper.TranslatePage(m_eCulture, this);
        // strAlert is an instance field that is not kept between requests, so it is set again on
        // every request, postbacks included, for btnOk_Click to use.
        strAlert = CultureHelper.GetCustomString(m_eCulture, "strAlert", this);
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // The settings are loaded only on the first request, so a postback does not overwrite the
        // values the user has just entered before btnOk_Click reads them.
        if (!IsPostBack)
        {
            //Referente al bloqueo de ejecución simultáneas de acciones de un proceso
            if (oEngine.UsrTabsGetWebSiteValue("DGBPInsEjecFncLock").ToString().ToLower() == "true")
                chkInstBlock.Checked = true;
            else
                chkInstBlock.Checked = false;

            //Referente a la validacion de Explorer por el login
            if (oEngine.UsrTabsGetWebSiteValue("DGLoginIEVersion").ToString().ToLower() == "true")
                chkCHeckIE.Checked = true;
            else
                chkCHeckIE.Checked = false;

            //Referente a la expancion de todos los nodos de los arboles de BPM
            if (oEngine.UsrTabsGetWebSiteValue("DGBPTVExpNodes").ToString().ToLower() == "true")
                chkTreeExp.Checked = true;
            else
                chkTreeExp.Checked = false;

            //Referente a la visualización de perfiles de usuario inhabilitados en la vista Árbol de Herramientas de Tramite
            if (oEngine.UsrTabsGetWebSiteValue("DGBPTVPrfShowAll").ToString().ToLower() == "true")
                chkTreePrf.Checked = true;
            else
                chkTreePrf.Checked = false;

            //Referente a la visualización de perfiles de organizaciones en los arboles de BPM
            if (oEngine.UsrTabsGetWebSiteValue("DGBpTvPrfFilterOrg").ToString().ToLower() == "true")
                chkTreePrfByOrg.Checked = true;
            else
                chkTreePrfByOrg.Checked = false;

            //Referente a la máxima cantidad de registros que permite visualizar sesiones idle
            txtCantCnn.Text = oEngine.UsrTabsGetWebSiteValue("CnnMngGridItemsCount");

            //Referente a la máxima cantidad de registros que permite visualizar el bandeja de entrada instancias
            txtCantInstInbox.Text = oEngine.UsrTabsGetWebSiteValue("DGBPInstancesView");

            //Referente a la máxima cantidad de registros que permite visualizar el buscador de lotes
            txtCantLots.Text = oEngine.UsrTabsGetWebSiteValue("DGBPLotsSearchMaxCant");

            //Referente a la máxima cantidad de registros que permite visualizar el menu de usuarios
            txtCantUsr.Text = oEngine.UsrTabsGetWebSiteValue("UsrMngGridItemsCount");
            
        }
    }
    #endregion Event Handlers

    protected void btnCancel_Click(object sender, EventArgs e)
    {

    }
    protected void btnOk_Click(object sender, EventArgs e)
    {

        //Patron para valdiación de numeros enteros
        string pat = @"^[0-9]+$";
        // This is the physical folder of the old portal that SaveOldGlobalAsa writes to, resolved
        // from the site root.
        string strPortalPath = Server.MapPath("/JalrevikPortal");

        Regex reg = new Regex(pat);
        // The pattern needs one or more ASCII digits only, so empty, signed, decimal or spaced
        // input fails. It sets no upper bound, so "99999999999" passes. A rejected box shows
        // "ERROR !!!", which also fails the pattern below.
        if (!reg.IsMatch(txtCantCnn.Text))
            txtCantCnn.Text = "ERROR !!!";
        if (!reg.IsMatch(txtCantInstInbox.Text))
            txtCantInstInbox.Text = "ERROR !!!";
        if (!reg.IsMatch(txtCantLots.Text))
            txtCantLots.Text = "ERROR !!!";
        if (!reg.IsMatch(txtCantUsr.Text))
            txtCantUsr.Text = "ERROR !!!";

        // Nothing is saved unless all four counts pass, and that includes the checkboxes.
        if(reg.IsMatch(txtCantCnn.Text) && reg.IsMatch(txtCantInstInbox.Text) && reg.IsMatch(txtCantLots.Text) && reg.IsMatch(txtCantUsr.Text))
        {
            //Sesiones Idle (Connections Manager)
            oEngine.UsrTabsSetWebSiteValue("CnnMngGridItemsCount", txtCantCnn.Text);

            //Bandeja Instancias 
            oEngine.UsrTabsSetWebSiteValue("DGBPInstancesView", txtCantInstInbox.Text);
            //Menu Administracion Usuarios
            oEngine.UsrTabsSetWebSiteValue("UsrMngGridItemsCount", txtCantUsr.Text);
            //Lots Search
            oEngine.UsrTabsSetWebSiteValue("DGBPLotsSearchMaxCant", txtCantLots.Text);
            
            
            //Locks function executions
            oEngine.UsrTabsSetWebSiteValue("DGBPInsEjecFncLock", chkInstBlock.Checked.ToString().ToLower());

            //Check IE compatible in login
            oEngine.UsrTabsSetWebSiteValue("DGLoginIEVersion", chkCHeckIE.Checked.ToString().ToLower());

            //Expand all tree nodes
            oEngine.UsrTabsSetWebSiteValue("DGBPTVExpNodes", chkTreeExp.Checked.ToString().ToLower());

            //Show diasabled profiles
            oEngine.UsrTabsSetWebSiteValue("DGBPTVPrfShowAll", chkTreePrf.Checked.ToString().ToLower());

            //Show profiles by organization
            oEngine.UsrTabsSetWebSiteValue("DGBpTvPrfFilterOrg", chkTreePrfByOrg.Checked.ToString().ToLower());

            //Graba el global asa que pertenece al portal viejo
            oEngine.SaveOldGlobalAsa("CnnMngGridItemsCount", txtCantCnn.Text, strPortalPath);
            // Each key and value written to the old portal must match the UsrTabsSetWebSiteValue
            // call above, so that both stores hold the same settings.
            oEngine.SaveOldGlobalAsa("DGBPInstancesView", txtCantInstInbox.Text, strPortalPath);
            oEngine.SaveOldGlobalAsa("UsrMngGridItemsCount", txtCantUsr.Text, strPortalPath);
            oEngine.SaveOldGlobalAsa("DGBPLotsSearchMaxCant", txtCantLots.Text, strPortalPath);
            // Checkbox values are stored as lowercase "true"/"false". Page_Load reads only "true",
            // in any case, as checked; any other stored text shows the box unchecked.
            oEngine.SaveOldGlobalAsa("DGBPInsEjecFncLock", chkInstBlock.Checked.ToString().ToLower(), strPortalPath);
            oEngine.SaveOldGlobalAsa("DGLoginIEVersion", chkCHeckIE.Checked.ToString().ToLower(), strPortalPath);
            oEngine.SaveOldGlobalAsa("DGBPTVExpNodes", chkTreeExp.Checked.ToString().ToLower(), strPortalPath);
            oEngine.SaveOldGlobalAsa("DGBPTVPrfShowAll", chkTreePrf.Checked.ToString().ToLower(), strPortalPath);
            oEngine.SaveOldGlobalAsa("DGBpTvPrfFilterOrg", chkTreePrfByOrg.Checked.ToString().ToLower(), strPortalPath);
            
            

                                                           
            //Alert message                                
            HtmlGenericControl scriptAlert = new HtmlGenericControl("script");
            scriptAlert.Attributes.Add("language", "javascript");
            scriptAlert.Attributes.Add("type", "text/javascript");
            scriptAlert.InnerHtml = "alert(\"" + strAlert + "!!\");";
            // The alert script is added to phCtl, so it runs when the postback page renders, and
            // only after a successful save.
            phCtl.Controls.Add(scriptAlert);
            scriptAlert = null;  


            QueryStringHelper qs = new QueryStringHelper(Request.QueryString, Request["GUID"]);
            Jalrevik.AuditInterface.Engine AuditEngine = new Jalrevik.AuditInterface.Engine();
            // The audit entry is written for the UId in the query string, and only after the
            // settings were saved.
            AuditEngine.AddUsrAudit(qs.GetParam("UId"), 7, 9 , 42 , null, null, null);
            
        }
        
    }
}
