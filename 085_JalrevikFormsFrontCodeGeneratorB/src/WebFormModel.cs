using System;
using System.Collections.Generic;
using System.Linq;
using Jalrevik.Forms.BackEnd.BC;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    /// <summary>
    /// The model every front-end template writes from: the form definition (FrmDef), its sections,
    /// columns and controls wrapped for generation (FrmEx), the names of the generated files and
    /// classes, the generated project's namespaces, the tables the form's controls are bound to
    /// (Entities, with their data dictionary fields) and the process's engine attributes
    /// (RdAttributes).
    /// </summary>
    public class WebFormModel : Model
    {
        /// <summary>Generated names keep the first 30 characters of the form name, as the connectors (080 DeployBC) do.</summary>
        private const int MAX_NAME_LENGTH = 30;

        public WebFormModel(FormularioDef pFrmDef, string pszPath)
        {
            FrmDef = pFrmDef;
            Path = pszPath;

            NameSpaces = new Dictionary<DeployBC.Namespace, string>();
            foreach (DeployBC.Namespace ns in Enum.GetValues(typeof(DeployBC.Namespace)))
                NameSpaces[ns] = DeployBC.GetNamespace(ns);

            string lszName = DeployBC.MakeValidFileName(pFrmDef.Nombre ?? string.Empty);
            if (lszName.Length > MAX_NAME_LENGTH)
                lszName = lszName.Substring(0, MAX_NAME_LENGTH);
            FileName = lszName + pFrmDef.IdFormulario;
            CleanFileName = DeployBC.MakeValidFileName(FileName).Replace(" ", string.Empty).Replace("-", string.Empty);
            FormName = "frm" + CleanFileName;

            FrmEx = new FormularioDefEx(pFrmDef.Nombre);
            int lnSec = 0;
            if (pFrmDef.Secciones != null)
                foreach (Seccion loSeccion in pFrmDef.Secciones)
                    FrmEx.Secciones.Add(BuildSeccion(loSeccion, ++lnSec));

            Entities = LoadEntities();
            RdAttributes = LoadRdAttributes();
        }

        public FormularioDef FrmDef { get; private set; }
        public FormularioDefEx FrmEx { get; private set; }
        public string Path { get; private set; }
        public string FileName { get; private set; }
        public string CleanFileName { get; private set; }
        public string FormName { get; private set; }
        public Dictionary<DeployBC.Namespace, string> NameSpaces { get; private set; }
        public List<Entity> Entities { get; private set; }
        public List<AtributoBE> RdAttributes { get; private set; }

        /// <summary>
        /// Wraps a section; every control in it (and in the sections of its grids) also goes into
        /// the flat FrmEx.Controles list.
        /// </summary>
        private SeccionEx BuildSeccion(Seccion poSeccion, int pnSec)
        {
            SeccionEx loSeccionEx = new SeccionEx(poSeccion.Nombre);
            if (poSeccion.Columnas == null)
                return loSeccionEx;

            foreach (Columna loColumna in poSeccion.Columnas)
            {
                ColumnaEx loColumnaEx = new ColumnaEx(loColumna.Nombre, loColumna.AnchoPorcentaje);
                if (loColumna.Controles != null)
                    foreach (Control loControl in loColumna.Controles)
                    {
                        ControlEx loControlEx = new ControlEx(loControl, pnSec);
                        loControlEx.Validacion = BuildValidacion(loControl.ValidacionControl);
                        FrmEx.Controles.Add(loControlEx);

                        Grilla loGrilla = loControl as Grilla;
                        if (loGrilla != null && loGrilla.Secciones != null)
                            foreach (Seccion loSubSeccion in loGrilla.Secciones)
                                loControlEx.Secciones.Add(BuildSeccion(loSubSeccion, pnSec));

                        loColumnaEx.Controles.Add(loControlEx);
                    }
                loSeccionEx.Columnas.Add(loColumnaEx);
            }
            return loSeccionEx;
        }

        /// <summary>
        /// The validation as the views write it into the control's attributes: the data type, the
        /// operator, and each compared value as a C# expression (a literal, a field of the view
        /// model's entity or an engine attribute).
        /// </summary>
        private static ValidacionEx BuildValidacion(Validacion poValidacion)
        {
            ValidacionEx loValidacionEx = new ValidacionEx();

            ValidacionComparacion loComparacion = poValidacion as ValidacionComparacion;
            if (loComparacion != null)
            {
                loValidacionEx.comparetype = loComparacion.TipoDato.ToString();
                loValidacionEx.compareoperator = loComparacion.Operador;
                loValidacionEx.comparevalueSource = GetValueSource(loComparacion.TipoComparacion, loComparacion.Valor, loComparacion.OrigenDatosTabla, loComparacion.AtributoCampo);
            }

            ValidacionRango loRango = poValidacion as ValidacionRango;
            if (loRango != null)
            {
                loValidacionEx.comparetype = loRango.TipoDato.ToString();
                loValidacionEx.minvalueSource = GetValueSource(loRango.TipoComparacionValorMinimo, loRango.ValorMinimo, loRango.OrigenDatosTablaMinimo, loRango.AtributoCampoMinimo);
                loValidacionEx.maxvalueSource = GetValueSource(loRango.TipoComparacionValorMaximo, loRango.ValorMaximo, loRango.OrigenDatosTablaMaximo, loRango.AtributoCampoMaximo);
            }

            ValidacionExpresionRegular loExpresion = poValidacion as ValidacionExpresionRegular;
            if (loExpresion != null)
                loValidacionEx.expresionRegular = loExpresion.Expresion;

            return loValidacionEx;
        }

        private static string GetValueSource(TipoDeComparacion peTipo, string pszValor, string pszTabla, string pszCampo)
        {
            switch (peTipo)
            {
                case TipoDeComparacion.PorCampoBaseDatos:
                    return string.Format("Model.{0}.{1}", pszTabla, pszCampo);
                case TipoDeComparacion.PorAtributoJalrevik:
                    return string.Format("Model.JalrevikAttributes.{0}", pszCampo);
                default:
                    return "\"" + (pszValor ?? string.Empty).Replace("\"", "\\\"") + "\"";
            }
        }

        /// <summary>
        /// One entity per table the form's own controls are bound to (grids and multi-select lists
        /// keep their rows in their own tables), with the table's fields from the data dictionary;
        /// a primary key related to an engine attribute is mapped to it (DbRdMaps).
        /// </summary>
        private List<Entity> LoadEntities()
        {
            List<Entity> llstEntities = new List<Entity>();
            foreach (ControlEx loControlEx in FrmEx.Controles)
            {
                Control loControl = loControlEx.Source;
                if (loControl.InsideGrid || loControl is Grilla || loControl is ComboMultiSelect
                    || loControl.OrigenDatos == null || !loControl.OrigenDatos.IdOrigenDatos.HasValue
                    || llstEntities.Any(e => e.PropertyName == loControl.OrigenDatos.OrigenDatos))
                    continue;

                Entity loEntity = new Entity(loControl.OrigenDatos.OrigenDatos);
                AtributoList loFields = AtributoBC.GetByParam(new AtributoBE { IdOrigenDeDatosTabla = loControl.OrigenDatos.IdOrigenDatos });
                if (loFields != null)
                    loEntity.Fields.AddRange(loFields);
                foreach (AtributoBE loField in loEntity.Fields)
                    if (loField.EsClavePrimaria == true && loField.IdAtributoRelacionado.HasValue && loField.IdAtributo.HasValue)
                        loEntity.DbRdMaps[loField.IdAtributo.Value] = loField.IdAtributoRelacionado.Value;
                llstEntities.Add(loEntity);
            }
            return llstEntities;
        }

        /// <summary>
        /// The engine attributes of the process whose activity shows the form; a form not yet
        /// saved (IdFormulario 0) belongs to no activity and has none.
        /// </summary>
        private List<AtributoBE> LoadRdAttributes()
        {
            List<AtributoBE> llstAttributes = new List<AtributoBE>();
            if (FrmDef.IdFormulario <= 0)
                return llstAttributes;

            ActividadBE loActividad = ActividadBC.GetByParam(new ActividadBE { IdFormulario = FrmDef.IdFormulario })
                .FirstOrDefault(a => a.IdProceso.HasValue);
            if (loActividad == null)
                return llstAttributes;

            AtributoList loAttributes = AtributoBC.GetByParam(new AtributoBE { IdProceso = loActividad.IdProceso, TipoAtributo = "Jalrevik" });
            if (loAttributes != null)
                llstAttributes.AddRange(loAttributes);
            return llstAttributes;
        }
    }
}
