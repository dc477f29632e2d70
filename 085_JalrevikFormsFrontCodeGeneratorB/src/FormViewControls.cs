namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Formulas;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion.Validaciones;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Text;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class FormViewControls : FormViewControlsBase
    {
        private List<string> lstDecimalTypes = new List<string> { "money", "decimal", "float", "number", "real", "smallmoney" };

        private int contadorGrid;

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write(" \r\n");
            return this.GenerationEnvironment.ToString();
        }

        #region ProcessControls

        private void ProcessControls(WebFormModel pModel, List<ControlEx> lstControls, ref bool bProcessArchivoAdjuntoCommon, bool bGrilla = false)
        {
            this.Write("    <div class=\"row top-buffer\">\r\n");
            Type ctrlType;
            foreach (ControlEx c in lstControls)
            {
                ctrlType = c.Source.GetType();
                if (ctrlType == typeof(ArchivoAdjunto))
                {
                    ProcessArchivoAdjunto((ArchivoAdjunto)c.Source, c.Id, ref bProcessArchivoAdjuntoCommon, bGrilla);
                }
                else if (ctrlType == typeof(Label))
                {
                    ProcessLabel((Label)c.Source, c.Id, lstControls.Count);
                }
                else if (ctrlType == typeof(TextBox))
                {
                    ProcessTextBox((TextBox)c.Source, c, bGrilla);
                }
                else if (ctrlType == typeof(Combo))
                {
                    ProcessCombo((Combo)c.Source, c, bGrilla);
                }
                else if (ctrlType == typeof(SelectorFecha))
                {
                    ProcessSelectorFecha((SelectorFecha)c.Source, c, bGrilla);
                }
                else if (ctrlType == typeof(Grilla))
                {
                    ProcessGrilla(pModel, c, c.Id, ref bProcessArchivoAdjuntoCommon);
                }
                else if (ctrlType == typeof(Busqueda))
                {
                    ProcessBusqueda((Busqueda)c.Source, c, bGrilla);
                }
                else if (ctrlType == typeof(ComboMultiSelect))
                {
                    ProcessComboMultiSelect((ComboMultiSelect)c.Source, c, bGrilla);
                }
                else if (ctrlType == typeof(CheckBox))
                {
                    ProcessCheckBox(pModel, (CheckBox)c.Source, c, bGrilla);
                }
            }
            this.Write("    </div>\r\n");
        }

        //##########################################################################################################################
        //##                                          M E T O D O   U T I L I T A R I O                                           ##
        //##########################################################################################################################
        private string GetValidationAttributes(ControlEx pCtrl)
        {
            string sResult = string.Empty;

            if (pCtrl.Source.ValidacionControl != null)
            {
                Type tpValidationControl = pCtrl.Source.ValidacionControl.GetType();

                if (tpValidationControl == typeof(ValidacionComparacion))
                {
                    sResult = string.Format(", comparetype = \"{0}\", compareoperator = \"{1}\", comparevalue = {2}", pCtrl.Validacion.comparetype, pCtrl.Validacion.compareoperator, pCtrl.Validacion.comparevalueSource);
                }
                else if (tpValidationControl == typeof(ValidacionRango))
                {
                    sResult = string.Format(", comparetype = \"{0}\", minvalue = {1}, maxvalue = {2}", pCtrl.Validacion.comparetype, pCtrl.Validacion.minvalueSource, pCtrl.Validacion.maxvalueSource);
                }
            }

            return sResult;
        }

        #endregion ProcessControls

        #region ProcessModalForms

        private void ProcessModalForms(List<ControlEx> lstControls)
        {
            foreach (ControlEx c in lstControls)
            {
                if (c.Source.GetType() == typeof(Busqueda))
                {
                    ProcessBusquedaModalForm((Busqueda)c.Source, c.Id);
                }

                //PROCESAR FORMS DE GRILLAS A PARTIR DE CONTROLES 
                if (c.Source.GetType() == typeof(Grilla))
                {
                    foreach (SeccionEx seccion in c.Secciones)
                    {
                        foreach (ColumnaEx columna in seccion.Columnas)
                        {
                            ProcessModalForms(columna.Controles);
                        }
                    }
                }
            }
        }

        //##########################################################################################################################
        //##                                          M E T O D O   U T I L I T A R I O                                           ##
        //##########################################################################################################################
        private string GetModelProperty(OrigenDeDatos pOrigenDeDatos)
        {
            if (pOrigenDeDatos.IdOrigenDatos == null)
            {
                // cuando el control pertenece a la entidad principal
                return string.Format("JalrevikAttributes.{0}", pOrigenDeDatos.AtributoCampo);
            }
            else
            {
                // cuando el control pertenece a otra entidad
                return string.Format("{0}.{1}", pOrigenDeDatos.OrigenDatos, pOrigenDeDatos.AtributoCampo);
            }
        }

        #endregion ProcessModalForms

        #region ProcessArchivoAdjunto

        private void ProcessArchivoAdjunto(ArchivoAdjunto adj, string pId, ref bool bProcessArchivoAdjuntoCommon, bool bGrilla = false)
        {
            this.Write("    <div class=\"row\">\r\n");

            if (!bProcessArchivoAdjuntoCommon)
            {
                bProcessArchivoAdjuntoCommon = true;
            }

            if (bGrilla)
            {
                this.Write("        @Html.Partial(\"_Attachments\", new ViewDataDictionary(ViewData) { { \"CtrlId\", \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\" }, {\"AttachmentsTitle\", \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(adj.Nombre));
                this.Write("\"} })\r\n");
            }
            else
            {
                this.Write("        @Html.Partial(\"_Attachments\", Model.");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(adj.OrigenDatos)));
                this.Write(", new ViewDataDictionary(ViewData) { { \"CtrlId\", \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\" }, {\"AttachmentsTitle\", \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(adj.Nombre));
                this.Write("\"} })\r\n        @Html.HiddenFor(m => m.");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(adj.OrigenDatos)));
                this.Write(")\r\n");
            }
            this.Write("    </div>\r\n");
        }

        #endregion ProcessArchivoAdjunto

        private void ProcessLabel(Label lbl, string pId, int piCtrlsCant)
        {
            this.Write("\t<div class=\"col-sm-");
            this.Write(this.ToStringHelper.ToStringWithCulture(12 / piCtrlsCant));
            this.Write("\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\">\r\n\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(lbl.Descripcion));
            this.Write("</label>\r\n\t</div>\r\n");
        }

        #region ProcessTextBox

        private void ProcessTextBox(TextBox tbx, ControlEx pCtrl, bool bGrilla = false)
        {
            if (tbx.MultiLinea)
            {
                this.Write("\t\t<div class=\"col-sm-2\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n\t\t\t<label class=\"control-label\">");
                this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
                this.Write("</label>\r\n\t\t</div>\r\n\t\t<div class=\"col-sm-10\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n");

                if (bGrilla)
                {
                    this.Write("            @Html.TextArea(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", null, 4, 14, new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", ");
                    if (tbx.MaxLength > 0)
                    {
                        this.Write("@maxlength=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(tbx.MaxLength));
                        this.Write("\",");
                    }
                    this.Write(" @class = \"form-control\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                else
                {
                    this.Write("\t\t\t@Html.TextAreaFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(tbx.OrigenDatos)));
                    this.Write(", 4, 14, new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", ");
                    if (tbx.MaxLength > 0)
                    {
                        this.Write("@maxlength=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(tbx.MaxLength));
                        this.Write("\",");
                    }
                    this.Write(" @class = \"form-control\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                this.Write("        </div>\t\t\t\t\t \r\n");
            }
            else
            {
                this.Write("\t\t<div class=\"col-sm-2\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n\t\t\t<label class=\"control-label\">");
                this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
                this.Write("</label>\r\n\t\t</div>\r\n\t\t<div class=\"col-sm-4\" data-group-key=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\">\r\n");

                if (bGrilla)
                {
                    this.Write("            @Html.TextBox(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", null, new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", ");
                    if (tbx.MaxLength > 0)
                    {
                        this.Write("@maxlength=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(tbx.MaxLength));
                        this.Write("\",");
                    }
                    this.Write(" @class = \"form-control\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                else
                {
                    this.Write("\t\t\t@Html.TextBoxFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(tbx.OrigenDatos)));
                    this.Write(", new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", ");
                    if (tbx.MaxLength > 0)
                    {
                        this.Write("@maxlength=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(tbx.MaxLength));
                        this.Write("\",");
                    }
                    this.Write(" @class = \"form-control\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                this.Write("        </div>                    \r\n");
            }
        }

        #endregion ProcessTextBox

        #region ProcessCombo

        private void ProcessCombo(Combo cmb, ControlEx pCtrl, bool bGrilla = false)
        {
            this.Write("\t\t<div class=\"col-sm-2\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.Nombre));
            this.Write("</label>\r\n        </div>\r\n\t\t<div class=\"col-sm-4\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n");

            if (!bGrilla)
            {
                if (cmb.TipoDeLista == TipoLista.ListaFija)
                {
                    this.Write("          @Html.DropDownListFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write(",\r\n                new SelectList(ViewBag.SelectList_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write(", \"Key\", \"Value\", Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write("),\r\n                string.Empty,\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n        ");
                }
                else if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey != System.Guid.Empty)
                {
                    this.Write("          @Html.DropDownListFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write(",\r\n                Enumerable.Empty<SelectListItem>(),\r\n                string.Empty,\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                else
                {
                    this.Write("          @Html.DropDownListFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write(",\r\n                new SelectList(ViewBag.SelectList_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write(", \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
                    this.Write("\", \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
                    this.Write("\", Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write("),\r\n                string.Empty,\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }

                if (cmb.SoloLectura)
                {
                    this.Write("            @Html.HiddenFor(m => m.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(cmb.OrigenDatos)));
                    this.Write(", new { id = \"hid");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\" })\r\n");
                }
            }
            else
            {
                if (cmb.TipoDeLista == TipoLista.ListaFija)
                {
                    this.Write("          @Html.DropDownList(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\",\r\n                new SelectList(ViewBag.SelectList_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write(", \"Key\", \"Value\"),\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                else if (cmb.ConfiguracionLista != null && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey != System.Guid.Empty)
                {
                    this.Write("          @Html.DropDownList(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\",\r\n                Enumerable.Empty<SelectListItem>(),\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                else
                {
                    this.Write("          @Html.DropDownList(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\",\r\n                new SelectList(ViewBag.SelectList_");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write(", \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
                    this.Write("\", \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
                    this.Write("\"),\r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-control selectpicker\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? ", @disabled=\"disabled\"" : ", data_live_search = true"));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write(" })\r\n");
                }
                this.Write("            @Html.Hidden(\"hid");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", null, new { id = \"hid");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" })\r\n");
            }
            this.Write("\t\t</div>\r\n");
        }

        #endregion ProcessCombo

        #region ProcessComboMultiSelect

        private void ProcessComboMultiSelect(ComboMultiSelect cmb, ControlEx pCtrl, bool bGrilla = false)
        {
            this.Write("\t\t<div class=\"col-sm-2\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.Nombre));
            this.Write("</label>\r\n        </div>\r\n\t\t<div class=\"col-sm-4\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n");

            string modelProperty = cmb.DestinoDatos.OrigenDatos + "List";
            if (!bGrilla)
            {
                if (cmb.TipoDeLista == TipoLista.ListaFija)
                {
                    if (!cmb.SoloLectura)
                    {
                        this.Write("            @Html.ListBoxFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(",\r\n                new MultiSelectList(ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(", \"Key\", \"Value\", Model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write("),\r\n                new { id = \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write("\", @class = \"form-control\" ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                        this.Write(", @style = \"width:100%\", data_actions_box = true })\r\n");
                    }
                    else
                    {
                        this.Write("            @Html.ListBoxFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(",\r\n                new MultiSelectList(ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(", \"Key\", \"Value\", Model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(", ((IEnumerable<KeyValuePair<string, string>>)ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(").ToList().ConvertAll(o => o.Key)),\r\n                new { id = \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write("\", @class = \"form-control\" ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                        this.Write(", @style = \"width:100%\" })\r\n");
                    }
                }
                else
                {
                    if (!cmb.SoloLectura)
                    {
                        this.Write("            @Html.ListBoxFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(",\r\n                new MultiSelectList(ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(", \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write("\", \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
                        this.Write("\", Model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write("),\r\n                new { id = \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write("\", @class = \"form-control\" ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                        this.Write(", @style = \"width:100%\", data_actions_box = true })          \r\n");
                    }
                    else
                    {
                        this.Write("            @Html.ListBoxFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(",\r\n                new MultiSelectList(ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(", \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write("\", \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
                        this.Write("\", Model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                        this.Write(", ((IEnumerable<dynamic>)ViewBag.SelectList_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write(").ToList().ConvertAll(o => o.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write(") ),\r\n                new { id = \"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                        this.Write("\", @class = \"form-control\" ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                        this.Write(", @style = \"width:100%\" })\r\n");
                    }
                }

                if (cmb.SoloLectura)
                {
                    this.Write("            @if (Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                    this.Write(" != null) {\r\n                for (int ij = 0; ij < Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                    this.Write(".Count; ij++) {\r\n                    @Html.HiddenFor(model => Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(modelProperty));
                    this.Write("[ij])\r\n                }\r\n            }\r\n");
                }
            }
            this.Write("            <label class=\"error\" id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("-error\" for=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" style=\"display:none\"></label>\r\n\t\t</div>\r\n");
        }

        #endregion ProcessComboMultiSelect

        #region ProcessCheckBox

        private void ProcessCheckBox(WebFormModel pModel, CheckBox chk, ControlEx pCtrl, bool bGrilla = false)
        {
            this.Write("        <div class=\"col-sm-6\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n");

            if (!bGrilla)
            {
                if (chk.OrigenDatos.IdOrigenDatos.HasValue)
                {
                    if (chk.SoloLectura)
                    {
                        this.Write("            @Html.HiddenFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                        this.Write(")\r\n");
                    }

                    foreach (Entity entity in pModel.Entities)
                    {
                        foreach (AtributoBE fields in entity.Fields)
                        {
                            if (chk.OrigenDatos.IdAtributoCampo == fields.IdAtributo)
                            {
                                if (fields.PermiteNulo.HasValue)
                                {
                                    if (fields.PermiteNulo.Value)
                                    {
                                        this.Write("            @Html.CheckBox(\"");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                                        this.Write("\", (Model.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                                        this.Write(".HasValue? Model.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                                        this.Write(".Value : false), \r\n                new { id = \"");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                                        this.Write("\", @class = \"form-check-input\" ");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(chk.SoloLectura ? ", @disabled=\"disabled\"" : string.Empty));
                                        this.Write(" ");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                                        this.Write("})\r\n");
                                        break;
                                    }
                                }

                                this.Write("            @Html.CheckBox(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                                this.Write("\", (Model.");
                                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                                this.Write("), \r\n                new { id = \"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                                this.Write("\", @class = \"form-check-input\" ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(chk.SoloLectura ? ", @disabled=\"disabled\"" : string.Empty));
                                this.Write(" ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                                this.Write("})\r\n");
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (chk.SoloLectura)
                    {
                        this.Write("            @Html.HiddenFor(m => m.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                        this.Write(")\r\n");
                    }
                    this.Write("            @Html.CheckBox(\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                    this.Write("\", (Model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(chk.OrigenDatos)));
                    this.Write(".ToLower() == \"true\"), \r\n                new { id = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                    this.Write("\", @class = \"form-check-input\" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(chk.SoloLectura ? ", @disabled=\"disabled\"" : string.Empty));
                    this.Write(" ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                    this.Write("})\r\n");
                }
            }
            else
            {
                this.Write("            @Html.CheckBox(\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", new { id = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", @class = \"form-check-input\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(chk.SoloLectura ? ", @disabled=\"disabled\"" : string.Empty));
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write("})\r\n");
            }
            this.Write("        <label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(chk.Nombre));
            this.Write("</label>\r\n        </div>\r\n");
        }

        #endregion ProcessCheckBox

        #region ProcessSelectorFecha

        private void ProcessSelectorFecha(SelectorFecha dt, ControlEx pCtrl, bool bGrilla = false)
        {
            this.Write("\t\t<div class=\"col-sm-2\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t\t<label class=\"control-label\" id=\"lbl");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(dt.Nombre));
            this.Write("</label>\r\n        </div>\r\n\t\t<div class=\"col-sm-4\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" id=\"div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n");

            if (bGrilla)
            {
                this.Write("            @Html.TextBox(\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", null, \"{0:d}\", new { id = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", @class = \"form-control dateForms\", maxlength = \"10\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(dt.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write(" })\r\n");
            }
            else
            {
                this.Write("            @Html.TextBoxFor(m => m.");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(dt.OrigenDatos)));
                this.Write(", \"{0:d}\", new { id = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", @class = \"form-control dateForms\", autocomplete = \"off\", maxlength = \"10\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(dt.SoloLectura ? ", @readonly=\"true\", tabindex=\"-1\"" : string.Empty));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write(" })\r\n");
            }
            this.Write("\t\t</div>\t\t\r\n");
        }

        #endregion ProcessSelectorFecha

        #region ProcessGrilla

        private void ProcessGrilla(WebFormModel pModel, ControlEx pGridEx, string pId, ref bool bProcessArchivoAdjuntoCommon)
        {
            Grilla pGrilla = (Grilla)pGridEx.Source;

            contadorGrid = contadorGrid + 1;

            this.Write("  @Html.Hidden(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
            this.Write("List\", null, new {id = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
            this.Write("List\"})\r\n    <div class=\"col-sm-12\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\">\r\n        <table id=\"table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
            this.Write("\" class=\"table table-hover dt-responsive\" cellspacing=\"0\" width=\"100%\">\r\n            <thead>\r\n                <tr>\r\n");

            for (int i = 0; i < pGrilla.CamposMostrarEnGrilla.Count; i++)
            {
                this.Write("                    <th>");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.CamposMostrarEnGrilla[i].NombreCampo));
                this.Write("</th>\r\n");
            }

            if (!String.IsNullOrEmpty(pGrilla.DestTableName))
            {
                this.Write("                    <th></th>\r\n");
            }

            this.Write("                </tr>\r\n            </thead>\r\n            <tbody></tbody>\r\n");

            if (pGrilla.CamposMostrarEnGrilla.Any(x => x.EsTotalizador))
            {
                this.Write("\t\r\n            <tfoot align=\"right\">\r\n                <tr>\r\n");

                for (int i = 0; i < pGrilla.CamposMostrarEnGrilla.Count; i++)
                {
                    this.Write("\t\t\t\t    <th></th>\r\n");
                }

                if (!String.IsNullOrEmpty(pGrilla.DestTableName))
                {
                    this.Write("                    <th></th>\r\n");
                }

                this.Write("                </tr>\r\n            </tfoot>\r\n");
            }

            this.Write("        </table>\r\n    </div>\r\n    </div>\r\n\t\r\n\t<div class=\"row\">\r\n");

            //GENERAR DIV DIALOG MODAL PARA FORM
            if (!String.IsNullOrEmpty(pGrilla.DestTableName))
            {
                this.Write("    <div class=\"modal fade\" id=\"mdl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("\" tabindex=\"-1\" role=\"dialog\" aria-hidden=\"true\" onkeypress=\"return event.keyCode != 13;\" data-backdrop=\"static\" data-keyboard=\"false\">\r\n     <div class=\"modal-dialog modal-lg\" role=\"document\">\r\n      <div class=\"modal-content\">\r\n       <div class=\"modal-body\">\r\n        <div class=\"panel panel-default\" id=\"pnl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("\">\r\n\r\n");

                string modalTitle = pGrilla.Tabla;
                if (pGrilla.Secciones != null && pGrilla.Secciones.Count > 0)
                {
                    modalTitle = pGrilla.Secciones[0].Nombre;
                }

                this.Write("\t\t    <div class=\"panel-heading\">");
                this.Write(this.ToStringHelper.ToStringWithCulture(modalTitle));
                this.Write("</div>\r\n\t\t\t<div class=\"panel-body\">\r\n\t\t\t    @Html.Hidden(\"hdn");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("RowIdx\", null, new { id = \"hdn");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("RowIdx\"})\r\n");

                foreach (SeccionEx seccion in pGridEx.Secciones)
                {
                    foreach (ColumnaEx columna in seccion.Columnas)
                    {
                        ProcessControls(pModel, columna.Controles, ref bProcessArchivoAdjuntoCommon, true);
                    }
                }

                this.Write("\t\t\t</div>\r\n        </div>\r\n       </div>\r\n       <div class=\"modal-footer\">\r\n           <button type=\"button\" class=\"btn btn-success btn-sm\" onclick=\"Save");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("($('#table");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("'), $('#hdn");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("RowIdx').val());\">Guardar</button>\r\n           <button type=\"button\" class=\"btn btn-default btn-sm\" onclick=\"$('#mdl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("').modal('hide'); return false;\">Cerrar</button>\r\n       </div>\r\n      </div>\r\n     </div>\r\n    </div>\r\n");
            }
        }

        #endregion ProcessGrilla

        #region ProcessBusqueda

        private void ProcessBusqueda(Busqueda bus, ControlEx pCtrl, bool bGrilla = false)
        {
            this.Write("\t<div class=\"col-sm-2\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t<label id=\"lbl");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(bus.Nombre));
            this.Write("</label>\t\r\n\t</div>\r\n\t<div class=\"col-sm-4\" data-group-key=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t<div class=\"input-group\">\r\n");

            if (bGrilla)
            {
                this.Write("\t\t\t@Html.TextBox(\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", null, new { id = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", @class = \"form-control\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write(" })\r\n\t\t\t@Html.Hidden(\"hid");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", null, new {id = \"hid");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\"})\r\n");
            }
            else
            {
                this.Write("            @Html.TextBox(\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", Model.");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(bus.OrigenDatos)));
                this.Write(", new { id = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\", @class = \"form-control\" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetValidationAttributes(pCtrl)));
                this.Write(" })\r\n\t\t\t@Html.HiddenFor(m => m.");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(bus.OrigenDatos)));
                this.Write(", new { id = \"hid");
                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
                this.Write("\" })\r\n");
            }
            this.Write("\t\t\t<div class=\"input-group-btn\">\r\n\t\t\t\t<button type=\"button\" class=\"btn btn-default\" data-role=\"none\" data-toggle=\"modal\" data-target=\"#div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\">\r\n\t\t\t\t\t<i class=\"fa fa-search\"></i>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n\t\t</div>\r\n        <label id=\"lblInfo");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" class=\"control-label label-busqueda\"></label>\r\n\t\t<label id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("-error\" class=\"error\" for=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\" style=\"display:none\"></label>\r\n\t</div>\r\n");
        }

        private void ProcessBusquedaModalForm(Busqueda bus, string pId)
        {
            this.Write("    <!-- modal -->\r\n    <div id=\"div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"modal fade modal-dialog-80p\" role=\"dialog\">\r\n        <div class=\"modal-dialog\" style=\"width: 50%; height: 80%; margin-top: 100px; margin-bottom: 0px;\">\r\n            <div class=\"modal-content\" style=\"height: 80%;\">\r\n                <div class=\"modal-header\">\r\n                    <button type=\"button\" class=\"close\" data-dismiss=\"modal\">\r\n                        <span aria-hidden=\"true\">&times;</span>\r\n                    </button>\r\n                    <h4 class=\"modal-title\">@Resources.Resource.lblSearchTitle</h4>\r\n                </div>\r\n                <div class=\"modal-body\" style=\"max-height: 77%; overflow-y: auto;\">\r\n                    <table id=\"table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"table table-hover dt-responsive\" cellspacing=\"0\" width=\"100%\">\r\n                        <thead>\r\n                            <tr>\r\n");

            for (int i = 0; i < bus.CamposMostrarEnBusqueda.Count; i++)
            {
                this.Write("                                <th>");
                this.Write(this.ToStringHelper.ToStringWithCulture(bus.CamposMostrarEnBusqueda[i].NombreCampo));
                this.Write("</th>\r\n");
            }

            this.Write("                            </tr>\r\n                        </thead>\r\n                        <tbody style=\"cursor: pointer;\" />\r\n                    </table>\r\n                </div>\r\n                <div class=\"modal-footer\" style=\"margin-bottom: 0px; padding-bottom: 0px;\">\r\n                    <button type=\"button\" class=\"btn btn-default btn-custom\" onclick='table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_selected(); return false;'>\r\n                        <span class=\"glyphicon glyphicon-ok\"></span>\r\n                        @Resources.Resource.btnSeleccionar\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
        }

        #endregion ProcessBusqueda

        #region ProcessSectionControlsHead

        private void ProcessSectionControlsHead(SeccionEx pSeccion, WebFormModel pModel)
        {
            this.Write("    <script type=\"text/javascript\">\r\n");
            foreach (ColumnaEx columna in pSeccion.Columnas)
            {
                foreach (ControlEx ctrl in columna.Controles)
                {
                    if (ctrl.Source.GetType() == typeof(Grilla) && ctrl.Source.InsideGrid == false) //PROCESAR DE TODA LA GRILLA INCLUYENDO CONTROLES INTERNOS
                    {
                        ProcessGrillaFunctions(0, ctrl, null);
                    }
                }
            }

            this.Write("\t    $().ready(function() {\r\n");

            List<Guid> lstkeyListaDesplegablePadreDefinidos = new List<Guid>();

            ProcessSectionControlHeadReady(pSeccion, pModel, lstkeyListaDesplegablePadreDefinidos);

            contadorGrid = 0;

            this.Write("\t    });\r\n");

            ProcessSectionControlHeadPosReady(pSeccion, pModel);

            this.Write("    </script>\r\n");
        }

        #endregion ProcessSectionControlsHead

        #region ProcessSectionControlHeadReady

        private void ProcessSectionControlHeadReady(SeccionEx pSeccion, WebFormModel pModel, List<Guid> lstKeyListaDesplegablePadreDefinidos)
        {
            foreach (ColumnaEx columna in pSeccion.Columnas)
            {
                foreach (ControlEx ctrl in columna.Controles)
                {
                    Type ctrlType = ctrl.Source.GetType();
                    if (ctrlType == typeof(SelectorFecha) && ctrl.Source.InsideGrid == false)
                    {
                        ProcessSelectorFechaHead((SelectorFecha)ctrl.Source, ctrl.Id);
                    }
                    else if (ctrlType == typeof(ComboMultiSelect))
                    {
                        if (ctrl.Source.InsideGrid == false)
                        {
                            ProcessComboMultiSelectHead((ComboMultiSelect)ctrl.Source, ctrl.Id);
                        }
                    }
                    else if (ctrlType == typeof(Busqueda))
                    {
                        ProcessBusquedaReadyHead((Busqueda)ctrl.Source, ctrl.Id, pModel);
                    }
                    else if (ctrlType == typeof(Grilla))
                    {
                        if (ctrl.Source.InsideGrid == false)
                        { //PROCESAR DE TODA LA GRILLA INCLUYENDO CONTROLES INTERNOS
                            ProcessGrillaInitialisation((Grilla)ctrl.Source, "@Html.Raw(Model." + ((Grilla)ctrl.Source).Tabla + "List)");
                        }

                        if (ctrl.Secciones != null && ctrl.Secciones.Count > 0)
                        {
                            ProcessSectionControlHeadReady(ctrl.Secciones[0], pModel, lstKeyListaDesplegablePadreDefinidos);
                        }
                    }
                    else if (ctrlType == typeof(TextBox))
                    {
                        TextBox txtTarget = (TextBox)ctrl.Source;
                        if (txtTarget.Formula != null)
                        {
                            ProcessFormulaEvents(txtTarget, ctrl.Id, pModel);
                        }
                    }
                    else if (ctrlType == typeof(Combo))
                    {
                        ProcessComboHead((Combo)ctrl.Source, ctrl.Id, pModel);
                    }

                    //visibilidad condicionada
                    if (ctrl.Source.VisibilidadCondicionada != null && ctrl.Source.VisibilidadCondicionada.keyListaDesplegablePadre != Guid.Empty)
                    {
                        Guid key = ctrl.Source.VisibilidadCondicionada.keyListaDesplegablePadre;

                        if (!lstKeyListaDesplegablePadreDefinidos.Contains(key))
                        {
                            foreach (ControlEx target in pModel.FrmEx.Controles)
                            { // obtener el objeto combo del cual depende la visibilidad del control
                                if (target.Source.Key == key)
                                {
                                    this.Write("        $(\"#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                                    this.Write("\").change(function() {\r\n            verifyControlsVisibility_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                                    this.Write("(this.value);\r\n        });\r\n\t\t$(\"#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                                    this.Write("\").change();\r\n");

                                    lstKeyListaDesplegablePadreDefinidos.Add(key);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            List<string> lstTargets = new List<string>();
            foreach (ColumnaEx columna in pSeccion.Columnas)
            {
                foreach (ControlEx ctrl in columna.Controles)
                {
                    if (ctrl.Source.GetType() == typeof(Combo))
                    {
                        Combo pCombo = (Combo)ctrl.Source;

                        if (pCombo.ConfiguracionLista != null && pCombo.ConfiguracionLista.ListaDinamica != null && pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
                        {
                            foreach (ControlEx target in pModel.FrmEx.Controles)
                            {
                                if (target.Source.Key == pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey && target.Source.GetType() == typeof(Combo))
                                {
                                    Combo parentCombo;
                                    parentCombo = (Combo)target.Source;

                                    if (parentCombo.ConfiguracionLista != null && parentCombo.ConfiguracionLista.ListaDinamica != null && parentCombo.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
                                    {
                                        if (lstTargets.Contains(target.Id))
                                        {
                                            break;
                                        }

                                        lstTargets.Add(target.Id);

                                        this.Write("        $(\"#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                                        this.Write("\").trigger(\"change\");\r\n");

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion ProcessSectionControlHeadReady

        #region ProcessSectionControlHeadPosReady

        private void ProcessSectionControlHeadPosReady(SeccionEx pSeccion, WebFormModel pModel)
        {
            foreach (ColumnaEx columna in pSeccion.Columnas)
            {
                foreach (ControlEx ctrl in columna.Controles)
                {
                    Type ctrlType = ctrl.Source.GetType();
                    if (ctrlType == typeof(Busqueda))
                    {
                        // generar formulación de control formulado Busqueda
                        ProcessBusquedaHead((Busqueda)ctrl.Source, ctrl.Id, pModel);
                    }
                    else if (ctrlType == typeof(TextBox))
                    {
                        // generar formulación de control formulado TextBox
                        TextBox txtTarget = (TextBox)ctrl.Source;
                        if (txtTarget.Formula != null)
                        {
                            ProcessFormulaFunctionDefinition(txtTarget, ctrl.Id, pModel);
                        }
                    }
                    else if (ctrlType == typeof(Combo))
                    {
                        // generar visibilidad condicionada de control
                        ProcessVisibilidadCondicionadaFunctionDefinition((Combo)ctrl.Source, ctrl.Id, pModel);
                    }
                    // si la seccion contiene grillas internas llama a ProcessSectionControlHeadPosReady recursivamente
                    else if (ctrlType == typeof(Grilla))
                    {
                        if (ctrl.Secciones != null && ctrl.Secciones.Count > 0)
                        {
                            ProcessSectionControlHeadPosReady(ctrl.Secciones[0], pModel);
                        }
                    }
                }
            }
        }

        #endregion ProcessSectionControlHeadPosReady

        #region ProcessControlsHead

        private void ProcessControlsHead(WebFormModel pModel)
        {
            this.Write("    <script type=\"text/javascript\">\r\n");
            bool bControlGrilla = false;
            foreach (ControlEx ctrl in pModel.FrmEx.Controles)
            {
                if (ctrl.Source.GetType() == typeof(Grilla) && ctrl.Source.InsideGrid == false)
                { //PROCESAR DE TODA LA GRILLA INCLUYENDO CONTROLES INTERNOS 
                    bControlGrilla = true;
                }
            }

            if (bControlGrilla)
            {
                this.Write("   function DeleteRow(tbl, btn) {\r\n            tbl.DataTable().row($(btn).parents('tr')).remove().draw(false);\r\n        }  \r\n\r\n        function sendForm() {\r\n");
                foreach (ControlEx ctrl in pModel.FrmEx.Controles)
                {
                    if (ctrl.Source.GetType() == typeof(Grilla) && ctrl.Source.InsideGrid == false)
                    { //PROCESAR DE TODA LA GRILLA INCLUYENDO CONTROLES INTERNOS
                        Grilla pGrilla = (Grilla)ctrl.Source;
                        this.Write("          $('#");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                        this.Write("List').val(JSON.stringify($('#table");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                        this.Write("').DataTable().data().toArray()));\r\n");
                    }
                }
                this.Write("      }\r\n");
            }
            this.Write("\t    $().ready(function() {\r\n            moment.locale('es');\r\n            numeral.locale('es');\r\n");
            if (HayValidaciones(pModel.FrmEx.Controles))
            {
                this.Write("\t  $('form').validate({\r\n\t\trules: {");

                StringBuilder builder = new StringBuilder();
                StringBuilder builder2 = new StringBuilder();
                foreach (ControlEx ctrl in pModel.FrmEx.Controles)
                {
                    builder.Clear();
                    string sTipoDato;
                    bool bExpresionRegular = false;

                    if (ctrl.Source.Required())
                    {
                        builder.Append(" required: true,");
                    }
                    if (ctrl.Source.ValidacionControl != null)
                    {
                        Type validationControlType = ctrl.Source.ValidacionControl.GetType();
                        if (validationControlType == typeof(ValidacionComparacion))
                        {
                            builder.Append(" compare: true,");
                        }
                        else if (validationControlType == typeof(ValidacionRango))
                        {
                            builder.Append(" rango: true,");
                        }
                        else if (validationControlType == typeof(ValidacionExpresionRegular))
                        {
                            builder.Append(" regex: \"" + (ctrl.Validacion.expresionRegular ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",");
                            bExpresionRegular = true;
                        }
                    }

                    Type ctrlType = ctrl.Source.GetType();

                    if (ctrlType == typeof(Busqueda))
                    {
                        if (((Busqueda)ctrl.Source).IsNumeric())
                        {
                            builder.Append(" number: true,");
                        }
                        else if (((Busqueda)ctrl.Source).IsDate())
                        {
                            builder.Append(" argentinianDate: true,");
                        }
                    }
                    else if (ctrlType == typeof(ComboMultiSelect))
                    {
                        if (((ComboMultiSelect)ctrl.Source).Requerido)
                        {
                            builder.Append(" required: true,");
                        }
                    }
                    else if (ctrl.Source.OrigenDatos != null && !bExpresionRegular)
                    {
                        if (ctrl.Source.OrigenDatos.IsNumeric())
                        {
                            builder.Append(" numero: true,");
                        }
                        else if (ctrl.Source.OrigenDatos.IsDate())
                        {
                            builder.Append(" argentinianDate: true,");
                        }
                    }

                    sTipoDato = builder.ToString();
                    if (!String.IsNullOrEmpty(sTipoDato) && ctrl.Source.OrigenDatos != null && !string.IsNullOrWhiteSpace(ctrl.Source.OrigenDatos.OrigenDatos) && !string.IsNullOrWhiteSpace(ctrl.Source.OrigenDatos.AtributoCampo))
                    {
                        string Origen_AtributoCampo = string.Empty;
                        if (ctrlType == typeof(Busqueda))
                        {
                            Origen_AtributoCampo = ctrl.Id;
                        }
                        else if (ctrlType == typeof(ComboMultiSelect))
                        {
                            ComboMultiSelect multiSelectSource = (ComboMultiSelect)ctrl.Source;
                            if (multiSelectSource.DestinoDatos != null && !String.IsNullOrEmpty(multiSelectSource.DestinoDatos.OrigenDatos))
                            {
                                Origen_AtributoCampo = multiSelectSource.DestinoDatos.OrigenDatos + "List";
                            }
                        }
                        else
                        {
                            Origen_AtributoCampo = ctrl.Source.InsideGrid ? ctrl.Id : GetModelProperty(ctrl.Source.OrigenDatos);
                        }

                        sTipoDato = Environment.NewLine + new string(' ', 18) + "'" + Origen_AtributoCampo + "': {" + sTipoDato;
                        sTipoDato = sTipoDato.TrimEnd(',');
                        sTipoDato += " },"; //end Origen_AtributoCampo
                        builder2.Append(sTipoDato);
                    }
                }

                this.Write(this.ToStringHelper.ToStringWithCulture(builder2.ToString().TrimEnd(',')));
                this.Write("\r\n\t\t} //end validation rules\r\n\r\n\t  });\r\n");
            }
            this.Write("\t});\r\n    \r\n    function CancelClick()\r\n    {\r\n        $('form').validate().cancelSubmit = true;\r\n    }\r\n  </script>\r\n");
        }

        #region Validacion helper methods
        private bool HayValidaciones(List<ControlEx> lstCtrls)
        {
            bool bResult = false;
            foreach (ControlEx ctrl in lstCtrls)
            {
                if (ctrl.Source.Required() || ctrl.Source.ValidacionControl != null)
                {
                    bResult = true;
                    break;
                }

                if (ctrl.Source.OrigenDatos != null && !string.IsNullOrEmpty(ctrl.Source.OrigenDatos.TipoDato))
                {
                    if (ctrl.Source.OrigenDatos.IsNumeric() || ctrl.Source.OrigenDatos.IsDate())
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }

        private bool HayGrillas(List<ControlEx> lstCtrls)
        {
            bool bResult = false;

            foreach (ControlEx ctrl in lstCtrls)
            {
                if (ctrl.Source.GetType() == typeof(Grilla) && ctrl.Source.InsideGrid == false)
                {
                    bResult = true;
                    break;
                }
            }
            return bResult;
        }
        #endregion Validacion helper methods

        private void ProcessComboMultiSelectHead(ComboMultiSelect cbo, string pId)
        {
            this.Write("   $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").select2({ closeOnSelect: false, dropdownAdapter: $.fn.select2.amd.require(\"SelectAllAdapter\") }); \r\n");
            if (cbo.SoloLectura)
            {
                this.Write("   $(\"#");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\").prop(\"disabled\", true); \r\n");
            }
        }

        private void ProcessSelectorFechaHead(SelectorFecha dateSel, string pId)
        {
            if (!dateSel.SoloLectura)
            {
                this.Write("\t    // datepicker\r\n        if ($(\"#");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\").val() === '1/1/0001')\r\n            $(\"#");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\").val('');\r\n\t    $(\"#");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("\").datepicker({\r\n            container: '#div");
                this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                this.Write("',\r\n\t        language: 'es'\r\n\t        //Borrar la siguiente línea para ver el calendario en ingles.\r\n\t        ,format: 'dd/mm/yyyy'\r\n\t    });\r\n");
                if (!String.IsNullOrWhiteSpace(dateSel.DefaultValue) && dateSel.DefaultValue.Trim().ToUpper() == "HOY")
                {
                    this.Write("        if (!$(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write("\").val())\r\n            $(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write("\").datepicker(\"setDate\", new Date());\r\n");
                }
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(dateSel.DefaultValue) && dateSel.DefaultValue.Trim().ToUpper() == "HOY")
                {
                    this.Write("        if (!$(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write("\").val() || $(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write("\").val() === '1/1/0001') {\r\n");
                    this.Write("        var dtNow");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write(" = new Date();\r\n        $(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write("\").val(dtNow");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write(".getDate().toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + (dtNow");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write(".getMonth() + 1).toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + dtNow");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                    this.Write(".getFullYear());\r\n        }\r\n");
                }
            }
        }

        private void ProcessBusquedaHead(Busqueda bus, string pId, WebFormModel pModel)
        {
            this.Write("    function table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_selected() {\r\n        var selectedData = $('#table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("').DataTable().rows('.selected').data();\r\n\r\n        if (selectedData.length > 0) {\r\n            $(\"#lblInfo");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").text(selectedData[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(bus.CampoMostrar));
            this.Write(");\r\n            $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").val(selectedData[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(bus.CampoFiltro));
            this.Write(");\r\n            $(\"#hid");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").attr(\"value\", selectedData[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(bus.CampoValor));
            this.Write(");\r\n            ");
            ProcessBusquedaHeadControlesRelacionados(pModel, bus);
            this.Write("\r\n            $('#div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("').modal('hide');\r\n        }\r\n        else {\r\n            alert('@Resources.Resource.msgRequiredRowSelected');\r\n        }\r\n    }\r\n");
        }

        #endregion ProcessControlsHead

        #region ProcessVisibilidadCondicionadaFunctionDefinition

        private void ProcessVisibilidadCondicionadaFunctionDefinition(Combo pCombo, string pId, WebFormModel pModel)
        {
            bool firstTime = true;
            bool IsCheckboxTarget = false;

            foreach (ControlEx target in pModel.FrmEx.Controles)
            {
                if (target.Source.VisibilidadCondicionada != null && target.Source.VisibilidadCondicionada.keyListaDesplegablePadre == pCombo.Key)
                {
                    IsCheckboxTarget = (target.Source.GetType() == typeof(ArchivoAdjunto)); //en este caso la condición aplica sobre la fila, no el campo 

                    if (firstTime)
                    {
                        this.Write("\r\n    function verifyControlsVisibility_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write("(pValue) {\r\n        var bShow;\r\n        var sValues = \"\";\r\n");

                        firstTime = false;
                    }

                    this.Write("        // ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                    this.Write("\r\n        bShow = false;\r\n        sValues = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Source.VisibilidadCondicionada.ValorVisible));
                    this.Write("\";\r\n        if (sValues) {\r\n            var aValues = sValues.split('|');\r\n            for(var i = 0; i < aValues.length; i++) {\r\n                if (pValue == aValues[i]) {\r\n                    bShow = true;\r\n                    break;\r\n                }\r\n            }\r\n            if (bShow) {\r\n                $(\"div[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(IsCheckboxTarget ? "atableFileUpload_" : string.Empty));
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                    this.Write("']\").each(function() { $(this).show(); });\r\n            } else {\r\n                $(\"div[data-group-key='");
                    this.Write(this.ToStringHelper.ToStringWithCulture(IsCheckboxTarget ? "atableFileUpload_" : string.Empty));
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                    this.Write("']\").each(function() { $(this).hide(); });\r\n            }\r\n        }\r\n");
                }
            }

            if (!firstTime)
            {
                // cierre de la función abierta en el foreach anterior
                this.Write("    }\r\n");
            }
        }

        #endregion ProcessVisibilidadCondicionadaFunctionDefinition

        #region ProcessFormulaFunctionDefinition

        private void ProcessFormulaFunctionDefinition(TextBox pTxtTarget, string pTargetId, WebFormModel pModel)
        {
            if (pTxtTarget.Formula != null)
            {
                Type formulaType = pTxtTarget.Formula.GetType();

                if (formulaType == typeof(FormulaControles))
                {
                    FormulaControles pForm = (FormulaControles)pTxtTarget.Formula;
                    if (pForm != null && pForm.ControlA_Key != Guid.Empty)
                    {
                        string Source_Control_A = null;
                        string Source_Control_B = null;
                        foreach (ControlEx target in pModel.FrmEx.Controles)
                        { // obtener id de los controles fuente
                            if (target.Source.Key == pForm.ControlA_Key)
                            {
                                Source_Control_A = target.Id;
                            }
                            if (target.Source.Key == pForm.ControlB_Key)
                            {
                                Source_Control_B = target.Id;
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(Source_Control_A))
                        {
                            string sOperator = string.Empty;

                            switch (pForm.Operador)
                            {
                                case TipoDeOperador.Resta:
                                    sOperator = "-";
                                    break;
                                case TipoDeOperador.Multiplicacion:
                                    sOperator = "*";
                                    break;
                                case TipoDeOperador.Division:
                                    sOperator = "/";
                                    break;
                                default:
                                    sOperator = "+";
                                    break;
                            }

                            this.Write("\r\n    function calculateValue_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("()\r\n    {\r\n        var o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write(" = $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write("\");\r\n        var o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write(" = $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write("\");\r\n        var o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write(" = $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("\");\r\n\r\n        if (o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write(".length > 0 && o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write(".length > 0 && o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write(".length > 0) {\r\n            if ($.isNumeric(o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write(".val()) &&  $.isNumeric(o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write(".val())) {\r\n");
                            if (pForm.Operador == TipoDeOperador.Division)
                            {
                                this.Write("                if (Number(o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                                this.Write(".val()) == 0)\r\n                    return;\r\n\r\n");
                            }
                            this.Write("                o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write(".val(Number(o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write(".val()) ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(sOperator));
                            this.Write(" Number(o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write(".val()));\r\n                o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write(".trigger(\"change\");\r\n            }\r\n        }\r\n    }\r\n");
                        }
                    }
                }
                else if (formulaType == typeof(FormulaValorFijo))
                {
                    FormulaValorFijo pForm = (FormulaValorFijo)pTxtTarget.Formula;
                    if (pForm != null && pForm.ControlA_Key != Guid.Empty)
                    {
                        string Source_Control_A = null;
                        foreach (ControlEx target in pModel.FrmEx.Controles)
                        { // obtener id de los controles fuente
                            if (target.Source.Key == pForm.ControlA_Key)
                            {
                                Source_Control_A = target.Id;
                                break;
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(Source_Control_A))
                        {
                            string sOperator = string.Empty;

                            switch (pForm.Operador)
                            {
                                case TipoDeOperador.Resta:
                                    sOperator = "-";
                                    break;
                                case TipoDeOperador.Multiplicacion:
                                    sOperator = "*";
                                    break;
                                case TipoDeOperador.Division:
                                    sOperator = "/";
                                    break;
                                default:
                                    sOperator = "+";
                                    break;
                            }

                            this.Write("\r\n    function calculateValue_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("()\r\n    {\r\n");
                            if (pForm.Operador != TipoDeOperador.Division || pForm.Valor != decimal.Zero)
                            {
                                this.Write("        var o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                                this.Write(" = $(\"#");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                                this.Write("\");\r\n        var o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                                this.Write(" = $(\"#");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                                this.Write("\");\r\n\r\n        if (o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                                this.Write(".length > 0 && o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                                this.Write(".length > 0) {\r\n            if ($.isNumeric(o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                                this.Write(".val())) {\r\n                o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                                this.Write(".val(Number(o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                                this.Write(".val()) ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(sOperator));
                                this.Write(" ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pForm.Valor));
                                this.Write(");\r\n                o");
                                this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                                this.Write(".trigger(\"change\");\r\n            }\r\n        }\r\n");
                            }
                            this.Write("    }\r\n");
                        }
                    }
                }
            }
        }

        #endregion ProcessFormulaFunctionDefinition

        #region ProcessGrillaInitialisation

        private void ProcessGrillaInitialisation(Grilla pGrilla, string parameters)
        {
            this.Write("            $(\"#table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
            this.Write("\").DataTable().clear();\r\n        $(\"#table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
            this.Write("\").DataTable({\r\n\t\t\t\"paging\": true,\r\n            \"info\": true,\r\n\t\t\t\"destroy\": true,\r\n            \"searching\": ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.CamposMostrarEnGrilla.Any(x => x.EsFiltro).ToString().ToLower()));
            this.Write(",\r\n            \"lengthChange\": false,\r\n            \"processing\": true,\r\n            \"data\" : ");
            this.Write(this.ToStringHelper.ToStringWithCulture(parameters));
            this.Write(",\r\n            \"columns\": [\r\n");
            for (int i = 0; i < pGrilla.CamposMostrarEnGrilla.Count; i++)
            {
                this.Write("            {\r\n");
                string tipoDato = pGrilla.CamposMostrarEnGrilla[i].TipoDato;
                if (tipoDato == "datetime" || tipoDato == "smalldatetime" || tipoDato == "date")
                {
                    this.Write("                \"render\": function (value) { if (value && moment(value).isValid()) { return moment(value).format(\"DD/MM/YYYY\"); }\t},\r\n");
                }
                else if (tipoDato == "bit")
                {
                    this.Write("                \"render\": function (data, type, row) { return (data == true || data == \"true\") ? '<span class=\"glyphicon glyphicon-ok\"></span>' : '<span class=\"glyphicon glyphicon-remove\"></span>'; },\r\n");
                }
                else if (lstDecimalTypes.Contains(tipoDato))
                {
                    this.Write("                \"render\": function(value) { if (value) { return numeral(value).format(\"0.00[00000000]\"); } },\r\n");
                }
                this.Write("                \"data\": \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.CamposMostrarEnGrilla[i].NombreCampo));
                this.Write("\",\r\n                \"searchable\": ");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.CamposMostrarEnGrilla[i].EsFiltro.ToString().ToLower()));
                this.Write(",\r\n                \"visible\": ");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.CamposMostrarEnGrilla[i].EsCampoMostrar.ToString().ToLower()));
                this.Write(",\r\n                defaultContent: \"\"\r\n            }");
                this.Write(this.ToStringHelper.ToStringWithCulture(i < pGrilla.CamposMostrarEnGrilla.Count - 1 ? "," : ""));
                this.Write("\r\n");
            }

            if (!String.IsNullOrEmpty(pGrilla.DestTableName))
            {
                this.Write("            ,{\r\n                width: 150, className: \"text-center\", data: null, sortable: false,\r\n                render: function (data, type, row, meta) {\r\n");
                if (pGrilla.TablaDestinoBajas && pGrilla.TablaDestinoModificaciones)
                {
                    this.Write("\t\t\t\t\treturn \"<a class=\\\"btn btn-info btn-sm\\\" onclick=\\\"Get");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("(\" + meta.row + \", $('#mdl");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("'));\\\">Editar</a>&nbsp; <button type=\\\"button\\\" class=\\\"btn btn-danger btn-sm\\\" onclick=\\\"DeleteRow($('#table");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("'), this)\\\">Eliminar</button>\";\r\n");
                }
                else if (pGrilla.TablaDestinoBajas && !pGrilla.TablaDestinoModificaciones)
                {
                    this.Write("\t\t\t\t\treturn \"<button type=\\\"button\\\" class=\\\"btn btn-danger btn-sm\\\" onclick=\\\"DeleteRow($('#table");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("'), this)\\\">Eliminar</button>\";\r\n");
                }
                else if (!pGrilla.TablaDestinoBajas && pGrilla.TablaDestinoModificaciones)
                {
                    this.Write("\t\t\t\t\treturn \"<a class=\\\"btn btn-info btn-sm\\\" onclick=\\\"Get");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("(\" + meta.row + \", $('#mdl");
                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                    this.Write("'));\\\">Editar</a>\";\r\n");
                }
                else
                {
                    this.Write("                    return \"&nbsp;\"\r\n");
                }
                this.Write("                }\r\n            }\r\n");
            }
            this.Write("            ]\r\n");

            if (!String.IsNullOrEmpty(pGrilla.DestTableName) && pGrilla.TablaDestinoAltas)
            {
                this.Write("\t\t\t,\r\n            dom: 'frtBip',\r\n            buttons: {\r\n                dom: {\r\n                    button: { tag: 'button', className: 'btn' },\r\n                    buttonLiner: { tag: null }\r\n                },\r\n                buttons: [{\r\n                    className: 'btn-success btn-sm',\r\n                    text: 'Agregar',\r\n                    action: function (e, dt, node, config) {\r\n                        var mdl = $('#mdl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("');\r\n                        New");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("(mdl);\r\n                    }\r\n                }]\r\n            }\r\n");
            }

            if (pGrilla.CamposMostrarEnGrilla.Any(x => x.EsTotalizador))
            {
                this.Write("\t\t\t\r\n            ,\"footerCallback\": function (tfoot, data, start, end, display) {\r\n\t\t\t\tvar api = this.api(), data;\r\n\r\n                // converting to interger to find total\r\n                var intVal = function (i) {\r\n                    return typeof i === 'string' ?\r\n                        i.replace(/[\\$,]/g, '') * 1 :\r\n                        typeof i === 'number' ?\r\n                        i : 0;\r\n                };\r\n");
                for (int totalizaIdx = 0; totalizaIdx < pGrilla.CamposMostrarEnGrilla.Count; totalizaIdx++)
                {
                    if (pGrilla.CamposMostrarEnGrilla[totalizaIdx].EsTotalizador)
                    {
                        this.Write("              var total = api.column(");
                        this.Write(this.ToStringHelper.ToStringWithCulture(totalizaIdx));
                        this.Write(").data().reduce(function (a, b) {\r\n                    return intVal(a) + intVal(b);\r\n                }, 0);\r\n                $(api.column(");
                        this.Write(this.ToStringHelper.ToStringWithCulture(totalizaIdx));
                        this.Write(").footer()).html(numeral(total).format('0.00[00000000]'));\r\n");
                    }
                }
                this.Write("            } //end \"footerCallback\"\r\n");
            }
            this.Write("\t\t}); //end DataTable\r\n");
        }

        #endregion ProcessGrillaInitialisation

        #region ProcessComboHead

        private void ProcessComboHead(Combo pCombo, string pId, WebFormModel pModel)
        {
            if (pCombo.ConfiguracionLista != null && pCombo.ConfiguracionLista.ListaDinamica != null && pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty)
            {
                foreach (ControlEx target in pModel.FrmEx.Controles)
                {
                    if (target.Source.Key == pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey)
                    {
                        this.Write("\r\n        var bIsFirtLoad");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(" = true;\r\n        $(\"#");
                        this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                        this.Write("\").change(function() {\r\n            $.ajax({ \r\n                url: '@System.Configuration.ConfigurationManager.AppSettings[\"APIUrl\"]/");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.Tabla));
                        this.Write("/GetByParam?filtro=");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoFiltro));
                        this.Write(":' + $(\"#");
                        this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                        this.Write("\").val(),\r\n                contentType: \"application/json; charset=utf-8\",\r\n                beforeSend: function (xhr) { xhr.setRequestHeader('Authorization', 'Bearer @ViewBag.Token'); },\r\n                type: \"GET\",\r\n                dataType: 'json',\r\n\t            success: function (data) {\r\n\t                var o");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(" = $(\"#");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write("\");\r\n\t                o");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(".empty();\r\n           \r\n\t                if (data != null && data.length > 0) {\r\n");
                        if (pCombo.Ordenamiento == TipoOrdenamiento.Ascendente)
                        {
                            this.Write("                        data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'asc')); \r\n");
                        }
                        else if (pCombo.Ordenamiento == TipoOrdenamiento.Descendente)
                        {
                            this.Write("                        data.sort(compareValues('");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoMostrar));
                            this.Write("', 'desc')); \r\n");
                        }
                        this.Write("\t                    $.each(data, function(index, element) {\r\n\t                        o");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(".append($(\"<option></option>\").attr(\"value\", element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoValor));
                        this.Write(").text(element.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoMostrar));
                        this.Write(")); \r\n\t                    });\r\n\t                }\r\n\t\t\t\t\to");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(".selectpicker('refresh');\r\n\r\n                    var hid");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(" = $('#hid");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write("');\r\n                    if (hid");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(".length > 0) {\r\n");
                        if (!target.Source.InsideGrid)
                        {
                            this.Write("\t                    if (bIsFirtLoad");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(" == true) {\r\n\t                        o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val(hid");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val());\r\n\t                    }\r\n\t                    else {\r\n\t                        hid");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val(o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val());\r\n\t                    }\r\n");
                        }
                        else
                        {
                            this.Write("                        o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val(hid");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val());\r\n                        hid");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val('');\r\n");
                        }
                        this.Write("                    }\r\n");
                        if (!target.Source.InsideGrid)
                        {
                            this.Write("                    else {\r\n                        if (bIsFirtLoad");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(" == true) \r\n                            o");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                            this.Write(".val('@Model.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(pCombo.OrigenDatos)));
                            this.Write("');\r\n                    }\r\n");
                        }
                        this.Write("                    \r\n                    bIsFirtLoad");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(" = false;\r\n                    o");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pId));
                        this.Write(".trigger(\"change\"); //update children combos\r\n\t            },\r\n\t            error: function (request, status, error) {\r\n\t                console.log(request.responseText);\r\n\t            }\r\n\t        });\r\n        });\r\n");
                    }
                }
            }
        }

        #endregion ProcessComboHead

        #region ProcessGrillaFunctions

        private void ProcessGrillaFunctions(int level, ControlEx pGrillaEx, ControlEx pGrillaExParent)
        {
            Grilla pGrilla = (Grilla)pGrillaEx.Source;
            Grilla pGrillaParent = null;
            if (pGrillaExParent != null)
            {
                pGrillaParent = (Grilla)pGrillaExParent.Source;
            }

            List<Grilla> lstGridsInSections = new List<Grilla>();
            // Las funciones Get, New y Save se generan solo para grillas con tabla destino definida
            if (!String.IsNullOrEmpty(pGrilla.DestTableName) && !String.IsNullOrEmpty(pGrilla.DestTableCampoKey))
            {
                this.Write("        function Get");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("(rowIdx, mdl) {\r\n            $('#pnl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write(" .error:not([id$=\"-error\"])').removeClass('error');\r\n            $('#pnl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write(" [id$=\"-error\"]').html('');\r\n            var data = jQuery.extend(true, {}, $('#table");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("').DataTable().row(rowIdx).data());\r\n            $('#hdn");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("RowIdx').val(rowIdx);\r\n");

                // Cargar control en la grilla
                List<Grilla> lstInnerGrids;
                foreach (SeccionEx seccion in pGrillaEx.Secciones)
                {
                    foreach (ColumnaEx columna in seccion.Columnas)
                    {
                        foreach (ControlEx ctrl in columna.Controles)
                        {
                            if (ctrl.Source.GetType() != typeof(Grilla) && ctrl.Source.OrigenDatos != null)
                            {
                                if (ctrl.Source.TipoDeControl == TipoControl.SelectorFecha)
                                {
                                    SelectorFecha pSelectorFecha = (SelectorFecha)ctrl.Source;
                                    if (!pSelectorFecha.SoloLectura)
                                    {
                                        this.Write("            $('#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("').val(moment(data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(").isValid() ? moment(data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(").format(\"L\") : '');\r\n            // datepicker\r\n            $(\"#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("\").datepicker({\r\n                container: '#' + mdl.attr(\"id\"),\r\n                language: 'es'\r\n                // Borrar la siguiente línea para ver el calendario en ingles.\r\n                ,format: 'dd/mm/yyyy'\r\n            });\r\n");
                                        if (!String.IsNullOrWhiteSpace(pSelectorFecha.DefaultValue) && pSelectorFecha.DefaultValue.Trim().ToUpper() == "HOY")
                                        {
                                            this.Write("            if (!$(\"#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("\").val())\r\n                $(\"#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("\").datepicker(\"setDate\", new Date());\r\n");
                                        }
                                    }
                                    else
                                    {
                                        if (!String.IsNullOrWhiteSpace(pSelectorFecha.DefaultValue) && pSelectorFecha.DefaultValue.Trim().ToUpper() == "HOY")
                                        {
                                            this.Write("            var dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(" = new Date();\r\n            $('#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("').val(moment(data.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                            this.Write(").isValid() ? moment(data.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                            this.Write(").format(\"L\") : dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getDate().toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + (dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getMonth() + 1).toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getFullYear());\r\n");
                                        }
                                    }
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Busqueda)
                                { //para campos buscadores
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val('');\r\n            $('#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(");\r\n\r\n\r\n      $(\"#lblInfo");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").text(\"\");\r\n\t  if ($(\"#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").val() != '')\r\n\t  {\r\n            $.ajax({ \r\n                url: '@System.Configuration.ConfigurationManager.AppSettings[\"APIUrl\"]/");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(((Busqueda)ctrl.Source).Tabla));
                                    this.Write("/GetByParam?filtro=");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(((Busqueda)ctrl.Source).CampoValor));
                                    this.Write(":' + $(\"#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").val(),\r\n                contentType: \"application/json; charset=utf-8\",\r\n                beforeSend: function (xhr) { xhr.setRequestHeader('Authorization', 'Bearer @ViewBag.Token'); },\r\n                type: \"GET\",\r\n                dataType: 'json',\r\n\t            success: function (data) {\r\n\t                if (data != null && data.length == 1) {\r\n                        var selectedData = data; //se utiliza para campos relacionados\r\n\r\n\t                    $(\"#lblInfo");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").text(data[0].");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(((Busqueda)ctrl.Source).CampoMostrar));
                                    this.Write(");\r\n\t                    $(\"#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").val(data[0].");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(((Busqueda)ctrl.Source).CampoFiltro));
                                    this.Write(");\r\n\t                    $(\"#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").attr(\"value\", data[0].");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(((Busqueda)ctrl.Source).CampoValor));
                                    this.Write(");\r\n                }\r\n\t                else {\r\n                        $(\"#lblInfo");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").text(\"\");\r\n\t                    $(\"#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").attr(\"value\", \"\");               \r\n\r\n\t                    $('#div");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').modal('show');\r\n\t                }\r\n\t            },\r\n\t            error: function (request, status, error) {\r\n\t                console.log(request.responseText);\r\n\t            }\r\n\t        });\r\n\t}\r\n\r\n\r\n\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.ArchivoAdjunto)
                                { //para campos archivo adjunto
                                    this.Write("            $('#hidIdGrupo_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val((!data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" ) ? guid() : data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(");\r\n            ObtenerTodos($(\"#tableFileUpload_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").DataTable(), \"");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\");\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Combo)
                                { //para campos listas desplegables
                                    foreach (SeccionEx seccionDt in pGrillaEx.Secciones)
                                    {
                                        foreach (ColumnaEx columnaDt in seccionDt.Columnas)
                                        {
                                            foreach (ControlEx ctrlDt in columnaDt.Controles)
                                            {
                                                if (ctrlDt.Source.GetType() != typeof(Grilla) && ctrlDt.Source.OrigenDatos != null && ctrlDt.Source.TipoDeControl == TipoControl.Combo)
                                                {
                                                    Combo pCombo = (Combo)ctrlDt.Source;
                                                    // pasar el valor oculto del padre a los combos hijos
                                                    if (pCombo.ConfiguracionLista != null && pCombo.ConfiguracionLista.ListaDinamica != null && pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey != Guid.Empty &&
                                                        pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey == ctrl.Source.Key)
                                                    {
                                                        this.Write("            $('#hid");
                                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlDt.Id));
                                                        this.Write("').val(data.");
                                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlDt.Source.OrigenDatos.AtributoCampo));
                                                        this.Write(");\r\n");
                                                    }

                                                    // pasar el valor oculto a combos sin definición de lista dinámica
                                                    if (pCombo.ConfiguracionLista != null && pCombo.ConfiguracionLista.ListaDinamica == null)
                                                    {
                                                        this.Write("            $('#hid");
                                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlDt.Id));
                                                        this.Write("').val(data.");
                                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlDt.Source.OrigenDatos.AtributoCampo));
                                                        this.Write(");\r\n");
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    Combo parent = (Combo)ctrl.Source;
                                    if (parent.ConfiguracionLista != null && parent.ConfiguracionLista.ListaDinamica != null && parent.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
                                    {
                                        this.Write("            $('#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("').val(data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(");\r\n");
                                    }
                                    else if (parent.OrigenDatos.TipoDato == "bit")
                                    {
                                        this.Write("        if (data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(" == true || data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(" ==\"true\"){\r\n            $('#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("').val(\"true\");}\r\n        else{\r\n            $('#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("').val(\"false\");\r\n        }\r\n");
                                    }
                                    else
                                    {
                                        this.Write("            $('#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("').val(data.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                        this.Write(");\r\n\t");
                                    }
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').trigger(\"change\");\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.CheckBox)
                                { //para campos checkbox
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').prop(\"checked\", data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(");\r\n");
                                }
                                else if (ctrl.Source.OrigenDatos.TipoDato == "datetime" ||
                                         ctrl.Source.OrigenDatos.TipoDato == "smalldatetime" ||
                                         ctrl.Source.OrigenDatos.TipoDato == "date")
                                {
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(moment(data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(").isValid() ? moment(data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(").format(\"L\") : '');\r\n");
                                }
                                else if (lstDecimalTypes.Contains(ctrl.Source.OrigenDatos.TipoDato))
                                { //para campos monetarios
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(numeral(data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(").format('0.00[00000000]'));\r\n");
                                }
                                else
                                {
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(data.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(");\r\n");
                                }
                            }
                            else if (ctrl.Source.GetType() == typeof(Grilla)) //guardar grillas hijas para invocar funciones de detalle
                            {
                                lstGridsInSections.Add((Grilla)ctrl.Source);
                            }
                        }
                    }
                }

                // realizar la carga inicial de las grillas internas dentro de la grilla padre, si las hubiera.
                foreach (Grilla g in lstGridsInSections)
                {
                    this.Write("            Detail");
                    this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));
                    this.Write("(data.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));
                    this.Write("List);\r\n");
                }

                this.Write("            mdl.modal('show');\r\n        }\r\n\r\n        function New");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("(mdl) {\r\n            $('#pnl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write(" .error:not([id$=\"-error\"])').removeClass('error');\r\n            $('#pnl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write(" [id$=\"-error\"]').html('');\r\n            // Entidad Cabecera, detalle [opcional]\r\n            // Cabecera\r\n\t\t\t$('#hdn");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("RowIdx').val('');\r\n");

                lstInnerGrids = new List<Grilla>();
                foreach (SeccionEx seccion in pGrillaEx.Secciones)
                {
                    foreach (ColumnaEx columna in seccion.Columnas)
                    {
                        foreach (ControlEx ctrl in columna.Controles)
                        {
                            if (ctrl.Source.GetType() != typeof(Grilla) && ctrl.Source.OrigenDatos != null)
                            {
                                if (ctrl.Source.TipoDeControl == TipoControl.ArchivoAdjunto)
                                { //para campos archivo adjunto
                                    #region ARCHIVOS ADJUNTOS
                                    this.Write("            $('#hidIdGrupo_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(guid());\r\n            ObtenerTodos($(\"#tableFileUpload_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").DataTable(), \"");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\"); \r\n");
                                    #endregion ARCHIVOS ADJUNTOS
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Busqueda)
                                { //para campos busqueda
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val('');\r\n            $('#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val('');\r\n\t\t\t$(\"#lblInfo");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("\").text('');\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Combo)
                                { //para campos listas desplegables
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val('');\r\n            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').trigger(\"change\");\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.SelectorFecha)
                                { //para campos fecha
                                    SelectorFecha pSelectorFecha = (SelectorFecha)ctrl.Source;
                                    if (!pSelectorFecha.SoloLectura)
                                    {
                                        this.Write("            // datepicker\r\n            if ($(\"#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("\").val() === '1/1/0001') \r\n                $(\"#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("\").val('');\r\n            $(\"#");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                        this.Write("\").datepicker({\r\n                container: '#' + mdl.attr(\"id\"),\r\n                language: 'es'\r\n                // Borrar la siguiente línea para ver el calendario en ingles.\r\n                ,format: 'dd/mm/yyyy'\r\n            });\r\n");
                                        if (!String.IsNullOrWhiteSpace(pSelectorFecha.DefaultValue) && pSelectorFecha.DefaultValue.Trim().ToUpper() == "HOY")
                                        {
                                            this.Write("            if (!$(\"#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("\").val())\r\n                $(\"#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("\").datepicker(\"setDate\", new Date());\r\n");
                                        }
                                    }
                                    else
                                    {
                                        if (!String.IsNullOrWhiteSpace(pSelectorFecha.DefaultValue) && pSelectorFecha.DefaultValue.Trim().ToUpper() == "HOY")
                                        {
                                            this.Write("            var dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(" = new Date();\r\n            $(\"#");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write("\").val(dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getDate().toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + (dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getMonth() + 1).toLocaleString('en-US', { minimumIntegerDigits: 2 }) + \"/\" + dtNow");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                            this.Write(".getFullYear());\r\n");
                                        }
                                    }
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.CheckBox)
                                { //para campos checkbox
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').prop(\"checked\", false);\r\n");
                                }
                                else
                                {
                                    this.Write("            $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val('');\r\n");
                                }
                            }
                            else if (ctrl.Source.GetType() == typeof(Grilla)) //guardar grillas hijas para invocar funciones de alta vacía
                            {
                                lstInnerGrids.Add((Grilla)ctrl.Source);
                            }
                        }
                    }
                }

                // realizar la carga inicial de las grillas internas dentro de la grilla padre, si las hubiera.
                foreach (Grilla g in lstInnerGrids)
                {
                    this.Write("            Detail");
                    this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));
                    this.Write("(null);\r\n");
                }

                this.Write("            mdl.modal('show');\r\n        }\r\n\r\n        function Save");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("(tbl, rowIdx) {\r\n            var bIsValid = true; \r\n");

                foreach (SeccionEx seccionDt in pGrillaEx.Secciones)
                {
                    foreach (ColumnaEx columnaDt in seccionDt.Columnas)
                    {
                        foreach (ControlEx ctrlDt in columnaDt.Controles)
                        {
                            bool bTrigger = false;
                            bool bExpresionRegular = false;

                            if (ctrlDt.Source.GetType() != typeof(Grilla))
                            {
                                if (ctrlDt.Source.Required())
                                {
                                    bTrigger = true;
                                }
                                if (ctrlDt.Source.ValidacionControl != null)
                                {
                                    Type validationControlType = ctrlDt.Source.ValidacionControl.GetType();
                                    if (validationControlType == typeof(ValidacionComparacion) || validationControlType == typeof(ValidacionRango))
                                    {
                                        bTrigger = true;
                                    }
                                    else if (validationControlType == typeof(ValidacionExpresionRegular))
                                    {
                                        bTrigger = true;
                                        bExpresionRegular = true;
                                    }
                                }

                                Type ctrlType = ctrlDt.Source.GetType();
                                if (ctrlType == typeof(Busqueda))
                                {
                                    if (((Busqueda)ctrlDt.Source).IsNumeric() || ((Busqueda)ctrlDt.Source).IsDate())
                                    {
                                        bTrigger = true;
                                    }
                                }
                                else if (ctrlDt.Source.OrigenDatos != null && !bExpresionRegular)
                                {
                                    if (ctrlDt.Source.OrigenDatos.IsNumeric() || ctrlDt.Source.OrigenDatos.IsDate())
                                    {
                                        bTrigger = true;
                                    }
                                }
                            }

                            if (bTrigger)
                            {
                                this.Write("            bIsValid = $('form').validate().element(\"#");
                                this.Write(this.ToStringHelper.ToStringWithCulture(ctrlDt.Id));
                                this.Write("\") && bIsValid;\r\n");
                            }
                        }
                    }
                }

                this.Write("            if (!bIsValid) return;\r\n\t\t    var table = tbl.DataTable();\r\n            if (rowIdx) {\r\n");
                foreach (SeccionEx seccion in pGrillaEx.Secciones)
                {
                    foreach (ColumnaEx columna in seccion.Columnas)
                    {
                        foreach (ControlEx ctrl in columna.Controles)
                        {
                            if (ctrl.Source.GetType() != typeof(Grilla) && ctrl.Source.OrigenDatos != null)
                            {
                                if (ctrl.Source.TipoDeControl == TipoControl.SelectorFecha ||
                                    ctrl.Source.OrigenDatos.TipoDato == "datetime" ||
                                    ctrl.Source.OrigenDatos.TipoDato == "smalldatetime" ||
                                    ctrl.Source.OrigenDatos.TipoDato == "date")
                                {
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = moment($('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(), 'DD/MM/YYYY');\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.ArchivoAdjunto)
                                { //para campos archivo adjunto
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = $('#hidIdGrupo_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val();\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Busqueda)
                                { //para campos busqueda
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = $('#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val();\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.CheckBox)
                                { //para campos checkbox
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').prop(\"checked\");\r\n");
                                }
                                else if (lstDecimalTypes.Contains(ctrl.Source.OrigenDatos.TipoDato))
                                { //para campos monetarios
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = numeral($('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val()).value();\r\n");
                                }
                                else
                                {
                                    this.Write("                table.row(rowIdx).data().");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" = $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val();\r\n");
                                }
                            }
                            else if (ctrl.Source.GetType() == typeof(Grilla)) //guardar los datos de grillas hijas
                            {
                                Grilla gChild = (Grilla)ctrl.Source;
                                this.Write("                table.row(rowIdx).data().");
                                this.Write(this.ToStringHelper.ToStringWithCulture(gChild.Tabla));
                                this.Write("List = $('#table");
                                this.Write(this.ToStringHelper.ToStringWithCulture(gChild.Tabla));
                                this.Write("').DataTable().data().toArray();\r\n");
                            }
                        }
                    }
                }
                this.Write("          }\r\n            else {\r\n                table.row.add({\r\n");
                foreach (SeccionEx seccion in pGrillaEx.Secciones)
                {
                    foreach (ColumnaEx columna in seccion.Columnas)
                    {
                        foreach (ControlEx ctrl in columna.Controles)
                        {
                            if (ctrl.Source.GetType() != typeof(Grilla) && ctrl.Source.OrigenDatos != null)
                            {
                                if (ctrl.Source.TipoDeControl == TipoControl.SelectorFecha ||
                                    ctrl.Source.OrigenDatos.TipoDato == "datetime" ||
                                    ctrl.Source.OrigenDatos.TipoDato == "smalldatetime" ||
                                    ctrl.Source.OrigenDatos.TipoDato == "date")
                                {
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : moment($('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(), 'DD/MM/YYYY'),\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.ArchivoAdjunto)
                                { //para campos archivo adjunto
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : $('#hidIdGrupo_");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(),\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.Busqueda)
                                { //para campos busqueda
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : $('#hid");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(),\r\n");
                                }
                                else if (ctrl.Source.TipoDeControl == TipoControl.CheckBox)
                                { //para campos checkbox
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').prop(\"checked\"),\r\n");
                                }
                                else if (lstDecimalTypes.Contains(ctrl.Source.OrigenDatos.TipoDato))
                                { //para campos monetarios
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : numeral($('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val()).value(),\r\n");
                                }
                                else
                                {
                                    this.Write("                    ");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.OrigenDatos.AtributoCampo));
                                    this.Write(" : $('#");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                                    this.Write("').val(),\r\n");
                                }
                            }
                            else if (ctrl.Source.GetType() == typeof(Grilla)) //guardar los datos de grillas hijas
                            {
                                Grilla gChild = (Grilla)ctrl.Source;
                                this.Write("                    ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(gChild.Tabla));
                                this.Write("List : $('#table");
                                this.Write(this.ToStringHelper.ToStringWithCulture(gChild.Tabla));
                                this.Write("').DataTable().data().toArray(),\r\n");
                            }
                        }
                    }
                }
                this.Write("              });\r\n\t\t\t}\r\n            table.rows().invalidate().draw(false);\r\n            $('#mdl");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("').modal('hide');\r\n        }\r\n");
            }

            if (pGrillaParent != null)
            { //DETAIL only if is Child Grid: called from their parent
                this.Write("        function Detail");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrilla.Tabla));
                this.Write("(data) {\r\n");
                ProcessGrillaInitialisation(pGrilla, "data");
                this.Write("\t\t}\r\n");
            }

            level++;
            foreach (SeccionEx seccion in pGrillaEx.Secciones)
            {
                foreach (ColumnaEx columna in seccion.Columnas)
                {
                    foreach (ControlEx ctrl in columna.Controles)
                    {
                        if (ctrl.Source.GetType() == typeof(Grilla))
                        {
                            ProcessGrillaFunctions(level, ctrl, pGrillaEx);
                        }
                    }
                }
            }
        }

        #endregion ProcessGrillaFunctions

        #region ProcessFormulaEvents

        private void ProcessFormulaEvents(TextBox pTxtTarget, string pTargetId, WebFormModel pModel)
        {
            if (pTxtTarget.Formula != null)
            {
                Type formulaType = pTxtTarget.Formula.GetType();

                if (formulaType == typeof(FormulaControles))
                {
                    FormulaControles pForm = (FormulaControles)pTxtTarget.Formula;
                    if (pForm != null && pForm.ControlA_Key != Guid.Empty)
                    {
                        string Source_Control_A = null;
                        string Source_Control_B = null;
                        foreach (ControlEx target in pModel.FrmEx.Controles)
                        { // obtener id de los controles fuente
                            if (target.Source.Key == pForm.ControlA_Key)
                            {
                                Source_Control_A = target.Id;
                            }
                            if (target.Source.Key == pForm.ControlB_Key)
                            {
                                Source_Control_B = target.Id;
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(Source_Control_A))
                        {
                            this.Write("        $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write("\").change(function() {\r\n            calculateValue_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("();\r\n        });\r\n        $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write("\").change();\r\n\r\n        $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write("\").change(function() {\r\n            calculateValue_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("();\r\n        });\r\n        $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_B));
                            this.Write("\").change();\r\n");
                        }
                    }
                }
                else if (formulaType == typeof(FormulaValorFijo))
                {
                    FormulaValorFijo pForm = (FormulaValorFijo)pTxtTarget.Formula;
                    if (pForm != null && pForm.ControlA_Key != Guid.Empty)
                    {
                        string Source_Control_A = null;
                        foreach (ControlEx target in pModel.FrmEx.Controles)
                        { // obtener id de los controles fuente
                            if (target.Source.Key == pForm.ControlA_Key)
                            {
                                Source_Control_A = target.Id;
                                break;
                            }
                        }

                        if (!String.IsNullOrWhiteSpace(Source_Control_A))
                        {
                            this.Write("\r\n        $(\"#");
                            this.Write(this.ToStringHelper.ToStringWithCulture(Source_Control_A));
                            this.Write("\").change(function() {\r\n            calculateValue_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(pTargetId));
                            this.Write("();\r\n        });\r\n\r\n");
                        }
                    }
                }
            }
        }

        #endregion ProcessFormulaEvents

        #region ProcessBusquedaReadyHead

        private void ProcessBusquedaReadyHead(Busqueda pGrillaBusqueda, string pId, WebFormModel pModel)
        {
            this.Write("\r\n        var table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_isInitialize = false;\r\n        $(\"#div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").on('shown.bs.modal', function () {\r\n            var table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(" = $('#table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("');\r\n            if (table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_isInitialize == false) {\r\n               \r\n\r\n                table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".DataTable({\r\n                    \"paging\": true,\r\n                    \"info\": true,\r\n                    \"language\": {\r\n                        \r\n                        \"info\": \"Total: _TOTAL_\"\r\n                        ,\"sInfoFiltered\": \"\"\r\n                        ,\"sInfoEmpty\": \"Total: _TOTAL_\"\r\n                    },\r\n                    \"searching\": ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CamposMostrarEnBusqueda.Any(x => x.EsFiltro).ToString().ToLower()));
            this.Write(",\r\n                    \"lengthChange\": false,\r\n                    \"processing\": true,\r\n                    \"ajax\": {\r\n                        url: '@System.Configuration.ConfigurationManager.AppSettings[\"APIUrl\"]/");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.Tabla));
            this.Write("/GetAll',\r\n                        contentType: \"application/json; charset=utf-8\",\r\n                        beforeSend: function (xhr) { xhr.setRequestHeader('Authorization', 'Bearer @ViewBag.Token'); },\r\n                        type: \"GET\",\r\n                        dataType: 'json',\r\n                        dataSrc: function (json) {\r\n                            return json;\r\n                        }\r\n                    },\r\n                    \"columns\": [\r\n");
            for (int i = 0; i < pGrillaBusqueda.CamposMostrarEnBusqueda.Count; i++)
            {
                this.Write("\t\t\t\t        {\r\n");
                string tipoDato = pGrillaBusqueda.CamposMostrarEnBusqueda[i].TipoDato;
                if (tipoDato == "datetime" || tipoDato == "smalldatetime" || tipoDato == "date")
                {
                    this.Write("                            \"render\": function (value) {\r\n                                if (!value) return \"\";\r\n                                return moment(value).format('L');\r\n                            },\r\n");
                }
                this.Write("                            \"data\": \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CamposMostrarEnBusqueda[i].NombreCampo));
                this.Write("\",\r\n                            \"searchable\": ");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CamposMostrarEnBusqueda[i].EsFiltro.ToString().ToLower()));
                this.Write(",\r\n                            \"visible\": ");
                this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CamposMostrarEnBusqueda[i].EsCampoMostrar.ToString().ToLower()));
                this.Write("\r\n                        }");
                this.Write(this.ToStringHelper.ToStringWithCulture(i < pGrillaBusqueda.CamposMostrarEnBusqueda.Count - 1 ? "," : ""));
                this.Write("\r\n");
            }
            this.Write("                    ]\r\n                });\r\n\r\n                table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".find('tbody').on('click', 'tr', function (event) {\r\n                    if ($(event.target).hasClass('selected')) {\r\n                        $(event.target).removeClass('selected');\r\n                    }\r\n                    else {\r\n                        table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".DataTable().rows().deselect();\r\n                        $(event.target).parent().addClass('selected');\r\n                    }\r\n                });\r\n\r\n                table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".find('tbody').on('dblclick', 'tr', function (event) { table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_selected(); });\r\n\r\n                table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_isInitialize = true;\r\n            }\r\n\r\n             table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".DataTable().search( $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").val() ).draw();\r\n\r\n        }); //end shown.bs.modal\r\n\r\n        $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").change(function() {\r\n            if (this.value) {\r\n                $.ajax({ \r\n                    url: '@System.Configuration.ConfigurationManager.AppSettings[\"APIUrl\"]/");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.Tabla));
            this.Write("/GetByParam?filtro=");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CampoFiltro));
            this.Write(":' + this.value,\r\n                    contentType: \"application/json; charset=utf-8\",\r\n                    beforeSend: function (xhr) { xhr.setRequestHeader('Authorization', 'Bearer @ViewBag.Token'); },\r\n                    type: \"GET\",\r\n                    dataType: 'json',\r\n    \t            success: function (data) {\r\n                        if (table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("_isInitialize == true) {\r\n                            $('#table");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("').DataTable().rows().deselect();\r\n    \t                }\r\n    \r\n    \t                if (data != null && data.length == 1) {\r\n                            var selectedData = data; //se utiliza para campos relacionados\r\n    \r\n    \t                    $(\"#lblInfo");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").text(data[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CampoMostrar));
            this.Write(");\r\n    \t                    $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").val(data[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CampoFiltro));
            this.Write(");\r\n    \t                    $(\"#hid");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").attr(\"value\", data[0].");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrillaBusqueda.CampoValor));
            this.Write(");\r\n                            ");
            ProcessBusquedaHeadControlesRelacionados(pModel, pGrillaBusqueda);
            this.Write("    \t                }\r\n    \t                else {\r\n                            $(\"#lblInfo");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").text(\"\");\r\n    \t                    $(\"#hid");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").attr(\"value\", \"\");               \r\n    \r\n    \t                    $('#div");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("').modal('show');\r\n    \t                }\r\n    \t            },\r\n    \t            error: function (request, status, error) {\r\n    \t                console.log(request.responseText);\r\n    \t            }\r\n    \t        });\r\n            }\r\n        });\r\n\t\t$(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").change();\r\n");
        }

        private void ProcessBusquedaHeadControlesRelacionados(WebFormModel poModel, Busqueda bus)
        { // buscar controles relacionados en el mapper y generar código para completarlos a partir del valor devuelto por el buscador (selectedData).
            foreach (ControlEx target in poModel.FrmEx.Controles)
            {
                if (target.Source.OrigenDatos != null
                    && target.Source.OrigenDatos.IdOrigenDatos.HasValue
                    && target.Source.OrigenDatos.IdOrigenDatos == bus.IdTabla
                    && bus.OrigenDatos != null
                    && bus.OrigenDatos.IdOrigenDatos.HasValue
                    && bus.IdTabla != bus.OrigenDatos.IdOrigenDatos
                    )
                {
                    this.Write("            $(\"#");
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Id));
                    this.Write("\").val(selectedData[0].");
                    this.Write(this.ToStringHelper.ToStringWithCulture(target.Source.OrigenDatos.AtributoCampo));
                    this.Write(");\r\n");
                }
            }
        }

        private void BuildComentarios(WebFormModel poModel)
        {
            // recorrer controles
            string comentario = string.Empty;
            foreach (ControlEx ctrl in poModel.FrmEx.Controles)
            {
                if (!string.IsNullOrWhiteSpace(ctrl.Source.Comentario))
                { // si hay comentario
                    comentario = ctrl.Source.Comentario.Replace(Environment.NewLine, Environment.NewLine + "         ");
                }
                else
                { // en caso contrario
                    comentario = "sin comentarios";
                }
                this.Write("       - ");
                this.Write(this.ToStringHelper.ToStringWithCulture(string.IsNullOrWhiteSpace(ctrl.Source.Nombre) ? "sin nombre" : ctrl.Source.Nombre));
                this.Write(" (");
                this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
                this.Write("): ");
                this.Write(this.ToStringHelper.ToStringWithCulture(comentario));
                this.Write(".\r\n");
            }
        }

        #endregion ProcessBusquedaReadyHead
    }
}
