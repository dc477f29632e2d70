/*
 * Code-behind for a project editing page that loads one project's saved setup into form fields and
 * serves AJAX page methods for the later steps. Page_Load checks the transaction id in the query
 * string, then Inicializar runs a gated chain: project, process, data source, database, tables,
 * then attributes and activities. Each stage that finds nothing calls deshabilitarFormulario to
 * hide the controls for the steps not yet reached. The static WebMethods read their ids from
 * strings posted by the browser, call SingleService, and return JSON or short status strings.
 * Every WebMethod logs any exception through the shared logger and rethrows it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using Jalrevik.Forms.BackEnd.SVC.ServiceImplementation;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using System.IO;
using System.Reflection;
using Jalrevik.Forms.BackEnd.BC;

namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
    public partial class EditProject : System.Web.UI.Page
    {
        /// <summary>
        /// Starts false on each request and is set true only by Page_Load when the profile
        /// attribute is ADMINISTRADOR, compared after upper-casing; nothing here sets it back to
        /// false.
        /// </summary>
        public bool EsAdministrador { get; set;}

        /// <summary>
        /// One logger shared by the page instance and every static WebMethod, named after this
        /// class through reflection.
        /// </summary>
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);  

        /// <summary>
        /// Validates the transaction, copies the user and transaction ids into fields for later
        /// client calls, then either loads an existing project or sets up the page for a new one.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Both ids come from the query string as raw text; a missing or non-numeric value
                // parses to 0.
                var p_trxid = Request.QueryString["TrxId"];
                var ps_prjid = Request.QueryString["PrjId"];
                
                long l_trxid;
                
                // The TryParse result is ignored, so TrxId=abc gives 0, and the user lookup below
                // decides whether the transaction is valid.
                long.TryParse(p_trxid, out l_trxid);
                int i_prjid;
                int.TryParse(ps_prjid, out i_prjid);
                string usrid = TorvaTraBC.AttributeGetValue(l_trxid, "LoguedUsrId");
                // A blank user id for the transaction is treated as an invalid transaction.
                if (string.IsNullOrWhiteSpace(usrid))
                {
                    // The redirect is called with endResponse false, so the page keeps running
                    // after it; the return that follows is what stops the rest of the setup.
                    RedirectToErrorPage(true, "TRXIDNOTVALID", false);
                    return;
                }

                // Only the exact profile ADMINISTRADOR, in any letter case, turns the flag on; any
                // other profile leaves it false.
                if (TorvaTraBC.AttributeGetValue(l_trxid, "PrfId").ToUpper() == "ADMINISTRADOR")
                {
                    EsAdministrador = true;
                }

                // The raw TrxId text is stored, not the parsed number, so client script sends it
                // back unchanged to WebMethods such as CrearProyecto.
                this.txtUsId.Value = usrid;
                this.txtTrxId.Value = p_trxid;

                // PrjId=7 loads project 7, while a missing, zero, negative or non-numeric PrjId
                // shows the blank form for creating a new project.
                if (i_prjid > 0)
                {
                    Inicializar(i_prjid);
                }
                else
                {
                    // "NINGUNA" is the earliest stage: it hides every step after project creation.
                    deshabilitarFormulario("NINGUNA");
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading is logged and sent to the generic error page under
                // the key UNEXPECTED.
                m_log.Error(ex);
                RedirectToErrorPage(true, "UNEXPECTED", false);  
            }
            


        }

        /// <summary>
        /// Runs the loading chain for one project; each stage only runs when the one before it
        /// found data, and the first stage that finds nothing decides which controls stay hidden.
        /// </summary>
        private void Inicializar(int idProyecto)
        {
            // One service instance is created here and passed to every lookup in the chain.
            SingleService oClient = new SingleService();
            GetProyectoByParamResponse oProyecto = GetProyectoByParam(oClient, idProyecto);
            if (InicializarProyecto(oProyecto))
            {
                // The return value of InicializarProceso is not checked here; the process data is
                // loaded and used later for attributes and activities.
                GetProcesoByParamResponse oProceso = GetProcesoByParam(oClient, idProyecto);
                InicializarProceso(oProceso);
                GetOrigenDeDatosByParamResponse oOrigenDatos = GetOrigenDeDatosByParam(oClient, idProyecto);
                // Continues only when the project has at least one data source; otherwise
                // InicializarOrigenDeDatos has already hidden the later steps.
                if (InicializarOrigenDeDatos(oOrigenDatos))
                {
                    if (InicializarBD(oOrigenDatos, oOrigenDatos))
                    {
                        // The first data source's id selects which tables to list; the tables must
                        // load before attributes and activities are loaded.
                        if (InicializarTablas(oClient, oOrigenDatos.OrigenesDeDatos[0].IdOrigenDeDatos.Value))
                        {
                            // Attributes and activities are both keyed by the first process's id.
                            InicializarAtributos(oClient, oProceso.Procesos[0].IdProceso.Value);
                            InicializarActividades(oClient, oProceso.Procesos[0].IdProceso.Value);
                        }
                        else
                        {
                            // With no tables, the table picker is disabled and the data-dictionary
                            // save button is hidden, so nothing can be saved against an empty
                            // list.
                            this.cboTablas.Attributes.Add("disabled", "true");
                            //esto es por si llega a fallar algo al traerse la base de datos y las tablas
                            (this.FindControl("btnGuardarDD") as HtmlButton).Style.Add("display", "none");
                        }
                    }
                    else
                    {
                        // Without a database name, both pickers are disabled, the save button is
                        // hidden, and user and password authentication is preselected.
                        this.cboDataBases.Attributes.Add("disabled", "true");
                        this.cboTablas.Attributes.Add("disabled", "true");
                        //esto es por si llega a fallar algo al traerse la base de datos y las tablas
                        (this.FindControl("btnGuardarDD") as HtmlButton).Style.Add("display", "none");
                        this.txtSQLAutenticacion_userpass.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the process's activities to a hidden field as JSON; GetActividadByParam never
        /// returns null, so the field holds at least an empty list.
        /// </summary>
        private bool InicializarActividades(SingleService oClient, int idproceso)
        {
            // Returns an empty list when the service gives no response or no activities.
            var ProcesoEditado = GetActividadByParam(oClient, idproceso);
            this.txtActividades.Value = new JavaScriptSerializer().Serialize(ProcesoEditado);
            return true;
        }

        /// <summary>
        /// Fills two hidden fields, one with the table-column attributes and one with the Jalrevik
        /// attributes; each holds an empty string when there are none.
        /// </summary>
        private bool InicializarAtributos(SingleService oClient, int IdProceso)
        {
            this.txtAtributosDeTablas.Value = GetAtributoByTipo(oClient, IdProceso, TipoAtributo.Tabla);
            this.txtAtributosDeJalrevik.Value = GetAtributoByTipo(oClient, IdProceso, TipoAtributo.Jalrevik);
            return true;
        }

        /// <summary>
        /// Lists the data source's tables in the picker and in a JSON hidden field, and returns
        /// false when there are none so the caller can disable the picker.
        /// </summary>
        private bool InicializarTablas(SingleService oClient, int IdOrigenDeDatos)
        {
            var oBD = GetBasesDeDatosTablas(oClient, IdOrigenDeDatos);
            // A null or empty table list returns false and leaves both the picker and the hidden
            // field unchanged.
            if (oBD != null && oBD.Count > 0)
            {
                // Entries are ordered by table name for display; each option's text is the name
                // and its value is the table's id.
                foreach (var origen in oBD.OrderBy(p=>p.NombreTabla))
                {
                    ListItem oListItem = new ListItem(origen.NombreTabla, origen.IdOrigenDeDatosTabla.Value.ToString());
                    this.cboTablas.Items.Add(oListItem);     
                }

                // The full table list, in the order the service returned it, is also serialized
                // for client script.
                this.txtOrigenDeDatos.Value = new JavaScriptSerializer().Serialize(oBD);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the database name of the first data source in oBD and returns whether one exists;
        /// the oOrigenDatos parameter is not read.
        /// </summary>
        private bool InicializarBD(GetOrigenDeDatosByParamResponse oOrigenDatos, GetOrigenDeDatosByParamResponse oBD)
        {
            if (oBD != null && oBD.OrigenesDeDatos != null && oBD.OrigenesDeDatos.Count > 0)
            {
                this.lblBDName.Value = oBD.OrigenesDeDatos[0].NombreBaseDeDatos;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the first data source's server and authentication settings into the form; with no
        /// data source it hides the steps after process and returns false.
        /// </summary>
        private bool InicializarOrigenDeDatos(GetOrigenDeDatosByParamResponse oOrigenDatos)
        {
            if (oOrigenDatos != null && oOrigenDatos.OrigenesDeDatos != null && oOrigenDatos.OrigenesDeDatos.Count > 0)
            {
                // The id is written to a hidden field so that CrearBaseDeDatos can later receive
                // it and choose update over insert.
                this.txtOrigenDeDatosId.Value = oOrigenDatos.OrigenesDeDatos[0].IdOrigenDeDatos.ToString();
                this.lblSQLServer.Value = oOrigenDatos.OrigenesDeDatos[0].Servidor;
                this.txtSQLServer.Value = oOrigenDatos.OrigenesDeDatos[0].Servidor;
                // UsaSeguridadIntegrada is read with .Value, so this branch expects the flag to be
                // set on a stored data source.
                if (oOrigenDatos.OrigenesDeDatos[0].UsaSeguridadIntegrada.Value)
                {
                    this.txtSQLAutenticacion_integrada.Checked = true;
                }
                else
                {
                    // For user and password logins, the user id is shown and the password field is
                    // left empty; ObtenerPasswordGuardado later falls back to the stored password
                    // when this field comes back blank.
                    this.txtSQLAutenticacion_userpass.Checked = true;
                    this.txtSQLUserId.Value = oOrigenDatos.OrigenesDeDatos[0].Usuario;
                    this.hdnSQLUserPassword.Value = string.Empty; 
                }
                return true;
            }
            // "PROCESO" keeps the project and process controls usable and hides the database,
            // dictionary, activity and generation steps.
            deshabilitarFormulario("PROCESO");
            return false;
        }



        /// <summary>
        /// Loads the first project found, locks its name and hides the create button; with no
        /// project it falls back to the blank-form stage.
        /// </summary>
        private bool InicializarProyecto(GetProyectoByParamResponse oProyecto)
        {
            if (oProyecto != null && oProyecto.Proyectos != null && oProyecto.Proyectos.Count > 0)
            {
                this.txtProyectoId.Value = oProyecto.Proyectos[0].IdProyecto.ToString();
                this.txtProyectoName.Value = oProyecto.Proyectos[0].Nombre;
                // Disabled inputs are not posted back by browsers, so the name is shown but can no
                // longer be changed from this form.
                this.txtProyectoName.Attributes.Add("disabled", "true");
                (this.FindControl("btnCrearProyecto") as HtmlButton).Visible = false;
                return true;
            }
            deshabilitarFormulario("NINGUNA");
            return false;
        }

        /// <summary>
        /// Hides or disables controls according to the last completed stage; an unknown stage
        /// string changes nothing.
        /// </summary>
        private void deshabilitarFormulario(string ultimActividadRealizada)
        {
            // The buttons are looked up by id at runtime with an `as` cast, so an id that does not
            // match a control in the markup gives null here.
            HtmlButton btnProceso = this.FindControl("btnCrearProceso") as HtmlButton;
            HtmlButton btnBD = this.FindControl("btnConectarBDServer") as HtmlButton;
            HtmlButton btnBackEnd = this.FindControl("btnGenerarBackEnd") as HtmlButton;
            HtmlButton btnGuardarDD = this.FindControl("btnGuardarDD") as HtmlButton;
            HtmlButton btnNuevaActividad = this.FindControl("btnNuevaActividad") as HtmlButton;
            HtmlButton btnGenerarApp = this.FindControl("btnGenerarApp") as HtmlButton;
            HtmlButton btnBackup = this.FindControl("btnBackup") as HtmlButton;

            // Each later stage hides fewer controls: "NINGUNA" also hides the create-process
            // button, "PROYECTO" leaves it, "PROCESO" also leaves the connect button and the
            // download buttons alone, and "BACKEND" only hides the database picker and disables
            // the name label.
            switch (ultimActividadRealizada)
            {
                case "NINGUNA":
                    btnProceso.Style.Add("display", "none");
                    this.btndownloadEnabled.Style.Add("display", "none");
                    // Removing the display style shows the disabled download button in place of
                    // the enabled one that was hidden just above.
                    this.btndownloadDisabled.Style.Remove("display");
                    btnBD.Style.Add("display", "none");
                    btnBackEnd.Style.Add("display", "none");
                    this.cboDataBases.Style.Add("display", "none");
                    this.lblBDName.Attributes.Add("disabled", "true");
                    this.cboTablas.Attributes.Add("disabled", "true");
                    btnGuardarDD.Style.Add("display", "none");
                    btnNuevaActividad.Style.Add("display", "none");
                    btnGenerarApp.Style.Add("display", "none");
                    // Stages before a data source exists preselect user and password
                    // authentication.
                    txtSQLAutenticacion_userpass.Checked = true;
                    divDD.Style.Add("display", "none");
                    divActividades.Style.Add("display", "none");
                    divGeneracionApp.Style.Add("display", "none");
                    btnBackup.Style.Add("display", "none");
                    break;
                // Same as "NINGUNA" except that the create-process button stays visible, so a
                // process can be added to the existing project.
                case "PROYECTO":
                    this.btndownloadEnabled.Style.Add("display", "none");
                    this.btndownloadDisabled.Style.Remove("display");
                    btnBD.Style.Add("display", "none");
                    btnBackEnd.Style.Add("display", "none");
                    this.cboDataBases.Style.Add("display", "none");
                    this.lblBDName.Attributes.Add("disabled", "true");
                    this.cboTablas.Attributes.Add("disabled", "true");
                    btnGuardarDD.Style.Add("display", "none");
                    btnNuevaActividad.Style.Add("display", "none");
                    btnGenerarApp.Style.Add("display", "none");
                    txtSQLAutenticacion_userpass.Checked = true;
                    divDD.Style.Add("display", "none");
                    divActividades.Style.Add("display", "none");
                    divGeneracionApp.Style.Add("display", "none");
                    btnBackup.Style.Add("display", "none");
                    break;
                case "PROCESO":
                    btnBackEnd.Style.Add("display", "none");
                    this.cboDataBases.Style.Add("display", "none");
                    this.lblBDName.Attributes.Add("disabled", "true");
                    this.cboTablas.Attributes.Add("disabled", "true");
                    btnGuardarDD.Style.Add("display", "none");
                    btnNuevaActividad.Style.Add("display", "none");
                    btnGenerarApp.Style.Add("display", "none");
                    txtSQLAutenticacion_userpass.Checked = true;
                    divDD.Style.Add("display", "none");
                    divActividades.Style.Add("display", "none");
                    divGeneracionApp.Style.Add("display", "none");
                    btnBackup.Style.Add("display", "none");
                    break;
                // Only the database picker is hidden and its label disabled; all other controls
                // keep their state.
                case "BACKEND":
                    this.cboDataBases.Style.Add("display", "none");
                    this.lblBDName.Attributes.Add("disabled", "true");
                    break;
            }
        }

        /// <summary>
        /// Copies the first process's id and name into the form; with no process it applies the
        /// "PROYECTO" stage and returns false.
        /// </summary>
        private bool InicializarProceso(GetProcesoByParamResponse oProyecto)
        {
            if (oProyecto != null && oProyecto.Procesos != null && oProyecto.Procesos.Count > 0)
            {
                this.txtProcesoId.Value = oProyecto.Procesos[0].IdProceso.ToString();
                this.txtFileUploadName.Value = oProyecto.Procesos[0].Nombre;
                this.lblFileUploadName.Value = oProyecto.Procesos[0].Nombre; 
                return true;
            }
            deshabilitarFormulario("PROYECTO");
            return false;
        }

        /// <summary>
        /// Builds a data source entity from posted strings; only the string "1" selects integrated
        /// security, and any other value, including null, means user and password.
        /// </summary>
        private static OrigenDeDatosBE SetOrigenDeDatosBE(int idproyecto, string dbserver, string dbname, string dbuseintegrated, string dbuserid, string dbuserpassword)
        {
            return new OrigenDeDatosBE()
            {
                IdProyecto = idproyecto,
                Servidor = dbserver,
                NombreBaseDeDatos = dbname,
                UsaSeguridadIntegrada = dbuseintegrated == "1",
                Password = dbuserpassword,
                Usuario = dbuserid,
            };
        }

        #region metodos auxiliares

        /// <summary>
        /// Sends the browser to the shared error page, passing value either as a lookup key
        /// (?key=...) or as a message (?msg=...).
        /// </summary>
        protected void RedirectToErrorPage(bool valueIsKey, string value, bool endResponse)
        {
            // For example, (true, "UNEXPECTED") gives "?key=UNEXPECTED" and (false, "x") gives
            // "?msg=x"; the value is inserted as given, without encoding.
            string QUERY_KEY = valueIsKey ? string.Format("?{0}={1}", "key", value) : string.Format("?{0}={1}", "msg", value);
            Response.Redirect("~/v2/Error/Error.aspx" + QUERY_KEY, endResponse);
        }

        #region Peticiones Service

        /// <summary>
        /// Looks up projects by id; the caller uses only the first one returned.
        /// </summary>
        private GetProyectoByParamResponse GetProyectoByParam(SingleService oClient, int idProyecto)
        {
            GetProyectoByParamRequest oRequest = new GetProyectoByParamRequest();
            oRequest.Proyecto = new ProyectoBE()
            {
                IdProyecto = idProyecto
            };
            GetProyectoByParamResponse oResponse = oClient.GetProyectoByParam(oRequest);
            return oResponse;
        }

       

        /// <summary>
        /// Looks up processes by their project id, not by process id.
        /// </summary>
        private GetProcesoByParamResponse GetProcesoByParam(SingleService oClient, int idProyecto)
        {
            GetProcesoByParamRequest oRequest = new GetProcesoByParamRequest();
            oRequest.Proceso = new ProcesoBE()
            {
                IdProyecto = idProyecto
            };
            GetProcesoByParamResponse oResponse = oClient.GetProcesoByParam(oRequest);
            return oResponse;
        }


        /// <summary>
        /// Looks up data sources by project id; only the first result is used elsewhere on this
        /// page.
        /// </summary>
        private GetOrigenDeDatosByParamResponse GetOrigenDeDatosByParam(SingleService oClient, int idProyecto)
        {
            GetOrigenDeDatosByParamRequest oRequest = new GetOrigenDeDatosByParamRequest();
            oRequest.OrigenDeDatos = new OrigenDeDatosBE()
            {
                IdProyecto = idProyecto
            };
            GetOrigenDeDatosByParamResponse oResponse = oClient.GetOrigenDeDatosByParam(oRequest);
            return oResponse;
        }

        /// <summary>
        /// Lists databases using the stored connection settings of the first data source, with a
        /// blank database name and the security flag encoded back to "1" or "0".
        /// </summary>
        private static GetBasesDeDatosResponse GetBasesDeDatos(SingleService oClient, int idProyecto, GetOrigenDeDatosByParamResponse oOrigenDatos)
        {
            return GetBasesDeDatos(oClient, idProyecto, oOrigenDatos.OrigenesDeDatos[0].Servidor, "", oOrigenDatos.OrigenesDeDatos[0].UsaSeguridadIntegrada.Value ? "1" : "0",
                oOrigenDatos.OrigenesDeDatos[0].Usuario, oOrigenDatos.OrigenesDeDatos[0].Password);
        }

        /// <summary>
        /// Lists the databases on a server for the given connection settings.
        /// </summary>
        private static GetBasesDeDatosResponse GetBasesDeDatos(SingleService oClient, int idproyecto, string dbserver, string dbname,
            string dbuseintegrated, string dbuserid, string dbuserpassword)
        {
            GetBasesDeDatosRequest oRequest = new GetBasesDeDatosRequest();
            oRequest.OrigenDeDatos = SetOrigenDeDatosBE(idproyecto, dbserver, dbname, dbuseintegrated, dbuserid, dbuserpassword);
            GetBasesDeDatosResponse oResponse = oClient.GetBasesDeDatos(oRequest);
            return oResponse;
        }

        /// <summary>
        /// Fills in the saved password when the browser sends a blank one, so the password never
        /// has to be shown in the form.
        /// </summary>
        private static string ObtenerPasswordGuardado(SingleService oClient, int idproyecto, string dbuseintegrated, string dbuserpassword)
        {
            // The posted password is kept as is when it is not empty, when integrated security is
            // on, or when there is no project yet; for example ("0", "") with project 12 triggers
            // the lookup, while ("1", "") returns "".
            if (!string.IsNullOrEmpty(dbuserpassword) || dbuseintegrated == "1" || idproyecto <= 0)
            {
                return dbuserpassword;
            }
            GetOrigenDeDatosByParamResponse oResponse = oClient.GetOrigenDeDatosByParam(new GetOrigenDeDatosByParamRequest()
            {
                OrigenDeDatos = new OrigenDeDatosBE() { IdProyecto = idproyecto }
            });
            // When project 12 has no data source, the blank posted password is returned unchanged.
            if (oResponse != null && oResponse.OrigenesDeDatos != null && oResponse.OrigenesDeDatos.Count > 0)
            {
                return oResponse.OrigenesDeDatos[0].Password;
            }
            return dbuserpassword;
        }

        /// <summary>
        /// Gets the tables recorded for one data source id.
        /// </summary>
        private static OrigenDeDatosTablaList GetBasesDeDatosTablas(SingleService oClient, int IdOrigenDeDatos)
        {
            return oClient.GetOrigenTablas(IdOrigenDeDatos);
        }

        /// <summary>
        /// Funcion para la BC, que llamara a la implementacion del Single Service
        /// </summary>
        private static GetAtributoByParamResponse GetAtributoByParam(SingleService oClient, int IdProceso, TipoAtributo pTipoAtributo)
        {
            // The enum is mapped to the service's text type: Jalrevik gives "Jalrevik", and any
            // other value, including Tabla, gives "Database".
            GetAtributoByParamRequest oRequest = new GetAtributoByParamRequest()
            {
                Atributo = new AtributoBE()
                {
                    IdProceso = IdProceso,
                    TipoAtributo = pTipoAtributo == TipoAtributo.Jalrevik ? "Jalrevik" : "Database",
                }
            };

            return oClient.GetAtributoByParam(oRequest);
        }

        /// <summary>
        /// Returns the JSON array of one process's attributes of the given type, or an empty string
        /// when the service returns none.
        /// </summary>
        private static string GetAtributoByTipo(SingleService oClient, int IdProceso, TipoAtributo pTipoAtributo)
        {
            GetAtributoByParamResponse oResponse = GetAtributoByParam(oClient, IdProceso, pTipoAtributo);

            string respuesta = String.Empty;
            if (oResponse != null && oResponse.Atributos != null && oResponse.Atributos.Count > 0)
            {
                if (pTipoAtributo == TipoAtributo.Jalrevik)
                {
                    // Jalrevik attributes are serialized directly as the service's entities.
                    var atributos = oResponse.Atributos.Where(p => p.TipoAtributo == "Jalrevik");
                    respuesta = new JavaScriptSerializer().Serialize(atributos);
                }
                else
                {
                    // Database attributes are kept only when they are linked to a table; rows
                    // without IdOrigenDeDatosTabla are dropped.
                    var query = oResponse.Atributos.Where(p => p.TipoAtributo == "Database" && p.IdOrigenDeDatosTabla.HasValue);
                    List<Atributo> atributos = new List<Atributo>();
                    foreach (var atributo in query)
                    {
                        atributos.Add(new Atributo()
                        {
                            IdAtributo = atributo.IdAtributo.Value,
                            IdOrigenDeDatosTabla = atributo.IdOrigenDeDatosTabla,
                            IdAtributoRelacionado = atributo.IdAtributoRelacionado,
                            IdAtributoRelacionadoOriginal = atributo.IdAtributoRelacionado,
                            Nombre = atributo.Nombre,
                            TipoDeDato = atributo.TipoDeDato,
                            EsClavePrimaria = (atributo.EsClavePrimaria.HasValue && atributo.EsClavePrimaria.Value == true ? 1 : 0),
                            Identidad = (atributo.Identidad.HasValue && atributo.Identidad.Value == true ? 1 : 0),
                            PermiteNulo = (atributo.PermiteNulo.HasValue && atributo.PermiteNulo.Value == true ? 1 : 0),
                            IdProceso = atributo.IdProceso,
                            TipoAtributo = atributo.TipoAtributo
                        });
                    }

                    respuesta = new JavaScriptSerializer().Serialize(atributos);
                }
            }

            return respuesta;
        }

        /// <summary>
        /// Fetches a process's activities and always returns a list, empty when the response or its
        /// list is null.
        /// </summary>
        private static ActividadList GetActividadByParam(SingleService oClient, int IdProceso)
        {
            GetActividadByParamResponse oResponse = oClient.GetActividadByIdProceso(IdProceso);

            if (oResponse != null && oResponse.Actividades != null)
            {
                return oResponse.Actividades;
            }
            return new ActividadList();
        }


        /// <summary>
        /// Funcion para la BC, que llamara a la implementacion del Single Service
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CrearProyecto(string name, string strxid)
        {
            // Creates a project for the user of the given transaction and returns the new id as
            // text, or the message "Trxid no válido" when the transaction has no user; callers
            // must tell these two apart.
            try
            {
                long trxId;
                long.TryParse(strxid, out trxId);
                string usrid = TorvaTraBC.AttributeGetValue(trxId, "LoguedUsrId");
                // Uses the same user-id check as Page_Load, but returns a message here because a
                // page method cannot redirect.
                if (string.IsNullOrWhiteSpace(usrid))
                {
                    return "Trxid no válido";
                }

                SingleService oClient = new SingleService();
                AddNewProyectoRequest oRequest = new AddNewProyectoRequest();
                AddNewProyectoResponse oResponse = new AddNewProyectoResponse();

                // The request is sent with TrxId 0, not the parsed transaction id.
                oRequest.TrxId = default(long);
                oRequest.Proyecto = new ProyectoBE()
                {
                    Estado = "Iniciado",
                    FechaInicio = System.DateTime.Now,
                    FechaFinEstimada = System.DateTime.Now.AddYears(50),
                    Nombre = name,
                    Responsable = usrid,
                    EsApp = true,
                };
                oResponse = oClient.AddNewProyecto(oRequest);
                // The new id is read from the response's project, so the service must return it
                // filled in.
                return oResponse.Proyecto.IdProyecto.ToString();
            }
            catch (Exception e)
            {
                m_log.Error(e);
                // `throw e` rethrows the caught exception, so the AJAX caller receives an error
                // after it has been logged.
                throw e;
            }
        }


        [System.Web.Services.WebMethod]
        public static string GetBasesDeDatos(string sidproyecto, string dbserver, string dbname,
            string dbuseintegrated, string dbuserid, string dbuserpassword)
        {
            // Lists a server's databases for the connection settings typed in the browser and
            // returns the service response as JSON.
            try
            {
                SingleService oClient = new SingleService();
                int idproyecto;
                int.TryParse(sidproyecto, out idproyecto);
                // A blank password for a saved project is replaced by the stored one before
                // connecting; an unparsable project id becomes 0 and skips that lookup.
                dbuserpassword = ObtenerPasswordGuardado(oClient, idproyecto, dbuseintegrated, dbuserpassword);
                var oBD = GetBasesDeDatos(oClient, idproyecto, dbserver, dbname, dbuseintegrated, dbuserid, dbuserpassword);

                return new JavaScriptSerializer().Serialize(oBD);
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Saves relation changes for table attributes posted from the browser as a JSON array in
        /// the shape produced by GetAtributoByTipo.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string UpdateBatchAtributo(string datos)
        {
            try
            {
                SingleService oClient = new SingleService();
                AtributoList oList = new AtributoList();
                UpdateBatchAtributoRequest oRequest = new UpdateBatchAtributoRequest();

                var Atributos = (new JavaScriptSerializer()).Deserialize<List<Atributo>>(datos);

                foreach (var atributo in Atributos)
                {
                    // Only rows whose relation differs from the value loaded at page time are
                    // sent; when nothing changed, an empty batch is still sent.
                    if (atributo.IdAtributoRelacionado != atributo.IdAtributoRelacionadoOriginal)
                    {
                        oList.Add(new AtributoBE()
                        {
                            IdAtributo = atributo.IdAtributo,
                            IdOrigenDeDatosTabla = atributo.IdOrigenDeDatosTabla,
                            IdAtributoRelacionado = atributo.IdAtributoRelacionado == 0 ? (int?)null : atributo.IdAtributoRelacionado,
                            Nombre = atributo.Nombre,
                            TipoDeDato = atributo.TipoDeDato,
                            EsClavePrimaria = atributo.EsClavePrimaria == 1,
                            Identidad = atributo.Identidad == 1,
                            PermiteNulo = atributo.PermiteNulo == 1,
                            IdProceso = atributo.IdProceso,
                            TipoAtributo = atributo.TipoAtributo
                        });
                    }
                }
                oRequest.Atributos = oList;

                oRequest.TrxId = default(long);
                oClient.UpdateBatchAtributo(oRequest);

                // An empty string signals success to the caller.
                return "";
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e; 
            }
        }

        /// <summary>
        /// Returns both attribute sets of a process as one JSON object with the keys DB and
        /// Jalrevik.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ObtenerAtributos(string sidproceso)
        {
            try
            {
                SingleService oClient = new SingleService();
                int idproceso;
                int.TryParse(sidproceso, out idproceso);

                string tablaAtributos = GetAtributoByTipo(oClient, idproceso, TipoAtributo.Tabla);
                string jalrevikAtributos = GetAtributoByTipo(oClient, idproceso, TipoAtributo.Jalrevik);

                // An empty set is replaced by a JSON empty string, so the combined text stays
                // valid JSON, for example {"DB":"", "Jalrevik":[...]}.
                if (String.IsNullOrEmpty(tablaAtributos))
                {
                    tablaAtributos = "\"\"";
                }

                if (String.IsNullOrEmpty(jalrevikAtributos))
                {
                    jalrevikAtributos = "\"\"";
                }

                // The object is assembled by concatenation because each part is already serialized
                // JSON.
                return "{\"DB\":" + tablaAtributos + ", \"Jalrevik\":" + jalrevikAtributos + "}";
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Saves a project's database connection, updating the data source when an id is posted and
        /// adding one otherwise, then returns the data source's tables as JSON.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CrearBaseDeDatos(string sidproyecto, string dbserver, string dbname,
            string dbuseintegrated, string dbuserid, string dbuserpassword,
            string sidproceso, string proyectname, string sorigendedatosid)
        {
            try
            {
                SingleService oClient = new SingleService();
                int idproyecto;
                int.TryParse(sidproyecto, out idproyecto);

                int idproceso;
                int.TryParse(sidproceso, out idproceso);

                // The stored password is filled in first, so both the update and the insert
                // receive a usable password when the browser sent a blank one.
                dbuserpassword = ObtenerPasswordGuardado(oClient, idproyecto, dbuseintegrated, dbuserpassword);
                int idorigendedatos = 0;
                // A missing or unparsable data source id stays 0 and leads to the insert branch.
                if (!string.IsNullOrEmpty(sorigendedatosid))
                {
                    int.TryParse(sorigendedatosid, out idorigendedatos);
                }
                if (idorigendedatos > 0)
                {
                    // An existing project is backed up before its data source is overwritten.
                    oClient.H_GenerarBackUp(new GenerarBackUpRequest()
                    {
                        IdProyecto = idproyecto
                    });
                    var oOrigenDatosRequest = new UpdateOrigenDeDatosRequest();
                    oOrigenDatosRequest.OrigenDeDatos = SetOrigenDeDatosBE(idproyecto, dbserver, dbname, dbuseintegrated, dbuserid, dbuserpassword);
                    oOrigenDatosRequest.IdProceso = idproceso;
                    oOrigenDatosRequest.NombreProyecto = proyectname;
                    oOrigenDatosRequest.OrigenDeDatos.IdOrigenDeDatos = idorigendedatos;
                    oClient.UpdateOrigenDeDatos(oOrigenDatosRequest);
                }
                else
                {
                    var oOrigenDatosRequest = new AddNewOrigenDeDatosRequest();
                    oOrigenDatosRequest.OrigenDeDatos = SetOrigenDeDatosBE(idproyecto, dbserver, dbname, dbuseintegrated, dbuserid, dbuserpassword);
                    oOrigenDatosRequest.IdProceso = idproceso;
                    oOrigenDatosRequest.NombreProyecto = proyectname;
                    oClient.AddNewOrigenDeDatos(oOrigenDatosRequest);
                    // The new id is read back from the request's own OrigenDeDatos, so
                    // AddNewOrigenDeDatos must set it there; .Value throws if it stays null.
                    idorigendedatos = oOrigenDatosRequest.OrigenDeDatos.IdOrigenDeDatos.Value;
                }

                //Paso 2 habilitar
                var tablas = GetBasesDeDatosTablas(oClient, idorigendedatos);
                // The table list excludes ADJUNTOS in any letter case and is sorted by name before
                // serialization.
                return new JavaScriptSerializer().Serialize(tablas.Where(p => p.NombreTabla.ToUpper() != "ADJUNTOS").OrderBy(p => p.NombreTabla));
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Returns a process's activities as JSON, an empty array when there are none.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetActividades(string sidproceso)
        {
            try
            {
                SingleService oClient = new SingleService();
                int idproceso;
                int.TryParse(sidproceso, out idproceso);
                return new JavaScriptSerializer().Serialize(GetActividadByParam(oClient, idproceso));
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Asks the service to back up the project and returns "1" once the call returns without an
        /// exception.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string RespaldarProyecto(string sidproject)
        {
            try
            {
                int idproject;
                int.TryParse(sidproject, out idproject);

                SingleService oClient = new SingleService();
                oClient.H_GenerarBackUp(new GenerarBackUpRequest()
                {
                    IdProyecto = idproject
                });
                return "1";
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Creates a starter form for the project and returns the id of the activity linked to it,
        /// or "0" when none is found.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CrearFormulario(string sidproject)
        {
            try
            {
                int idproject;
                int.TryParse(sidproject, out idproject);

                SingleService oClient = new SingleService();

                SaveFormularioRequest oFormularioRequest = new SaveFormularioRequest();
                List<Seccion> oListSecciones = new List<Seccion>();
                List<Columna> oListColumnas = new List<Columna>();
                // The starter layout is one section holding one column named Fila, width 0 and no
                // controls.
                oListColumnas.Add(new Columna() { Nombre = "Fila", AnchoPorcentaje = 0, Controles = new List<Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control>() });
                oListSecciones.Add(new Seccion() { Nombre = "Sección", Key = Guid.NewGuid(), Columnas = oListColumnas });

                oFormularioRequest.TrxId = default(long);
                oFormularioRequest.IdFormulario = 0;
                // The form is saved as new and finished, with no activity id set.
                oFormularioRequest.IdActividad = null;
                oFormularioRequest.Formulario = new FormularioDef() { Nombre = "Formulario 1", Secciones = oListSecciones };
                oFormularioRequest.Finalizado = true;                
                oFormularioRequest.EsNuevoFormulario = true;
                oFormularioRequest.EsReutilizarFormulario = false;
                oFormularioRequest.IdProyecto = idproject;
                oFormularioRequest.NombreProyecto = "";
                oFormularioRequest.esRealizarActivityEnd = false; 

                SaveFormularioResponse oFormularioResponse = oClient.SaveFormulario(oFormularioRequest);

                if (oFormularioResponse != null && oFormularioResponse.Formulario != null)
                {
                    int? idFormulario = oFormularioResponse.Formulario.IdFormulario;
                    // A null form id compares as false here, so it falls through to "0" just like
                    // 0 or a negative id.
                    if (idFormulario > 0)
                    {
                        GetActividadByParamResponse oActividadResponse = oClient.GetActividadByParam(new GetActividadByParamRequest()
                        {
                            Actividad = new ActividadBE()
                            {
                                IdFormulario = idFormulario
                            }
                        });
                        // The first activity found for the new form supplies the returned id.
                        if (oActividadResponse != null && oActividadResponse.Actividades != null && oActividadResponse.Actividades.Count > 0)
                        {
                            var IdActividad = oActividadResponse.Actividades[0].IdActividad;
                            return IdActividad.ToString();
                        }
                    }
                    
                }
                return "0";
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// Deletes an activity by id and returns "1" on success; an unparsable id is sent as 0.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string EliminarActividad(string sidActividad)
        {
            try
            {
                int idActividad;
                int.TryParse(sidActividad, out idActividad);

                SingleService oClient = new SingleService();

                EliminarActividadRequest oRequest = new EliminarActividadRequest();
                oRequest.IdActividad = idActividad;

                oClient.EliminarActividad(oRequest);

                return "1";
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// Reports the size and last write time of the project's generated file, as JSON.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ObtenerZipFile(string sidproject, string proyectname)
        {
            try
            {
                int idproject;
                int.TryParse(sidproject, out idproject);
                UltimoGenerado oUltimo = new UltimoGenerado();
                // When the id is not positive, the name is blank or the file does not exist, a
                // default UltimoGenerado is serialized.
                if (idproject > 0 && !string.IsNullOrWhiteSpace(proyectname))
                {
                    var path = DeployBC.GenerarFilePath(idproject, proyectname);
                    if (File.Exists(path))
                    {
                        var info = new FileInfo(path);
                        oUltimo.FileSize = info.Length;
                        oUltimo.FileDate = info.LastWriteTime;
                    }
                }
                return new JavaScriptSerializer().Serialize(oUltimo);
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }
        /// <summary>
        /// Reports the size and last write time of one of the project's log files, chosen by the
        /// archivo number.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ObtenerLogFile(string sidproject, int archivo)
        {
            try
            {
                int idproject;
                int.TryParse(sidproject, out idproject);
                UltimoGenerado oUltimo = new UltimoGenerado();
                // A non-positive project id returns a default UltimoGenerado without checking any
                // file.
                if (idproject > 0)
                {
                    var path = DeployBC.GenerarArchivoLog(idproject, archivo);
                    if (File.Exists(path))
                    {
                        var info = new FileInfo(path);
                        oUltimo.FileSize = info.Length;
                        oUltimo.FileDate = info.LastWriteTime;
                    }
                    else
                    {
                        // Unlike ObtenerZipFile, a missing log file throws, and the catch below
                        // logs it and passes it to the caller.
                        throw new Exception("Archivo no encontrado");
                    }
                }
                return new JavaScriptSerializer().Serialize(oUltimo);
            }
            catch (Exception e)
            {
                m_log.Error(e);
                throw e;
            }
        }

        #endregion

    }
}
