/*
 * Writes the C# source text of an ASP.NET MVC controller for one web form, driven by the
 * WebFormModel given to the constructor. TransformText writes the file header and using lines,
 * then calls BuildIndexGet, BuildIndexPost and BuildCancelPost in that order, and returns the
 * accumulated GenerationEnvironment text. Every writer appends through the inherited Write and
 * WriteLine, so the output order is exactly the call order. The model field is the shared state:
 * each Build method reassigns it and the helpers read it. Other members write grid loading code,
 * session-backed grid web methods, database synchronisation statements and per-control doc lines.
 */
#pragma warning disable 1591

namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates {
    using Jalrevik.Forms.BackEnd.BC;
    using System;
    using Jalrevik.Forms.FrontCodeGenerator.BC;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class FormController : FormControllerBase {
        private int contadorGrid;
        /// <summary>
        /// Form description that every writer reads. The Build methods overwrite it with their
        /// argument, so helpers such as ProcessControlsIndexGet work on whichever model was set
        /// last.
        /// </summary>
        private WebFormModel model;
        /// <summary>
        /// Only stores the model. Nothing is written until TransformText runs, so a bad model
        /// surfaces there and not here.
        /// </summary>
        public FormController(WebFormModel pModel)
        {
            model = pModel;
        }
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText() {
            // Each literal deliberately ends halfway through a statement, here "using ", and the
            // next Write supplies the namespace. The pieces only form valid C# when they are
            // written in this exact order.
            this.Write("//------------------------------------------------------------------------------\r\n// <auto-" +
                    "generated>\r\n//   Este codigo fue generado por Jalrevik Forms\r\n// \r\n//   Cambios en este archivo pueden ocasionar un comportamiento incorrecto.\r\n// </auto-generated>\r\n//------------------------------------------------------------------------------\r\n\r\nusing Newtonsoft.Json;\r\nusing ");
            // Namespaces come from the model's NameSpaces lookup keyed by DeployBC.Namespace. With
            // a FrontEnd value of "App.Web", the output gets "using App.Web.Helpers;", "using
            // App.Web.Models;" and the namespace "App.Web.Controllers".
            this.Write(this.ToStringHelper.ToStringWithCulture(model.NameSpaces[DeployBC.Namespace.BackEndBE]));
            this.Write(";\r\nusing ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.NameSpaces[DeployBC.Namespace.FrontEnd]));
            this.Write(".Helpers;\r\nusing ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.NameSpaces[DeployBC.Namespace.FrontEnd]));
            this.Write(".Models;\r\nusing System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing Sys" +
                    "tem.Web.Mvc;\r\n\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.NameSpaces[DeployBC.Namespace.FrontEnd]));
            this.Write(".Controllers\r\n{\r\n    public partial class ");
            // The class name is FileName with spaces and hyphens removed. For example, "Alta
            // de-Cliente" becomes "AltadeClienteController". The same stripped name is used later
            // for the view model type and the API routes, so all of them must stay derived the
            // same way.
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", string.Empty).Replace("-", string.Empty)));
            this.Write("Controller : _BaseController\r\n    {\r\n");
            
            #line 39 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            // Runs first so that any helper classes for grids sit at the top of the class body,
            // before the GET action.
            BuildIndexGet(model);
			
            #line default
            #line hidden
            
            #line 41 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            // The POST and Cancel actions follow the GET action. Each one writes a complete
            // method, so swapping them only reorders the output.
            BuildIndexPost(model);
			BuildCancelPost(model);
			
            #line default
            #line hidden
            // Closes the class and namespace braces opened by the earlier writes. It must stay
            // after every Build call, or the actions would land outside the class.
            this.Write("    }\r\n}\r\n");
            this.Write(" \r\n");
            this.Write("\r\n");
            // Returns everything appended so far through this instance's writer.
            return this.GenerationEnvironment.ToString();
        }
        /// <summary>
        /// Writes two things: a nested class for each top-level grid that has sub-grids, and then
        /// the full Index GET action. That action fetches the view model from the API, fills the
        /// combo select lists, and returns the view.
        /// </summary>
        private void BuildIndexGet(WebFormModel poModel)
        {
        	// Every caller passes the model field itself, so this assignment leaves the helpers
        	// reading the same model.
        	model = poModel;
			
			#line default
			#line hidden
			#region controles sub grilla
			
			#line 48 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			 // Only grids that are not marked InsideGrid get a class. The check uses an exact
			 // runtime type comparison, so a subclass of Grilla would not match.
			 foreach(ControlEx s in model.FrmEx.Controles) 
             { 
                if(s.Source.InsideGrid == false && s.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
			    {
			        // A new builder per grid. Its length doubles as a flag: zero means the class
			        // header has not been written yet.
			        StringBuilder sb = new StringBuilder();
			        Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla pg = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)s.Source;
			        foreach(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Seccion sec in pg.Secciones)
			        {  
			            foreach(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Columna col in sec.Columnas)
			            {
			                foreach(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control ctrl in col.Controles)
			                {
			                    // Sub-grids are found by walking sections, then columns, then
			                    // controls, one level deep. Grids nested deeper than that add
			                    // nothing here.
			                    if(ctrl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
			                    {
			                        Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla subGrille = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl;
			                        // The header is written only for the first sub-grid. For a
			                        // grid with Tabla "Pedido" whose first sub-grid is "Linea",
			                        // the result is "public class PedidoLinea : PedidoBE".
			                        if(sb.Length == 0)
			                        {
			                            sb.AppendLine(string.Format("        public class {0} : {1}BE", pg.Tabla + subGrille.Tabla, pg.Tabla));
			                            sb.AppendLine("        {");
			                        }
			                        // Adds one list property per sub-grid. Sub-grid "Linea" gives
			                        // "public List<LineaBE> LineaList { get; set; }". Two
			                        // sub-grids with the same Tabla would produce duplicate
			                        // property names.
			                        sb.AppendLine(string.Format("            public List<{0}BE> {1}List {{ get; set; }}", subGrille.Tabla, subGrille.Tabla));
			                    }
			                }
			            }
			        }
			        // Grids without any sub-grid write nothing, because their rows can use the
			        // plain BE type.
			        if(sb.Length > 0)
			        {
			            sb.AppendLine("        }");
			            WriteLine(sb.ToString());
			        }
			    }
			
			 } 
			
			#line default
			#line hidden
			#endregion
			// The written action declares apiClient, szToken, TrxId and GUID. The combo code
			// written later by ProcessControlsIndexGet refers to these names, so it must be
			// emitted inside this method body.
			this.Write("        public ActionResult Index(string TrxId, string GUID)\r\n        {\r\n            AP" +
                    "IHelper apiClient = new APIHelper();\r\n            string szToken = null;\r\n");
            
            #line 84 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				// Same stripping rule as the class name, kept in a local because it is written
				// three times below.
				string szControllerName = model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty);
			
            #line default
            #line hidden
            // The written call passes szToken by ref, so the API helper can set it. The action
            // later copies it into ViewBag.Token for the view. For a controller "AltadeCliente",
            // the route becomes "AltadeCliente/Get?trxId=" followed by TrxId.
            this.Write("            string szViewModel = apiClient.Get(string.Format(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(szControllerName));
            this.Write("/Get?trxId={0}\", TrxId), TrxId, GUID, ref szToken);\r\n            ");
            this.Write(this.ToStringHelper.ToStringWithCulture(szControllerName));
            this.Write("ViewModel oViewModel = JsonConvert.DeserializeObject<");
            this.Write(this.ToStringHelper.ToStringWithCulture(szControllerName));
            this.Write("ViewModel>(szViewModel);\r\n\r\n");
            
            #line 87 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            // Must run after the view model is deserialized and before the return line. The combo
            // code it writes uses apiClient, szToken, TrxId and GUID, which are in scope only
            // here.
            ProcessControlsIndexGet();
            
            #line default
            #line hidden
            // Ends the GET action. The token obtained during the API calls reaches the view
            // through ViewBag.
            this.Write("            ViewBag.Token = szToken;\r\n        \r\n            return View(oViewModel);\r\n        }\r\n");
 
        }
        
        #region utilidades
        
        /// <summary>
        /// Attributes with no data source id live under JalrevikAttributes. Others are read from
        /// the data source property named by OrigenDatos.
        /// </summary>
        private string GetModelProperty(Jalrevik.Forms.BackEnd.BE.FormDefinicion.OrigenDeDatos pOrigenDeDatos)
        {
            // With a data source id, OrigenDatos "Cliente" and AtributoCampo "Nombre" give
            // "Cliente.Nombre". Without one, only AtributoCampo follows the fixed prefix.
            if(!pOrigenDeDatos.IdOrigenDatos.HasValue)
                return string.Format("JalrevikAttributes.{0}", pOrigenDeDatos.AtributoCampo);
            else
                return string.Format("{0}.{1}", pOrigenDeDatos.OrigenDatos, pOrigenDeDatos.AtributoCampo);
        }
        
        #region procesos en IndexGet
        
        /// <summary>
        /// Visits each control of model.FrmEx.Controles and writes select-list loading code for
        /// plain and multi-select combos. All other control types are skipped.
        /// </summary>
        private void ProcessControlsIndexGet()
        {
            Type t;
            foreach(ControlEx ctrl in model.FrmEx.Controles) 
            {
                // The exact type comparison means a control whose runtime type derives from Combo
                // matches neither branch and gets no list code.
                t = ctrl.Source.GetType();
                if (t == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo))
                {
                    ProcessComboIndexGet(ctrl);
                }
                else if(t == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect))
                {
                    // The multi-select writer takes the cast source and the Id separately, while
                    // the plain combo writer receives the whole ControlEx.
                    ProcessComboMultiSelectIndexGet((Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect)ctrl.Source, ctrl.Id);
                }
            }
        }
		
		/// <summary>
		/// Writes code that loads a grid's rows and serializes them into oViewModel.{Tabla}List.
		/// The written code refers to oViewModel, so it must be emitted inside an action that has
		/// already declared it. sbSelect collects the property assignments for each row, and
		/// sbInitialization collects the opening of the row object initializer.
		/// </summary>
		private void ProcessGrilla(ControlEx pCtrl)
        {
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla pTblCab = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)pCtrl.Source;
			StringBuilder sbSelect = new StringBuilder();

			// One "Field = item.Field," line per field shown in the grid. For NombreCampo "Fecha",
			// this gives "Fecha = item.Fecha,".
			for (int i = 0; i < pTblCab.CamposMostrarEnGrilla.Count; i++)
			{
				sbSelect.AppendLine(@"                " + pTblCab.CamposMostrarEnGrilla[i].NombreCampo + " = item." + pTblCab.CamposMostrarEnGrilla[i].NombreCampo + ",");
			}
			StringBuilder sbInitialization = new StringBuilder();

			// Without sub-grids, each row is the plain BE type, for example "PedidoBE p = new
			// PedidoBE() {".
			string pTablaName = pTblCab.Tabla + "BE";
			sbInitialization.AppendLine(@"            " + pTablaName + " p = new " + pTablaName + "() {");
			foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Seccion seccion in pTblCab.Secciones)
			{
				foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Columna columna in seccion.Columnas)
				{
					foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control oCtrl in columna.Controles)
					{
						if (oCtrl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
						{
							Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla pTblDet = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)oCtrl;
							// When a sub-grid is found, the initializer is rebuilt with the
							// combined type name. Because it is cleared each time, the last
							// sub-grid found decides that name, while sbSelect keeps a list
							// initializer for every sub-grid.
							sbInitialization.Clear();
							pTablaName = pTblCab.Tabla + pTblDet.Tabla;
							sbInitialization.AppendLine(@"            " + pTablaName + " p = new " + pTablaName + "() {");
							// Starts each sub-grid list empty, for example "LineaList = new
							// List<LineaBE>(),", so the second pass below can Add detail rows to
							// it.
							sbSelect.AppendLine(@"                " + pTblDet.Tabla + "List = new List<" + pTblDet.Tabla + "BE>(),");
						}
					}
				}
			}

            #line default
            #line hidden
            // The outer list uses the same row type as the initializer. If these two diverged,
            // lst.Add(p) in the written code would not compile.
            this.Write("        List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTablaName));
            this.Write("> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(" = new List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTablaName));
            this.Write(">();\r\n");
            
            #line 195 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			string attrId = pTblCab.AtrId;
			// A blank AtrId means the written code loads every header row. Otherwise it filters by
			// the value of that attribute in the current transaction.
			if(string.IsNullOrWhiteSpace(attrId))
			{
			
            #line default
            #line hidden
            // Written form: "List<PedidoBE> lstPedidoDAC = PedidoDAC.GetAll();".
            this.Write("        List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("BE> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("DAC = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("DAC.GetAll();\r\n");
            
            #line 199 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			}
			else
			{
			
            #line default
            #line hidden
            // The attribute value is read for oViewModel.TrxId and trimmed. It becomes the single
            // condition in a dictionary whose variable name joins Tabla and AtrId, so two grids on
            // the same table and attribute would clash.
            this.Write("        string szAtrValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(" = TorvaTraHelper.AttributeGetValue(oViewModel.TrxId, \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(attrId));
            this.Write("\").Trim();\r\n        Dictionary<string, object> dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(this.ToStringHelper.ToStringWithCulture(attrId));
            this.Write(" = new Dictionary<string, object>();\r\n        dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(this.ToStringHelper.ToStringWithCulture(attrId));
            this.Write(".Add(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(attrId));
            this.Write("\", szAtrValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(");\r\n        List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("BE> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("DAC = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("DAC.GetByParam(dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(this.ToStringHelper.ToStringWithCulture(attrId));
            this.Write(");\r\n");
            
            #line 205 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			}
			
            #line default
            #line hidden
            // One written loop iteration per header row. Each iteration builds p, fills its detail
            // lists and adds it to the outer list.
            this.Write("\r\n        foreach (");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("BE item in lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("DAC)\r\n        {\r\n");
            
            #line 208 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
            
            // The initializer opening, then the assignments and list inits, then the closing "};".
            // Together they form a single object initializer ending in a trailing comma, which C#
            // accepts.
            WriteLine(sbInitialization.ToString());
            WriteLine(sbSelect.ToString());
            WriteLine("            };");

            #line default
            #line hidden
			
			#line 211 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
			
			// Second pass over the same sub-grids. It writes, for each one, the detail query and
			// the loop that copies the detail rows into p.
			foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Seccion seccion in pTblCab.Secciones)
			{
				foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Columna columna in seccion.Columnas)
				{
					foreach (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Control oCtrl in columna.Controles)
					{
						if (oCtrl.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
						{
							Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla pTblDet = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)oCtrl;
						
            #line default
            #line hidden
            // Detail rows are selected where the header's CampoKey equals p's value for that key.
            // For CampoKey "IdPedido", the condition added is "IdPedido" with the value
            // p.IdPedido.
            this.Write("          Dictionary<string, object> dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write(" = new Dictionary<string, object>();\r\n            dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write(".Add(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.CampoKey));
            this.Write("\", p.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.CampoKey));
            this.Write(");\r\n\r\n            List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write("BE> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write("DAC.GetByParam(dicConditionValues");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write(");\r\n            foreach (");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write("BE itemDet in lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write(")\r\n            {\r\n                p.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write("List.Add(new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.Tabla));
            this.Write("BE()\r\n                {\r\n");
            
            #line 238 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								// Each detail row is copied field by field, using only the
								// sub-grid's CamposMostrarEnGrilla. Fields not shown in the grid
								// stay at their defaults.
								for (int i = 0; i < pTblDet.CamposMostrarEnGrilla.Count; i++)
								{
			
            #line default
            #line hidden
            this.Write("                        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.CamposMostrarEnGrilla[i].NombreCampo));
            this.Write(" = itemDet.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblDet.CamposMostrarEnGrilla[i].NombreCampo));
            this.Write(",\r\n");
            
            #line 241 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								}
			
            #line default
            #line hidden
            // Closes the new detail object and the detail loop, once for each sub-grid.
            this.Write("                });\r\n            }\r\n");
            
            #line 244 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

						}
					}
				}
			}
			
            #line default
            #line hidden
            // Written after every sub-grid block so that p is complete before it is added. The
            // whole list is then serialized with JavaScriptSerializer into the view model's
            // {Tabla}List string property.
            this.Write("        lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(".Add(p);\r\n        }\r\n        oViewModel.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write("List = new JavaScriptSerializer().Serialize(lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(pTblCab.Tabla));
            this.Write(");\r\n");
        }
        
        /// <summary>
        /// Writes the select-list loading code for one plain combo into the GET action. The control
        /// Id is used both as a local variable name and in route and ViewBag names, so it must be a
        /// valid, unique C# identifier.
        /// </summary>
        private void ProcessComboIndexGet(ControlEx pCtrl)
        {
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo pCombo = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Combo)pCtrl.Source;
            // A fixed list is fetched from the form's own controller route "Get{Id}" and
            // deserialized as string pairs. For a combo with Id "cmbPais" in form "AltadeCliente",
            // the route becomes "AltadeCliente/GetcmbPais".
            if(pCombo.TipoDeLista == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoLista.ListaFija)
            {

            #line default
            #line hidden
            this.Write("            // ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\r\n            string ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = apiClient.Get(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("/Get");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\", TrxId, GUID, ref szToken);\r\n            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(");\r\n");

            #line default
            #line hidden

            #line 284 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            else if (pCombo.TipoDeLista == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoLista.ListaDinamica && pCombo.ConfiguracionLista.ListaDinamica != null && pCombo.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
            {

            #line default
            #line hidden
            // Dynamic lists with a configuration and no parent combo (ParentComboKey equal to
            // Guid.Empty) are loaded from "{Tabla}/GetAll". Combos that depend on a parent, and
            // any other list type, get no code here.
            this.Write("            // ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write("\r\n            string ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = apiClient.Get(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("/GetAll\", TrxId, GUID, ref szToken);\r\n");
            
            #line 287 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

                // The Ordenamiento value chooses the sort on CampoMostrar. Ascending uses OrderBy,
                // descending uses OrderByDescending, and any other value keeps the API order.
                if(pCombo.Ordenamiento == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoOrdenamiento.Ascendente)
                {
            
            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = (JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(")).OrderBy(a => a.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoMostrar));
            this.Write(").ToList();\r\n");
            
            #line 289 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

                }
                else if (pCombo.Ordenamiento == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoOrdenamiento.Descendente)
                {

            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = (JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(")).OrderByDescending(a => a.");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.CampoMostrar));
            this.Write(").ToList();\r\n");
            
            #line 292 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				else
				{

            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(" = JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCombo.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrl.Id));
            this.Write(");\r\n");
            
            #line 295 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				
            #line default
            #line hidden

            #line 298 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
        }

        /// <summary>
        /// Same branches and written code as ProcessComboIndexGet, but for multi-select combos. The
        /// control Id arrives as its own parameter.
        /// </summary>
        private void ProcessComboMultiSelectIndexGet(Jalrevik.Forms.BackEnd.BE.FormDefinicion.ComboMultiSelect cmb, string pCtrlId)
        {
            // The fixed-list branch goes through the form controller's "Get{Id}" route, exactly as
            // for single combos.
            if (cmb.TipoDeLista == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoLista.ListaFija)
            {

            #line default
            #line hidden
            this.Write("            // ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write("\r\n            string ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = apiClient.Get(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("/Get");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write("\", TrxId, GUID, ref szToken);\r\n            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(");\r\n");

            #line default
            #line hidden

            #line 315 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            else if (cmb.TipoDeLista == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoLista.ListaDinamica && cmb.ConfiguracionLista.ListaDinamica != null && cmb.ConfiguracionLista.ListaDinamica.ParentComboKey == Guid.Empty)
            {

            #line default
            #line hidden
            // The dynamic branch needs a configuration and no parent combo. Dependent
            // multi-selects get no loading code in the GET action.
            this.Write("            // ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write("\r\n            string ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = apiClient.Get(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("/GetAll\", TrxId, GUID, ref szToken);\r\n");
            
            #line 318 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

                if(cmb.Ordenamiento == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoOrdenamiento.Ascendente)
                {
            
            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = (JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(")).OrderBy(a => a.");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            this.Write(").ToList();\r\n");
            
            #line 320 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

                }
                else if (cmb.Ordenamiento == Jalrevik.Forms.BackEnd.BE.FormDefinicion.TipoOrdenamiento.Descendente)
                {

            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = (JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(")).OrderByDescending(a => a.");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.CampoMostrar));
            this.Write(").ToList();\r\n");
            
            #line 323 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				else
				{

            #line default
            #line hidden
            this.Write("            ViewBag.SelectList_");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(" = JsonConvert.DeserializeObject<List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.ConfiguracionLista.ListaDinamica.Tabla));
            this.Write("BE>>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(pCtrlId));
            this.Write(");\r\n");
            
            #line 326 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				
            #line default
            #line hidden

            #line 329 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
        }

        #endregion
        
        #region proceso en IndexPost
        
        /// <summary>
        /// Writes the POST Index action. It returns the same view when model validation fails, and
        /// otherwise posts the view model as JSON to the form's API route and shows the
        /// TransactionCompleted view.
        /// </summary>
        private void BuildIndexPost(WebFormModel poModel)
        {
            model = poModel;
            // The view model type name uses the same stripped FileName as the GET action. The two
            // must agree for model binding to target the generated view model.
            this.Write("\r\n        [HttpPost]\r\n        public ActionResult Index(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("ViewModel pViewModel, string Token)\r\n        {\r\n            // Validate Model\r\n   " +
                    "         if (!ModelState.IsValid)\r\n                return View(pViewModel);\r\n   " +
                    "     \r\n            APIHelper apiClient = new APIHelper(Token);\r\n");
            
            #line 344 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            // EvitaHacerActivityEnd chooses the route. When it is false, the written code posts to
            // "PostWithActivityEnd", and when it is true, to "PostWithoutActivityEnd".
            if(!model.FrmDef.EvitaHacerActivityEnd)
            { 
            
            #line default
            #line hidden
            // The API helper is built with the Token posted back by the view, the value that the
            // GET action put into ViewBag.Token.
            this.Write("        \r\n            apiClient.PostAsync(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("/PostWithActivityEnd\", Newtonsoft.Json.JsonConvert.SerializeObject(pViewModel) );\r\n");
            
            #line 347 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            else
            {
            
            #line default
            #line hidden
            this.Write("            apiClient.PostAsync(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("/PostWithoutActivityEnd\", Newtonsoft.Json.JsonConvert.SerializeObject(pViewModel) );\r\n");
            
            #line 350 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            
            #line default
            #line hidden
            // Both branches end with the same completion view, using the processed-transaction
            // resource message.
            this.Write("\r\n            // Redirect\r\n            return View(\"TransactionCompleted\", new Tr" +
                    "ansactionCompletedViewModel() { Message = Resources.Resource.TransacProcessed }" +
                    ");\r\n        }\r\n");
            
        }
        
        #endregion
		#region proceso en ProcessCancelPost
		
		/// <summary>
		/// Writes the POST Cancel action. Depending on EvitaHacerActivityEnd, it either calls the
		/// form's Cancel route or clears the transaction package, and then shows the completion
		/// view with the cancelled message.
		/// </summary>
		private void BuildCancelPost(WebFormModel poModel)
        {
            model = poModel;
            this.Write("\r\n        [HttpPost]\r\n        public ActionResult Cancel(string TrxId, string " +
                    "Token)\r\n        {\r\n            APIHelper apiClient = new APIHelper(Token);\r\n");
            
            #line 361 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            // Same flag as in BuildIndexPost: false selects the form controller's Cancel route.
            if(!model.FrmDef.EvitaHacerActivityEnd)
            { 
            
            #line default
            #line hidden
            // The transaction id is wrapped in escaped quotes so that the body is a JSON string. A
            // TrxId of abc is posted as "abc", quotes included.
            this.Write("            apiClient.PostAsync(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FileName.Replace(" ", String.Empty).Replace("-", String.Empty)));
            this.Write("/Cancel\", \"\\\"\" + TrxId + \"\\\"\");\r\n");
            
            #line 363 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            else{
            
            #line default
            #line hidden
            // With the flag set, only the package for this transaction is deleted. The body is an
            // object literal holding trxId.
            this.Write("            // Clear Package\r\n            apiClient.PostAsync(\"TorvaTra/Pac" +
                    "kageDelOne\", \"{ trxId: \\\"\" + TrxId + \"\\\" }\");\r\n");
            
            #line 366 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

            }
            
            #line default
            #line hidden
            // The cancellation message resource distinguishes this outcome from the one written by
            // BuildIndexPost.
            this.Write("\r\n            // Redirect\r\n            return View(\"TransactionCompleted\", ne" +
                    "w TransactionCompletedViewModel() { Message = Resources.Resource.TransacCancele" +
                    "d });\r\n        }\r\n");
            
        }
        #endregion
		
		#region proceso en ActualizacionesBaseDeDatos
		
		/// <summary>
		/// Writes code that synchronises a grid's session rows with its destination table. The
		/// written code collects database rows missing from the session list for deletion, inserts
		/// session rows without a key, and updates those that have one. It then recurses into
		/// sub-grids. Only levels 0 and 1 produce output. The written code uses db, dicAttributos
		/// and Session without declaring them, so it must be placed where those exist.
		/// </summary>
		private void ActualizacionesBaseDeDatos(ControlEx ctrl, int level, Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla pGrilleParent)
		{
			// Collects the DELETE statements for child tables. They are written later, inside the
			// parent's delete block.
			StringBuilder sb = new StringBuilder();
			// Para el caso de una barrida automática, los niveles permitidos son hasta 2
			if(level <= 1)
			{
				if(level == 0)
				{
			
            #line default
            #line hidden
            // At level 0, each session entry pairs a row key with the BE object.
            this.Write("\t\tList<KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE>> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE = \r\n\t\t    (List<KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            // The session slot is named by the grid's Key in "N" format. BuildGrillaDetail writes
            // web methods using the same key, so both sides share one list.
            this.Write("BE>>)Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.Key.ToString("N")));
            this.Write("\"];\r\n");
            
            #line 909 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				else if(level == 1)
				{
			
            #line default
            #line hidden
            // At level 1, each entry nests one more pair: row key, then parent key, then BE. That
            // extra layer is why every member path below repeats "Value." level + 1 times.
            this.Write("\t\tList<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE>>> lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE = \r\n\t\t    (List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE>>>)Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Source.Key.ToString("N")));
            this.Write("\"];\r\n");
            
            #line 913 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
            
            #line default
            #line hidden
            // A missing session list skips the whole synchronisation for this grid, including the
            // deletions.
            this.Write("\r\n        if (lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE != null) {\r\n");

            #line 917 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				// A child list holds the entries of every parent row. It is narrowed to those
				// whose parent key equals the current parent entry, item0.Key at level 1. That
				// works because this code is emitted inside the parent's loop over item0.
				if(level > 0)
				{
					
            #line default
            #line hidden
            this.Write("            lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE = lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE.Where(y => y.Value.Key == item");
            this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));
            this.Write(".Key).ToList();\r\n");
            
            #line 919 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
					
            #line default
            #line hidden
            // id{level} holds the database key of the row being processed. At level 1, it supplies
            // the parent value for the child rows.
            this.Write("\t\t\tint id");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = 0;\r\n");
				// szParentKey is the generator-side copy of the column that links rows to their
				// parent. Empty means the rows are not filtered by a parent.
				string szParentKey = string.Empty;
            this.Write("            string szParentValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = string.Empty;\r\n\t\t\tstring szParentId");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = string.Empty;\r\n");
            
            #line 939 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				// An attribute id takes priority. The parent value is read from dicAttributos
				// under that attribute name, and the written code assumes the entry exists.
				if(!string.IsNullOrWhiteSpace(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).AtrId))
				{
			
            #line default
            #line hidden
            this.Write("            szParentId");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).AtrId));
            this.Write("\";\r\n");
					szParentKey = ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).AtrId;
            this.Write("            szParentValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = dicAttributos[szParentId");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write("]; // Debe existir un valor\r\n");
            
            #line 942 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
				else if(pGrilleParent != null)
				{
			
            #line default
            #line hidden
            // Without an attribute, a child grid is linked through the parent grid's
            // DestTableCampoKey, and its value is the parent's id just inserted or updated. At
            // level 1, szParentValue1 is id0.ToString().
            this.Write("            szParentId");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pGrilleParent.DestTableCampoKey));
            this.Write("\";\r\n");
					szParentKey = pGrilleParent.DestTableCampoKey;
            this.Write("            szParentValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = id");
            this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));
            this.Write(".ToString();\r\n");
            
            #line 959 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

				}
			// Level 0 always writes the synchronisation. Level 1 writes it only when the parent
			// grid names a key column.
			if(level == 0 || (level == 1 && !string.IsNullOrEmpty(pGrilleParent.DestTableCampoKey)))
			{	// Si no es el nivel uno, que tenga un valor en pGrilleParent.DestTableCampoKey.
			
            #line default
            #line hidden
            // Keys of database rows that no longer appear in the session list. They are joined
            // into an IN list further down.
            this.Write("\t\t\t\r\n\t\t\t// Elimina registros de base de datos.\r\n            List<object> lstI" +
                    "ds");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = new List<object>();\r\n");
            
            #line 964 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			// When a parent key is known, only that parent's rows are compared, with the value
			// passed as @ParentValue. Otherwise the whole table is read.
			if(!string.IsNullOrEmpty(szParentKey))
						{
			
            #line default
            #line hidden
            this.Write("\t\t\tvar db");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write(" = db.Query<");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE>(\"SELECT * FROM ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write(" WHERE \" + szParentId");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" + \" = @ParentValue\", new { ParentValue = szParentValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" });\r\n");
            
            #line 966 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

						}
						else
						{
			
            #line default
            #line hidden
            this.Write("\t\t\tvar db");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write(" = db.Query<");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE>(\"SELECT * FROM ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("\");\r\n");
            
            #line 970 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

						}
			
            #line default
            #line hidden
            // A database row whose key is not in any session entry is marked for deletion. For
            // level 0 and key "Id", the test becomes x.Value.Id == item0.Id.
            this.Write("            foreach (var item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" in db");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write(")\r\n            {\r\n\t\t\t    if (!lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE.Exists(x => x.");
            // Repeat builds the member path for the nesting depth: level 0 gives "Value." and
            // level 1 gives "Value.Value.".
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" == item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write("))\r\n                    lstIds");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".Add(item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            // Second written loop over the session entries. A null key means a new row to INSERT;
            // otherwise the row is UPDATEd. Child grids are written inside this loop, after both
            // branches.
            this.Write(");\r\n            }\r\n\r\n\t\t\tforeach (var item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" in lst");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write("BE)\r\n\t\t\t{\r\n                if (item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" == null) \r\n                {\r\n\t\t\t        var p = new {\r\n");
            
            #line 990 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								// The parent column is set first, with its own trailing comma, so
								// the data columns that follow can use the same leading-comma
								// pattern.
								if(!string.IsNullOrEmpty(szParentKey))
                                {
            
            #line default
            #line hidden
            this.Write("\t\t\t\t\t");
            this.Write(this.ToStringHelper.ToStringWithCulture(szParentKey));
            this.Write(" = szParentValue");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(",");
            
            #line 992 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 } 
            
            #line default
            #line hidden
            this.Write(" \r\n");
            
            #line 993 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 // The data columns are the non-grid controls of this grid that have OrigenDatos. The same filter
 // is repeated for the parameter object, the INSERT columns, the VALUES list and the UPDATE, so
 // all of them line up one to one.
 bool primero = true;
								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												if(primero)
												{
													primero = false;
            
            #line default
            #line hidden
            this.Write("                  ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1003 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
												else
												{
													
            #line default
            #line hidden
            this.Write("                  , ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1008 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
											}
										}
									}
								}
			
            #line default
            #line hidden
            this.Write("                  };\r\n\r\n");
            
            #line 1014 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 // The parent column leads the INSERT column list when present, matching the @ParentKey that leads
 // the VALUES list below.
 if(!string.IsNullOrEmpty(szParentKey)) 
            { 
						
            #line default
            #line hidden
            this.Write("\t\t\t\t    id");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = db.Query<int>(@\"INSERT ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableName));
            this.Write("(");
            this.Write(this.ToStringHelper.ToStringWithCulture(szParentKey));
            this.Write(",  \r\n");
            
            #line 1016 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 } else { 
            
            #line default
            #line hidden
            this.Write("\t\t\t\t    id");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = db.Query<int>(@\"INSERT ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableName));
            this.Write("(  \r\n");
            
            #line 1016 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 1017 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 // Column names only. primero keeps the leading comma off the first column.
 primero = true;
								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												if(primero)
												{
													primero = false;
            
            #line default
            #line hidden
            this.Write("                  ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("  \r\n");
            
            #line 1027 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
												else
												{
													
            #line default
            #line hidden
            this.Write("                  , ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("  \r\n");
            
            #line 1032 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
											}
										}
									}
								}
						
            #line default
            #line hidden
            
            #line 1036 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 // The VALUES list mirrors the column list, with each name prefixed by @, so parameter names match
 // the properties of p.
 if(!string.IsNullOrEmpty(szParentKey)) 
            { 
						
            #line default
            #line hidden
            this.Write("\t\t\t\t\t) VALUES (@");
            this.Write(this.ToStringHelper.ToStringWithCulture(szParentKey));
            this.Write(",  \r\n");
            
            #line 1038 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 } else { 
            
            #line default
            #line hidden
            this.Write("\t\t\t\t\t) VALUES (  ");
            
            #line 1038 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 } 
            
            #line default
            #line hidden
            
            #line 1039 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
 // Same first-item rule as the column list, so the VALUES count always equals the column count.
 primero = true;
								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												if(primero)
												{
													primero = false;
							
            #line default
            #line hidden
            this.Write("                  @");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1049 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
												else
												{
													
            #line default
            #line hidden
            this.Write("                  , @");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1053 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
											}
										}
									}
								}
			
            #line default
            #line hidden
            // SCOPE_IDENTITY returns the identity just created in this scope, and the cast lets
            // Query<int>().First() give the new key as id{level}. The else branch takes the
            // existing key from the entry's nullable key with .Value.
            this.Write("\t\t\t\t\t) SELECT CAST(SCOPE_IDENTITY() AS INT)\", p).First();\r\n\t\t\t\t}\r\n    \t\t\telse" +
                    "\r\n\t    \t\t{\r\n\t\t\t\tid");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(".Value;\r\n\t\t\t    var p = new {\r\n\t\t\t\t    ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write("\r\n");
            
            #line 1064 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								// The key property comes first without a comma, so every data
								// property here is written with a leading comma.
								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												
            #line default
            #line hidden
            this.Write("                  , ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1070 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

											}
										}
									}
								}
			
            #line default
            #line hidden
            this.Write("                };\r\n\r\n                db.Execute(@\"UPDATE ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableName));
            this.Write(" SET \r\n");
            
            #line 1076 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								// The flag is used the other way round here: it starts false and
								// becomes true after the first column. The first SET pair
								// therefore gets no comma and the rest get one.
								primero = false;
								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												if(!primero)
												{
													primero = true;
				
            #line default
            #line hidden
            this.Write("                  ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" = @");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1085 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
												else
												{
													
            #line default
            #line hidden
            this.Write("                  , ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" = @");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write("\r\n");
            
            #line 1089 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

												}
											}
										}
									}
								}
			
            #line default
            #line hidden
            // The row is matched on DestTableCampoKey, which is also the last property of the
            // parameter object written next.
            this.Write("                  WHERE ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" = @");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write("\", new { \r\n");
            
            #line 1093 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

								foreach(SeccionEx sec in ctrl.Secciones)
								{
									foreach(ColumnaEx col2 in sec.Columnas)
									{
										foreach(ControlEx ctrl2 in col2.Controles)
										{
											if(ctrl2.Source.GetType() != typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) && ctrl2.Source.OrigenDatos !=  null)
											{
												
            #line default
            #line hidden
            // Projection initializers take their name from the last member. So
            // "item0.Value.Nombre" becomes property Nombre and binds to @Nombre.
            this.Write("                  item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl2.Source.OrigenDatos.AtributoCampo));
            this.Write(" ,\r\n");
            
            #line 1099 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

											}
										}
									}
								}
			
            #line default
            #line hidden
            this.Write("\t\t\t\t\t");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" = item");
            this.Write(this.ToStringHelper.ToStringWithCulture(level.ToString()));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Concat(Enumerable.Repeat("Value.", level + 1))));
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" });\r\n\t\t\t    }\r\n\r\n");
            
            #line 1104 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"
   
					// Incremented before the child calls, so children receive level + 1.
					// Afterwards, level - 1 refers back to this grid's own variables. At level 0,
					// children get 1 and the closing code uses lstIds0.
					level++; 
			// Llama a los hijos
			foreach(SeccionEx sec in ctrl.Secciones)
			{
				// Sections without columns are skipped when looking for child grids.
				if(sec.Columnas != null)
				{
					foreach(ColumnaEx col2 in sec.Columnas)
					{
						foreach(ControlEx ctrl2 in col2.Controles)
						{
							if(ctrl2.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla) &&
							   !string.IsNullOrEmpty(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl2.Source).DestTableName))
							{
								// The recursive call runs while the parent's loop body is still
								// open in the output. The child code therefore sees item0 and id0.
								// Children with no DestTableName are not synchronised.
								ActualizacionesBaseDeDatos(ctrl2, level, (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source);
								// For each synchronised child, a DELETE keyed on the parent's
								// DestTableCampoKey is queued, reusing the parent's
								// listOfIdsJoined.
								sb.AppendLine(@"                db.Execute(""DELETE FROM " + ((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl2.Source).Tabla + " WHERE " +((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey+ " IN \" + listOfIdsJoined);");
							}
						}
					}
				}
			}
			
            #line default
            #line hidden
            // Closes the insert/update loop. Deletions are written only when some ids were
            // collected, as a parenthesised list such as "(4,7)".
            this.Write("         }\r\n            if (lstIds");
            this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));
            this.Write(".Count > 0) {\r\n                string listOfIdsJoined = \"(\" + String.Join(\",\"," +
                    " lstIds");
            this.Write(this.ToStringHelper.ToStringWithCulture((level - 1).ToString()));
            this.Write(".ToArray()) + \")\";\r\n");
            
            #line 1123 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

						// Child rows tied to the removed parent keys are deleted first, then the
						// parent rows themselves.
						if(sb.Length > 0)
						{
			
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(sb.ToString()));
            
            #line 1124 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

						}
						
            #line default
            #line hidden
            // Parent rows are deleted from Tabla, selected by DestTableCampoKey.
            this.Write("                db.Execute(\"DELETE FROM ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).Tabla));
            this.Write(" WHERE ");
            this.Write(this.ToStringHelper.ToStringWithCulture(((Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)ctrl.Source).DestTableCampoKey));
            this.Write(" IN \" + listOfIdsJoined);\r\n\t\t\t}\r\n         }\r\n");
            
            #line 1128 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			}
			}
		}

		
		#endregion
		
        /// <summary>
        /// Returns the first control whose data source has the given IdAtributoCampo. It returns
        /// null when the argument is null or nothing matches. Controls without OrigenDatos are
        /// skipped.
        /// </summary>
        private ControlEx FindControl(int? piAtributoId)
        {
            ControlEx result = null;
            if(piAtributoId.HasValue)
            {
                foreach(ControlEx ctrl in model.FrmEx.Controles)
			    { 
                    if(ctrl.Source.OrigenDatos != null && ctrl.Source.OrigenDatos.IdAtributoCampo == piAtributoId.Value)
                    {
                        result = ctrl;
                        break;
                    }
                }
            }
            return result;
        }
        
        #region helpers
        
        /// <summary>
        /// Writes one doc-comment line per control: its name, its Id and its comment, with fallback
        /// text when the name or the comment is empty.
        /// </summary>
        private void BuildComentarios(WebFormModel poModel)
        {
        	string sz;
        	foreach(ControlEx ctrl in poModel.FrmEx.Controles) 
			{
				// Only Environment.NewLine breaks are replaced. Each continuation line gets the
				// "///" prefix, so a multi-line comment stays inside the doc block.
				if(!string.IsNullOrEmpty(ctrl.Source.Comentario))
					sz = ctrl.Source.Comentario.Replace(Environment.NewLine, Environment.NewLine + "  ///    ");
				else
					sz = "sin comentarios";
			
            #line default
            #line hidden
            this.Write("  ///  - ");
            // An empty name falls back to a fixed text, so each line always has the same shape of
            // name, Id and comment.
            this.Write(this.ToStringHelper.ToStringWithCulture(string.IsNullOrEmpty(ctrl.Source.Nombre) ? "sin nombre" : ctrl.Source.Nombre));
            this.Write(" (");
            this.Write(this.ToStringHelper.ToStringWithCulture(ctrl.Id));
            this.Write("): ");
            this.Write(this.ToStringHelper.ToStringWithCulture(sz));
            this.Write(".\r\n");
            
            #line 553 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			}
			
        }
        
        /// <summary>
        /// Maps a database type name to a .NET type name using the "DBTypesMapping" configuration
        /// section. When the section is missing or nothing matches, it returns "string".
        /// </summary>
        private string GetNetDataType(string pDbType)
        {
            CodeGenerator.Back.Common.DBTypesMappingSection section = (CodeGenerator.Back.Common.DBTypesMappingSection)System.Configuration.ConfigurationManager.GetSection("DBTypesMapping");
            if (section != null && section.DBTypes != null)
            {
                System.Configuration.ConfigurationElementCollection elements = section.DBTypes;
                foreach (CodeGenerator.Back.Common.DBTypeElement elem in elements)
                {
                    // The match ignores case and surrounding spaces, so " Int " matches "INT". The
                    // first matching element wins, so duplicates later in the section have no
                    // effect.
                    if (elem.Name.Trim().ToUpper() == pDbType.Trim().ToUpper())
                    {
                        // The target type and the nullable token are joined. For example, "int"
                        // and "?" give "int?".
                        return string.Format("{0}{1}", elem.TargetType, elem.NullableToken);
                    }
                }
            }
            return "string";
        }
        
        #endregion
        
        #region templates para c#
		
        /// <summary>
        /// Writes static session-backed web methods (GetByParam, Save, Get, Delete) for every
        /// nested grid below the one given. It then recurses with level + 1. Both controls must
        /// wrap a Grilla, or the casts throw InvalidCastException.
        /// </summary>
        private void BuildGrillaDetail(int level, ControlEx oGrillaCurrent, ControlEx oGrillaParent)
        {
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla current = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)oGrillaCurrent.Source;
            Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla parent = (Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla)oGrillaParent.Source;
			
			// Level 0 writes nothing for itself. Only sub-grids that have a DestTableName get
			// methods, so the top grid's children are the first to be served.
			if(level > 0 && !string.IsNullOrEmpty(current.DestTableName))
			{
			
            #line default
            #line hidden
            // GetByParam returns the rows whose stored parent key equals Key, each re-paired as
            // row key and BE object.
            this.Write("\t\r\n\t\t[WebMethod (EnableSession = true)]\r\n\t\t[ScriptMethod(ResponseFormat = Resp" +
                    "onseFormat.Json)]\r\n        public static List<KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>> GetByParam");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.DestTableName));
            this.Write("(string Key)\r\n\t\t{\r\n            List<KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>> ret = new List<KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>();\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>>)HttpContext.Current.Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Key.ToString("N")));
            this.Write("\"];\r\n            foreach (var item in lst)\r\n            {\r\n                if" +
                    " (item.Value.Key == Key)\r\n                    ret.Add(new KeyValuePair<string" +
                    ", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>(item.Key, item.Value.Value));\r\n            }\r\n\t\t\treturn ret;\r\n\t\t}\r\n\r\n   " +
                    "     [WebMethod (EnableSession = true)]\r\n        [ScriptMethod(ResponseFormat " +
                    "= ResponseFormat.Json)]\r\n        public static KeyValuePair<String, ");
            // Save deserializes the posted JSON into the BE type, then stores it as a pair of
            // ParentKey and object under a row key.
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE> Save");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.DestTableName));
            this.Write("(string ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.DestTableName));
            // Uses the first language the browser sends as the JSON culture, and falls back to the
            // invariant culture otherwise. Numbers and dates are therefore read in the user's
            // format.
            this.Write(", string Key, string ParentKey)\r\n\t\t{\r\n            JsonSerializerSettings jsonSetti" +
                    "ng = new JsonSerializerSettings { Culture = CultureInfo.InvariantCulture };\r\n  " +
                    "          if (HttpContext.Current != null && HttpContext.Current.Request" +
                    ".UserLanguages != null)\r\n            {\r\n                string culture = Ht" +
                    "tpContext.Current.Request.UserLanguages[0];\r\n                jsonSetting =" +
                    " new JsonSerializerSettings { Culture = new CultureInfo(culture) };\r\n       " +
                    "     }\r\n            ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE o");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write(" = JsonConvert.DeserializeObject<");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.DestTableName));
            this.Write(", jsonSetting);\r\n\r\n\t\t    KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE> ret = default(KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>);\r\n            List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>>)HttpContext.Current.Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Key.ToString("N")));
            // An empty Key adds a new entry under a fresh Guid in "N" format. Otherwise the entry
            // with that Key is replaced in place, and an unknown Key changes nothing and returns
            // the default pair.
            this.Write("\"];\r\n            if (string.IsNullOrEmpty(Key))\r\n            {\r\n\t\t\t    ret =" +
                    " new KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>(ParentKey, o");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write(");\r\n                lst.Add(new KeyValuePair<string, KeyValuePair<string, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>(Guid.NewGuid().ToString(\"N\"), ret));\r\n            }\r\n            else\r" +
                    "\n            {\r\n                var item = lst.FirstOrDefault(t => t.Key == K" +
                    "ey);\r\n                if (!item.Equals(default(KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>))) {\r\n\r\n\t\t\t\t    int i = lst.IndexOf(item);\r\n                    ret = new" +
                    " KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>(ParentKey, o");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write(");\r\n                    lst[i] = new KeyValuePair<String, KeyValuePair<string, " +
                    "");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>(Key, ret);\r\n\t\t\t\t}\r\n            }\r\n\t\t\treturn ret;\r\n\t\t}\r\n\r\n        [WebMethod" +
                    "]\r\n        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]\r\n        pub" +
                    "lic static KeyValuePair<String, ");
            // Get returns the pair of the requested Key and its BE object. An unknown Key yields a
            // default pair.
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE> Get");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("(string Key)\r\n        {\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>> lst = (List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>>)HttpContext.Current.Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Key.ToString("N")));
            this.Write("\"];\r\n            var item = lst.FirstOrDefault(t => t.Key == Key).Value;\r\n\t\t\tre" +
                    "turn new KeyValuePair<string, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>(Key, item.Value);\r\n        }\r\n\r\n        [WebMethod]\r\n        [ScriptMethod" +
                    "(ResponseFormat = ResponseFormat.Json)]\r\n        public static void Delete");
            // Delete removes the entry with that Key. Because First is used, an unknown Key throws
            // InvalidOperationException in the written method.
            this.Write(this.ToStringHelper.ToStringWithCulture(current.DestTableName));
            this.Write("(string Key)\r\n        {\r\n\t\t    List<KeyValuePair<String, KeyValuePair<String" +
                    ", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>> lst = \r\n\t\t\t    (List<KeyValuePair<String, KeyValuePair<String, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Tabla));
            this.Write("BE>>>)HttpContext.Current.Session[\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(current.Key.ToString("N")));
            this.Write("\"];\r\n            lst.Remove(lst.First(item => item.Key == Key));\r\n        }\r\n\r\n");
            
            #line 1366 "C:\Jalrevik\Desarrollo\DA Framework Octubre 16\Code\Jalrevik.Forms.FrontCodeGenerator.BC\Templates\FormController.tt"

			}
			// The current grid becomes the parent for its own sub-grids, so each deeper level gets
			// its methods in one depth-first pass.
			level++;
			oGrillaParent = oGrillaCurrent;
			foreach(SeccionEx sec in oGrillaCurrent.Secciones)
			{
				foreach(ColumnaEx col in sec.Columnas)
				{
					foreach(ControlEx oCtrl in col.Controles)
					{
						if(oCtrl.Source.GetType() == typeof(Jalrevik.Forms.BackEnd.BE.FormDefinicion.Grilla))
						{
							BuildGrillaDetail(level, oCtrl, oGrillaParent);
						}
					}
				}
			}
		}
        
        #endregion
        
        #endregion
    }
}

#pragma warning restore 1591
