/*
 * Tests of the Forms back-end service, called through the ISingleService channel that
 * FormsSite.Client() opens over basicHttpBinding after starting the sites. Most tests build what
 * they need with the internal helpers: NewProyecto makes a uniquely named project, NewProceso adds
 * the FormsSite.Pbp process to it, and DeployableProject adds a data source, a related key and two
 * finished forms and returns the project's deploy folder. The deploy tests compare what the
 * service returns with the folder's zip on disk, and reach the published API and data access
 * assemblies by reflection inside ConfiguredDomain. Those tests delete the deploy folder and its
 * zip in finally blocks, and clean up the rows they add to FormsDestino, whether or not their
 * assertions pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Enterprise.Tests.BPEngine;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.SVC.MessageContracts;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>083 SingleService served as SingleService.svc, called over basicHttpBinding; the deployed forms' API reaches the engine (the BP engine tests' PESI).</summary>
    public class SingleServiceTests : IClassFixture<BPServiceFixture>
    {
        /// <summary>
        /// The class fixture shared by all tests of this class; the deploy test uses it to make the
        /// TrxIds of its engine packages.
        /// </summary>
        private readonly BPServiceFixture m_oFx;

        /// <summary>
        /// xUnit builds the fixture once for the class and passes that instance to each test's
        /// constructor.
        /// </summary>
        public SingleServiceTests(BPServiceFixture fixture)
        {
            m_oFx = fixture;
        }

        /// <summary>
        /// Adds a project named after the given prefix plus the first 8 hex digits of a new GUID,
        /// so repeated runs never reuse a name, which the service refuses. Returns the project from
        /// the response, which carries the IdProyecto the service assigned.
        /// </summary>
        internal static ProyectoBE NewProyecto(ISingleService svc, string name)
        {
            return svc.AddNewProyecto(new AddNewProyectoRequest
            {
                Proyecto = new ProyectoBE { Nombre = name + " " + Guid.NewGuid().ToString("N").Substring(0, 8), Estado = "iniciado", EsApp = true, FechaInicio = DateTime.Today }
            }).Proyecto;
        }

        /// <summary>
        /// Walks one project through add, read, state change and delete; each step reads the
        /// project back to check the previous one.
        /// </summary>
        [Fact]
        public void AProjectIsAddedReadBackMarkedDeployedAndDeletedKeepingAVersion()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Proyecto");
            Assert.True(added.IdProyecto > 0);

            ProyectoBE read = svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single();
            Assert.Equal(added.Nombre, read.Nombre);
            Assert.Equal("iniciado", read.Estado);
            Assert.True(read.EsApp);

            // Only the id is sent; the next read shows the call moves Estado from "iniciado" to
            // "DeployGenerado" without any state being given.
            svc.UpdateEstadoProyecto(new UpdateEstadoProyectoRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } });
            Assert.Equal("DeployGenerado", svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single().Estado);

            // After the delete the project no longer reads back, yet its history still holds
            // exactly one version.
            svc.EliminarProyecto(new EliminarProyectoRequest { IdProyecto = added.IdProyecto.Value });
            Assert.Empty(svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos);
            Assert.Single(svc.H_GetVersiones(new GetVersionesRequest { IdProyecto = added.IdProyecto.Value }).H_Proyectos);
        }

        /// <summary>
        /// Adding a second project under a name already taken must fail with the service's typed
        /// fault rather than a plain communication error.
        /// </summary>
        [Fact]
        public void ANameTakenGivesTheServiceFault()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Repetido");

            // Record.Exception catches the exception so its type and detail can be checked,
            // instead of the test failing at the call.
            Exception ex = Record.Exception(() => svc.AddNewProyecto(new AddNewProyectoRequest { Proyecto = new ProyectoBE { Nombre = added.Nombre, Estado = "iniciado", EsApp = true } }));
            // The designer (087) shows the fault's Code: the procedure's message.
            var fault = Assert.IsType<System.ServiceModel.FaultException<Jalrevik.Forms.BackEnd.SVC.Faults.ServiceException>>(ex);
            // The fault's Code holds the procedure's message, which names the duplicated project.
            Assert.Contains(added.Nombre, fault.Detail.Code);
        }

        /// <summary>
        /// The backup is taken while Estado is still "iniciado"; the state change after it lets the
        /// test tell whether the restore brings the old state back.
        /// </summary>
        [Fact]
        public void AVersionRestoresTheProjectAsItWas()
        {
            ISingleService svc = FormsSite.Client();
            ProyectoBE added = NewProyecto(svc, "Versionado");
            svc.H_GenerarBackUp(new GenerarBackUpRequest { IdProyecto = added.IdProyecto.Value });
            svc.UpdateEstadoProyecto(new UpdateEstadoProyectoRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } });

            // Single also asserts that one backup gives exactly one version, numbered 1.
            var version = svc.H_GetVersiones(new GetVersionesRequest { IdProyecto = added.IdProyecto.Value }).H_Proyectos.Single();
            Assert.Equal(1, version.Version);
            // Restoring goes by the history row's id (H_IdProyecto), not by the project's id.
            svc.H_RestaurarBackUp(new RestaurarBackUpRequest { H_IdProyecto = version.H_IdProyecto.Value });

            Assert.Equal("iniciado", svc.GetProyectoByParam(new GetProyectoByParamRequest { Proyecto = new ProyectoBE { IdProyecto = added.IdProyecto } }).Proyectos.Single().Estado);
        }

        [Fact]
        public void TheRegularExpressionsAreTheSeededOnes()
        {
            // A request with no fields set; the seeded list must include the e-mail pattern,
            // anchored with "^".
            var list = FormsSite.Client().GetRegularsExpressionsByParam(new GetRegularsExpressionsByParamRequest()).ListaExpresionesRegulares;

            Assert.Contains(list, e => e.Nombre == "Correo electrónico" && e.Expresion.StartsWith("^"));
        }
    
        /// <summary>
        /// Adds the Compras process to the project, its definition being the UTF-8 bytes of
        /// FormsSite.Pbp. The file name Compras.pbp is what the deploy later writes under Process
        /// and names in its instructions document.
        /// </summary>
        internal static ProcesoBE NewProceso(ISingleService svc, ProyectoBE proyecto)
        {
            return svc.AddNewProceso(new AddNewProcesoRequest
            {
                Proceso = new ProcesoBE { IdProyecto = proyecto.IdProyecto, Nombre = "Compras", Descripcion = "Compras", NombreArchivo = "Compras.pbp", Definicion = Encoding.UTF8.GetBytes(FormsSite.Pbp) }
            }).Proceso;
        }

        [Fact]
        public void AProcessGivesItsFrontActivitiesAndUserAttributesWhoseTypesCanBeChanged()
        {
            ISingleService svc = FormsSite.Client();
            ProcesoBE proceso = NewProceso(svc, NewProyecto(svc, "Procesos"));

            // Reading the process back must return the stored definition byte for byte once
            // decoded.
            ProcesoBE read = svc.GetProcesoByParam(new GetProcesoByParamRequest { Proceso = new ProcesoBE { IdProceso = proceso.IdProceso } }).Procesos.Single();
            Assert.Equal(FormsSite.Pbp, Encoding.UTF8.GetString(read.Definicion));
            var actividades = svc.GetActividadByParam(new GetActividadByParamRequest { Actividad = new ActividadBE { IdProceso = proceso.IdProceso } }).Actividades;
            // The activities come back in the order of the Pbp: ActId 1 "Solicitud", then ActId 2
            // "Aprobacion". DeployableProject relies on this order when it indexes them.
            Assert.Equal(new[] { "Solicitud", "Aprobacion" }, actividades.Select(a => a.DescripcionActividadJalrevik).ToArray());

            // TipoAtributo "Jalrevik" selects the process's own attributes; the Pbp declares just
            // NroCliente.
            AtributoBE atributo = svc.GetAtributoByParam(new GetAtributoByParamRequest { Atributo = new AtributoBE { IdProceso = proceso.IdProceso, TipoAtributo = "Jalrevik" } }).Atributos.Single();
            Assert.Equal("NroCliente", atributo.Nombre);
            // The type is changed on the object just read and saved through the batch update,
            // which takes an AtributoList even for a single attribute.
            atributo.TipoDeDato = "int";
            var lista = new AtributoList();
            lista.Add(atributo);
            svc.UpdateBatchAtributo(new UpdateBatchAtributoRequest { Atributos = lista });
            Assert.Equal("int", svc.GetAtributoByParam(new GetAtributoByParamRequest { Atributo = new AtributoBE { IdAtributo = atributo.IdAtributo } }).Atributos.Single().TipoDeDato);
        }

        /// <summary>
        /// Runs the back end's business components in this process rather than over HTTP, so their
        /// database calls use the test assembly's configuration.
        /// </summary>
        [Fact]
        public void ABatchSavingDataSourcesKeepsTheApostrophesOfTheirTexts()
        {
            // The back end (080) in process, on the test's DefaultConnectionString; a project id of its own.
            string[] read = ConfiguredDomain.Call(id =>
            {
                // The project id arrives as the lambda's argument, because the body crosses into
                // another domain and must capture nothing. It is a random value from 1,000,000 up
                // to int.MaxValue - 1, since Next excludes its upper bound.
                var origen = new OrigenDeDatosBE { IdProyecto = id, Servidor = "127.0.0.1", UsaSeguridadIntegrada = false, Usuario = "sa", Password = "sa", NombreBaseDeDatos = "FormsDestino" };
                Jalrevik.Forms.BackEnd.BC.OrigenDeDatosBC.Insert(origen);
                // Both texts gain an apostrophe only after the insert, so it is UpdateBatch that
                // has to store them intact.
                origen.Usuario = "o'brien";
                origen.Observaciones = "Ventas d'Ávila";
                var lista = new OrigenDeDatosList();
                lista.Add(origen);
                Jalrevik.Forms.BackEnd.BC.OrigenDeDatosBC.UpdateBatch(lista);
                // Reading by the random project id must find exactly one data source, the one
                // inserted above.
                OrigenDeDatosBE leido = Jalrevik.Forms.BackEnd.BC.OrigenDeDatosBC.GetByParam(new OrigenDeDatosBE { IdProyecto = id }).Single();
                // An array of strings crosses back to the test's domain by value.
                return new[] { leido.Usuario, leido.Observaciones };
            }, new Random().Next(1000000, int.MaxValue));

            Assert.Equal(new[] { "o'brien", "Ventas d'Ávila" }, read);
        }

        [Fact]
        public void ADataSourceKeepsTheTargetTablesViewsAndColumnsAndWritesTheBackEndAndProcessFiles()
        {
            // Makes sure the formsdestino schema with its Cliente table and VClientes view exists
            // before the service lists it.
            FormsSite.TargetDatabase();
            ISingleService svc = FormsSite.Client();
            ProyectoBE proyecto = NewProyecto(svc, "Origen");
            ProcesoBE proceso = NewProceso(svc, proyecto);
            // No database name yet: the data source first serves only to list the server's
            // databases.
            var origen = new OrigenDeDatosBE { IdProyecto = proyecto.IdProyecto, Servidor = "127.0.0.1", UsaSeguridadIntegrada = false, Usuario = "sa", Password = "sa" };

            // Each of the host's threads (Web.config: none keeps a transaction scope of the host's own) lists the databases.
            for (int i = 0; i < 20; i++)
                Assert.Contains("formsdestino", svc.GetBasesDeDatos(new GetBasesDeDatosRequest { OrigenDeDatos = origen }).BasesDeDatos);

            // The name is given mixed-case while the listing reports it in lower case; later reads
            // return it exactly as given here.
            origen.NombreBaseDeDatos = "FormsDestino";
            // Adding the data source reads the database's tables, views and columns and writes the
            // generated code and the process file under the project's deploy folder, which is
            // named after NombreProyecto.
            svc.AddNewOrigenDeDatos(new AddNewOrigenDeDatosRequest { OrigenDeDatos = origen, IdProceso = proceso.IdProceso.Value, NombreProyecto = "Origen" });

            OrigenDeDatosBE read = svc.GetOrigenDeDatosByParam(new GetOrigenDeDatosByParamRequest { OrigenDeDatos = new OrigenDeDatosBE { IdProyecto = proyecto.IdProyecto } }).OrigenesDeDatos.Single();
            Assert.Equal("FormsDestino", read.NombreBaseDeDatos);
            var tablasVistas = svc.GetOrigenDeDatosTablaVistaByParam(new GetOrigenDeDatosTablaVistaByParamRequest { OrigenDeDatosTablaVista = new OrigenDeDatosTablaVistaBE { IdOrigenDeDatos = read.IdOrigenDeDatos } }).OrigenDeDatosTablasVistas;
            // Table and view names come back in lower case; sorting with the default comparer puts
            // "cliente" before "vclientes" regardless of the order the service returns them in.
            Assert.Equal(new[] { "cliente", "vclientes" }, tablasVistas.Select(t => t.Nombre).OrderBy(n => n).ToArray());
            // TipoAtributo "Database" selects the columns read from the data source, as opposed to
            // the process attributes.
            var columnas = svc.GetAtributoByParam(new GetAtributoByParamRequest { Atributo = new AtributoBE { IdProceso = proceso.IdProceso, TipoAtributo = "Database" } }).Atributos;
            // The serial key of Cliente must be recorded as both primary key and identity.
            Assert.Contains(columnas, c => c.Nombre == "idcliente" && c.EsClavePrimaria == true && c.Identidad == true);

            // The folder is named after the id and the NombreProyecto sent above ("Origen"), for
            // example "42 - Origen" for project 42.
            string folder = Path.Combine(FormsSite.RepoRoot(), "083_JalrevikFormsBackEndSVC", "Deploy", proyecto.IdProyecto + " - Origen");
            try
            {
                // The generated entity class exposes each column as a property of its mapped C#
                // type; the serial key becomes an int.
                Assert.Contains("public int idcliente { get; set; }", File.ReadAllText(Path.Combine(folder, "BackEnd", "BE", "clienteBE.cs")));
                // A data access class is generated for the view as well as for the table.
                Assert.True(File.Exists(Path.Combine(folder, "BackEnd", "DAC", "vclientesDAC.cs")));
                // The template's projects (Microsoft.Build) list the generated classes.
                Assert.Contains("<Compile Include=\"clienteBE.cs\" />", File.ReadAllText(Path.Combine(folder, "BackEnd", "BE", "BE.csproj")));
                // Each generated class must be listed in the matching project file, or it would
                // not be compiled.
                Assert.Contains("<Compile Include=\"vclientesDAC.cs\" />", File.ReadAllText(Path.Combine(folder, "BackEnd", "DAC", "DAC.csproj")));
                Assert.Contains("<Compile Include=\"Controllers\\clienteController.cs\" />", File.ReadAllText(Path.Combine(folder, "BackEnd", "API", "API.csproj")));
                // The process definition is written out unchanged under the file name given to
                // NewProceso.
                Assert.Equal(FormsSite.Pbp, File.ReadAllText(Path.Combine(folder, "Process", "Compras.pbp")));
            }
            finally
            {
                // The generated folder and its zip are removed even when an assertion above fails.
                Directory.Delete(folder, true);
                File.Delete(folder + ".zip");
            }
        }

        [Fact]
        public void ASavedFormIsReadBackByProcessAndDefinitionAndPreviewed()
        {
            // Saves a form with one section, one column and one text box, then finds it again by
            // process and by id.
            ISingleService svc = FormsSite.Client();
            ProyectoBE proyecto = NewProyecto(svc, "Formularios");
            ProcesoBE proceso = NewProceso(svc, proyecto);
            var formulario = new FormularioDef
            {
                Nombre = "Alta de cliente",
                Adjunto = "False",
                Secciones = new List<Seccion> { new Seccion { Nombre = "Datos", Key = Guid.NewGuid(), Columnas = new List<Columna> { new Columna { Nombre = "Fila", Controles = new List<Control> { new TextBox { Nombre = "txtNombre", Descripcion = "Nombre" } } } } } }
            };

            // IdFormulario 0 with EsNuevoFormulario true creates a new form; Finalizado true is
            // what the finished-state query below filters on.
            FormularioBE saved = svc.SaveFormulario(new SaveFormularioRequest { Formulario = formulario, IdProyecto = proyecto.IdProyecto, IdFormulario = 0, EsNuevoFormulario = true, EsReutilizarFormulario = false, Finalizado = true }).Formulario;

            // The form was saved with just the project id, yet it is found through that project's
            // single process.
            Assert.Equal("Alta de cliente", svc.GetFormularioByIdProceso(new GetFormularioByIdProcesoRequest { IdProceso = proceso.IdProceso.Value, EsEstadoFinalizado = true }).Formularios.Single().Nombre);
            // The stored definition is read back by the id the save returned and must keep the
            // control tree intact.
            FormularioDef def = svc.GetFormularioDefinitionByIdFormulario(new GetFormularioDefinitionByIdFormularioRequest { IdFormulario = saved.IdFormulario.Value }).DefinicionFormulario;
            Assert.Equal("txtNombre", def.Secciones.Single().Columnas.Single().Controles.Single().Nombre);

            // The preview is built from the definition and project just read; the returned text
            // must carry both the form's name and its control's name.
            string preview = svc.GetUrlPreviewForm(new GetUrlPreviewFormRequest { Formulario = def, Proyecto = proyecto }).urlPreview;
            Assert.Contains("Alta de cliente", preview);
            Assert.Contains("txtNombre", preview);
        }

        /// <summary>
        /// A project the deploy can build: a process, the data source with a table and a view, two finished forms (the second
        /// mobile; the first saves without ending the activity, a text box bound to the table's nombre, the table's key related
        /// to the process attribute NroCliente); its deploy folder.
        /// </summary>
        internal static string DeployableProject(ISingleService svc, out ProyectoBE proyecto, List<int> ids)
        {
            // Builds a project complete enough to deploy. The target database must exist before
            // the data source reads its structure.
            FormsSite.TargetDatabase();
            proyecto = NewProyecto(svc, "Deploy");
            ProcesoBE proceso = NewProceso(svc, proyecto);
            svc.AddNewOrigenDeDatos(new AddNewOrigenDeDatosRequest { OrigenDeDatos = new OrigenDeDatosBE { IdProyecto = proyecto.IdProyecto, Servidor = "127.0.0.1", UsaSeguridadIntegrada = false, Usuario = "sa", Password = "sa", NombreBaseDeDatos = "FormsDestino" }, IdProceso = proceso.IdProceso.Value, NombreProyecto = proyecto.Nombre });
            // Keeps only the columns that carry a data source table id.
            var columnas = svc.GetAtributoByParam(new GetAtributoByParamRequest { Atributo = new AtributoBE { IdProceso = proceso.IdProceso, TipoAtributo = "Database" } }).Atributos.Where(c => c.IdOrigenDeDatosTabla != null).ToList();
            // Single requires exactly one column of each name after that filter, the key and the
            // name column of the table.
            AtributoBE clave = columnas.Single(c => c.Nombre == "idcliente"), nombre = columnas.Single(c => c.Nombre == "nombre");
            // Relating the key to the process attribute NroCliente lets a posted form decide
            // between insert and update by that attribute's value.
            clave.IdAtributoRelacionado = svc.GetAtributoByParam(new GetAtributoByParamRequest { Atributo = new AtributoBE { IdProceso = proceso.IdProceso, TipoAtributo = "Jalrevik" } }).Atributos.Single().IdAtributo;
            var diccionario = new AtributoList();
            diccionario.Add(clave);
            svc.UpdateBatchAtributo(new UpdateBatchAtributoRequest { Atributos = diccionario });
            // By the order asserted above, index 0 is "Solicitud" and index 1 is "Aprobacion".
            var actividades = svc.GetActividadByParam(new GetActividadByParamRequest { Actividad = new ActividadBE { IdProceso = proceso.IdProceso } }).Actividades;
            foreach (var (actividad, mobile) in new[] { (actividades[0], false), (actividades[1], true) })
            {
                // Each form gets a label; only the non-mobile form also gets the text box bound to
                // cliente.nombre. That makes 3 controls in all, the count checked in the deploy's
                // forms database.
                var controles = new List<Control> { new Label { Nombre = "Titulo", Descripcion = "Datos del cliente", Key = Guid.NewGuid() } };
                if (!mobile)
                    controles.Add(new TextBox { Nombre = "txtNombre", Descripcion = "Nombre", Key = Guid.NewGuid(), OrigenDatos = new OrigenDeDatos { IdOrigenDatos = nombre.IdOrigenDeDatosTabla, OrigenDatos = "cliente", IdAtributoCampo = nombre.IdAtributo.Value, AtributoCampo = "nombre", TipoDato = nombre.TipoDeDato } });
                // The non-mobile form avoids the activity end, which is why the deploy test posts
                // to PostWithoutActivityEnd.
                var formulario = new FormularioDef
                {
                    Nombre = "Form " + actividad.DescripcionActividadJalrevik, Titulo = "Alta", Adjunto = "False", CompatibilidadMobile = mobile, EvitaHacerActivityEnd = !mobile,
                    Secciones = new List<Seccion> { new Seccion { Nombre = "Datos", Key = Guid.NewGuid(), Columnas = new List<Columna> { new Columna { Nombre = "C1", AnchoPorcentaje = 100, Controles = controles } } } }
                };
                // The form goes on the activity, which keeps its process and its id in the process.
                ids.Add(svc.SaveFormulario(new SaveFormularioRequest { Formulario = formulario, IdProyecto = proyecto.IdProyecto, IdActividad = actividad.IdActividad, IdFormulario = 0, EsNuevoFormulario = true, EsReutilizarFormulario = false, Finalizado = true }).Formulario.IdFormulario.Value);
            }

            // The folder name uses the project's own name, for example "42 - Deploy 1a2b3c4d".
            return DeployFolder(proyecto);
        }

        /// <summary>The project's deploy folder (083's Deploy).</summary>
        internal static string DeployFolder(ProyectoBE proyecto)
        {
            return Path.Combine(FormsSite.RepoRoot(), "083_JalrevikFormsBackEndSVC", "Deploy", proyecto.IdProyecto + " - " + proyecto.Nombre);
        }

        /// <summary>
        /// The published API's form controller, posted to as the form's front end posts (the view model as JSON; the form avoids
        /// the activity end: PostWithoutActivityEnd), configured as the deploy tool configures the API: the data source's
        /// connection string encrypted under ConnectionStringKey (Enlist=false, as the README says of connections closed
        /// inside a TransactionScope under Mono), the engine's PESI.
        /// </summary>
        private static void PostAsTheFrontEnd(string folder, string form, object viewModel)
        {
            // Overwrites the published API's Web.config with a minimal one holding the encrypted
            // connection string, its key and the engine client endpoint.
            string config = Path.Combine(folder, "PublishAPI", "Web.config");
            // The out key is stored under CnnKeyEncripted, next to the connection string it
            // unlocks.
            string cnn = Jalrevik.Forms.Utils.Encrypter.CnnStringProvider.EncryptCnnString("Data Source=127.0.0.1;Initial Catalog=FormsDestino;User ID=sa;Password=sa;Enlist=false;", "clave-api", config, out string key);
            File.WriteAllText(config, "<configuration><connectionStrings><add name=\"ConnectionStringKey\" connectionString=\"" + cnn + "\" providerName=\"System.Data.SqlClient\" /></connectionStrings>" +
                "<appSettings><add key=\"CnnKeyEncripted\" value=\"" + key + "\" /></appSettings><system.serviceModel><client>" +
                "<endpoint address=\"http://127.0.0.1:8060/PESI\" binding=\"basicHttpBinding\" contract=\"TorvaTraReference.IPESI\" /></client></system.serviceModel></configuration>");
            // The new domain reads the config just written, so the controller's configuration
            // reads see it. The inputs travel as one string array: the API dll path, the form's
            // name and the view model serialized to JSON.
            ConfiguredDomain.Call(a =>
            {
                // The controller type is named after the form, for example
                // "FormSolicitud17Controller" for the form "FormSolicitud17".
                Type controller = System.Reflection.Assembly.LoadFrom(a[0]).GetType("JalrevikForms.WebApplication.BackEnd.API.Controllers." + a[1] + "Controller");
                // The JSON is turned into the controller's nested "<form>ModelWithTrxId" type,
                // which is what the action takes.
                object model = Newtonsoft.Json.JsonConvert.DeserializeObject(a[2], controller.GetNestedType(a[1] + "ModelWithTrxId"));
                // A new controller instance, created through its parameterless constructor,
                // handles the post.
                controller.GetMethod("PostWithoutActivityEnd").Invoke(Activator.CreateInstance(controller), new[] { model });
                return 0;
            }, new[] { Path.Combine(folder, "PublishAPI", "bin", "JalrevikForms.WebApplication.BackEnd.API.dll"), form, Newtonsoft.Json.JsonConvert.SerializeObject(viewModel) }, config);
        }

        [Fact]
        public void TheDeployRegeneratesTheProjectWithItsInstructivoConnectorsAndFormsDatabase()
        {
            // Checks the deploy's zip, the generated project files, the forms database and the
            // published API against the project DeployableProject builds.
            ISingleService svc = FormsSite.Client();
            var ids = new List<int>();
            string folder = DeployableProject(svc, out ProyectoBE proyecto, ids);
            // A unique client name, so the rows this test writes can be found and deleted by
            // prefix.
            string nombre = "Deploy " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                // The chunks from Offset 0 join into the project's zip.
                var first = svc.DownloadDeployChunk(new DownloadDeployChunkRequest { Proyecto = proyecto, Offset = 0, BufferSize = 2097152 });
                // Each request asks from the number of bytes joined so far: a 5 MB zip with a
                // 2,097,152-byte buffer is read at offsets 0, 2,097,152 and 4,194,304.
                var joined = new MemoryStream();
                joined.Write(first.Chunk, 0, first.Chunk.Length);
                while (joined.Length < first.FileSize)
                {
                    byte[] chunk = svc.DownloadDeployChunk(new DownloadDeployChunkRequest { Proyecto = proyecto, Offset = joined.Length, BufferSize = 2097152 }).Chunk;
                    joined.Write(chunk, 0, chunk.Length);
                }
                // The reported size and the joined bytes must both match the zip written on disk.
                Assert.Equal(new FileInfo(folder + ".zip").Length, first.FileSize);
                Assert.Equal(File.ReadAllBytes(folder + ".zip"), joined.ToArray());
                using (var zip = new System.IO.Compression.ZipArchive(joined))
                {
                    // Drops each entry's first path segment, the zip's top folder: "42 - Deploy
                    // x/BackEnd/DAC/clienteDAC.cs" becomes "BackEnd/DAC/clienteDAC.cs".
                    var entries = zip.Entries.Select(e => e.FullName.Substring(e.FullName.IndexOf('/') + 1)).ToList();
                    // Generated form files are named "Form", the activity's description and the
                    // form's id, for example FormSolicitud17.
                    Assert.Contains("BackEnd/API/Controllers/FormSolicitud" + ids[0] + "Controller.cs", entries);
                    Assert.Contains("BackEnd/DAC/clienteDAC.cs", entries);
                    Assert.Contains("PWA/Views/FormAprobacion" + ids[1] + "/Index.cshtml", entries);
                    Assert.Contains("Publish/bin/Jalrevik.Forms.App.WebApplication.dll", entries);
                    Assert.Contains("PublishAPI/bin/JalrevikForms.WebApplication.BackEnd.API.dll", entries);
                    Assert.Contains("PublishAPI/db/forms.sqlite3", entries);
                    Assert.Contains("PublishPWA/bin/Jalrevik.Forms.App.PWA.dll", entries);
                    Assert.Contains("Instructivo Despliegue - JALREVIK Forms.docx", entries);
                    Assert.Contains("Deploy Tool/Connectors.json", entries);
                    // The published front end's Global.asax must point at the application class of
                    // the published assembly.
                    using (var reader = new StreamReader(zip.Entries.Single(e => e.FullName.EndsWith("/Publish/Global.asax")).Open()))
                        Assert.Contains("Inherits=\"Jalrevik.Forms.App.WebApplication.MvcApplication\"", reader.ReadToEnd());
                }

                // The back end's projects list its classes once (the data source's job loaded them before).
                Assert.Contains("<Compile Include=\"clienteBE.cs\" />", File.ReadAllText(Path.Combine(folder, "BackEnd", "BE", "BE.csproj")));
                // The class list generated when the data source was added must not be repeated by
                // the deploy.
                string api = File.ReadAllText(Path.Combine(folder, "BackEnd", "API", "API.csproj"));
                // Exactly one occurrence of "clienteController" in API.csproj.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(api, "clienteController"));
                Assert.Contains("<Compile Include=\"Controllers\\FormSolicitud" + ids[0] + "Controller.cs\" />", api);
                // The template's front end and PWA projects list each form's files; the PWA's service worker caches its views.
                string frontEnd = File.ReadAllText(Path.Combine(folder, "FrontEnd", "JalrevikForms.WebApplication.csproj"));
                Assert.Contains("<Compile Include=\"Controllers\\FormSolicitud" + ids[0] + "Controller.cs\" />", frontEnd);
                Assert.Contains("<Content Include=\"Views\\FormAprobacion" + ids[1] + "\\Index.cshtml\" />", frontEnd);
                Assert.Contains("<Compile Include=\"Controllers\\FormAprobacion" + ids[1] + "Controller.cs\" />", File.ReadAllText(Path.Combine(folder, "PWA", "JalrevikForms.PWA.csproj")));
                string serviceWorker = File.ReadAllText(Path.Combine(folder, "PWA", "service-worker.js"));
                // The mobile form's view is listed in the service worker's array of cached views.
                Assert.Contains("['FormAprobacion" + ids[1] + "',]", serviceWorker);
                // The cache name begins with the project's name followed by "_PWA_v".
                Assert.Contains("'" + proyecto.Nombre + "_PWA_v", serviceWorker);
                // The front end is built and published with the forms' views.
                Assert.True(File.Exists(Path.Combine(folder, "Publish", "bin", "Jalrevik.Forms.App.WebApplication.dll")));
                Assert.True(File.Exists(Path.Combine(folder, "Publish", "Views", "FormSolicitud" + ids[0], "Index.cshtml")));
                string instructivo;
                // A .docx file is a zip archive whose body text is stored in word/document.xml.
                using (var docx = System.IO.Compression.ZipFile.OpenRead(Path.Combine(folder, "Instructivo Despliegue - JALREVIK Forms.docx")))
                using (var reader = new StreamReader(docx.GetEntry("word/document.xml").Open()))
                    instructivo = reader.ReadToEnd();
                Assert.Contains("Compras.pbp", instructivo);
                // The form's name must appear as the full text of a run, between the tags.
                Assert.Contains(">FormAprobacion" + ids[1] + "</w:t>", instructivo);
                // Connectors.json is a JSON array of exactly 3 entries.
                Assert.Equal(3, Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(Path.Combine(folder, "Deploy Tool", "Connectors.json"))).Count);
                using (var db = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(folder, "BackEnd", "API", "db", "forms.sqlite3")))
                {
                    db.Open();
                    // One row per form, in save order, each with the ActId of its activity in the
                    // Pbp.
                    Assert.Equal("Form Solicitud|1,Form Aprobacion|2", (string)new System.Data.SQLite.SQLiteCommand("SELECT group_concat(Nombre || '|' || ActId) FROM Formulario", db).ExecuteScalar());
                    // The label and text box of the first form and the label of the second.
                    Assert.Equal(3L, new System.Data.SQLite.SQLiteCommand("SELECT count(*) FROM Control", db).ExecuteScalar());
                }

                // The form bound to the table inserts the row for a TrxId whose NroCliente is empty, and updates it for one holding its key
                // (saving without the activity end deletes the TrxId's package and keeps none of the attributes it set: the key comes in a new one).
                PostAsTheFrontEnd(folder, "FormSolicitud" + ids[0], new { TrxId = m_oFx.Package(BPServiceFixture.PngId, 0, 1, "0", "NroCliente", "").ToString(), cliente = new { nombre } });
                // The first post must have inserted a row under the unique name; its key is kept
                // to address the update.
                string id = Postgres.Scalar("FormsDestino", "SELECT IdCliente FROM Cliente WHERE Nombre = @p0", nombre);
                Assert.NotEqual("", id);
                // The second post carries a package whose NroCliente holds that key, so the same
                // row is updated with the new name.
                PostAsTheFrontEnd(folder, "FormSolicitud" + ids[0], new { TrxId = m_oFx.Package(BPServiceFixture.PngId, 0, 1, "0", "NroCliente", id).ToString(), cliente = new { nombre = nombre + " bis" } });
                Assert.Equal(nombre + " bis", Postgres.Scalar("FormsDestino", "SELECT Nombre FROM Cliente WHERE IdCliente = @p0", int.Parse(id)));

                // What the controllers' grids and lists call on the table's data access class: Insert sets the new row's identity
                // on it (read right after it), Delete removes the row of that key, DeleteByParam the rows its columns match.
                int nuevo = ConfiguredDomain.Call(a =>
                {
                    // The generated data access class is used through reflection; its methods are
                    // called with a null target, so they are static.
                    Type dac = System.Reflection.Assembly.LoadFrom(a[0]).GetType("JalrevikForms.WebApplication.BackEnd.DataAccessComponents.clienteDAC");
                    // The entity type is taken from Insert's parameter instead of being looked up
                    // by name.
                    Type be = dac.GetMethod("Insert").GetParameters()[0].ParameterType;
                    object row = Activator.CreateInstance(be);
                    be.GetProperty("nombre").SetValue(row, a[1] + " dac");
                    dac.GetMethod("Insert").Invoke(null, new[] { row });
                    // The key Insert wrote onto the row deletes that same row.
                    dac.GetMethod("Delete").Invoke(null, new[] { be.GetProperty("idcliente").GetValue(row) });
                    // DeleteByParam matches by column; this removes the row the form posts renamed
                    // to " bis".
                    dac.GetMethod("DeleteByParam").Invoke(null, new object[] { new Dictionary<string, object> { { "nombre", a[1] + " bis" } } });
                    // The key is read from the row after the deletes; the row object still holds
                    // the value Insert set.
                    return (int)be.GetProperty("idcliente").GetValue(row);
                }, new[] { Path.Combine(folder, "PublishAPI", "bin", "Jalrevik.Forms.App.BackEnd.DataAccessComponents.dll"), nombre }, Path.Combine(folder, "PublishAPI", "Web.config"));
                // The row inserted here must get a larger identity than the one the form posted
                // earlier.
                Assert.InRange(nuevo, int.Parse(id) + 1, int.MaxValue);
                // With the " dac" row and the " bis" row both deleted, no row starting with the
                // test's name remains.
                Assert.Equal("0", Postgres.Scalar("FormsDestino", "SELECT COUNT(*) FROM Cliente WHERE Nombre LIKE @p0", nombre + "%"));
            }
            finally
            {
                // Clears any rows left behind when an assertion above failed before the deletes
                // ran.
                Postgres.Scalar("FormsDestino", "DELETE FROM Cliente WHERE Nombre LIKE @p0", nombre + "%");
                Directory.Delete(folder, true);
                File.Delete(folder + ".zip");
            }
        }

        [Fact]
        public void The086DescargarAplicacionGeneratesTheFormsAndDownloadDeployReturnsTheRebuiltZip()
        {
            // Fetches the application zip through 086's DescargarAplicacion and through
            // DownloadDeploy, and expects both to equal the zip on disk.
            ISingleService svc = FormsSite.Client();
            string folder = DeployableProject(svc, out ProyectoBE proyecto, new List<int>());
            try
            {
                using (var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromMinutes(3) })
                {
                    // The project's name is escaped because it contains a space; .Result blocks
                    // until the whole body has been read.
                    byte[] aplicacion = http.GetByteArrayAsync(FormsSite.V2Url + "api/FileUpload/DescargarAplicacion?sidproyecto=" + proyecto.IdProyecto + "&proyectname=" + Uri.EscapeDataString(proyecto.Nombre)).Result;
                    // The bytes served over HTTP must equal the zip that the generation left
                    // beside the deploy folder.
                    Assert.Equal(File.ReadAllBytes(folder + ".zip"), aplicacion);
                    using (var zip = new System.IO.Compression.ZipArchive(new MemoryStream(aplicacion)))
                        Assert.Contains(zip.Entries, e => e.FullName.EndsWith("PublishAPI/bin/JalrevikForms.WebApplication.BackEnd.API.dll"));
                }
                // DownloadDeploy rebuilds the generated project into the zip it returns.
                byte[] deploy = svc.DownloadDeploy(new DownloadDeployRequest { Proyecto = proyecto }).Deploy;
                // The zip DownloadDeploy returns must equal the one on disk after its rebuild.
                Assert.Equal(File.ReadAllBytes(folder + ".zip"), deploy);
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(folder + ".zip");
            }
        }

        [Fact]
        public void DownloadFrontEndChunkGeneratesOneFormIntoTheZipAndDownloadFrontEndReturnsIt()
        {
            ISingleService svc = FormsSite.Client();
            var ids = new List<int>();
            string folder = DeployableProject(svc, out ProyectoBE proyecto, ids);
            try
            {
                // Reads the mobile form's definition and sets its id on it, since the chunk
                // requests identify the form through the definition.
                FormularioDef def = svc.GetFormularioDefinitionByIdFormulario(new GetFormularioDefinitionByIdFormularioRequest { IdFormulario = ids[1] }).DefinicionFormulario;
                def.IdFormulario = ids[1];
                // The same offset loop as in the deploy test, asking for the front end generated
                // for this one form.
                var first = svc.DownloadFrontEndChunk(new DownloadFrontEndChunkRequest { Proyecto = proyecto, Formulario = def, Offset = 0, BufferSize = 2097152 });
                var joined = new MemoryStream();
                joined.Write(first.Chunk, 0, first.Chunk.Length);
                while (joined.Length < first.FileSize)
                {
                    byte[] chunk = svc.DownloadFrontEndChunk(new DownloadFrontEndChunkRequest { Proyecto = proyecto, Formulario = def, Offset = joined.Length, BufferSize = 2097152 }).Chunk;
                    joined.Write(chunk, 0, chunk.Length);
                }
                Assert.Equal(File.ReadAllBytes(folder + ".zip"), joined.ToArray());
                using (var zip = new System.IO.Compression.ZipArchive(joined))
                {
                    var entries = zip.Entries.Select(e => e.FullName.Substring(e.FullName.IndexOf('/') + 1)).ToList();
                    // The form's view is published both to the web front end and to the PWA.
                    Assert.Contains("Publish/Views/FormAprobacion" + ids[1] + "/Index.cshtml", entries);
                    Assert.Contains("PublishPWA/Views/FormAprobacion" + ids[1] + "/Index.cshtml", entries);
                    // The other form's view is missing from the publish folder, so only the
                    // requested form was generated into this zip.
                    Assert.DoesNotContain("Publish/Views/FormSolicitud" + ids[0] + "/Index.cshtml", entries);
                }

                // DownloadFrontEnd returns the same zip in one piece.
                byte[] frontEnd = svc.DownloadFrontEnd(new DownloadFrontEndRequest { Proyecto = proyecto, Formulario = def }).Deploy;
                Assert.Equal(File.ReadAllBytes(folder + ".zip"), frontEnd);
            }
            finally
            {
                Directory.Delete(folder, true);
                File.Delete(folder + ".zip");
            }
        }

        [Fact]
        public void AReportedExceptionIsWrittenToTheLogFile()
        {
            // Reports two exceptions in turn; both must then be found in the service's log file.
            FormsSite.Client().ReportException(new ReportExceptionRequest { Message = "Fallo del disenador", StackTrace = "en Pantalla.Cargar", Source = "087" });
            // A later one is added after it.
            FormsSite.Client().ReportException(new ReportExceptionRequest { Message = "Otro fallo", StackTrace = "en Pantalla.Guardar", Source = "087" });

            // The log file is read at this fixed path on the machine running the tests.
            string log = File.ReadAllText("/var/log/jalrevik/JalrevikForms.log");
            // Each entry starts with "Reported Exception: " and a CRLF line break before the
            // message.
            Assert.Contains("Reported Exception: \r\nFallo del disenador", log);
            Assert.Contains("en Pantalla.Cargar", log);
            Assert.Contains("en Pantalla.Guardar", log);
        }
    }
}
