namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    using System;
    using System.Collections.Generic;
    using Jalrevik.Forms.FrontCodeGenerator.BC;
    using FormDef = Jalrevik.Forms.BackEnd.BE.FormDefinicion;
    
    public class Model
    {
        private string _frontCodeGeneratorVersion;
        public Model()
        {
            System.Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _frontCodeGeneratorVersion = version.ToString();
        }
        public string FrontCodeGeneratorVersion
        {
            get
            {
                return _frontCodeGeneratorVersion;
            }
        }
    }
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class PreviewWebFormASPX : PreviewWebFormASPXBase
    {
        #line hidden

        public WebFormModel model;

        public PreviewWebFormASPX(WebFormModel pModel)
        {
            model = pModel;
        }

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("<!DOCTYPE html>\r\n<html lang=\"es\">\r\n\t<head runat=\"server\">\r\n    <meta charset=\"ut" +
                    "f-8\">\r\n    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=Edge\">\r\n    <meta name=\"" +
                    "viewport\" content=\"width=device-width, initial-scale=1\">\r\n    <meta name=\"descript" +
                    "ion\" content=\"\">\r\n    <meta name=\"author\" content=\"\">\t\r\n    <link rel=\"shortcu" +
                    "t icon\" href=\"Images/App.gif\">\t\r\n\t<title>");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FrmDef.Nombre));
            this.Write("</title>\r\n\r\n    <!--JQuery-->\r\n    <script src=\"Includes/JQuery/jquery-1.11.1.js" +
                    "\"></script>\r\n \r\n    <!--Bootstrap-->\r\n    <link type=\"text/css\" href=\"Includes/Boo" +
                    "tstrap/css/bootstrap-select.min.css\" rel=\"stylesheet\" />\r\n    <link type=\"text/css" +
                    "\" href=\"Includes/Bootstrap/css/bootstrap.min.css\" rel=\"stylesheet\" />\r\n    <link typ" +
                    "e=\"text/css\" href=\"Includes/Bootstrap/css/Site.css\" rel=\"stylesheet\" />\r\n    <script" +
                    " type=\"text/javascript\" src=\"Includes/Bootstrap/js/bootstrap-select.min.js\"></script>" +
                    "\r\n    <script type=\"text/javascript\" src=\"Includes/Bootstrap/js/bootstrap.min.js\"></" +
                    "script>\r\n\r\n    <!--Bootstrap datepicker-->\r\n    <link href=\"Includes/Bootstrap/css/da" +
                    "tepicker.css\" rel=\"stylesheet\" />\r\n    <script src=\"Includes/Bootstrap/js/bootstrap-da" +
                    "tepicker.js\"></script>\r\n    <script src=\"Includes/Bootstrap/js/locales/bootstrap-date" +
                    "picker.es.js\"></script> \r\n\t");
            ProcessPreviewControlsHead(model);
            this.Write("</head>\r\n<body scroll=\"auto\">\r\n    <div style=\"max-height:100px\">\r\n        <!-- Nav" +
                    "igation -->\r\n        <nav class=\"navbar navbar-default navbar-fixed-top topnav\" role=" +
                    "\"navigation\">\r\n            <div class=\"container topnav\">\r\n                <!-- Brand" +
                    " and toggle get grouped for better mobile display -->\r\n                <div class=\"navb" +
                    "ar-header\">\r\n\r\n                    <div class=\"img-responsive img-nav-header\">\r\n     " +
                    "                   <div style=\"float: left\">\r\n             " +
                    "               <img src=\"Images/App.gif\" class=\"\">\r\n                        </div>\r\n " +
                    "                       <div style=\"float: left; vertical-align: middle;\">\r\n");
            this.Write("\t\t\t\t\t\t\t<!--Soporta títulos de hasta 40 caracteres.-->\r\n");
            this.Write("\t\t\t\t\t\t\t<label class=\"label-title\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FrmDef.Nombre));
            this.Write("</label>\r\n                        </div>\r\n                    </div>\r\n                " +
                    "</div>\r\n            </div>\r\n            <!-- /.container -->\r\n        </nav>\r\n  " +
                    "      <div class=\"mainContent\">\r\n            <div class=\"container\">\r\n\t\t\t\t<form " +
                    "id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FormName));
            this.Write("\" runat=\"server\">\r\n\t\t\t\t\t");
            
			int contPanel = 0;
			foreach(SeccionEx pano in model.FrmEx.Secciones)
			{
				contPanel ++;

            
            this.Write("\t\t\t\t\t<div id=\"Panel");
            this.Write(this.ToStringHelper.ToStringWithCulture(contPanel));
            this.Write("\" class=\"panel panel-blue panel-custom\">\r\n\t\t\t\t\t\t<div class=\"panel-heading\">\r\n\t\t" +
                    "\t\t\t\t\t\t<h3 class=\"panel-title\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(pano.Nombre));
            this.Write("</h3>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t<div class=\"panel-body\">\r\n\t\t\t\t\t");
            
					foreach(ColumnaEx col in pano.Columnas)
					{
						ProcessPreviewControls(col.Controles);
            this.Write("\t\t\t\t\t\t<div class=\"clearfix\"></div><br /> \r\n\t\t\t\t\t");
            
					}
				
            this.Write("\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t");
            
			}

			if(model.FrmDef.Adjunto.Equals("True"))
			{
            
            this.Write("\t\r\n\t\t\t\t\t\t<div id=\"Panel");
            this.Write(this.ToStringHelper.ToStringWithCulture(contPanel));
            this.Write("\" class=\"panel panel-blue panel-custom\">\r\n\t\t\t\t\t\t<div class=\"panel-heading\">\r\n\t\t" +
                    "\t\t\t\t\t\t<h3 class=\"panel-title\">Adjuntos</h3>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t<div" +
                    " class=\"panel-body\">\t\r\n\t\t\t\t\t\t<div class=\"clearfix\"></div><br /> \r\n\t\t\t\t\t\tLa v" +
                    "ista previa del control Adjuntos no está disponible.\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>" +
                    "\t\t\r\n\t\t\t\t\t");
            
			}
			
            this.Write("\t\t\t\t</form>\r\n\t\t\t\t<div align=\"center\">\t\t\t\t\r\n\t\t\t\t\t<input name=\"btnExit\" " +
                    "type=\"button\" value=\"Cerrar\" onclick=\"window.close();\"  class=\"btn btn-default\" />\t\t" +
                    "\r\n\t\t\t\t</div>\r\n            </div>\r\n        </div>\r\n        <!-- Footer -->\r\n       " +
                    " <footer>\r\n            <div class=\"container\">\r\n                <div class=\"row\">\r\n   " +
                    "                 <div class=\"col-lg-12\">\r\n                        <p class=\"copyrig" +
                    "ht text-muted small\">Powered by Jalrevik Forms - Copyright &copy;</p>\r\n                  " +
                    "  </div>\r\n                </div>\r\n            </div>\r\n        </footer>\r\n    </div" +
                    ">\r\n</body>\r\n");
            this.Write("\r\n");
            return this.GenerationEnvironment.ToString();
        }

        private void ProcessPreviewControls(System.Collections.Generic.List<ControlEx> lstControls)
        {
            foreach (ControlEx control in lstControls)
            {
            
            this.Write("\t\t\t\t<tr>  \r\n");
            
				Type typ = control.Source.GetType();

				if(typ == typeof(FormDef.Label))
			{
				ProcessLabel((FormDef.Label)control.Source, control.Id, lstControls.Count);
			}

			if(typ == typeof(FormDef.TextBox))
			{
				ProcessTextBox((FormDef.TextBox)control.Source, control.Id);
			}

			if(typ == typeof(FormDef.Combo))
			{
				ProcessCombo((FormDef.Combo)control.Source, control.Id);
			}

			if(typ == typeof(FormDef.SelectorFecha))
			{
				ProcessSelectorFecha((FormDef.SelectorFecha)control.Source, control.Id);
			}

			if(typ == typeof(FormDef.Grilla))
			{
				ProcessGrilla((FormDef.Grilla)control.Source);
			}

			if(typ == typeof(FormDef.Busqueda))
			{
				ProcessBusqueda((FormDef.Busqueda)control.Source, control.Id);
			}
				
            
            this.Write("\t\t\t\t</tr>\t\r\n");
            
            }
        }

		private void ProcessLabel(FormDef.Label lbl, string pId, int piCtrlsCant)
		{
            
            this.Write("\t\t\t\t<div class=\"col-sm-");
            this.Write(this.ToStringHelper.ToStringWithCulture(12 / piCtrlsCant));
            this.Write("\">\r\n\t\t\t\t\t<label id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(lbl.Descripcion));
            this.Write("</label>\r\n\t\t\t\t</div>\r\n");
            
		}

		private void ProcessTextBox(FormDef.TextBox tbx, string pId)
		{
			if(tbx.MultiLinea)
			{
            
            this.Write("\t\t<div class=\"col-sm-1\">\r\n\t\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
            this.Write("</label>\r\n\t\t</div>\r\n\t\t<div class=\"col-sm-11\">\r\n\t\t\t<textarea id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"form-control\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "readonly=\"true\" tabindex=\"-1\"" : ""));
            this.Write("  cols=\"14\" rows=\"4\" ></textarea>\r\n        </div>\t\t\t\t\t \r\n");
            
			}
			else
			{
            
            this.Write("\t\t<div class=\"col-sm-1\">\r\n\t\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(tbx.Descripcion));
            this.Write("</label>\r\n\t\t</div>\r\n\t\t<div class=\"col-sm-3\">\r\n\t\t\t<input id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" type=\"text\" class=\"form-control\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(tbx.SoloLectura ? "readonly=\"true\" tabindex=\"-1\"" : ""));
            this.Write(" ></input>\r\n        </div>                    \r\n");
            
			}
		}
		
		private void ProcessCombo(FormDef.Combo cmb, string pId)
		{
            
            this.Write("\t\t<div class=\"col-sm-1\">\r\n\t\t\t<label class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(((FormDef.Control)cmb).Nombre));
            this.Write("</label>\r\n        </div>\r\n\t\t<div class=\"col-sm-3\">\r\n\t\t\t<select id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"selectpicker form-control\" runat=\"server\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(cmb.SoloLectura ? "disabled=\"disabled\"" : ""));
            this.Write("></select>\r\n\t\t</div>\r\n");
            
		}

		private void ProcessSelectorFecha(FormDef.SelectorFecha dt, string pId)
		{
            
            this.Write("\t\t<div class=\"col-sm-2\">\r\n\t\t\t<label class=\"control-label\" id=\"lbl");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(((FormDef.Control)dt).Nombre));
            this.Write("</label>\r\n        </div>\r\n\t\t<div class=\"col-sm-4\">\r\n\t\t\t<input id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" type=\"text\"  class=\"form-control dateForms\" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(dt.SoloLectura ? "readonly=\"true\" tabindex=\"-1\"" : ""));
            this.Write(" ></input>\r\n\t\t</div>\t\t\r\n");
            
		}
		
		private void ProcessGrilla(FormDef.Grilla pGrilla)
		{
            
            this.Write("\t\t\t\t\r\n\t\t<table width=\"100%\">\r\n\t\t\t<tr>\r\n\t\t\t\tLa vista previa del control grilla no e" +
                    "stá disponible.\r\n\t\t\t</tr>\r\n\t\t</table>\r\n");
            
		}
		
		private void ProcessBusqueda(FormDef.Busqueda bus, string pId)
		{
            
            this.Write("\t\t<div class=\"col-sm-1\">\r\n\t\t\t<label id=\"lbl");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" class=\"control-label\">");
            this.Write(this.ToStringHelper.ToStringWithCulture(((FormDef.Control)bus).Nombre));
            this.Write("</label>\t\r\n\t\t</div>\r\n\t<div class=\"col-sm-3\">\r\n\t\t<input id=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" data-role=\"none\" type=\"text\" readonly=\"readonly\" runat=\"server\" class=\"form-contro" +
                    "l form-control-search\"/>\r\n\t\t<input id=\"hid");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" data-role=\"none\" type=\"hidden\" runat=\"server\" />\r\n\t\t<button type=\"button\" class=" +
                    "\"btn btn-group\" data-role=\"none\" id=\"btnSearch");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\" runat=\"server\">...</button>\r\n\t</div>\r\n");
            
		}

        private void ProcessPreviewControlsHead(WebFormModel pModel)
        {
            this.Write("  <script type=\"text/javascript\">\r\n\t$().ready(function() {\r\n");
            
		foreach(ControlEx c in pModel.FrmEx.Controles)
		{
			if(c.Source.GetType() == typeof(FormDef.SelectorFecha))
			{
				ProcessSelectorFechaHead((FormDef.SelectorFecha)c.Source, c.Id);
			}
		}
	
            this.Write("\t});\r\n\r\n  </script>\r\n");
            
		}
 
		private bool HayValidaciones(List<ControlEx> lstCtrls)
		{
			bool band = false;
			foreach(ControlEx control in lstCtrls)
			{
				if((control.Source).Required() || control.Source.ValidacionControl != null)
				{   
					band = true;
					break;
				}
				if((control.Source).OrigenDatos != null && !String.IsNullOrEmpty((control.Source).OrigenDatos.TipoDato))
				{
					if(control.Source.OrigenDatos.IsNumeric() || control.Source.OrigenDatos.IsDate())
					{   
						band = true;
						break;
					}
				}
			}
			return band;
		}

		private void ProcessSelectorFechaHead(FormDef.SelectorFecha dateSel, string pId)
		{
			if (dateSel.SoloLectura == false)
			{
				
            this.Write("\t    // datepicker\r\n\t    $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").datepicker({\r\n\t        language: \'es\'\r\n\t        //Borrar la siguiente lín" +
                    "ea para ver el calendario en ingles.\r\n\t        ,format: \'dd/mm/yyyy\'\r\n\t    })");
            this.Write(this.ToStringHelper.ToStringWithCulture(!String.IsNullOrWhiteSpace(((FormDef.Control)dateSel).DefaultValue) && ((FormDef.Control)dateSel).DefaultValue.Trim().ToUpper() == "HOY" ? ".datepicker(\"setDate\", new Date())" : string.Empty));
            this.Write(";\r\n");
            
			}
			else if (!String.IsNullOrWhiteSpace(((FormDef.Control)dateSel).DefaultValue) && ((FormDef.Control)dateSel).DefaultValue.Trim().ToUpper() == "HOY")
			{
				
            this.Write("        var dtNow");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(" = new Date();\r\n        $(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("\").val(dtNow");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".getDate().toLocaleString(\'en-US\', { minimumIntegerDigits: 2 }) + \"/\" + (dtNow");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".getMonth() + 1).toLocaleString(\'en-US\', { minimumIntegerDigits: 2 }) + \"/\" + dtNow" +
                    "");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write(".getFullYear());\r\n");
            
			}
		}

        private void ProcessBusquedaHead(FormDef.Busqueda bus, string pId, WebFormModel pModel)
        {
            SearchModel oModel = new SearchModel(pModel.NameSpaces, pModel.FrmDef.IdFormulario, pId, pModel.Path, bus);
            
            this.Write("\r\n\tfunction ");
            this.Write(this.ToStringHelper.ToStringWithCulture(pId));
            this.Write("Search() {\r\n\t  var szFeatures;\r\n\t  var aResult;\r\n\r\n\t  szFeatures = \"dialogWidth: 8" +
                    "00px; dialogHeight: 305px; status: no\";\r\n\t  aResult = window.showModalDialog(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(oModel.FileName.Replace(" ", "").Replace("-", "")));
            this.Write(".aspx\", null, szFeatures);\r\n\r\n");

            this.Write("\r\n\t  if (aResult != null) {\r\n" +
                        "\t\t$(\"#" + pId + "\").val(aResult." + bus.CampoMostrar + "); //aResult[\"" + bus.CampoMostrar + "\"]\r\n" +
                        "\t\t$(\"#hid" + pId + "\").attr(\"value\", aResult." + bus.CampoValor + ");\r\n");

            ProcessBusquedaHeadControlesRelacionados(pModel, bus.IdTabla);
            this.Write("\t  }\r\n\t}\r\n\r\n");
        }

		private void ProcessBusquedaHeadControlesRelacionados(WebFormModel poModel, int piIdEntidad)
		{
			foreach(ControlEx c in poModel.FrmEx.Controles)
			{
				if(c.Source.OrigenDatos != null && c.Source.OrigenDatos.IdOrigenDatos.HasValue && c.Source.OrigenDatos.IdOrigenDatos == piIdEntidad)
				{
					
            this.Write("\t\t$(\"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(c.Id));
            this.Write("\").val(aResult.");
            this.Write(this.ToStringHelper.ToStringWithCulture(c.Source.OrigenDatos.AtributoCampo));
            this.Write(");\r\n");
            
				}
			}
		}
    }
}
