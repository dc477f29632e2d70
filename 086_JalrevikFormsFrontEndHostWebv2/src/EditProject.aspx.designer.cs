namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
    public partial class EditProject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtFileUploadName;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSQLServer;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton txtSQLAutenticacion_integrada;
        protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton txtSQLAutenticacion_userpass;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtSQLUserId;
        protected global::System.Web.UI.HtmlControls.HtmlInputPassword txtSQLUserPassword;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnSQLUserPassword;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtTrxId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUsId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtProyectoId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtProcesoId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtOrigenDeDatosId;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtOrigenDeDatos;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAtributosDeTablas;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtAtributosDeJalrevik;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtActividades;
        protected global::System.Web.UI.HtmlControls.HtmlInputText DatosCambiados;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtProyectoName;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnCrearProyecto;
        protected global::System.Web.UI.HtmlControls.HtmlInputText lblFileUploadName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btndownloadEnabled;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btndownloadDisabled;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnCrearProceso;
        protected global::System.Web.UI.HtmlControls.HtmlInputText lblSQLServer;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnConectarBDServer;
        protected global::System.Web.UI.WebControls.DropDownList cboDataBases;
        protected global::System.Web.UI.HtmlControls.HtmlInputText lblBDName;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnGenerarBackEnd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDD;
        protected global::System.Web.UI.WebControls.DropDownList cboTablas;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnGuardarDD;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divActividades;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnNuevaActividad;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divGeneracionApp;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUltimaVersionGenerada;
        protected global::System.Web.UI.HtmlControls.HtmlButton Button3;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUltimologForm;
        protected global::System.Web.UI.HtmlControls.HtmlButton Button1;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUltimologFrontEnd;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnUltimologFrontEnd;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUltimologAPI;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnUltimologAPI;
        protected global::System.Web.UI.HtmlControls.HtmlInputText txtUltimologPWA;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnUltimologPWA;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnGenerarApp;
        protected global::System.Web.UI.HtmlControls.HtmlButton btnBackup;
        protected global::System.Web.UI.HtmlControls.HtmlButton txtVolver;
    }
}
