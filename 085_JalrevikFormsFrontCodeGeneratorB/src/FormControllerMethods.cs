using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using CodeGenerator.Back.Common;
using Jalrevik.Forms.BackEnd.BE.FormDefinicion;

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    using System;
    
    /// <summary>
    /// Class that represents FormControllerMethods
    /// This class was generated as part of the template translation process
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class FormControllerMethods : FormControllerMethodsBase
    {
        private System.Int32 contadorGrid;
        
        private WebFormModel model;
        
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write(" \r\n");
            return this.GenerationEnvironment.ToString();
        }
        
        /// <summary>
        /// Generar Grillas de ControllerViewModel
        /// </summary>
        private void BuildIndexGet(WebFormModel poModel)
        {
            model = poModel;
            
            #region Grilla ViewModels.

            foreach (ControlEx c in model.FrmEx.Controles)
            {
                if (!c.Source.InsideGrid && c.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
                {
                    StringBuilder gridClass = new StringBuilder();
                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla g = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)c.Source;
                    foreach (Seccion s in g.Secciones)
                        foreach (Columna col in s.Columnas)
                            foreach (Control ctl in col.Controles)
                                if (ctl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
                                {
                                    Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla grilla = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctl;
                                    if (gridClass.Length == 0) {
                                        gridClass.AppendLine(string.Format("        public class {0} : {1}BE", g.Tabla + grilla.Tabla, g.Tabla));
                                        gridClass.AppendLine("        {");
                                    }
                                    gridClass.AppendLine(string.Format("            public List<{0}BE> {1}List {{ get; set; }}", grilla.Tabla, grilla.Tabla));
                                }

                    if (gridClass.Length != 0)
                    {
                        gridClass.AppendLine("        }");
                        WriteLine(gridClass.ToString());
                    }
                }
            }
            #endregion

            this.Write("        public ActionResult Index(string TrxId, string GUID)\r\n        {\r\n            APIHelper apiClient = new APIHelper();\r\n            string szToken = null;\r\n");

            string szController = model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty);

            this.Write("            string szViewModel = apiClient.Get(string.Format(\"");

            this.Write(this.ToStringHelper.ToStringWithCulture(szController));

            this.Write("/Get?trxId={0}\", TrxId), TrxId, GUID, ref szToken);\r\n            ");
        
            this.Write(this.ToStringHelper.ToStringWithCulture(szController));
        
            this.Write("ViewModel oViewModel = JsonConvert.DeserializeObject<");
        
            this.Write(this.ToStringHelper.ToStringWithCulture(szController));
        
            this.Write("ViewModel>(szViewModel);\r\n\r\n");

            ProcessControlsIndexGet();

            this.Write("            ViewBag.Token = szToken;\r\n        \r\n            return View(oViewModel);\r\n        }\r\n");

        }
        
        private string GetModelProperty(OrigenDeDatos pOrigenDeDatos) {
            if (!pOrigenDeDatos.IdOrigenDatos.HasValue) {
                return string.Format("JalrevikAttributes.{0}", pOrigenDeDatos.AtributoCampo);
            } else {
                return string.Format("{0}.{1}", pOrigenDeDatos.OrigenDatos, pOrigenDeDatos.AtributoCampo); 
            }
        }
        
        
        /// <summary>
        /// Procesar los controles del formulario
        /// </summary>
        private void ProcessControlsIndexGet()
        {
            System.Type pType;
            foreach(ControlEx c in model.FrmEx.Controles)
            {
                pType = c.Source.GetType();
                if (pType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                    ProcessComboIndexGet(c);
                else if (pType == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect))
                    ProcessComboMultiSelectIndexGet((Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect)c.Source, c.Id);                    
            }
        }

        /// <summary>
        /// Procesar las grillas
        /// </summary>
        private void ProcessGrilla(ControlEx pCtrl)
        {
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla g = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)pCtrl.Source;
            StringBuilder bAsignacionesGrilla = new StringBuilder();

            for (int k = 0; k < g.CamposMostrarEnGrilla.Count; k++)
            {
                bAsignacionesGrilla.AppendLine("                " + g.CamposMostrarEnGrilla[k].NombreCampo + " = item." + g.CamposMostrarEnGrilla[k].NombreCampo + ",");
            }

            StringBuilder bAsignacionesInstanciaP = new StringBuilder();
            string strClassPrincipalName = g.Tabla + "BE";
            bAsignacionesInstanciaP.AppendLine("            " + strClassPrincipalName + " p = new " + strClassPrincipalName + "() {");
            foreach (Seccion s in g.Secciones)
                foreach (Columna col in s.Columnas)
                    foreach (Control ctl in col.Controles)
                        if (ctl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
                        {
                            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla grilla = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctl;
                            bAsignacionesInstanciaP.Clear();
                            strClassPrincipalName = g.Tabla + grilla.Tabla;
                            bAsignacionesInstanciaP.AppendLine("            " + strClassPrincipalName + " p = new " + strClassPrincipalName + "() {");
                            bAsignacionesGrilla.AppendLine("                " + grilla.Tabla + "List = new List<" +grilla.Tabla + "BE>(),");
                        }

            this.Write("        List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(strClassPrincipalName));
            this.Write("> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));
            this.Write(" = new List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(strClassPrincipalName));
            this.Write(">();\r\n");

            string attrId = g.AtrId;

            if (string.IsNullOrWhiteSpace(attrId))
            {
                this.Write("        List<");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("BE> lst");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("DAC = ");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("DAC.GetAll();\r\n");
            }
            else
            {
                this.Write("        string szAtrValue");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write(" = TorvaTraHelper.AttributeGetValue(oViewModel.TrxId, \"");

                this.Write(this.ToStringHelper.ToStringWithCulture(attrId));

                this.Write("\").Trim();\r\n        Dictionary<string, object> dicConditionValues");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write(this.ToStringHelper.ToStringWithCulture(attrId));

                this.Write(" = new Dictionary<string, object>();\r\n        dicConditionValues");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write(this.ToStringHelper.ToStringWithCulture(attrId));

                this.Write(".Add(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(attrId));

                this.Write("\", szAtrValue");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write(");\r\n        List<");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("BE> lst");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("DAC = ");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write("DAC.GetByParam(dicConditionValues");

                this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

                this.Write(this.ToStringHelper.ToStringWithCulture(attrId));

                this.Write(");\r\n");

            }

            this.Write("\r\n        foreach (");

            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

            this.Write("BE item in lst");

            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

            this.Write("DAC)\r\n        {\r\n");

            this.WriteLine(bAsignacionesInstanciaP.ToString());

            this.WriteLine(bAsignacionesGrilla.ToString());

            this.WriteLine("            };");

            foreach (Seccion s in g.Secciones)
                foreach (Columna c in s.Columnas)
                    foreach (Control ctl in c.Controles)
                        if (ctl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
                        {
                            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla grilla = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctl;

                            this.Write("          Dictionary<string, object> dicConditionValues");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write(" = new Dictionary<string, object>();\r\n            dicConditionValues");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write(".Add(\"");

                            this.Write(this.ToStringHelper.ToStringWithCulture(g.CampoKey));

                            this.Write("\", p.");

                            this.Write(this.ToStringHelper.ToStringWithCulture(g.CampoKey));

                            this.Write(");\r\n\r\n            List<");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write("BE> lst");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write(" = ");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write("DAC.GetByParam(dicConditionValues");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write(");\r\n            foreach (");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write("BE itemDet in lst");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write(")\r\n            {\r\n                p.");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write("List.Add(new ");

                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));

                            this.Write("BE()\r\n                {\r\n");

                            for (int k = 0; k < grilla.CamposMostrarEnGrilla.Count; k++)
                            {

                                this.Write("                        ");

                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.CamposMostrarEnGrilla[k].NombreCampo));

                                this.Write(" = itemDet.");

                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.CamposMostrarEnGrilla[k].NombreCampo));

                                this.Write(",\r\n");

                            }

                            this.Write("                });\r\n            }\r\n");

                        }

            this.Write("        lst");

            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

            this.Write(".Add(p);\r\n        }\r\n        oViewModel.");

            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

            this.Write("List = new JavaScriptSerializer().Serialize(lst");

            this.Write(this.ToStringHelper.ToStringWithCulture(g.Tabla));

            this.Write(");\r\n");

        }
        
        /// <summary>
        /// Procesar los combo
        /// </summary>
        private void ProcessComboIndexGet(ControlEx pCtrl)
        {
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo cmb = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)(pCtrl.Source));
            if (cmb.TipoDeLista == TipoLista.ListaFija)
            {
                this.Write("            // ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write("\r\n            string ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write(" = apiClient.Get(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));

                this.Write("/Get");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write("\", TrxId, GUID, ref szToken);\r\n            ViewBag.SelectList_");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write(" = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write(");\r\n");

            }
            else  if (cmb.TipoDeLista == TipoLista.ListaDinamica && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty) {
                this.Write("            // ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write("\r\n            string ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                this.Write(" = apiClient.Get(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                this.Write("/GetAll\", TrxId, GUID, ref szToken);\r\n");

                if (cmb.Ordenamiento == TipoOrdenamiento.Ascendente)
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(" = (JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(")).OrderBy(a => a.");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));

                    this.Write(").ToList();\r\n");

                }
                else if (cmb.Ordenamiento == TipoOrdenamiento.Descendente)
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(" = (JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(")).OrderByDescending(a => a.");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));

                    this.Write(").ToList();\r\n");

                }
                else
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(" = JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));

                    this.Write(");\r\n");

                }
            }
        }

        private void ProcessComboMultiSelectIndexGet(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect cmb, string pCtrlId)
        {
            if (cmb.TipoDeLista == TipoLista.ListaFija)
            {
                this.Write("            // ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write("\r\n            string ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write(" = apiClient.Get(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));

                this.Write("/Get");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write("\", TrxId, GUID, ref szToken);\r\n            ViewBag.SelectList_");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write(" = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write(");\r\n");

            }
            else if (cmb.TipoDeLista == TipoLista.ListaDinamica && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
            {
                this.Write("            // ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write("\r\n            string ");

                this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                this.Write(" = apiClient.Get(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                this.Write("/GetAll\", TrxId, GUID, ref szToken);\r\n");

                if (cmb.Ordenamiento == TipoOrdenamiento.Ascendente)
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(" = (JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(")).OrderBy(a => a.");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));

                    this.Write(").ToList();\r\n");

                }
                else if (cmb.Ordenamiento == TipoOrdenamiento.Descendente)
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(" = (JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(")).OrderByDescending(a => a.");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));

                    this.Write(").ToList();\r\n");

                }
                else
                {

                    this.Write("            ViewBag.SelectList_");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(" = JsonConvert.DeserializeObject<List<");

                    this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));

                    this.Write("BE>>(");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));

                    this.Write(");\r\n");

                }
            }
        }
        
        /// <summary>
        /// Generar Index Post
        /// </summary>
        private void BuildIndexPost(WebFormModel poModel)
        {
            model = poModel;

            this.Write("\r\n        [HttpPost]\r\n        public ActionResult Index(");

            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));

            this.Write("ViewModel pViewModel, string Token)\r\n        {\r\n            // Validate Model\r\n            if (!ModelState.IsValid)\r\n                return View(pViewModel);\r\n        \r\n            APIHelper apiClient = new APIHelper(Token);\r\n");

            if (!model.FrmDef.EvitaHacerActivityEnd)
            {

                this.Write("        \r\n            apiClient.PostAsync(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));

                this.Write("/PostWithActivityEnd\", Newtonsoft.Json.JsonConvert.SerializeObject(pViewModel) );\r\n");

            } else {

                this.Write("            apiClient.PostAsync(\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));

                this.Write("/PostWithoutActivityEnd\", Newtonsoft.Json.JsonConvert.SerializeObject(pViewModel) );\r\n");

            }

            this.Write("\r\n            // Redirect\r\n            return View(\"TransactionCompleted\", new TransactionCompletedViewModel() { Message = Resources.Resource.TransacProcessed });\r\n        }\r\n");
        }
        
        /// <summary>
        /// Generar Cancel Post
        /// </summary>
        private void BuildCancelPost(WebFormModel poModel)
        {
            model = poModel;

            this.Write("\r\n        [HttpPost]\r\n        public ActionResult Cancel(string TrxId, string Token)\r\n        {\r\n            APIHelper apiClient = new APIHelper(Token);\r\n");
            if (!model.FrmDef.EvitaHacerActivityEnd) {
                this.Write("            apiClient.PostAsync(\"");
        
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
        
            this.Write("/Cancel\", \"\\\"\" + TrxId + \"\\\"\");\r\n");
        
            }else{
            this.Write("            // Clear Package\r\n            apiClient.PostAsync(\"TorvaTra/PackageDelOne\", \"{ trxId: \\\"\" + TrxId + \"\\\" }\");\r\n");
        
            }

            this.Write("\r\n            // Redirect\r\n            return View(\"TransactionCompleted\", new TransactionCompletedViewModel() { Message = Resources.Resource.TransacCanceled });\r\n        }\r\n");

        }
        
        private void ActualizacionesBaseDeDatos(ControlEx ctrl, int level, Grilla pGrilleParent) {
            StringBuilder deletes = new StringBuilder();

            if (level <= 1)
            {
                if (level == 0) {
                    this.Write("\t\tList<KeyValuePair<String, ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE>> lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE = \r\n\t\t    (List<KeyValuePair<String, ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE>>)Session[\"");

                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.Key.ToString("N")));

                    this.Write("\"];\r\n");
                }
                else if (level == 1)
                {

                    this.Write("\t\tList<KeyValuePair<String, KeyValuePair<String, ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE>>> lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE = \r\n\t\t    (List<KeyValuePair<String, KeyValuePair<String, ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE>>>)Session[\"");

                    this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.Key.ToString("N")));

                    this.Write("\"];\r\n");
                }

                this.Write("\r\n        if (lst");

                this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                this.Write("BE != null) {\r\n");

                if (level > 0)
                {
                    this.Write("            lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE = lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE.Where(y => y.Value.Key == item");

                    this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));

                    this.Write(".Key).ToList();\r\n");
                }

                this.Write("\t\t\tint id");

                this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                this.Write(" = 0;\r\n");

                String parentKey = string.Empty;
                this.Write("            string szParentValue");

                this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                this.Write(" = string.Empty;\r\n\t\t\tstring szParentId");

                this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                this.Write(" = string.Empty;\r\n");

                if (!string.IsNullOrWhiteSpace(((Grilla)ctrl.Source).AtrId))
                {
                    this.Write("            szParentId");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = \"");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).AtrId));

                    this.Write("\";\r\n");

                    parentKey = ((Grilla)ctrl.Source).AtrId;

                    this.Write("            szParentValue");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = dicAttributos[szParentId");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write("]; // Debe existir un valor\r\n");

                }
                else if (pGrilleParent != null)
                {
                    this.Write("            szParentId");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = \"");

                    this.Write(this.ToStringHelper.ToStringWithCulture(pGrilleParent.DestTableCampoKey));

                    this.Write("\";\r\n");

                    parentKey = pGrilleParent.DestTableCampoKey;
                    this.Write("            szParentValue");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = id");

                    this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));

                    this.Write(".ToString();\r\n");

                }

                if (level == 0 || (level == 1 && !string.IsNullOrEmpty(pGrilleParent.DestTableCampoKey))) {
                    this.Write("\t\t\t\r\n\t\t\t// Elimina registros de base de datos.\r\n            List<object> lstIds");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = new List<object>();\r\n");

                    if (!string.IsNullOrEmpty(parentKey))
                    {
                        this.Write("\t\t\tvar db");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write(" = db.Query<");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write("BE>(\"SELECT * FROM ");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write(" WHERE \" + szParentId");

                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                        this.Write(" + \"=@ParentValue\", new { ParentValue = szParentValue");

                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                        this.Write(" });\r\n");
                    } else {
                        this.Write("\t\t\tvar db");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write(" = db.Query<");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write("BE>(\"SELECT * FROM ");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                        this.Write("\");\r\n");
                    }

                    this.Write("            foreach (var item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" in db");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write(")\r\n            {\r\n\t\t\t    if (!lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE.Exists(x => x.");

                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level+1))));

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" == item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write("))\r\n                    lstIds");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".Add(item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(");\r\n            }\r\n\r\n\t\t\tforeach (var item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" in lst");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write("BE)\r\n\t\t\t{\r\n                if (item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" == null) \r\n                {\r\n\t\t\t        var p = new {\r\n");

                    if (!string.IsNullOrEmpty(parentKey))
                    {
                        this.Write("\t\t\t\t\t");

                        this.Write(this.ToStringHelper.ToStringWithCulture(parentKey));

                        this.Write(" = szParentValue");

                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                        this.Write(",");

                    }

                    this.Write(" \r\n");

                    bool firstItem = true;

                    foreach(SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) 
                                    && item.Source.OrigenDatos != null)
                                    if (firstItem) {
                                        firstItem = false;

                                        this.Write("                  ");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write(" = item");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                                        this.Write(".");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");

                                    } else {

                                        this.Write("                  , ");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write(" = item");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                                        this.Write(".");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");

                                    }

                    this.Write("                  };\r\n\r\n");

                    if (!string.IsNullOrEmpty(parentKey))
                    {
                        this.Write("\t\t\t\t    id");

                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                        this.Write(" = db.Query<int>(@\"INSERT ");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableName));

                        this.Write("(");

                        this.Write(this.ToStringHelper.ToStringWithCulture(parentKey));

                        this.Write(",  \r\n");

                    } else {

                        this.Write("\t\t\t\t    id");

                        this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                        this.Write(" = db.Query<int>(@\"INSERT ");

                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableName));

                        this.Write("(  \r\n");

                    }

                    firstItem = true;
                    foreach(SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) 
                                    && item.Source.OrigenDatos != null) {
                                        if (firstItem) {
                                            firstItem = false;

                                            this.Write("                  ");

                                            this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                            this.Write("  \r\n");

                                        } else {

                                            this.Write("                  , ");

                                            this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                            this.Write("  \r\n");

                                        }
                                    }

                    if (!string.IsNullOrEmpty(parentKey))
                    {

                        this.Write("\t\t\t\t\t) VALUES (@");

                        this.Write(this.ToStringHelper.ToStringWithCulture(parentKey));

                        this.Write(",  \r\n");

                    }
                    else
                    {

                        this.Write("\t\t\t\t\t) VALUES (  ");

                    }

                    firstItem = true;
                    foreach(SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)
                                        && item.Source.OrigenDatos != null) {
                                    if (firstItem) {
                                        firstItem = false;

                                        this.Write("                  @");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");

                                    } else {

                                        this.Write("                  , @");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");

                                    }
                                }

                    this.Write("\t\t\t\t\t) SELECT CAST(SCOPE_IDENTITY() AS INT)\", p).First();\r\n\t\t\t\t}\r\n    \t\t\telse\r\n\t    \t\t{\r\n\t\t\t\tid");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(" = item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(".Value;\r\n\t\t\t    var p = new {\r\n\t\t\t\t    ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" = item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write("\r\n");

                    foreach (SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)
                                        && item.Source.OrigenDatos != null) {

                                    this.Write("                  , ");

                                    this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                    this.Write(" = item");

                                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                                    this.Write(".");

                                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                                    this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                    this.Write("\r\n");
                                }

                    this.Write("                };\r\n\r\n                db.Execute(@\"UPDATE ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableName));

                    this.Write(" SET \r\n");

                    firstItem = false;
                    foreach (SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) 
                                        && item.Source.OrigenDatos != null) {
                                    if (!firstItem) {
                                        firstItem = true;

                                        this.Write("                  ");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write(" = @");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");
                                    } else {

                                        this.Write("                  , ");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write(" = @");

                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                        this.Write("\r\n");
                                    }
                                }

                    this.Write("                  WHERE ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" = @");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write("\", new { \r\n");

                    foreach (SeccionEx s in ctrl.Secciones)
                        foreach (ColumnaEx col in s.Columnas)
                            foreach (ControlEx item in col.Controles)
                                if (item.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)
                                        && item.Source.OrigenDatos != null) {

                                    this.Write("                  item");

                                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                                    this.Write(".");

                                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                                    this.Write(this.ToStringHelper.ToStringWithCulture(item.Source.OrigenDatos.AtributoCampo));

                                    this.Write(" ,\r\n");
                                }

                    this.Write("\t\t\t\t\t");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" = item");

                    this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));

                    this.Write(".");

                    this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(System.Linq.Enumerable.Repeat<string>("Value.", level + 1))));

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" });\r\n\t\t\t    }\r\n\r\n");

                    level = level + 1;

                    foreach (SeccionEx s in ctrl.Secciones)
                        if (s.Columnas != null) {
                            foreach (ColumnaEx col in s.Columnas)
                                foreach (ControlEx item in col.Controles)
                                    if (item.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) 
                                        && !string.IsNullOrEmpty(((Grilla)item.Source).DestTableName))
                                        {
                                            ActualizacionesBaseDeDatos(item, level, (Grilla)ctrl.Source);
                                            deletes.AppendLine("                db.Execute(\"DELETE FROM " + ((Grilla)item.Source).Tabla + " WHERE " + ((Grilla)ctrl.Source).DestTableCampoKey + " IN \" + listOfIdsJoined);");
                                        }
                        }

                    this.Write("         }\r\n            if (lstIds");

                    this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));

                    this.Write(".Count > 0) {\r\n                string listOfIdsJoined = \"(\" + String.Join(\",\", lstIds");

                    this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));

                    this.Write(".ToArray()) + \")\";\r\n");

                    if (deletes.Length > 0) {

                        this.Write(deletes.ToString());
                    }

                    this.Write("                db.Execute(\"DELETE FROM ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).Tabla));

                    this.Write(" WHERE ");

                    this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrl.Source).DestTableCampoKey));

                    this.Write(" IN \" + listOfIdsJoined);\r\n\t\t\t}\r\n         }\r\n");
                }
            }
        }

        private ControlEx FindControl(int? piAtributoId)
        {
            ControlEx ret = null;
            if (piAtributoId != null) {
                foreach (ControlEx c in model.FrmEx.Controles)
                    if (c.Source.OrigenDatos != null)
                        if (c.Source.OrigenDatos.IdAtributoCampo == piAtributoId)
                        {
                            ret = c;
                            break;
                        }                           
            }
            return ret;
        }

        private void BuildComentarios(WebFormModel poModel) {
            string szComentario = string.Empty;
            foreach (ControlEx ctrl in poModel.FrmEx.Controles)
            {
                if (!string.IsNullOrEmpty(ctrl.Source.Comentario))
                    szComentario = ctrl.Source.Comentario.Replace(Environment.NewLine, Environment.NewLine + "  ///    ");
                else szComentario = "sin comentarios";
                this.Write("  ///  - ");

                this.Write(this.ToStringHelper.ToStringWithCulture(string.IsNullOrEmpty(ctrl.Source.Nombre) ? "sin nombre" : ctrl.Source.Nombre));

                this.Write(" (");

                this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));

                this.Write("): ");

                this.Write(this.ToStringHelper.ToStringWithCulture(szComentario));

                this.Write(".\r\n");
            }
        }

        private string GetNetDataType(string pDbType)
        {
            DBTypesMappingSection section = (DBTypesMappingSection)ConfigurationManager.GetSection("DBTypesMapping");
            if (section != null && section.DBTypes != null)
            {
                foreach (DBTypeElement item in section.DBTypes)
                {
                    if (item.Name.Trim().ToUpper() == pDbType.Trim().ToUpper()) {
                        return string.Format("{0}{1}", item.TargetType, item.NullableToken);
                    }
                }
            }
            return "string";
        }

        private  void BuildGrillaDetail(int level, ControlEx oGrillaCurrent, ControlEx oGrillaParent) {

            Grilla grillaCurrent = (Grilla)oGrillaCurrent.Source;
            Grilla grillaParentCurrent = (Grilla)oGrillaParent.Source;
            if (level > 0 && !string.IsNullOrEmpty(grillaCurrent.DestTableName)) {

                this.Write("\t\r\n\t\t[WebMethod (EnableSession = true)]\r\n\t\t[ScriptMethod(ResponseFormat = ResponseFormat.Json)]\r\n        public static List<KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>> GetByParam");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.DestTableName));

                this.Write("(string Key)\r\n\t\t{\r\n            List<KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>> ret = new List<KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>();\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>>)HttpContext.Current.Session[\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(((Control)grillaCurrent).Key.ToString("N")));

                this.Write("\"];\r\n            foreach (var item in lst)\r\n            {\r\n                if (item.Value.Key == Key)\r\n                    ret.Add(new KeyValuePair<string, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>(item.Key, item.Value.Value));\r\n            }\r\n\t\t\treturn ret;\r\n\t\t}\r\n\r\n        [WebMethod (EnableSession = true)]\r\n        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]\r\n        public static KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE> Save");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.DestTableName));

                this.Write("(string ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.DestTableName));

                this.Write(", string Key, string ParentKey)\r\n\t\t{\r\n            JsonSerializerSettings jsonSetting = new JsonSerializerSettings { Culture = CultureInfo.InvariantCulture };\r\n            if (HttpContext.Current != null && HttpContext.Current.Request.UserLanguages != null)\r\n            {\r\n                string culture = HttpContext.Current.Request.UserLanguages[0];\r\n                jsonSetting = new JsonSerializerSettings { Culture = new CultureInfo(culture) };\r\n            }\r\n            ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE o");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write(" = JsonConvert.DeserializeObject<");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>(");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.DestTableName));

                this.Write(", jsonSetting);\r\n\r\n\t\t    KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE> ret = default(KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>);\r\n            List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>>)HttpContext.Current.Session[\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(((Control)grillaCurrent).Key.ToString("N")));

                this.Write("\"];\r\n            if (string.IsNullOrEmpty(Key))\r\n            {\r\n\t\t\t    ret = new KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>(ParentKey, o");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write(");\r\n                lst.Add(new KeyValuePair<string, KeyValuePair<string, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>(Guid.NewGuid().ToString(\"N\"), ret));\r\n            }\r\n            else\r\n            {\r\n                var item = lst.FirstOrDefault(t => t.Key == Key);\r\n                if (!item.Equals(default(KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>))) {\r\n\r\n\t\t\t\t    int i = lst.IndexOf(item);\r\n                    ret = new KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>(ParentKey, o");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write(");\r\n                    lst[i] = new KeyValuePair<String, KeyValuePair<string, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>(Key, ret);\r\n\t\t\t\t}\r\n            }\r\n\t\t\treturn ret;\r\n\t\t}\r\n\r\n        [WebMethod]\r\n        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]\r\n        public static KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE> Get");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("(string Key)\r\n        {\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>>)HttpContext.Current.Session[\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(((Control)grillaCurrent).Key.ToString("N")));

                this.Write("\"];\r\n            var item = lst.FirstOrDefault(t => t.Key == Key).Value;\r\n\t\t\treturn new KeyValuePair<string, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>(Key, item.Value);\r\n        }\r\n\r\n        [WebMethod]\r\n        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]\r\n        public static void Delete");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.DestTableName));

                this.Write("(string Key)\r\n        {\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>> lst = \r\n\t\t\t    (List<KeyValuePair<String, KeyValuePair<String, ");

                this.Write(this.ToStringHelper.ToStringWithCulture(grillaCurrent.Tabla));

                this.Write("BE>>>)HttpContext.Current.Session[\"");

                this.Write(this.ToStringHelper.ToStringWithCulture(((Control)grillaCurrent).Key.ToString("N")));

                this.Write("\"];\r\n            lst.Remove(lst.First(item => item.Key == Key));\r\n        }\r\n\r\n");

            }

            level = level + 1;
            oGrillaParent = oGrillaCurrent;
            foreach(SeccionEx s in oGrillaCurrent.Secciones)
                foreach (ColumnaEx col in s.Columnas)
                    foreach (ControlEx item in col.Controles)
                        if (item.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
                            BuildGrillaDetail(level, item, oGrillaParent);


        }
    }
}
