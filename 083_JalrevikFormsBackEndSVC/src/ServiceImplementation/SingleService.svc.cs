using Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;
using Elrevio.Framework.HelperFunctions;
using Jalrevik.Forms.BackEnd.BC;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.SVC.Faults;
using Jalrevik.Forms.BackEnd.BC.Helpers;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;
using Jalrevik.Forms.FrontCodeGenerator.BC;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Transactions;

namespace Jalrevik.Forms.BackEnd.SVC.ServiceImplementation
{
	/// <summary>
	/// The service runs whether or not the hosting site turns on ASP.NET compatibility mode. The
	/// class keeps no instance state besides its three constants; all data lives in the business
	/// classes, the database, the configuration file and the project folders on disk.
	/// </summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SingleService : ISingleService
    {
        /// <summary>
        /// Value written to TipoAtributo on every attribute row that this class creates from a
        /// schema column, for tables and for views alike. SincronizeProceso instead reads
        /// attributes whose TipoAtributo is "Jalrevik", so this column separates the two kinds of
        /// attribute.
        /// </summary>
        private const string TIPOATRIBUTO_BASEDEDATOS = "Database";
        /// <summary>
        /// Key under which AddNewProyecto stores the new project id in the TrxId attribute string.
        /// GetProyectoByParam and AddNewOrigenDeDatos read it back with AttributeGetValue and
        /// int.Parse, so writer and readers must use exactly this text.
        /// </summary>
        private const string ATRIBUTOPECTRA_IDPROYECTO = "IdProyecto";
        /// <summary>
        /// Key for the project name, written by AddNewProyecto and read by AddNewOrigenDeDatos when
        /// the request carries no usable project name.
        /// </summary>
        private const string ATRIBUTOPECTRA_NOMBREPROYECTO = "NombreProyecto";

        /// <summary>
        /// Runs the project backup inside a TransactionScope. Complete is reached only when
        /// GenerarBackUp returns normally; on an exception the scope is disposed without
        /// completing, so whatever the backup wrote through the ambient transaction is rolled back
        /// before the error is logged and rethrown.
        /// </summary>
        public void H_GenerarBackUp(GenerarBackUpRequest poRequest)
        {
            try
            {
                using (TransactionScope oTran = new TransactionScope())
                {
                    H_ProyectoBC.GenerarBackUp(poRequest.IdProyecto);
                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the failure is in the log even though the
                // caller still receives the error; the bare throw keeps the original exception and
                // its stack trace.
                this.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Restores the backup of the given project inside one TransactionScope, so a failure
        /// part-way leaves the committed data as it was. Note the request property read here is
        /// H_IdProyecto, while H_GenerarBackUp reads IdProyecto.
        /// </summary>
        public void H_RestaurarBackUp(RestaurarBackUpRequest poRequest)
        {
            try
            {
                using (TransactionScope oTran = new TransactionScope())
                {
                    H_ProyectoBC.RestaurarBackUp(poRequest.H_IdProyecto);
                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes a project only after backing it up, and both steps share one TransactionScope.
        /// The backup runs first so it reads the project while it still exists; if Delete then
        /// throws, Complete is skipped and the backup writes are rolled back together with the
        /// partial delete.
        /// </summary>
        public void EliminarProyecto(EliminarProyectoRequest poRequest)
        {
            try
            {
                using (TransactionScope oTran = new TransactionScope())
                {
                    H_ProyectoBC.GenerarBackUp(poRequest.IdProyecto);
                    ProyectoBC.Delete(poRequest.IdProyecto);
                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Creates a new version of the project recorded against the responsible person from the
        /// request; both values are passed straight to H_ProyectoBC inside one TransactionScope
        /// that commits only if the call returns.
        /// </summary>
        public void H_CrearNuevaVersion(CrearNuevaVersionRequest poRequest)
        {
            try
            {
                using (TransactionScope oTran = new TransactionScope())
                {
                    H_ProyectoBC.CrearNuevaVersion(poRequest.H_IdProyecto, poRequest.Responsable);
                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Read-only lookup of a project's versions, so no TransactionScope is opened; the list
        /// returned by H_ProyectoBC is placed in the response as is.
        /// </summary>
        public GetVersionesResponse H_GetVersiones(GetVersionesRequest poRequest)
        {
            try
            {
                return new GetVersionesResponse() { H_Proyectos = H_ProyectoBC.GetVersiones(poRequest.IdProyecto) };
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes an activity only when it was not created from the external process definition,
        /// that is when the first row found has IdActividadJalrevik equal to 0. With a value of 5
        /// the row is kept, and with null it is kept too, since a null int? never equals 0. An
        /// empty or null result deletes nothing, and in every case no error is raised.
        /// </summary>
        public void EliminarActividad(EliminarActividadRequest poRequest)
        {
            try
            {
                using (TransactionScope oTran = new TransactionScope())
                {
                    ActividadList oListActividad = ActividadBC.GetByParam(new ActividadBE { IdActividad = poRequest.IdActividad });
                    if (oListActividad != null && oListActividad.Count > 0 && oListActividad[0].IdActividadJalrevik == 0)
                    {
                        ActividadBC.Delete(poRequest.IdActividad);
                    }

                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw;
            }
        }

        public void ActivityCancel(ActivityCancelRequest poRequest)
        {
            // A null request is ignored with no error and no logging; otherwise the activity
            // identified by TrxId is cancelled.
            if (poRequest != null)
            {
                try
                {
                    TorvaTraBC.ActivityCancel(poRequest.TrxId);
                }
                catch (Exception ex)
                {
                    this.LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts the project and, when the request carries a TrxId above zero, ends that activity
        /// with the project id, name and state attached. Both steps share one TransactionScope, so
        /// if ActivityEnd throws the new project row is rolled back as well.
        /// </summary>
        public AddNewProyectoResponse AddNewProyecto(AddNewProyectoRequest poRequest)
        {
            try
            {
                AddNewProyectoResponse oResponse = new AddNewProyectoResponse();
                ProyectoBC oBC;

                // Starts empty; each AttributeSetValue call below receives the string so far and
                // returns it with one more key added, and the final string goes to ActivityEnd.
                string pszValorAtributos = String.Empty;

                using (var oTran = new TransactionScope())
                {
                    oBC = new ProyectoBC();
                    oResponse.Proyecto = oBC.AddNew(poRequest.Proyecto);

                    // Zero or a negative TrxId means the call is not tied to an activity; the
                    // project is still created and only the attribute and ActivityEnd steps are
                    // skipped.
                    if (poRequest.TrxId > 0)
                    {
                        // The id is read from the request entity, not from oResponse.Proyecto, so
                        // this relies on AddNew filling IdProyecto on the object it was given.
                        pszValorAtributos = TorvaTraBC.AttributeSetValue(ATRIBUTOPECTRA_IDPROYECTO, poRequest.Proyecto.IdProyecto.ToString(), pszValorAtributos);
                        pszValorAtributos = TorvaTraBC.AttributeSetValue(ATRIBUTOPECTRA_NOMBREPROYECTO, poRequest.Proyecto.Nombre, pszValorAtributos);
                        // Same key that FinalizarProyecto sets when it marks the project as
                        // "Finalizado".
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("EstadoProyecto", poRequest.Proyecto.Estado, pszValorAtributos);

                        TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);
                    }

                    oTran.Complete();
                }

                return oResponse;
            }
            catch (SqlException ex)
            {
                LogException(ex);

                // Only SqlException number 50000 becomes a FaultException carrying the database
                // message and the operation name, so the client sees that text; any other SQL
                // error is rethrown unchanged after logging.
                if (ex.Number == 50000)
                {
                    throw new FaultException<ServiceException>(new ServiceException(ex.Message,
                                                                                    "AddNewProyecto"));
                }

                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }


        /// <summary>
        /// Reads projects matching the filter in the request. When TrxId is not zero, the filter's
        /// IdProyecto is replaced by the id stored under the IdProyecto attribute of that activity.
        /// </summary>
        public GetProyectoByParamResponse GetProyectoByParam(GetProyectoByParamRequest poRequest)
        {
            try
            {
                GetProyectoByParamResponse oResponse = new GetProyectoByParamResponse();
                ProyectoBC oBC = new ProyectoBC();

                // The test is != 0 here while AddNewProyecto writes only for TrxId > 0, so a
                // negative TrxId also reaches the attribute lookup.
                if (poRequest.TrxId != 0)
                {
                    // int.Parse throws when the stored value is not an integer text, and the
                    // exception is then logged and rethrown.
                    poRequest.Proyecto.IdProyecto = int.Parse(TorvaTraBC.AttributeGetValue(poRequest.TrxId, ATRIBUTOPECTRA_IDPROYECTO));
                }

                oResponse.Proyectos = oBC.GetByParam(poRequest.Proyecto);

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }


        /// <summary>
        /// Marks the project as finished and ends its activity with the new state, both in one
        /// TransactionScope so the update is undone if ActivityEnd fails. There is no TrxId guard
        /// here: ActivityEnd is called with whatever TrxId the request carries.
        /// </summary>
        public void FinalizarProyecto(FinalizarProyectoRequest poRequest)
        {
            try
            {
                using (var oTran = new TransactionScope())
                {
                    // The state is written onto the request's entity, so the same value feeds both
                    // the Update and the EstadoProyecto attribute below.
                    poRequest.Proyecto.Estado = "Finalizado";
                    ProyectoBC.Update(poRequest.Proyecto);

                    string pszValorAtributos = string.Empty;
                    pszValorAtributos = TorvaTraBC.AttributeSetValue("EstadoProyecto", poRequest.Proyecto.Estado, pszValorAtributos);

                    TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);

                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts a process and reports back to the activity the process id, the name and the list
        /// of activities for which forms were generated automatically. ProcesoBC.AddNew returns the
        /// stored process and hands back that activity list through its out parameter.
        /// </summary>
        public AddNewProcesoResponse AddNewProceso(AddNewProcesoRequest poRequest)
        {
            try
            {
                AddNewProcesoResponse oResponse;

                string pszValorAtributos = string.Empty;
                oResponse = new AddNewProcesoResponse();
                // This empty list is replaced by the out argument of AddNew, so the loop below
                // always walks the list produced by AddNew.
                ActividadList oListActividad = new ActividadList();

                using (var oTran = new TransactionScope())
                {
                    oResponse.Proceso = ProcesoBC.AddNew(poRequest.Proceso, out oListActividad);

                    List<string> aListaFormularios = new List<string>();
                    //recorro la lista de actividades, donde se generaron formularios automaticamente.
                    foreach (ActividadBE oActividad in oListActividad)
                    {
                        // Each entry has the form id|description; activity 12 described "Alta"
                        // becomes "12|Alta".
                        aListaFormularios.Add(string.Format("{0}|{1}",
                                                            oActividad.IdActividad,
                                                            oActividad.DescripcionActividadJalrevik));
                    }
                    // compruebo que exista el atributo de TrxId y asigno los valores incluyendo la lista 
                    // de los formularios generados automaticamente.
                    if (poRequest.TrxId > 0)
                    {
                        // The null-conditional calls pass null instead of throwing when the
                        // process has no id or no name.
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("IdProceso", poRequest.Proceso.IdProceso?.ToString(), pszValorAtributos);
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("NombreProceso", poRequest.Proceso.Nombre?.ToString(), pszValorAtributos);
                        // Entries are joined with "||", so activities 12 "Alta" and 13 "Baja" give
                        // "12|Alta||13|Baja"; an empty list gives an empty string.
                        string jsonListaFormularios = String.Join("||", aListaFormularios.ToArray());
                        // This four-argument overload receives an empty value and the joined list
                        // as its last argument; the attribute string it returns is what
                        // ActivityEnd gets.
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("ListaFormularios", "", pszValorAtributos, jsonListaFormularios);

                        TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);
                    }

                    oTran.Complete();
                }

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same flow and activity reporting as AddNewProceso, except that a request with an
        /// existing process id updates that process instead of inserting a new one.
        /// </summary>
        public AddNewProcesoResponse SincronizeProceso(AddNewProcesoRequest poRequest)
        {
            try
            {
                AddNewProcesoResponse oResponse;

                string pszValorAtributos = string.Empty;
                oResponse = new AddNewProcesoResponse();

                ActividadList oListActividad = new ActividadList();
                ActividadList oListActividadExiste = new ActividadList();
                AtributoList oAtributoListExiste;
                int idExistente = 0;

                using (var oTran = new TransactionScope())
                {

                    // A process id of 7 takes the update path; a null, zero or negative id falls
                    // through to AddNew.
                    if (poRequest.Proceso.IdProceso != null && poRequest.Proceso.IdProceso > 0)
                    {
                        // The null check above makes the default(int) fallback unreachable, so
                        // idExistente equals the request's process id.
                        idExistente = poRequest.Proceso.IdProceso ?? default(int);
                        // The existing activities and the "Jalrevik" attributes of the process are
                        // loaded first and passed to Update, which compares them against the new
                        // definition and returns the activities it generated forms for.
                        oListActividadExiste = ActividadBC.GetByParam(new ActividadBE() { IdProceso = idExistente });
                        oAtributoListExiste = AtributoBC.GetByParam(new AtributoBE { IdProceso = idExistente, TipoAtributo = "Jalrevik" });
                        oResponse.Proceso = ProcesoBC.Update(poRequest.Proceso, oListActividadExiste, oAtributoListExiste, out oListActividad);
                    }
                    else
                    {
                        oResponse.Proceso = ProcesoBC.AddNew(poRequest.Proceso, out oListActividad);
                    }

                    List<string> aListaFormularios = new List<string>();
                    //recorro la lista de actividades, donde se generaron formularios automaticamente.
                    foreach (ActividadBE oActividad in oListActividad)
                    {
                        aListaFormularios.Add(string.Format("{0}|{1}",
                                                            oActividad.IdActividad,
                                                            oActividad.DescripcionActividadJalrevik));
                    }
                    // compruebo que exista el atributo de TrxId y asigno los valores incluyendo la lista 
                    // de los formularios generados automaticamente.
                    if (poRequest.TrxId > 0)
                    {
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("IdProceso", poRequest.Proceso.IdProceso?.ToString(), pszValorAtributos);
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("NombreProceso", poRequest.Proceso.Nombre?.ToString(), pszValorAtributos);
                        string jsonListaFormularios = String.Join("||", aListaFormularios.ToArray());
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("ListaFormularios", "", pszValorAtributos, jsonListaFormularios);

                        TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);
                    }

                    oTran.Complete();
                }

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public GetProcesoByParamResponse GetProcesoByParam(GetProcesoByParamRequest poRequest)
        {
            try
            {
                // Read-only lookup; the filter entity from the request goes straight to
                // ProcesoBC.GetByParam and no transaction is opened.
                return new GetProcesoByParamResponse() { Procesos = ProcesoBC.GetByParam(poRequest.Proceso) };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Lists the databases reachable through the data source in the request. The response
        /// object is created before the try, and a SQL failure is logged and then reported through
        /// ThrowConnectionException as a fault with a connection error code.
        /// </summary>
        public GetBasesDeDatosResponse GetBasesDeDatos(GetBasesDeDatosRequest poRequest)
        {
            GetBasesDeDatosResponse oResponse = new GetBasesDeDatosResponse();

            try
            {
                oResponse.BasesDeDatos = EsquemaBC.GetBasesDeDatos(poRequest.OrigenDeDatos);

                return oResponse;
            }
            catch (SqlException ex)
            {
                LogException(ex);

                // ThrowConnectionException throws on every path, so the SQL error leaves this
                // method as a FaultException<ServiceException> and not as the raw SqlException.
                ThrowConnectionException(ex);

                throw;
            }
            catch (Exception ex)
            {

                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Registers a new data source and builds everything derived from it. It reads the tables
        /// and views of the source, fills in a missing project id or name from the activity
        /// attributes, stores the data source, then stores one row per table and per view and one
        /// attribute row per column, generates back-end code for tables and then for views, copies
        /// the template and the network files, and finally ends the activity. No TransactionScope
        /// is opened here, and a null request or null OrigenDeDatos returns without doing anything.
        /// </summary>
        public void AddNewOrigenDeDatos(AddNewOrigenDeDatosRequest poRequest)
        {
            if (poRequest != null && poRequest.OrigenDeDatos != null)
            {
                List<Table> aoTablas;
                List<View> aoVistas = null;

                OrigenDeDatosBE oOrigenDeDatos = poRequest.OrigenDeDatos;
                string pszNombreProyecto = poRequest.NombreProyecto;

                try
                {
                    aoTablas = EsquemaBC.GetTablas(oOrigenDeDatos);
                    // A source with no tables stops the whole operation with the TABLESNOTFOUND
                    // fault before anything is stored. That fault is raised inside the try, so the
                    // general catch logs it and rethrows it unchanged.
                    if (aoTablas == null || aoTablas.Count == 0)
                    {
                        throw new FaultException<ServiceException>(new ServiceException("TABLESNOTFOUND",
                                                                                        "No se encontraron tablas"));
                    }

                    // Views may come back null or empty; they are used later only when the list
                    // has items.
                    aoVistas = EsquemaBC.GetVistas(oOrigenDeDatos);

                    // When the caller gave no project id it is taken from the IdProyecto attribute
                    // of the activity; CopiarRed below needs IdProyecto.Value, so it must be set
                    // by now.
                    if (oOrigenDeDatos.IdProyecto == null)
                    {
                        oOrigenDeDatos.IdProyecto = int.Parse(TorvaTraBC.AttributeGetValue(poRequest.TrxId, ATRIBUTOPECTRA_IDPROYECTO));
                    }

                    // si no viene definido el nombre del proyectos lo obtenemos del Atributo Jalrevik
                    if (pszNombreProyecto == null || pszNombreProyecto.Trim() == string.Empty)
                    {
                        pszNombreProyecto = TorvaTraBC.AttributeGetValue(poRequest.TrxId, ATRIBUTOPECTRA_NOMBREPROYECTO);
                    }

                    // The loops below read oOrigenDeDatos.IdOrigenDeDatos after this call, so they
                    // depend on Insert filling that id in on the entity.
                    OrigenDeDatosBC.Insert(oOrigenDeDatos);
                }
                catch (SqlException ex)
                {
                    LogException(ex);

                    ThrowConnectionException(ex);
                   
                    throw;
                }
                catch(Exception ex)
                {
                    LogException(ex);

                    throw;
                }

                if (aoTablas != null)
                {
                    foreach (Table oTable in aoTablas)
                    {

                        OrigenDeDatosTablaBE oOrigenDeDatosTablaBE = new OrigenDeDatosTablaBE();
                        // Each table row is linked to the data source just inserted; the column
                        // rows are linked to this table row through IdOrigenDeDatosTabla, which is
                        // read after the Insert below.
                        oOrigenDeDatosTablaBE.IdOrigenDeDatos = oOrigenDeDatos.IdOrigenDeDatos;
                        oOrigenDeDatosTablaBE.NombreTabla = oTable.Name;

                        try
                        {
                            OrigenDeDatosTablaBC.Insert(oOrigenDeDatosTablaBE);
                        }
                        catch (SqlException ex)
                        {
                            LogException(ex);

                            ThrowConnectionException(ex);

                            throw;
                        }
                        catch(Exception ex)
                        {
                            LogException(ex);

                            throw;
                        }

                        if (oTable.Columns != null)
                        {
                            AtributoBE oAtributoBE;
                            foreach (var oColumn in oTable.Columns)
                            {
                                oAtributoBE = new AtributoBE();
                                oAtributoBE.Nombre = oColumn.Name;
                                // The stored type text comes from GetDbDataTypeFormatted;
                                // UpdateOrigenDeDatos later compares new columns against this
                                // stored text, so both must be produced by the same function to
                                // match.
                                oAtributoBE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                oAtributoBE.PermiteNulo = oColumn.IsNullable;
                                oAtributoBE.Identidad = oColumn.IsIdentity;
                                oAtributoBE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                oAtributoBE.EsClavePrimaria = oColumn.IsPrimaryKey;
                                oAtributoBE.IdOrigenDeDatosTabla = oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla;
                                // Attributes are also tied to the process from the request, and
                                // UpdateOrigenDeDatos later filters existing attributes by this
                                // IdProceso.
                                oAtributoBE.IdProceso = poRequest.IdProceso;
                                try
                                {
                                    AtributoBC.Insert(oAtributoBE);
                                }
                                catch (SqlException ex)
                                {
                                    LogException(ex);

                                    ThrowConnectionException(ex);

                                    throw;
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);
                                    throw;
                                }
                            }
                        }
                    }

                    // Back-end generation for tables runs once, after every table and column row
                    // has been stored.
                    if (aoTablas.Count > 0)
                    {
                        try
                        {
                            DeployBC.GenerarBackEnd(poRequest.OrigenDeDatos, pszNombreProyecto, poRequest.IdProceso);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);

                            throw;
                        }
                    }
                }

                // Views are processed only when at least one was found; each view is stored like a
                // table, but its columns point to the view row through IdOrigenDeDatosVista.
                if (aoVistas != null && aoVistas.Count > 0)
                {
                    foreach (Table oTable in aoVistas)
                    {
                        var oVista = new OrigenDeDatosVistaBE();
                        oVista.IdOrigenDeDatos = oOrigenDeDatos.IdOrigenDeDatos;
                        oVista.NombreVista = oTable.Name;

                        try
                        {
                            OrigenDeDatosVistaBC.Insert(oVista);
                        }
                        catch (SqlException ex)
                        {
                            LogException(ex);

                            ThrowConnectionException(ex);

                            throw;
                        }
                        catch(Exception ex)
                        {
                            LogException(ex);
                            throw;
                        }

                        if (oTable.Columns != null)
                        {
                            foreach (var columna in oTable.Columns)
                            {
                                var oAtributoBE = new AtributoBE();
                                oAtributoBE.Nombre = columna.Name;
                                oAtributoBE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(columna.DbDataType.ProviderType);
                                oAtributoBE.PermiteNulo = columna.IsNullable;
                                oAtributoBE.Identidad = columna.IsIdentity;
                                oAtributoBE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                oAtributoBE.EsClavePrimaria = columna.IsPrimaryKey;
                                // View columns are linked to the view row, whose id is filled by
                                // the Insert above, and not to a table row.
                                oAtributoBE.IdOrigenDeDatosVista = oVista.IdOrigenDeDatosVista;
                                oAtributoBE.IdProceso = poRequest.IdProceso;
                                try
                                {
                                    AtributoBC.Insert(oAtributoBE);
                                }
                                catch (SqlException ex)
                                {
                                    LogException(ex);

                                    ThrowConnectionException(ex);

                                    throw;
                                }
                                catch(Exception ex)
                                {
                                    LogException(ex);
                                    throw;
                                }
                            }
                        }
                    }
                    try
                    {
                        // The generator receives the full list of views found in the source.
                        DeployBC.GenerarBackEndVistas(poRequest.OrigenDeDatos, pszNombreProyecto, poRequest.IdProceso, aoVistas);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);

                        throw;
                    }
                }

                try
                {
                    // The template is copied first and the network files second; CopiarRed reads
                    // IdProyecto.Value, which was filled from the activity attributes above when
                    // the request lacked it.
                    DeployBC.CopiarTemplate(poRequest.OrigenDeDatos, pszNombreProyecto);
                    DeployBC.CopiarRed(poRequest.IdProceso, poRequest.OrigenDeDatos.IdProyecto.Value, pszNombreProyecto);

                    // The activity is ended, with no attributes, only after all storage and
                    // generation steps have succeeded and only when a TrxId was given.
                    if (poRequest.TrxId != 0)
                    {
                        TorvaTraBC.ActivityEnd(poRequest.TrxId, string.Empty);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);

                    throw;
                }
            }
        }

        /// <summary>
        /// Refreshes an existing data source against the current schema. It clears the generated
        /// folders, restores the unchanged template, picks the project's last stored data source,
        /// and sorts the schema's tables into new ones, existing ones keyed by their stored row id,
        /// and stored ones no longer present, which are deleted with their attributes. Views are
        /// sorted into new and existing only. After updating the data source row it inserts new
        /// tables and columns, syncs the columns of existing tables, regenerates the back end,
        /// inserts new views and missing view columns, regenerates the view code, reapplies
        /// template changes and copies the network files again.
        /// </summary>
        public void UpdateOrigenDeDatos(UpdateOrigenDeDatosRequest poRequest)
        {
            if (poRequest != null && poRequest.OrigenDeDatos != null)
            {
                List<Table> aoTablas;
                List<Table> aoTablasNueva = new List<Table>();
                Dictionary<int,Table> aoTablasExistente = new Dictionary<int, Table>();
                List<View> aoVistas = null;
                List<View> aoVistasNueva = new List<View>();
                Dictionary<int, View> aoVistasExistente = new Dictionary<int,View>();


                OrigenDeDatosBE oOrigenDeDatos = poRequest.OrigenDeDatos;
                int pidOrigenDatos = 0;
                string pszNombreProyecto = poRequest.NombreProyecto;

                try
                {
                    // Casting a null IdProyecto to int throws InvalidOperationException, so the
                    // request must carry the project id.
                    string pszProjectPath = DeployBC.GetProjectFolderPath((int)oOrigenDeDatos.IdProyecto, pszNombreProyecto);

                    // Removemos todos los atributos del proyecto
                    try
                    {
                        DeployBC.RemoveAttributes(pszProjectPath);

                        // Eliminamos las carpetas generadas
                        DirectoryInfo oDir = new DirectoryInfo(pszProjectPath);
                        if (oDir.Exists)
                        {
                            foreach (var oSubDir in oDir.EnumerateDirectories())
                            {
                                if (oSubDir.Name.ToLower().Equals("backend") || oSubDir.Name.ToLower().Equals("frontend")
                                    || oSubDir.Name.ToLower().Equals("pwa") || oSubDir.Name.ToLower().Equals("process"))
                                {
                                    Directory.Delete(oSubDir.FullName, true);
                                }
                            }
                        }
                    }
                    catch { }

                    //  Reemplazo el template original, de forma tal que queden los cambios 
                    //  realizados en el origen de datos
                    //
                    DeployBC.CopiarTemplateSinCambios(poRequest.OrigenDeDatos, pszNombreProyecto);

                    // Traemos la información asociada al Origen de Datos
                    OrigenDeDatosList oOrigenDeDatosList = OrigenDeDatosBC.GetByParam(new OrigenDeDatosBE { IdProyecto = oOrigenDeDatos.IdProyecto });
                    // A project with no stored data source ends the update with the
                    // ORIGENDEDATOSNOTFOUND fault, which the general catch logs and rethrows.
                    if (oOrigenDeDatosList == null || !oOrigenDeDatosList.Any())
                    {
                        throw new FaultException<ServiceException>(new ServiceException("ORIGENDEDATOSNOTFOUND", "No se encontró un origen de datos asociado al proyecto"));
                    }

                    // The last row in list order that has a project id is used; for ids returned
                    // as 5 then 9, pidOrigenDatos becomes 9. If no row has both ids,
                    // pidOrigenDatos stays 0 and the lookups below use 0.
                    OrigenDeDatosBE lastOrigenDatos = oOrigenDeDatosList.LastOrDefault(x => x.IdProyecto.HasValue);
                    if (lastOrigenDatos != null && lastOrigenDatos.IdOrigenDeDatos.HasValue)
                    {
                        pidOrigenDatos = lastOrigenDatos.IdOrigenDeDatos.Value;
                    }

                    // As in AddNewOrigenDeDatos, a source with no tables stops the update with
                    // TABLESNOTFOUND.
                    aoTablas = EsquemaBC.GetTablas(oOrigenDeDatos);
                    if (aoTablas == null || aoTablas.Count == 0)
                    {
                        throw new FaultException<ServiceException>(new ServiceException("TABLESNOTFOUND",
                                                                                        "No se encontraron tablas"));
                    }

                    // With no stored table rows, GetByParam's null result makes every schema table
                    // count as new.
                    var oTablesList = OrigenDeDatosTablaBC.GetByParam(new OrigenDeDatosTablaBE { IdOrigenDeDatos = pidOrigenDatos });
                    foreach (Table oTable in aoTablas)
                    {
                        if (oTablesList == null)
                        {
                            aoTablasNueva.Add(oTable);
                        }
                        else
                        {
                            // Tables are matched by exact, case-sensitive name: a stored "Cliente"
                            // and a schema "cliente" are treated as one new table and one removed
                            // table.
                            if (oTablesList.Exists(x => x.NombreTabla == oTable.Name))
                            {
                                // The dictionary is keyed by the stored table row id, so the
                                // column sync below can load that table's attributes; Add throws
                                // if two schema tables map to the same stored row.
                                aoTablasExistente.Add(oTablesList.FirstOrDefault(x => x.NombreTabla == oTable.Name).IdOrigenDeDatosTabla.Value, oTable);
                            }
                            else
                            {
                                aoTablasNueva.Add(oTable);
                            }
                        }
                    }

                    if (oTablesList != null)
                    {
                        foreach (var item in oTablesList)
                        {
                            // Stored tables missing from the schema are removed, their attributes
                            // first and then the table row, since the attributes point to that
                            // row.
                            if (!aoTablas.Exists(x => x.Name == item.NombreTabla))
                            {
                                AtributoBC.DeleteByIdTabla(item.IdOrigenDeDatosTabla.Value);
                                OrigenDeDatosTablaBC.Delete(item.IdOrigenDeDatosTabla.Value);
                            }
                        }
                    }

                    // Comparo contra las vistas
                    aoVistas = EsquemaBC.GetVistas(oOrigenDeDatos);
                    // Only new and existing views are tracked; stored views that no longer exist
                    // in the schema are not deleted here.
                    if (aoVistas != null && aoVistas.Any())
                    {
                        OrigenDeDatosVistaList oVistasList = OrigenDeDatosVistaBC.GetByParam(new OrigenDeDatosVistaBE { IdOrigenDeDatos = pidOrigenDatos });
                        foreach (var item in aoVistas)
                        {
                            if (oVistasList == null)
                            {
                                aoVistasNueva.Add(item);
                            }
                            else
                            {
                                if (oVistasList.Exists(x => x.NombreVista == item.Name))
                                {
                                    aoVistasExistente.Add(oVistasList.FirstOrDefault(x => x.NombreVista == item.Name).IdOrigenDeDatosVista.Value, item);
                                }
                                else
                                {
                                    aoVistasNueva.Add(item);
                                }
                            }
                        }
                    }

                    // The request's data source id is replaced by the one picked above, so the
                    // update always targets the project's last stored data source.
                    oOrigenDeDatos.IdOrigenDeDatos = pidOrigenDatos;
                    OrigenDeDatosBC.Update(oOrigenDeDatos);
                }
                catch (SqlException ex)
                {
                    LogException(ex);

                    ThrowConnectionException(ex);
                    
                    throw;
                }
                catch(Exception ex)
                {
                    LogException(ex);
                    throw;
                }

                if (aoTablasNueva != null && aoTablasNueva.Any())
                {
                    foreach (Table oTable in aoTablasNueva)
                    {

                        var ooBE = new OrigenDeDatosTablaBE();
                        // New table rows are attached to the data source picked above, not to the
                        // id the caller sent.
                        ooBE.IdOrigenDeDatos = pidOrigenDatos;
                        ooBE.NombreTabla = oTable.Name;

                        try
                        {
                            OrigenDeDatosTablaBC.Insert(ooBE);
                        }
                        catch (SqlException ex)
                        {
                            LogException(ex);

                            ThrowConnectionException(ex);
                            
                            throw;
                        }
                        catch(Exception ex)
                        {
                            LogException(ex);
                            throw;
                        }

                        if (oTable.Columns != null)
                        {
                            foreach (var oColumn in oTable.Columns)
                            {
                                var oAtributoBE = new AtributoBE();
                                oAtributoBE.Nombre = oColumn.Name;
                                oAtributoBE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                oAtributoBE.PermiteNulo = oColumn.IsNullable;
                                oAtributoBE.Identidad = oColumn.IsIdentity;
                                oAtributoBE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                oAtributoBE.EsClavePrimaria = oColumn.IsPrimaryKey;
                                oAtributoBE.IdOrigenDeDatosTabla = ooBE.IdOrigenDeDatosTabla;
                                oAtributoBE.IdProceso = poRequest.IdProceso;
                                try
                                {
                                    AtributoBC.Insert(oAtributoBE);
                                }
                                catch (SqlException ex)
                                {
                                    LogException(ex);

                                    ThrowConnectionException(ex);

                                    throw;
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);

                                    throw;
                                }
                            }
                        }
                    }
                }

                if (aoTablasExistente != null && aoTablasExistente.Any())
                {
                    foreach (var oTableExistente in aoTablasExistente)
                    {
                        // Only attributes of this process and this stored table are loaded, so
                        // attributes that another process holds on the same table are never
                        // matched, updated or deleted here.
                        AtributoList oAtributoListExistente = AtributoBC.GetByParam(new AtributoBE { IdProceso = poRequest.IdProceso, IdOrigenDeDatosTabla = oTableExistente.Key });

                        if (oTableExistente.Value != null)
                        {
                            if (oTableExistente.Value.Columns != null)
                            {
                                foreach (var oColumn in oTableExistente.Value.Columns)
                                {
                                    // A column with no attribute of the same name gets a new one;
                                    // when the lookup returned null every column is inserted.
                                    if (oAtributoListExistente == null || !oAtributoListExistente.Exists(x => x.Nombre == oColumn.Name))
                                    {
                                        AtributoBE oAtributoE = new AtributoBE();
                                        oAtributoE.Nombre = oColumn.Name;
                                        oAtributoE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                        oAtributoE.PermiteNulo = oColumn.IsNullable;
                                        oAtributoE.Identidad = oColumn.IsIdentity;
                                        oAtributoE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                        oAtributoE.EsClavePrimaria = oColumn.IsPrimaryKey;
                                        oAtributoE.IdOrigenDeDatosTabla = oTableExistente.Key;
                                        oAtributoE.IdProceso = poRequest.IdProceso;
                                        try
                                        {
                                            AtributoBC.Insert(oAtributoE);
                                        }
                                        catch (SqlException ex)
                                        {
                                            LogException(ex);

                                            ThrowConnectionException(ex);

                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            LogException(ex);
                                            throw;
                                        }
                                    }

                                    // The list was loaded before the insert above, so a column
                                    // just inserted is not found here and is not updated a second
                                    // time.
                                    if (oAtributoListExistente != null)
                                    {
                                        IEnumerable<AtributoBE> oAtributo = oAtributoListExistente.Where(x => x.Nombre == oColumn.Name);
                                        if (oAtributo != null && oAtributo.Count() > 0)
                                        {
                                            string tipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                            string tipoDeDatoEx = oAtributo.First().TipoDeDato;
                                            // An update is written when the formatted type,
                                            // nullability or identity differs; a column changing
                                            // from not-null to nullable triggers it, but a change
                                            // in the primary key flag alone does not.
                                            if (tipoDeDato != tipoDeDatoEx
                                                || oAtributo.First().PermiteNulo != oColumn.IsNullable
                                                || oAtributo.First().Identidad != oColumn.IsIdentity)
                                            {
                                                var oAtributoUpdate = new AtributoBE();
                                                oAtributoUpdate.IdAtributo = oAtributo.First().IdAtributo;
                                                oAtributoUpdate.Nombre = oColumn.Name;
                                                oAtributoUpdate.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                                oAtributoUpdate.PermiteNulo = oColumn.IsNullable;
                                                oAtributoUpdate.Identidad = oColumn.IsIdentity;
                                                oAtributoUpdate.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                                oAtributoUpdate.EsClavePrimaria = oColumn.IsPrimaryKey;
                                                oAtributoUpdate.IdOrigenDeDatosTabla = oTableExistente.Key;
                                                oAtributoUpdate.IdProceso = poRequest.IdProceso;
                                                try
                                                {
                                                    AtributoBC.Update(oAtributoUpdate);
                                                }
                                                catch (SqlException ex)
                                                {
                                                    LogException(ex);

                                                    ThrowConnectionException(ex);

                                                    throw;
                                                }
                                                catch (Exception ex)
                                                {
                                                    LogException(ex);
                                                    throw;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Attributes whose name no longer matches any column of the table are
                            // deleted, so after this loop the table's attributes for this process
                            // follow its current columns.
                            if (oAtributoListExistente != null)
                            {
                                foreach (var atributoExistente in oAtributoListExistente)
                                {
                                    var atributosModificados = oTableExistente.Value.Columns.Where(p => p.Name == atributoExistente.Nombre);
                                    if (atributosModificados == null || atributosModificados.Count() == 0)
                                    {
                                        AtributoBC.Delete(atributoExistente.IdAtributo.Value);
                                    }
                                }
                            }
                        }
                    }
                }

                try
                {
                    // Back-end generation runs on every update, even when no table or column
                    // changed.
                    DeployBC.GenerarBackEnd(poRequest.OrigenDeDatos, pszNombreProyecto, poRequest.IdProceso);
                }
                catch (Exception ex)
                {
                    LogException(ex);

                    throw;
                }

                // New views are stored under the data source picked above, each followed by one
                // attribute row per column linked through IdOrigenDeDatosVista.
                if (aoVistasNueva != null && aoVistasNueva.Any())
                {
                    foreach (var oTable in aoVistasNueva)
                    {
                        var ooVista = new OrigenDeDatosVistaBE();
                        ooVista.IdOrigenDeDatos = pidOrigenDatos;
                        ooVista.NombreVista = oTable.Name;

                        try
                        {
                            OrigenDeDatosVistaBC.Insert(ooVista);
                        }
                        catch (SqlException ex)
                        {
                            LogException(ex);

                            ThrowConnectionException(ex);

                            throw;
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            throw;
                        }

                        if (oTable.Columns != null)
                        {
                            foreach (var columna in oTable.Columns)
                            {
                                var oAtributoBE = new AtributoBE();
                                oAtributoBE.Nombre = columna.Name;
                                oAtributoBE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(columna.DbDataType.ProviderType);
                                oAtributoBE.PermiteNulo = columna.IsNullable;
                                oAtributoBE.Identidad = columna.IsIdentity;
                                oAtributoBE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                oAtributoBE.EsClavePrimaria = columna.IsPrimaryKey;
                                oAtributoBE.IdOrigenDeDatosVista = ooVista.IdOrigenDeDatosVista;
                                oAtributoBE.IdProceso = poRequest.IdProceso;
                                try
                                {
                                    AtributoBC.Insert(oAtributoBE);
                                }
                                catch (SqlException ex)
                                {
                                    LogException(ex);

                                    ThrowConnectionException(ex);

                                    throw;
                                }
                                catch (Exception ex)
                                {
                                    LogException(ex);
                                    throw;
                                }
                            }
                        }
                    }
                }

                // For views already stored, only columns that have no attribute of the same name
                // are added; changed or removed view columns are left as they are.
                if (aoVistasExistente != null && aoVistasExistente.Any())
                {
                    foreach (var oVistasExistente in aoVistasExistente)
                    {
                        AtributoList oAtributoListExistente = AtributoBC.GetByParam(new AtributoBE { IdProceso = poRequest.IdProceso, IdOrigenDeDatosVista = oVistasExistente.Key });

                        if (oVistasExistente.Value != null)
                        {
                            if (oVistasExistente.Value.Columns != null)
                            {
                                foreach (var oColumn in oVistasExistente.Value.Columns)
                                {
                                    if (oAtributoListExistente == null || !oAtributoListExistente.Exists(x => x.Nombre == oColumn.Name))
                                    {
                                        AtributoBE oAtributoE = new AtributoBE();
                                        oAtributoE.Nombre = oColumn.Name;
                                        oAtributoE.TipoDeDato = AtributoBC.GetDbDataTypeFormatted(oColumn.DbDataType.ProviderType);
                                        oAtributoE.PermiteNulo = oColumn.IsNullable;
                                        oAtributoE.Identidad = oColumn.IsIdentity;
                                        oAtributoE.TipoAtributo = TIPOATRIBUTO_BASEDEDATOS;
                                        oAtributoE.EsClavePrimaria = oColumn.IsPrimaryKey;
                                        oAtributoE.IdOrigenDeDatosVista = oVistasExistente.Key;
                                        oAtributoE.IdProceso = poRequest.IdProceso;
                                        try
                                        {
                                            AtributoBC.Insert(oAtributoE);
                                        }
                                        catch (SqlException ex)
                                        {
                                            LogException(ex);

                                            ThrowConnectionException(ex);

                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            LogException(ex);
                                            throw;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                try
                {
                    // The view generator is given every view now in the schema, not only the new
                    // ones.
                    if (aoVistas != null && aoVistas.Any())
                    {
                        DeployBC.GenerarBackEndVistas(poRequest.OrigenDeDatos, pszNombreProyecto, poRequest.IdProceso, aoVistas);
                    }
                    DateTime dateProceso = DateTime.Now;
                    DeployBC.AgregarCambiosAlTemplate(poRequest.OrigenDeDatos, pszNombreProyecto);
                    double proceso = (DateTime.Now - dateProceso).TotalMilliseconds;

                    // se copia la red nuevamente
                    DeployBC.CopiarRed(poRequest.IdProceso, poRequest.OrigenDeDatos.IdProyecto.Value, pszNombreProyecto);
                }
                catch (Exception ex)
                {

                    LogException(ex);

                    throw;
                }

            }
        }

        public GetOrigenDeDatosByParamResponse GetOrigenDeDatosByParam(GetOrigenDeDatosByParamRequest poRequest)
        {
            try
            {
                // Read-only lookup; the request's filter entity goes straight to
                // OrigenDeDatosBC.GetByParam.
                return new GetOrigenDeDatosByParamResponse() { OrigenesDeDatos = OrigenDeDatosBC.GetByParam(poRequest.OrigenDeDatos) };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public GetOrigenDeDatosTablaByParamResponse GetOrigenDeDatosTablaByParam(GetOrigenDeDatosTablaByParamRequest poRequest)
        {
            try
            {
                // Read-only lookup of stored table rows using the request's filter entity.
                return new GetOrigenDeDatosTablaByParamResponse() { OrigenDeDatosTablas = OrigenDeDatosTablaBC.GetByParam(poRequest.OrigenDeDatosTabla) };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns tables and views of a data source in one list of OrigenDeDatosTablaVistaBE. A
        /// null OrigenDeDatosTipo returns both, tables first and views after; Tabla returns only
        /// tables and Vista only views. Any other enum value leaves the list empty but not null,
        /// since it is created before the branches.
        /// </summary>
        public GetOrigenDeDatosTablaVistaByParamResponse GetOrigenDeDatosTablaVistaByParam(GetOrigenDeDatosTablaVistaByParamRequest poRequest)
        {
            try
            {
                GetOrigenDeDatosTablaVistaByParamResponse oResponse = new GetOrigenDeDatosTablaVistaByParamResponse();
                oResponse.OrigenDeDatosTablasVistas = new OrigenDeDatosTablaVistaList();

                if (poRequest.OrigenDeDatosTablaVista.OrigenDeDatosTipo == null)
                {
                    GetOrigenTablas(poRequest, oResponse);
                    GetOrigenVistas(poRequest, oResponse);
                }
                else if (poRequest.OrigenDeDatosTablaVista.OrigenDeDatosTipo == OrigenDeDatosTipoEnum.Tabla)
                {
                    GetOrigenTablas(poRequest, oResponse);
                }
                else if (poRequest.OrigenDeDatosTablaVista.OrigenDeDatosTipo == OrigenDeDatosTipoEnum.Vista)
                {
                    GetOrigenVistas(poRequest, oResponse);
                }
                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads view rows using the combined filter and appends them to the response as items of
        /// type Vista. The filter's IdOrigenDeDatosTablaVista is used as the view id, just as
        /// GetOrigenTablas uses it as the table id, so one filter value applies to both kinds; a
        /// null result adds nothing.
        /// </summary>
        private static void GetOrigenVistas(GetOrigenDeDatosTablaVistaByParamRequest poRequest, GetOrigenDeDatosTablaVistaByParamResponse woResponse)
        {
            OrigenDeDatosVistaList oList = OrigenDeDatosVistaBC.GetByParam(new OrigenDeDatosVistaBE
            {
                IdOrigenDeDatos = poRequest.OrigenDeDatosTablaVista.IdOrigenDeDatos,
                IdOrigenDeDatosVista = poRequest.OrigenDeDatosTablaVista.IdOrigenDeDatosTablaVista,
                NombreVista = poRequest.OrigenDeDatosTablaVista.Nombre
            });

            if (oList != null)
            {
                foreach (OrigenDeDatosVistaBE oItem in oList)
                {
                    woResponse.OrigenDeDatosTablasVistas.Add(new OrigenDeDatosTablaVistaBE
                    {
                        IdOrigenDeDatos = oItem.IdOrigenDeDatos,
                        IdOrigenDeDatosTablaVista = oItem.IdOrigenDeDatosVista,
                        Nombre = oItem.NombreVista,
                        OrigenDeDatosTipo = OrigenDeDatosTipoEnum.Vista
                    });
                }
            }
        }

        /// <summary>
        /// Public overload that returns the raw table rows of one data source; the private static
        /// overload with the same name fills a response instead.
        /// </summary>
        public OrigenDeDatosTablaList GetOrigenTablas(int IdOrigenDeDatos)
        {
            try
            {
                return OrigenDeDatosTablaBC.GetByParam(new OrigenDeDatosTablaBE
                {
                    IdOrigenDeDatos = IdOrigenDeDatos
                });
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads table rows using the combined filter and appends them to the response as items of
        /// type Tabla, mapping IdOrigenDeDatosTabla and NombreTabla onto the shared fields; a null
        /// result adds nothing.
        /// </summary>
        private static void GetOrigenTablas(GetOrigenDeDatosTablaVistaByParamRequest poRequest, GetOrigenDeDatosTablaVistaByParamResponse woResponse)
        {
            OrigenDeDatosTablaList oList = OrigenDeDatosTablaBC.GetByParam(new OrigenDeDatosTablaBE
            {
                IdOrigenDeDatos = poRequest.OrigenDeDatosTablaVista.IdOrigenDeDatos,
                IdOrigenDeDatosTabla = poRequest.OrigenDeDatosTablaVista.IdOrigenDeDatosTablaVista,
                NombreTabla = poRequest.OrigenDeDatosTablaVista.Nombre
            });

            if (oList != null)
            {
                foreach (OrigenDeDatosTablaBE oItem in oList)
                {
                    woResponse.OrigenDeDatosTablasVistas.Add(new OrigenDeDatosTablaVistaBE
                    {
                        IdOrigenDeDatos = oItem.IdOrigenDeDatos,
                        IdOrigenDeDatosTablaVista = oItem.IdOrigenDeDatosTabla,
                        Nombre = oItem.NombreTabla,
                        OrigenDeDatosTipo = OrigenDeDatosTipoEnum.Tabla
                    });
                }
            }
        }

        public GetAtributoByParamResponse GetAtributoByParam(GetAtributoByParamRequest poRequest)
        {
            try
            {
                // Read-only lookup of attributes using the request's filter entity.
                return new GetAtributoByParamResponse() { Atributos = AtributoBC.GetByParam(poRequest.Atributo) };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates every attribute in the request and, when TrxId is not zero, ends the activity
        /// with EsPadre set to "Si" and a newly generated GuidProyecto. All updates and the
        /// ActivityEnd share one TransactionScope, so either every update commits or none does. An
        /// empty list updates nothing but still ends the activity, and a null list makes the
        /// foreach throw.
        /// </summary>
        public void UpdateBatchAtributo(UpdateBatchAtributoRequest poRequest)
        {
            try
            {
                string pszValorAtributos;

                using (var oTran = new TransactionScope())
                {
                    foreach (AtributoBE oEntidad in poRequest.Atributos)
                    {
                        AtributoBC.Update(oEntidad);
                    }

                    if (poRequest.TrxId != 0)
                    {
                        pszValorAtributos = string.Empty;
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("EsPadre", "Si", pszValorAtributos);
                        // A new Guid is made on each call, so calling this twice ends the activity
                        // with two different GuidProyecto values.
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("GuidProyecto", Guid.NewGuid().ToString(), pszValorAtributos);

                        TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);
                    }

                    oTran.Complete();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Saves a form and links it to an activity. In reuse mode the activity is only pointed at
        /// an existing form. Otherwise the form definition is serialized and inserted or updated,
        /// the activity is updated or found or created, and a finished form tied to an activity has
        /// its front-end code generated. The project is loaded before the TransactionScope, so that
        /// read is outside the transaction, and IdProyecto.Value throws when the request has no
        /// project id.
        /// </summary>
        public SaveFormularioResponse SaveFormulario(SaveFormularioRequest poRequest)
        {
            try
            {
                SaveFormularioResponse response;
                var Proyecto = new ProyectoBC().GetByIdProyecto(poRequest.IdProyecto.Value);
                using (var oTran = new TransactionScope())
                {
                    response = new SaveFormularioResponse();
                    var oFormularioBE = new FormularioBE();
                    string pszValorAtributos;

                    var oActividadBE = new ActividadBE { IdActividad = poRequest.IdActividad };


                    // A null EsReutilizarFormulario counts as false; in reuse mode no definition
                    // is saved and the response form carries only IdFormulario.
                    if (poRequest.EsReutilizarFormulario != null && poRequest.EsReutilizarFormulario.Value)
                    {
                        oActividadBE.IdFormulario = poRequest.IdFormulario;
                        oFormularioBE.IdFormulario = poRequest.IdFormulario;

                        ActividadBC.Update(oActividadBE);
                    }
                    else
                    {
                        //Asigno el resto de los valores y guardo
                        string pszDefinicion = SerializationHelpers.SerializeObject(poRequest.Formulario);

                        oFormularioBE.IdFormulario = poRequest.IdFormulario;
                        oFormularioBE.Definicion = pszDefinicion;
                        oFormularioBE.Nombre = poRequest.Formulario.Nombre;
                        // The title falls back to the name only when it is null: a null title with
                        // name "Alta" stores "Alta", while an empty title is stored as empty.
                        oFormularioBE.Titulo = poRequest.Formulario.Titulo ?? poRequest.Formulario.Nombre;

                        // With an activity the caller decides whether the form is finished;
                        // without one, a saved form is always marked finished.
                        if (poRequest.TrxId > 0)
                        {
                            oFormularioBE.Finalizado = poRequest.Finalizado;
                        }
                        else
                        {
                            //Si no la finalizó a través de la actividad la finalizo automaticamente
                            oFormularioBE.Finalizado = true;
                        }

                        if (poRequest.EsNuevoFormulario != null && poRequest.EsNuevoFormulario.Value)
                        {
                            // The activity link reads oFormularioBE.IdFormulario right after
                            // Insert, so it depends on Insert filling the new id in on the entity.
                            FormularioBC.Insert(oFormularioBE);
                            oActividadBE.IdFormulario = oFormularioBE.IdFormulario;
                        }
                        else
                        {
                            oActividadBE.IdFormulario = poRequest.IdFormulario;
                            FormularioBC.Update(oFormularioBE, Proyecto);
                        }

                        if (oActividadBE.IdActividad != null)
                        {
                            // Without a TrxId, an activity that did not come from the external
                            // process definition, with IdActividadJalrevik null or 0, takes the
                            // form name as its description.
                            if (poRequest.TrxId == 0)
                            {
                                var oActividadOriginalList = ActividadBC.GetByParam(new ActividadBE { IdActividad = oActividadBE.IdActividad });
                                if (oActividadOriginalList != null && oActividadOriginalList.Count > 0 &&
                                    (oActividadOriginalList[0].IdActividadJalrevik == null || oActividadOriginalList[0].IdActividadJalrevik == 0))
                                {
                                    oActividadBE.DescripcionActividadJalrevik = oFormularioBE.Nombre;
                                }
                            }
                            ActividadBC.Update(oActividadBE);
                        }
                        else
                        {
                            // With no activity id in the request, the first activity already using
                            // this form is reused; only when none exists is a new activity
                            // created.
                            var ofrmActividad = ActividadBC.GetByParam(new ActividadBE { IdFormulario = oFormularioBE.IdFormulario });
                            if (ofrmActividad.Count() == 0)
                            {
                                // The new activity goes under the first process returned for the
                                // project; a project with no process gets no activity here.
                                var oProcesoList = ProcesoBC.GetByParam(new ProcesoBE { IdProyecto = poRequest.IdProyecto});
                                if (oProcesoList != null && oProcesoList.Count > 0)
                                {
                                    oActividadBE.IdProceso = oProcesoList[0].IdProceso;
                                    oActividadBE.IdFormulario = oFormularioBE.IdFormulario;
                                    oActividadBE.DescripcionActividadJalrevik = oFormularioBE.Nombre ?? "Actividad de formulario agregado desde regenerar front end." ;
                                    // Setting IdActividadJalrevik to 0 marks the activity as
                                    // created here, which is the only case in which
                                    // EliminarActividad deletes it.
                                    oActividadBE.IdActividadJalrevik = 0;
                                    ActividadBC.Insert(oActividadBE);
                                }
                            }
                            else
                            {
                                oActividadBE = ofrmActividad[0];
                                oActividadBE.DescripcionActividadJalrevik = oFormularioBE.Nombre;
                                ActividadBC.Update(oActividadBE);
                            }
                        }

                        // The cast needs oActividadBE.IdFormulario set by one of the branches
                        // above; a null value makes it throw InvalidOperationException and the
                        // scope rolls back everything saved so far.
                        poRequest.Formulario.IdFormulario = (int)oActividadBE.IdFormulario;

                        /////   Tema de Front Code Generator   ////
                        if (poRequest.Formulario != null && poRequest.Finalizado && poRequest.TrxId > 0)
                        {
                            // The generator receives three folders, for the front end, the API and
                            // the PWA, all derived from the project id and name in the request.
                            string proyectoPath = DeployBC.GetFrontEndProjectFolderPath((int)poRequest.IdProyecto, poRequest.NombreProyecto);
                            string apiPath = DeployBC.GetAPIProjectFolderPath((int)poRequest.IdProyecto, poRequest.NombreProyecto);
                            string pwaPath = DeployBC.GetPWAProjectFolderPath((int)poRequest.IdProyecto, poRequest.NombreProyecto);

                            Engine.Generar(poRequest.Formulario, proyectoPath, apiPath, pwaPath);
                        }
                    }
                    // The activity is ended only when the caller asks for it and a TrxId is
                    // present; EstadoFormulario is "1" for a finished form and "0" otherwise.
                    if (poRequest.esRealizarActivityEnd && poRequest.TrxId > 0)
                    {
                        string pszFlgActividadCorrecta = poRequest.Finalizado ? "1" : "0";
                        pszValorAtributos = string.Empty;
                        pszValorAtributos = TorvaTraBC.AttributeSetValue("EstadoFormulario", pszFlgActividadCorrecta, pszValorAtributos);

                        TorvaTraBC.ActivityEnd(poRequest.TrxId, pszValorAtributos);
                    }

                    // In reuse mode this form entity carries only IdFormulario; in save mode it
                    // holds the stored name, title, definition and finished flag.
                    response.Formulario = oFormularioBE;

                    oTran.Complete();
                }

                return response;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public GetFormularioByIdProcesoResponse GetFormularioByIdProceso(GetFormularioByIdProcesoRequest poRequest)
        {
            try
            {
                // Read-only lookup of a process's forms, filtered by the finished state the
                // request asks for.
                return new GetFormularioByIdProcesoResponse() { Formularios = FormularioBC.GetByIdProceso(poRequest.IdProceso, poRequest.EsEstadoFinalizado) };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the deserialized definition of the form with the given id. Only the first
        /// matching row is used, and when no row matches, DefinicionFormulario is left unset
        /// instead of raising an error.
        /// </summary>
        public GetFormularioDefinitionByIdFormularioResponse GetFormularioDefinitionByIdFormulario(GetFormularioDefinitionByIdFormularioRequest poRequest)
        {
            try
            {
                var oResponse = new GetFormularioDefinitionByIdFormularioResponse();
                var oList = FormularioBC.GetByParam(new FormularioBE { IdFormulario = poRequest.IdFormulario });

                if (oList != null && oList.Count > 0)
                {
                    var oFormularioDef = SerializationHelpers.DeserializeObject<BE.FormDefinicion.FormularioDef>(oList[0].Definicion);
                    oResponse.DefinicionFormulario = oFormularioDef;
                }

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Serves the deploy package in chunks. Only a request with Offset 0 rebuilds everything:
        /// it clears generated folders, regenerates the back end from the project's data source and
        /// last process, regenerates every stored form, writes the instructions and connector
        /// definitions, and builds the package. Requests at other offsets only read from the
        /// package already on disk, so a download must start at offset 0. If the package file is
        /// missing, the response comes back with no chunk and no size.
        /// </summary>
        public DownloadDeployChunkResponse DownloadDeployChunk(DownloadDeployChunkRequest poRequest)
        {
            var oResponse = new DownloadDeployChunkResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                if (poRequest.Offset == 0)
                {
                    try
                    {
                        string pszProjectPath = DeployBC.GetProjectFolderPath((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);

                        // Removemos todos los atributos del proyecto
                        try
                        {
                            DeployBC.RemoveAttributes(pszProjectPath);

                            // Eliminamos las carpetas generadas
                            DirectoryInfo oDir = new DirectoryInfo(pszProjectPath);
                            if (oDir.Exists)
                            {
                                foreach (var oSubDir in oDir.EnumerateDirectories())
                                {
                                    // Lower-case names are compared, and here every folder whose
                                    // name starts with "publish", such as "publish_old", is
                                    // removed, while the "process" folder that UpdateOrigenDeDatos
                                    // deletes is kept.
                                    if (oSubDir.Name.ToLower().Equals("backend") || oSubDir.Name.ToLower().Equals("frontend")
                                        || oSubDir.Name.ToLower().Equals("pwa") || oSubDir.Name.ToLower().StartsWith("publish"))
                                    {
                                        Directory.Delete(oSubDir.FullName, true);
                                    }
                                }
                            }
                        }
                        catch { }

                        #region Regeneramos los BackEnd

                        // Traemos la información asociada al Origen de Datos
                        OrigenDeDatosList oOrigenDeDatosList = OrigenDeDatosBC.GetByParam(new OrigenDeDatosBE { IdProyecto = (int)poRequest.Proyecto.IdProyecto });

                        //  Tomamos el más nuevo
                        OrigenDeDatosBE oOrigenDeDatosBE = oOrigenDeDatosList.Where(x => x.IdProyecto.HasValue).OrderBy(p => p.IdProyecto.Value).LastOrDefault();
                        if (oOrigenDeDatosList == null || !oOrigenDeDatosList.Any())
                        {
                            throw new FaultException<ServiceException>(new ServiceException("ORIGENDEDATOSNOTFOUND", "No se encontró un origen de datos asociado al proyecto"));
                        }

                        //  Reemplazo el template original, de forma tal que queden los cambios 
                        //  realizados en el origen de datos anterior
                        //
                        DeployBC.CopiarTemplateSinCambios(oOrigenDeDatosBE, poRequest.Proyecto.Nombre);

                        //  Regenero las clases y procedimientos necesarios
                        //  para el origen de datos
                        //
                        ProcesoBE oProceso = ProcesoBC.GetByParam(new ProcesoBE { IdProyecto = (int)poRequest.Proyecto.IdProyecto }).OrderBy(x => x.IdProceso).LastOrDefault();

                        DeployBC.GenerarBackEnd(oOrigenDeDatosBE, poRequest.Proyecto.Nombre, (int)(oProceso.IdProceso));

                        //  Regenero los procedimientos de las vistas, si es que existen
                        //
                        var vistas = EsquemaBC.GetVistas(oOrigenDeDatosBE);
                        // View code is regenerated only when the data source currently exposes at
                        // least one view.
                        if (vistas != null && vistas.Any())
                        {
                            DeployBC.GenerarBackEndVistas(oOrigenDeDatosBE, poRequest.Proyecto.Nombre, (int)(oProceso.IdProceso), vistas);
                        }

                        //  Se copian los archivos necesarios para el backend
                        //
                        DeployBC.AgregarCambiosAlTemplate(oOrigenDeDatosBE, poRequest.Proyecto.Nombre);

                        #endregion

                        #region Regenero FrontEnd

                        // Each stored form is regenerated from its saved definition; forms with a
                        // blank definition are skipped, and the stored id overrides whatever id
                        // the serialized definition held.
                        List<int> oFormularios = FormularioBC.GetListByIdProyecto(poRequest.Proyecto.IdProyecto.Value);

                        string proyectoPath = DeployBC.GetFrontEndProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string apiPath = DeployBC.GetAPIProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string pwaPath = DeployBC.GetPWAProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        if (oFormularios != null && oFormularios.Count > 0)
                        {
                            foreach (var oIdFormulario in oFormularios)
                            {
                                var oFormularioBE = FormularioBC.GetByParam(new FormularioBE { IdFormulario = oIdFormulario }).FirstOrDefault();
                                if (oFormularioBE != null && !string.IsNullOrWhiteSpace(oFormularioBE.Definicion))
                                {
                                    var oFormularioDef = SerializationHelpers.DeserializeObject<BE.FormDefinicion.FormularioDef>(oFormularioBE.Definicion);
                                    oFormularioDef.IdFormulario = oIdFormulario;

                                    Engine.Generar(oFormularioDef, proyectoPath, apiPath, pwaPath);
                                }
                            }
                        }
                        #endregion

                        // Instructions and connector definitions are written after all code
                        // generation, so they describe the freshly generated project.
                        DeployBC.GenerarInstructivo((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                        DeployBC.GenerarDefinicionConectores((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                        throw;
                    }

                    try
                    {
                        // A packaging failure becomes the DEPLOYNOGENERADO fault carrying the
                        // original message, while failures in the regeneration steps above are
                        // rethrown as they are.
                        DeployBC.GetDeploy(poRequest.Proyecto);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                        throw new FaultException<ServiceException>(new ServiceException("DEPLOYNOGENERADO", ex.Message), new FaultReason(ex.Message));
                    }
                }

                // The package path is computed again on every call, including later chunks, from
                // the project id and name in the request.
                string file = DeployBC.GenerarFilePath(poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);

                if (File.Exists(file))
                {
                    // FileSize is the length of the whole package on every response, so the caller
                    // can tell from it when it has read everything.
                    oResponse.FileSize = new FileInfo(file).Length;
                    oResponse.Chunk = DeployBC.GetDeployChunk(poRequest.Proyecto, poRequest.Offset, poRequest.BufferSize, file);
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Chunked download like DownloadDeployChunk, but at Offset 0 it regenerates only the
        /// single form passed in, when there is one, before rebuilding the package; the back end
        /// and other forms are not regenerated. Errors are logged and rethrown without being turned
        /// into faults.
        /// </summary>
        public DownloadDeployChunkResponse DownloadFrontEndChunk(DownloadFrontEndChunkRequest poRequest)
        {
            var oResponse = new DownloadDeployChunkResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    if (poRequest.Offset == 0)
                    {
                        if (poRequest.Formulario != null)
                        {
                            string proyectoPath = DeployBC.GetFrontEndProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                            string apiPath = DeployBC.GetAPIProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                            string pwaPath = DeployBC.GetPWAProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                            Engine.Generar(poRequest.Formulario, proyectoPath, apiPath, pwaPath);
                        }
                        DeployBC.GetDeploy(poRequest.Proyecto);
                    }

                    string file = DeployBC.GenerarFilePath(poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);

                    if (File.Exists(file))
                    {
                        oResponse.FileSize = new FileInfo(file).Length;
                        oResponse.Chunk = DeployBC.GetDeployChunk(poRequest.Proyecto, poRequest.Offset, poRequest.BufferSize, file);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Returns the whole deploy package in one response. Failures while writing the
        /// instructions or connector definitions are logged and ignored, so the package is still
        /// built from whatever those files hold; a failure in GetDeploy is logged and rethrown.
        /// </summary>
        public DownloadDeployResponse DownloadDeploy(DownloadDeployRequest poRequest)
        {
            var oResponse = new DownloadDeployResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    try
                    {
                        DeployBC.GenerarInstructivo((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                        DeployBC.GenerarDefinicionConectores((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }

                    oResponse.Deploy = DeployBC.GetDeploy(poRequest.Proyecto);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Regenerates the front end of every stored form, writes the instructions and connector
        /// definitions, and returns the whole package. Unlike DownloadDeploy, a failure in these
        /// steps aborts the call.
        /// </summary>
        public DownloadDeployResponse GenerateAllFrontEndAndDownloadDeploy(DownloadDeployRequest poRequest)
        {
            var oResponse = new DownloadDeployResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    try
                    {
                        List<int> oFormularios = FormularioBC.GetListByIdProyecto(poRequest.Proyecto.IdProyecto.Value);

                        string proyectoPath = DeployBC.GetFrontEndProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string apiPath = DeployBC.GetAPIProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string pwaPath = DeployBC.GetPWAProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        if (oFormularios != null && oFormularios.Count > 0)
                        {
                            foreach (var oIdFormulario in oFormularios)
                            {
                                var oFormularioBE = FormularioBC.GetByParam(new FormularioBE { IdFormulario = oIdFormulario }).FirstOrDefault();
                                if (oFormularioBE != null && !string.IsNullOrWhiteSpace(oFormularioBE.Definicion))
                                {
                                    var oFormularioDef = SerializationHelpers.DeserializeObject<BE.FormDefinicion.FormularioDef>(oFormularioBE.Definicion);
                                    oFormularioDef.IdFormulario = oIdFormulario;

                                    Engine.Generar(oFormularioDef, proyectoPath, apiPath, pwaPath);
                                }
                            }
                        }

                        DeployBC.GenerarInstructivo((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                        DeployBC.GenerarDefinicionConectores((int)poRequest.Proyecto.IdProyecto, poRequest.Proyecto.Nombre);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                        throw;
                    }

                    oResponse.Deploy = DeployBC.GetDeploy(poRequest.Proyecto);

                }
                catch (Exception ex)
                {
                    // Logging is wrapped in its own empty catch so that a failure while writing
                    // the log does not replace the exception being reported.
                    try
                    {
                        LogException(ex);
                    }
                    catch { }

                    throw ex;
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Regenerates only the form passed in, when there is one, and returns the whole package; a
        /// null request or project returns an empty response.
        /// </summary>
        public DownloadDeployResponse DownloadFrontEnd(DownloadFrontEndRequest poRequest)
        {
            var oResponse = new DownloadDeployResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    if (poRequest.Formulario != null)
                    {
                        string proyectoPath = DeployBC.GetFrontEndProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string apiPath = DeployBC.GetAPIProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        string pwaPath = DeployBC.GetPWAProjectFolderPath(poRequest.Proyecto.IdProyecto.Value, poRequest.Proyecto.Nombre);
                        Engine.Generar(poRequest.Formulario, proyectoPath, apiPath, pwaPath);
                    }

                    oResponse.Deploy = DeployBC.GetDeploy(poRequest.Proyecto);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Returns the preview address produced by the generator for the form in the request;
        /// without a form, or without a project, urlPreview is left unset.
        /// </summary>
        public GetUrlPreviewFormResponse GetUrlPreviewForm(GetUrlPreviewFormRequest poRequest)
        {
            var oResponse = new GetUrlPreviewFormResponse();

            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    if (poRequest.Formulario != null)
                    {
                        oResponse.urlPreview = Engine.GenerarPreview(poRequest.Formulario);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            return oResponse;
        }

        /// <summary>
        /// Updates only the project's state through ProyectoBC.UpdateEstado; a null request or
        /// project is ignored without error.
        /// </summary>
        public void UpdateEstadoProyecto(UpdateEstadoProyectoRequest poRequest)
        {
            if (poRequest != null && poRequest.Proyecto != null)
            {
                try
                {
                    ProyectoBC.UpdateEstado(poRequest.Proyecto);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Ends the deploy activity with an empty attribute string; a null request is ignored.
        /// </summary>
        public void ConfirmarDeploy(ConfirmarDeployRequest poRequest)
        {
            if (poRequest != null)
            {
                try
                {
                    TorvaTraBC.ActivityEnd(poRequest.TrxId, string.Empty);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        public GetRegularsExpressionsByParamResponse GetRegularsExpressionsByParam(GetRegularsExpressionsByParamRequest poRequest)
        {
            try
            {
                // The request's contents are not used; every stored regular expression is
                // returned.
                return new GetRegularsExpressionsByParamResponse() { ListaExpresionesRegulares = ExpresionRegularBC.GetAll() };
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reads activities matching the filter. When the filter has no activity id, null or 0, and
        /// a TrxId above zero is given, the id is taken from the activity's IdActividad attribute;
        /// int.Parse throws if that value is not an integer text.
        /// </summary>
        public GetActividadByParamResponse GetActividadByParam(GetActividadByParamRequest poRequest)
        {
            try
            {
                GetActividadByParamResponse oResponse = new GetActividadByParamResponse();

                if (poRequest.Actividad.IdActividad == null || poRequest.Actividad.IdActividad == 0)
                {
                    if (poRequest.TrxId > 0)
                    {
                        poRequest.Actividad.IdActividad = int.Parse(TorvaTraBC.AttributeGetValue(poRequest.TrxId, "IdActividad"));
                    }
                }

                oResponse.Actividades = ActividadBC.GetByParam(poRequest.Actividad);

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the activities of a process and marks those whose form has errors.
        /// FormularioBC.ByIdProceso_ConErrores gives error rows per form; an activity with form 4
        /// and error rows "Email" and "Edad" for form 4 ends with Estado false and
        /// AtributosConError holding both names. Activities with no form, or whose form has no
        /// errors, keep their Estado and get an empty list.
        /// </summary>
        public GetActividadByParamResponse GetActividadByIdProceso(int IdProceso)
        {
            try
            {
                GetActividadByParamResponse oResponse = new GetActividadByParamResponse();

                var oActividad = new ActividadBE { IdProceso = IdProceso };

                oResponse.Actividades = ActividadBC.GetByParam(oActividad);
                var lstFormPTError = FormularioBC.ByIdProceso_ConErrores(IdProceso);

                foreach (var oAct in oResponse.Actividades)
                {
                    // Every activity gets a new list, so AtributosConError is never null in the
                    // response even when there are no errors.
                    oAct.AtributosConError = new List<string>();
                    int idFormulario;
                    if (oAct.IdFormulario.HasValue && oAct.IdFormulario.Value != 0)
                    {
                        idFormulario = oAct.IdFormulario.Value;
                        var afe = lstFormPTError.Where(p => p.IdFormulario == idFormulario);
                        if (afe != null && afe.Count() > 0)
                        {
                            oAct.Estado = false;
                            foreach (var a in afe)
                            {
                                oAct.AtributosConError.Add(a.Nombre);
                            }
                        }
                    }
                }

                return oResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        public void ReportException(ReportExceptionRequest poRequest)
        {
            try
            {
                // A client-reported error is written through the same log path, its message
                // prefixed with "Reported Exception:" and a line break, along with the client's
                // stack trace and source.
                LogException("Reported Exception: \r\n" + poRequest.Message, poRequest.StackTrace, poRequest.Source);
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns a SqlException into a FaultException&lt;ServiceException&gt; and throws on every
        /// path: number 53 gives BADSERVER, 4060 gives BADLOGINOPENDATABASE, 18456 gives BADLOGIN,
        /// and any other number gives CNNBDERROR. The original SQL message travels in each fault.
        /// </summary>
        private void ThrowConnectionException(SqlException pex)
        {
            if (pex.Number == 53)
            {
                throw new FaultException<ServiceException>(new ServiceException("BADSERVER",
                                                                                pex.Message));
            }

            if (pex.Number == 4060)
            {
                throw new FaultException<ServiceException>(new ServiceException("BADLOGINOPENDATABASE",
                                                                              pex.Message));
            }

            if (pex.Number == 18456)
            {
                throw new FaultException<ServiceException>(new ServiceException("BADLOGIN",
                                                                                pex.Message));
            }

            throw new FaultException<ServiceException>(new ServiceException("CNNBDERROR",
                                                                            pex.Message));
        }

        /// <summary>
        /// Only the message, stack trace and source of the exception are logged; inner exceptions
        /// are not written.
        /// </summary>
        private void LogException(Exception pex)
        {
            LogException(pex.Message, 
                         pex.StackTrace,
                          pex.Source);
        }

        /// <summary>
        /// Appends a Message and StackTrace block to the log file and then passes the same text,
        /// file name and source to LogFunctions.WriteLog in Force mode as an Error entry. Both
        /// LogFilePath and LogFileName must be present in appSettings, since a missing LogFilePath
        /// makes EndsWith throw.
        /// </summary>
        private void LogException(string pszMessage,
                                   string pszStackTrace,
                                   string pszSource)
        {
            string pszLogFilename;

            string pszLogFilepath = ConfigurationManager.AppSettings["LogFilePath"];
            string pszLogFileName= ConfigurationManager.AppSettings["LogFileName"];

            // A trailing backslash is added when missing, so "logs" and "svc.log" combine into
            // "logs\svc.log".
            if (!pszLogFilepath.EndsWith("\\"))
            {
                pszLogFilepath += "\\";
            }

            pszLogFilename = Path.Combine(pszLogFilepath, pszLogFileName);

            // The source is not part of the text appended here; it is passed only to WriteLog.
            String oMessage = String.Format("\r\nMessage:\r\n{0}\r\n\r\nStackTrace:\r\n{1}\r\n",
                                            pszMessage,
                                            pszStackTrace);

            if (!File.Exists(pszLogFilename))
            {
                // File.Create returns an open stream; disposing it at once releases the file so
                // AppendAllText can open it.
                File.Create(pszLogFilename).Dispose();
            }

            File.AppendAllText(pszLogFilename, oMessage);


            LogFunctions.WriteLog(oMessage,
                                 pszLogFilename,
                                 pszSource,
                                 LogFunctions.LogMode.Force,
                                  EventLogEntryType.Error);
        }
    }
}
