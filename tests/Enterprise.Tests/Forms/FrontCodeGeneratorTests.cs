using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.FrontCodeGenerator.BC;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// 085: a form definition becomes the MVC files of the front end (view model, controller, view,
    /// one partial view a section), the API controller and, for mobile forms, the PWA's. A form
    /// not yet saved (id 0) with unbound controls needs no data dictionary.
    /// </summary>
    public class FrontCodeGeneratorTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own instance and folder, and Dispose deletes the folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "jalrevik-forms-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        private static FormularioDef Form(string name, bool mobile)
        {
            // Both sections share the name "Datos". Their partials are numbered by position
            // (_Datos1Partial, _Datos2Partial), so the files do not clash.
            Func<string, Seccion> section = s => new Seccion
            {
                Nombre = s,
                Columnas = new List<Columna>
                {
                    new Columna { Nombre = "C1", AnchoPorcentaje = 100, Controles = new List<Control> { new Label { Nombre = "Titulo " + s, Descripcion = "Datos del cliente" } } }
                }
            };
            // Id 0 is appended to the cleaned name: "Alta/clientes-nuevos" gives
            // "Altaclientesnuevos0".
            return new FormularioDef
            {
                IdFormulario = 0,
                Nombre = name,
                Titulo = "Alta de clientes",
                Adjunto = "False",
                CompatibilidadMobile = mobile,
                Secciones = new List<Seccion> { section("Datos"), section("Datos") }
            };
        }

        private string Read(params string[] path)
        {
            // The file is read as UTF-16 (Encoding.Unicode). A byte order mark in the file
            // overrides this.
            return File.ReadAllText(Path.Combine(root, Path.Combine(path)), Encoding.Unicode);
        }

        [Fact]
        public void FormFilesAreWrittenUnderTheFormsFileName()
        {
            // '/' and '-' are dropped from the name, so no extra subfolder is made.
            ConfiguredDomain.Call(r => { Engine.Generar(Form("Alta/clientes-nuevos", true), Path.Combine(r, "FrontEnd"), Path.Combine(r, "API"), Path.Combine(r, "PWA")); return r; }, root);

            Assert.Contains("public partial class Altaclientesnuevos0ViewModel : _BaseViewModel", Read("FrontEnd", "Models", "Altaclientesnuevos0ViewModel.cs"));
            Assert.Contains("public partial class Altaclientesnuevos0Controller : _BaseController", Read("FrontEnd", "Controllers", "Altaclientesnuevos0Controller.cs"));
            string view = Read("FrontEnd", "Views", "Altaclientesnuevos0", "Index.cshtml");
            Assert.Contains("@Html.Partial(\"_Datos1Partial\")", view);
            Assert.Contains("@Html.Partial(\"_Datos2Partial\")", view);
            Assert.Contains("<h3 class=\"panel-title\">Datos</h3>", Read("FrontEnd", "Views", "Altaclientesnuevos0", "_Datos2Partial.cshtml"));
            Assert.Contains("Altaclientesnuevos0Controller", Read("API", "Controllers", "Altaclientesnuevos0Controller.cs"));
            Assert.Contains("public partial class Altaclientesnuevos0Controller : Controller", Read("PWA", "Controllers", "Altaclientesnuevos0Controller.cs"));
            Assert.True(File.Exists(Path.Combine(root, "PWA", "Views", "Altaclientesnuevos0", "Index.cshtml")));
        }

        [Fact]
        public void LongNamesKeepThirtyCharactersAsTheConnectorsDoAndOnlyMobileFormsGetAPwa()
        {
            ConfiguredDomain.Call(r => { Engine.Generar(Form("Solicitud de reintegro de gastos de viaje", false), Path.Combine(r, "FrontEnd"), Path.Combine(r, "API"), Path.Combine(r, "PWA")); return r; }, root);

            // "Solicitud de reintegro de gast" + id 0, spaces dropped.
            Assert.True(File.Exists(Path.Combine(root, "FrontEnd", "Controllers", "Solicituddereintegrodegast0Controller.cs")));
            // A non-mobile form creates no PWA folder at all.
            Assert.False(Directory.Exists(Path.Combine(root, "PWA")));
        }

        [Fact]
        public void APwaComboWhoseListIsNotSetUpCallsNoFillFunction()
        {
            ConfiguredDomain.Call(r =>
            {
                FormularioDef form = Form("Combos", true);
                // An empty ConfiguracionCombo means the combo's list is not set up.
                form.Secciones[0].Columnas[0].Controles.Add(new Combo { Nombre = "Pais", Descripcion = "Pais", ConfiguracionLista = new ConfiguracionCombo(), OrigenDatos = new OrigenDeDatos { AtributoCampo = "Pais" } });
                Engine.Generar(form, Path.Combine(r, "FrontEnd"), Path.Combine(r, "API"), Path.Combine(r, "PWA"));
                return r;
            }, root);

            // No fill function is written for it, so the view's ready handler must not call one (its ReferenceError stops the form's load).
            Assert.DoesNotContain("getselPais1Async", Read("PWA", "Views", "Combos0", "Index.cshtml"));
        }

        [Fact]
        public void PreviewIsThePageTextWithTheFormsSections()
        {
            // The preview only returns text. The lambda ignores its argument, and nothing is
            // written under root.
            string page = ConfiguredDomain.Call(_ => Engine.GenerarPreview(Form("Alta clientes", false)), 0);

            Assert.Contains("<form id=\"frmAltaclientes0\"", page);
            Assert.Contains("<h3 class=\"panel-title\">Datos</h3>", page);
        }
    }
}
