namespace Jalrevik.Forms.FrontCodeGenerator.BC.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.BE.FormDefinicion;
    using CodeGenerator.Back.Common;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class APIController : APIControllerBase
    {
        public WebFormModel model;
        public APIController(WebFormModel pModel)
        {
            model = pModel;
        }

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("using Newtonsoft.Json;\r\nusing JalrevikForms.WebApplication.BackEnd.API.db;\r\nusing Jalrev" +
                    "ikForms.WebApplication.BackEnd.API.Helpers;\r\nusing JalrevikForms.WebApplication." +
                    "BackEnd.API.JalrevikBPReference;\r\nusing JalrevikForms.WebApplication.BackEnd.BusinessE" +
                    "ntities;\r\nusing JalrevikForms.WebApplication.BackEnd.DataAccessComponents;\r\nusing S" +
                    "ystem;\r\nusing System.Collections.Generic;\r\nusing System.Dynamic;\r\nusing System.Lin" +
                    "q;\r\nusing System.Reflection;\r\nusing System.Security.Claims;\r\nusing System.Threadin" +
                    "g;\r\nusing System.Transactions;\r\nusing System.Web.Http;\r\n\r\nnamespace JalrevikForms.WebA" +
                    "pplication.BackEnd.API.Controllers\r\n{\r\n    [Authorize]\r\n    public partial class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("Controller : ApiController\r\n    {\r\n");

            // Handle grids
            foreach (ControlEx controlEx in model.FrmEx.Controles)
            {
                if (!controlEx.Source.InsideGrid && controlEx.Source.GetType() == typeof(Grilla))
                {
                    StringBuilder classModels = new StringBuilder();

                    Grilla mainGrlla = (Grilla)controlEx.Source;
                    foreach (var sec in mainGrlla.Secciones)
                    {
                        foreach (var col in sec.Columnas)
                        {
                            foreach (var con in col.Controles)
                            {
                                if (con.GetType() == typeof(Grilla))
                                {
                                    Grilla subGrilla = (Grilla)con;

                                    if (classModels.Length == 0)
                                    {
                                        classModels.AppendLine(string.Format("        public class {0} : {1}BE", mainGrlla.Tabla + subGrilla.Tabla, mainGrlla.Tabla));
                                        classModels.AppendLine("        {");
                                    }
                                    classModels.AppendLine(string.Format("            public List<{0}BE> {1}List {{ get; set; }}", subGrilla.Tabla, subGrilla.Tabla));
                                }
                            }
                        }
                    }

                    if (classModels.Length != 0)
                    {
                        classModels.AppendLine("        }");
                        this.WriteLine(classModels.ToString());
                    }
                }
            }

            this.Write("        /// <summary>\r\n        /// Definición de la vista asociada.\r\n        /// </summary>\r\n" +
                    "        /// <returns></returns>\r\n        [HttpGet]\r\n        public IHttpActionResult GetViewDefinition()\r\n" +
                    "        {\r\n            ExpandoObject oForm = DbContext.GetFormDefinition(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.FrmDef.IdFormulario));
            this.Write(");\r\n            return Ok(oForm);\r\n        }\r\n\r\n        [HttpGet]\r\n        public IH" +
                    "ttpActionResult Get(string trxId)\r\n        {\r\n            Dictionary<string, obj" +
                    "ect> dicConditionValues;\r\n            dynamic oViewModel = new ExpandoObject();\r\n" +
                    "            oViewModel.TrxId = trxId;\r\n\r\n            // Jalrevik Attributes\r\n       " +
                    "     oViewModel.JalrevikAttributes = new JalrevikAttributesBE();\r\n");

            foreach (var att in model.RdAttributes)
            {
                this.Write("            oViewModel.JalrevikAttributes.");
                this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                this.Write(" = TorvaTraHelper.AttributeGetValue(oViewModel.TrxId, \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                this.Write("\").Trim();\r\n");
            }

            foreach (Entity entity in model.Entities)
            {
                this.Write("            // ");
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                this.Write("\r\n");
                if (entity.DbRdMaps.Count < 1)
                {
                    this.Write("            // Aparentemente no mapeó la clave primaria de la entidad al definir el diccion" +
                            "ario de datos,\r\n            // por lo que no se ha podido generar el código para a" +
                            "signar valores a la entidad.\r\n");
                }
                this.Write("            oViewModel.");
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                this.Write(" = new ");
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.BEName));
                this.Write("();\r\n");
                if (entity.DbRdMaps.Count > 0)
                {
                    this.Write("            dicConditionValues = new Dictionary<string, object>();\r\n");
                    foreach (var map in entity.DbRdMaps)
                    {
                        string JalrevikAtributoName = (model.RdAttributes.First(x => x.IdAtributo == map.Value).Nombre);

                        this.Write("            if (string.IsNullOrWhiteSpace(oViewModel.JalrevikAttributes.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(JalrevikAtributoName));
                        this.Write(") == false)\r\n                dicConditionValues.Add(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.Fields.First(x => x.IdAtributo == map.Key).Nombre));
                        this.Write("\", oViewModel.JalrevikAttributes.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(JalrevikAtributoName));
                        this.Write(");\r\n");
                    }
                    this.Write("            if (dicConditionValues.Count > 0)\r\n            {\r\n                List<");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.BEName));
                    this.Write("> lstRdMaps");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write(" = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.DACName));
                    this.Write(".GetByParam(dicConditionValues);\r\n                if (lstRdMaps");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write(" != null && lstRdMaps");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write(".Count > 0)\r\n                    oViewModel.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write(" = lstRdMaps");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write("[0];\r\n            }\r\n");
                }
            }

            ProcessControlsIndexGet();

            this.Write("            return Ok(oViewModel);\r\n        }\r\n");

            // Generate POST
            this.Write("\r\n        [HttpPost]\r\n        public IHttpActionResult Cancel([FromBody]string trxId)" +
                    "\r\n        {\r\n            // Unlock instance\r\n            TorvaTraHelper.Instance" +
                    "LockUnLock(trxId, false);\r\n\r\n            // Clear package\r\n            JalrevikOBP" +
                    "IHelper.PackageDelOne(trxId);\r\n\r\n            return Ok();\r\n        }\r\n");

            foreach (ControlEx ctrlEx in model.FrmEx.Controles)
            {
                if (ctrlEx.Source.GetType() == typeof(Combo) || ctrlEx.Source.GetType() == typeof(ComboMultiSelect))
                {
                    List<ListaValoresFijos> fixedValues = null;

                    if (ctrlEx.Source.GetType() == typeof(Combo))
                    {
                        Combo cmb = (Combo)ctrlEx.Source;
                        if (cmb.TipoDeLista == TipoLista.ListaFija)
                        {
                            fixedValues = cmb.ConfiguracionLista.ListaFija;
                        }
                    }

                    if (ctrlEx.Source.GetType() == typeof(ComboMultiSelect))
                    {
                        ComboMultiSelect cmb = (ComboMultiSelect)ctrlEx.Source;
                        if (cmb.TipoDeLista == TipoLista.ListaFija)
                        {
                            fixedValues = cmb.ConfiguracionLista.ListaFija;
                        }
                    }

                    if (fixedValues != null)
                    {
                        this.Write("        [HttpGet]\r\n        public IHttpActionResult Get");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write("()\r\n        {\r\n            Dictionary<string, string> dic_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = new Dictionary<string, string>();\r\n");
                        foreach (ListaValoresFijos valor in fixedValues)
                        {
                            this.Write("            dic_");
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(".Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(valor.Valor));
                            this.Write("\", \"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(valor.Texto));
                            this.Write("\");\r\n");
                        }
                        this.Write("            return Ok(dic_");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".ToList());\r\n        }\r\n");
                    }
                }
            }

            this.Write("        public class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("Model\r\n        {\r\n            public JalrevikAttributesBE JalrevikAttributes { get" +
                    "; set; }\r\n");
            foreach (Entity entity in model.Entities)
            {
                this.Write("            public ");
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.BEName));
                this.Write(" ");
                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                this.Write(" { get; set; }\r\n");
            }
            foreach (ControlEx ctrlEx in model.FrmEx.Controles)
            {
                if (ctrlEx.Source.GetType() == typeof(Grilla))
                {
                    if (!ctrlEx.Source.InsideGrid)
                    {
                        this.Write("            public string ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(((Grilla)ctrlEx.Source).Tabla));
                        this.Write("List { get; set; }\r\n");
                    }
                }
                else if (ctrlEx.Source.GetType() == typeof(ComboMultiSelect))
                {
                    if (!ctrlEx.Source.InsideGrid)
                    {
                        this.Write("            public List<string> ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(((ComboMultiSelect)ctrlEx.Source).DestinoDatos.OrigenDatos));
                        this.Write("List { get; set; }\r\n");
                    }
                }
            }

            this.Write("        }\r\n\r\n        public class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithTrxId : ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("Model\r\n        {\r\n            public string TrxId { get; set; }\r\n        }\r\n\r\n  " +
                    "      public class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId : ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("Model\r\n        {\r\n            public int PngId { get; set; }\r\n            public " +
                    "int VersionId { get; set; }\r\n            public int SubProId { get; set; }\r\n     " +
                    "       public int ActId { get; set; }\r\n            public int FunctionId { get;" +
                    " set; }\r\n            public string OrgId { get; set; }\r\n            public string" +
                    " UoId { get; set; }\r\n            public string ProfId { get; set; }\r\n        }\r\n\r" +
                    "\n        [HttpPost]\r\n        public IHttpActionResult PostWithActivityEnd(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithTrxId model)\r\n        {\r\n            return this._Post(model, true);\r\n " +
                    "       }\r\n\r\n        [HttpPost]\r\n        public IHttpActionResult PostExtWithAct" +
                    "ivityEnd(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId model)\r\n        {\r\n            return this._Post(model, true);\r\n " +
                    "       }\r\n\r\n        [HttpPost]\r\n        public IHttpActionResult PostWithoutActi" +
                    "vityEnd(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithTrxId model)\r\n        {\r\n            return this._Post(model, fal" +
                    "se);\r\n        }\r\n\r\n        [HttpPost]\r\n        public IHttpActionResult PostEx" +
                    "tWithoutActivityEnd(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId model)\r\n        {\r\n            return this._Post(model, fal" +
                    "se);\r\n        }\r\n\r\n        private IHttpActionResult _Post(");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("Model model, bool bActivityEnd)\r\n        {\r\n            Dictionary<string, objec" +
                    "t> dicUpdateValues;\r\n            Dictionary<string, object> dicConditionValues;" +
                    "\r\n            string szAttributeValue = string.Empty;\r\n            string szSetAt" +
                    "tributes = string.Empty;\r\n\r\n            using (TransactionScope transaction = new" +
                    " TransactionScope())\r\n            {\r\n");

            foreach (Entity entity in model.Entities)
            {
                bool bSpecialCase = false;

                bool bCanIterateFields = true;

                // if it is a special case with IsSearchEntry and associated field
                if (!string.IsNullOrWhiteSpace(entity.ControlBusquedaAsociado))
                {
                    bCanIterateFields = false;
                    // is iteration necessary ?
                    foreach (var itemField in entity.Fields)
                    {
                        ControlEx ctrlEx = FindControl(itemField.IdAtributo);
                        string szControlId = string.Empty;
                        if (ctrlEx != null)
                        {
                            if (ctrlEx.Source.GetType() == typeof(Busqueda))
                            {
                                szControlId = "hid" + ctrlEx.Id;
                            }
                            else
                            {
                                szControlId = ctrlEx.Id;
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(szControlId) && string.Compare(szControlId, entity.ControlBusquedaAsociado) != 0)
                            bCanIterateFields = true;
                    }
                }

                if (bCanIterateFields)
                {
                    this.Write("                // ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                    this.Write("\r\n");

                    if (!string.IsNullOrWhiteSpace(entity.ControlBusquedaAsociado))
                    { // CASE 1: Is associated to a hidden control
                        bSpecialCase = true;

                        this.Write("                dicConditionValues = new Dictionary<string, object>();\r\n");

                        foreach (ControlEx ctrlEx in model.FrmEx.Controles)
                        {
                            if (ctrlEx.Id == entity.ControlBusquedaAsociado)
                            {
                                string szModelProperty = GetModelProperty(ctrlEx.Source.OrigenDatos);
                                this.Write("                dicConditionValues.Add(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(entity.ControlBusquedaCampoValor));
                                this.Write("\", model.");
                                this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                                this.Write(");\r\n");
                                break;
                            }
                        }
                    }

                    // rdmaps
                    if (!bSpecialCase && entity.DbRdMaps.Count > 0)
                    { // CASE 2: Has at least one attribute map
                        bSpecialCase = true;
                        this.Write("                dicConditionValues = new Dictionary<string, object>();\r\n");
                        foreach (var map in entity.DbRdMaps)
                        {
                            string JalrevikAtributoName = (model.RdAttributes.First(x => x.IdAtributo == map.Value).Nombre);

                            this.Write("\r\n                if (model is ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
                            this.Write("ModelWithTrxId)\r\n                    szAttributeValue = TorvaTraHelper.Attr" +
                                    "ibuteGetValue(((");
                            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
                            this.Write("ModelWithTrxId)model).TrxId, \"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(JalrevikAtributoName));
                            this.Write("\").Trim();\r\n                if (string.IsNullOrWhiteSpace(szAttributeValue) =" +
                                    "= false)\r\n                {\r\n                    dicConditionValues.Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(entity.Fields.First(x => x.IdAtributo == map.Key).Nombre));
                            this.Write("\", szAttributeValue);\r\n                }\r\n");
                        }
                    }

                    // Set data
                    if (bSpecialCase)
                    {
                        this.Write("                if (dicConditionValues.Count > 0)\r\n                {\r\n              " +
                                "      // Update\r\n                    dicUpdateValues = new Dictionary<string, " +
                                "object>();\r\n");

                        foreach (var item in entity.Fields)
                        {
                            ControlEx ctrlEx = FindControl(item.IdAtributo);
                            if (ctrlEx != null)
                            {
                                if (ctrlEx.Source.GetType() == typeof(Busqueda))
                                {
                                    if (!string.IsNullOrWhiteSpace(entity.ControlBusquedaCampoValor))
                                    {
                                        this.Write("                    dicUpdateValues.Add(\"");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Nombre));
                                        this.Write("\", model.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                                        this.Write(".");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.ControlBusquedaCampoValor));
                                        this.Write(");  \r\n");
                                    }
                                    else
                                    { // standard search that not has a corresponding value field.
                                        this.Write("                    dicUpdateValues.Add(\"");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(item.Nombre));
                                        this.Write("\", model.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                                        this.Write(");\r\n");
                                    }
                                }
                                else
                                {
                                    this.Write("                    dicUpdateValues.Add(\"");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(item.Nombre));
                                    this.Write("\", model.");
                                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                                    this.Write(");\r\n");
                                }
                            }
                        }
                        this.Write("                    ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.DACName));
                        this.Write(".Update(dicUpdateValues, dicConditionValues);\r\n                }\r\n          " +
                                "      else\r\n                {\r\n                    // Insert\r\n                  " +
                                "  ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.DACName));
                        this.Write(".Insert(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                        this.Write(");\r\n                }\r\n");
                    }
                    else
                    {
                        this.Write("                ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.DACName));
                        this.Write(".Insert(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                        this.Write(");\r\n");
                    }

                    // Jalrevik attributes
                    bool bIsFirst = true;
                    foreach (var att in entity.Fields)
                    {
                        if (att.IdAtributoRelacionado != null)
                        {
                            if (bIsFirst)
                            {
                                this.Write("  \r\n                // ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                                this.Write(" - Jalrevik\r\n");
                                bIsFirst = false;
                            }
                            if (att.PermiteNulo != null && att.PermiteNulo == true)
                            {
                                this.Write("                if (model.");
                                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                                this.Write(".");
                                this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                this.Write(" != null)\r\n                    szSetAttributes = TorvaTraHelper.AttributeS" +
                                        "etValue(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(model.RdAttributes.First(c => c.IdAtributo == att.IdAtributoRelacionado).Nombre));
                                this.Write("\", model.");
                                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                                this.Write(".");
                                this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                this.Write(".ToString(), szSetAttributes, null);\r\n");
                            }
                            else
                            {
                                this.Write("                szSetAttributes = TorvaTraHelper.AttributeSetValue(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(model.RdAttributes.First(c => c.IdAtributo == att.IdAtributoRelacionado).Nombre));
                                this.Write("\", model.");
                                this.Write(this.ToStringHelper.ToStringWithCulture(entity.PropertyName));
                                this.Write(".");
                                this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                this.Write(".ToString(), szSetAttributes, null);\r\n");
                            }
                        }
                    }
                }
            }

            foreach (ControlEx ctrlEx in model.FrmEx.Controles)
            {
                if (!ctrlEx.Source.InsideGrid && ctrlEx.Source.GetType() == typeof(Grilla))
                {
                    Grilla grilla = (Grilla)ctrlEx.Source;

                    if (!string.IsNullOrEmpty(grilla.DestTableName))
                    {
                        this.Write("                // Grillas ABM\r\n");

                        string szClassGrilla = grilla.Tabla + "BE";

                        bool hasStopped = true;
                        foreach (var sec in grilla.Secciones)
                        {
                            foreach (var col in sec.Columnas)
                            {
                                foreach (var con in col.Controles)
                                {
                                    if (hasStopped && con.GetType() == typeof(Grilla))
                                    {
                                        hasStopped = false;
                                        Grilla gr1 = (Grilla)con;
                                        szClassGrilla = grilla.Tabla + gr1.Tabla;
                                    }
                                }
                            }
                        }

                        this.Write("                if(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                        this.Write("List != null)\r\n\t\t\t\t{\r\n\t\t\t\t\tList<");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClassGrilla));
                        this.Write("> lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                        this.Write(" = JsonConvert.DeserializeObject<List<");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClassGrilla));
                        this.Write(">>(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                        this.Write("List, new JsonSerializerSettings { Culture = Constants.Culture });\r\n\t\t\t\t\t// Eli" +
                                "mina registros de base de datos.\r\n\t\t\t\t\tList<object> lstIds");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                        this.Write("0 = new List<object>();\r\n\r\n\t");
                        {
                            //Dependency nivel superior en execution time
                            string szTableLevel1Id = grilla.AtrId;

                            // no TRX ID case
                            if (string.IsNullOrWhiteSpace(szTableLevel1Id))
                            {
                                this.Write("                List<");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write("BE> db");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                                this.Write(" = ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write("DAC.GetAll();\r\n\t");
                            }
                            else
                            {
                                this.Write("              \r\n\t\t\t\t\tstring szAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(" = string.Empty;\r\n\t\t\t\t\tif (string.IsNullOrWhiteSpace(szSetAttributes) == false)\r\n" +
                                        "\t\t\t\t\t\tszAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(" = TorvaTraHelper.AttributeGetValueFromXmlObject(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write("\", szSetAttributes).Trim();\r\n\t\t\t\t\tif (string.IsNullOrWhiteSpace(szAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(") && model is ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
                                this.Write("ModelWithTrxId)\r\n\t\t\t\t\t\tszAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(" = TorvaTraHelper.AttributeGetValue(((");
                                this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
                                this.Write("ModelWithTrxId)model).TrxId, \"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write("\").Trim();\r\n              \r\n\t\t\t\t\tDictionary<string, object> dicConditionVa" +
                                        "lues");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(" = new Dictionary<string, object>();\r\n\t\t\t\t\tdicConditionValues");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(".Add(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write("\", szAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(");\r\n\t\t\t\t\tList<");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write("BE> db");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                                this.Write(" = ");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write("DAC.GetByParam(dicConditionValues");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(");\r\n\t");
                            }
                            this.Write("\t\t\t\t\tforeach (var item0 in db");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write(")\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tif (!lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write(".Exists(x => x.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(" == item0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write("))\r\n\t\t\t\t\t\t\tlstIds");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write("0.Add(item0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(");\r\n\t\t\t\t\t}\r\n             \r\n\t\t\t\t\tforeach (var item0 in lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write(" )\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\t// Lista de Ids a eliminar de la tabla en base de datos." +
                                    "\r\n\t\t\t\t\t\tList<object> lstIds");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write("1 = new List<object>();\r\n\t\t\t\t\t\tvar parentValue1 = item0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(";\r\n             \r\n\t\t\t\t\t\tif (item0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(" == 0)\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tvar p = new ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                            this.Write("BE()\r\n\t\t\t\t\t\t\t{\r\n\t");
                            foreach (var sec in grilla.Secciones)
                            {
                                foreach (var col in sec.Columnas)
                                {
                                    foreach (var con in col.Controles)
                                    {
                                        if (con.OrigenDatos != null && con.OrigenDatos.OrigenDatos == grilla.DestTableName
                                               && !string.IsNullOrEmpty(con.OrigenDatos.AtributoCampo))
                                        {
                                            this.Write("                            ");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(con.OrigenDatos.AtributoCampo));
                                            this.Write(" = item0.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(con.OrigenDatos.AtributoCampo));
                                            this.Write(", \r\n\t");
                                        }
                                    }
                                }
                            }
                            this.Write("                        };\r\n\t");
                            if (!string.IsNullOrWhiteSpace(szTableLevel1Id))
                            {
                                bool foundAttribute = false;
                                foreach (var e in model.Entities)
                                {
                                    foreach (var att in e.Fields)
                                    {
                                        if (att.Nombre.Equals(szTableLevel1Id, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            this.Write("                        if (model.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(e.PropertyName));
                                            this.Write(".");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                            this.Write(" != null)\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tp.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                            this.Write(" = model.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(e.PropertyName));
                                            this.Write(".");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                                            this.Write(";\r\n\t\t\t\t\t\t\t}\r\n\t");
                                            foundAttribute = true;
                                            break;
                                        }
                                    }

                                    if (foundAttribute)
                                    {
                                        break;
                                    }
                                }

                                this.Write("\t\t\t\t\t\t\tif (!string.IsNullOrWhiteSpace(szAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(" )) \r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tPropertyInfo propertyInfo =" +
                                        " p.GetType().GetProperty(\"");
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write("\");\r\n\t\t\t\t\t\t\t\tpropertyInfo.SetValue(p, TypeConverter.ChangeType(szAtrValue");
                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                                this.Write(this.ToStringHelper.ToStringWithCulture(szTableLevel1Id));
                                this.Write(", propertyInfo.PropertyType), null);\r\n\t\t\t\t\t\t\t}\r\n\t");
                            }
                            this.Write("                        ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                            this.Write("DAC.Insert(p);\r\n\t\t\t\t\t\t\tparentValue1 = p.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(";\r\n\t\t\t\t\t\t\titem0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(" = p.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(";\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tDictionary<string, object> p" +
                                    "ConditionValues = new Dictionary<string, object>();\r\n\t\t\t\t\t\t\tpConditionValue" +
                                    "s.Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write("\", item0.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write(");\r\n\t\t\t\t\t\t\tDictionary<string, object> pUpdateValues = new Dictionary<strin" +
                                    "g, object>();\r\n\t");
                            foreach (var sec in grilla.Secciones)
                            {
                                foreach (var col in sec.Columnas)
                                {
                                    foreach (var con in col.Controles)
                                    {
                                        if (con.OrigenDatos != null && con.OrigenDatos.OrigenDatos == grilla.DestTableName
                                               && !string.IsNullOrEmpty(con.OrigenDatos.AtributoCampo))
                                        {
                                            this.Write("                        pUpdateValues.Add(\"");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(con.OrigenDatos.AtributoCampo));
                                            this.Write("\", item0.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(con.OrigenDatos.AtributoCampo));
                                            this.Write(");\r\n\t");
                                        }
                                    }
                                }
                            }
                            this.Write("                        ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                            this.Write("DAC.Update(pUpdateValues, pConditionValues);\r\n\t");
                            foreach (var sec in grilla.Secciones)
                            {
                                foreach (var col in sec.Columnas)
                                {
                                    foreach (var con in col.Controles)
                                    {
                                        if (con.GetType() == typeof(Grilla))
                                        {
                                            Grilla gr1 = (Grilla)con;
                                            if (!string.IsNullOrEmpty(gr1.DestTableName))
                                            {
                                                this.Write("                        // Arma los Ids a eliminar\r\n\t\t\t\t\t\t\tDictionary<string," +
                                                        " object> dicConditionValues");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write(" = new Dictionary<string, object>();\r\n\t\t\t\t\t\t\tdicConditionValues");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write(".Add(\"");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                                                this.Write("\", item0.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                                                this.Write(");\r\n\t\t\t\t\t\t\tvar db");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write(" = ");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("DAC.GetByParam(dicConditionValues");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write(");\r\n\t\t\t\t\t\t\tforeach (var item1 in db");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write(")\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tif (!item0.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write("List.Exists(x => x.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write(" == item1.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write("))\r\n\t\t\t\t\t\t\t\t\tlstIds");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                                                this.Write("1.Add(item1.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write(");\r\n\t\t\t\t\t\t\t}\r\n\t");
                                            }
                                        }
                                    }
                                }
                            }
                            this.Write("                    }\r\n\t");

                            foreach (var sec in grilla.Secciones)
                            {
                                foreach (var col in sec.Columnas)
                                {
                                    foreach (var con in col.Controles)
                                    {
                                        if (con.GetType() == typeof(Grilla))
                                        {
                                            Grilla gr1 = (Grilla)con;
                                            if (!string.IsNullOrEmpty(gr1.DestTableName))
                                            {
                                                this.Write("                    foreach (var item1 in item0.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write("List)\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tif (item1.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write(" == 0)\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tvar p = new ");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("BE()\r\n\t\t\t\t\t\t\t\t{\r\n\t");
                                                foreach (var secGr1 in gr1.Secciones)
                                                {
                                                    foreach (var colGr1 in secGr1.Columnas)
                                                    {
                                                        foreach (var conGr1 in colGr1.Controles)
                                                        {
                                                            if (conGr1.OrigenDatos != null && conGr1.OrigenDatos.OrigenDatos == gr1.DestTableName
                                                                   && !string.IsNullOrEmpty(conGr1.OrigenDatos.AtributoCampo))
                                                            {
                                                                this.Write("                              ");
                                                                this.Write(this.ToStringHelper.ToStringWithCulture(conGr1.OrigenDatos.AtributoCampo));
                                                                this.Write(" = item1.");
                                                                this.Write(this.ToStringHelper.ToStringWithCulture(conGr1.OrigenDatos.AtributoCampo));
                                                                this.Write(",\r\n\t");
                                                            }
                                                        }
                                                    }
                                                }
                                                this.Write("                              ");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                                                this.Write(" = parentValue1\r\n\t\t\t\t\t\t\t\t};\r\n\t\t\t\t\t\t\t\t");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("DAC.Insert(p);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\tDicti" +
                                                        "onary<string, object> pConditionValues = new Dictionary<string, object>();\r\n" +
                                                        "\t\t\t\t\t\t\t\tpConditionValues.Add(\"");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write("\", item1.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write(");\r\n\t\t\t\t    \t\t\tDictionary<string, object> pUpdateValues = new Dictionary<strin" +
                                                        "g, object>();\r\n\t");
                                                foreach (var secGr1 in gr1.Secciones)
                                                {
                                                    foreach (var colGr1 in secGr1.Columnas)
                                                    {
                                                        foreach (var conGr1 in colGr1.Controles)
                                                        {
                                                            if (conGr1.OrigenDatos != null && conGr1.OrigenDatos.OrigenDatos == gr1.DestTableName
                                                                   && !string.IsNullOrEmpty(conGr1.OrigenDatos.AtributoCampo))
                                                            {
                                                                this.Write("                            pUpdateValues.Add(\"");
                                                                this.Write(this.ToStringHelper.ToStringWithCulture(conGr1.OrigenDatos.AtributoCampo));
                                                                this.Write("\", item1.");
                                                                this.Write(this.ToStringHelper.ToStringWithCulture(conGr1.OrigenDatos.AtributoCampo));
                                                                this.Write(");\r\n\t");
                                                            }
                                                        }
                                                    }
                                                }
                                                this.Write("                            ");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("DAC.Update(pUpdateValues, pConditionValues);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t      \r\n" +
                                                        "\t\t\t\t\t\tforeach (var id in lstIds");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                                                this.Write("1)\r\n\t\t\t\t\t\t\t");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("DAC.Delete(id);\r\n\t\t      \r\n\t");
                                            }
                                        }
                                    }
                                }
                            }

                            // Delete
                            this.Write("                }\r\n\r\n\t\t\t\t\tforeach (var id in lstIds");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.Tabla));
                            this.Write("0)\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tDictionary<string, object> pConditionValues = new Dict" +
                                    "ionary<string, object>();\r\n\t\t\t\t\t\tpConditionValues.Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableCampoKey));
                            this.Write("\", id);\r\n\t");
                            foreach (var sec in grilla.Secciones)
                            {
                                foreach (var col in sec.Columnas)
                                {
                                    foreach (var con in col.Controles)
                                    {
                                        if (con.GetType() == typeof(Grilla))
                                        {
                                            Grilla gr1 = (Grilla)con;
                                            if (!string.IsNullOrEmpty(gr1.DestTableName))
                                            {
                                                this.Write("                    List<");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write("BE> lst");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write(" = ");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write("DAC.GetByParam(pConditionValues);\r\n\t\t\t\t\t\tforeach (var item in lst");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                                this.Write(")\r\n\t\t\t\t\t\t\t");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableName));
                                                this.Write("DAC.Delete(item.");
                                                this.Write(this.ToStringHelper.ToStringWithCulture(gr1.DestTableCampoKey));
                                                this.Write(");\r\n\t");
                                            }
                                        }
                                    }
                                }
                            }
                            this.Write("\t\t\t\t\t\t");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grilla.DestTableName));
                            this.Write("DAC.Delete(id);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n");
                        }
                    }
                }
            }

            foreach (ControlEx ctrlEx in model.FrmEx.Controles)
            {
                if (!ctrlEx.Source.InsideGrid && ctrlEx.Source.GetType() == typeof(ComboMultiSelect))
                {
                    if (((ComboMultiSelect)ctrlEx.Source).DestinoDatos != null)
                    {
                        this.Write("\t\t\t\t// Combo MultiSelect\r\n");
                        string szModelProperty = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.OrigenDatos;
                        string szClaveExterna = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.ClaveExternaNombre;
                        string szCampoValor = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.CampoValorNombre;

                        this.Write("\t\t\t\r\n\t\t\t\tif(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("List != null)\r\n\t\t\t\t{\r\n\t\t\t\t\tList<string> lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("List;\r\n\t\t\t\t\tList<Tuple<object, object>> lstIds");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = new List<Tuple<object, object>>();\r\n\r\n\t\t\t\t\tDictionary<string, object> dicCondV" +
                                "alues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = new Dictionary<string, object>();\r\n\t\t\t\t\tdicCondValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Add(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write("\", model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(");\r\n\t\t\t\t\tList<");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("BE> db");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("DAC.GetByParam(dicCondValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(");\r\n\r\n\t\t\t\t\tforeach (var item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" in db");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(")\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tif (!lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Exists(x => x == item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                        this.Write(".ToString()))\r\n\t\t\t\t\t\t\tlstIds");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Add(Tuple.Create<object, object>(item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(", item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                        this.Write("));\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tforeach (var item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" in lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(")\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tif (!db");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Exists(x => x.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(".ToString() == model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(".ToString() && x.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                        this.Write(".ToString() == item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write("))\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tvar p = new ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("BE();\r\n\r\n\t\t\t\t\t\t\tPropertyInfo propertyInfo = p.GetType().GetProperty(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write("\");\r\n\t\t\t\t\t\t\tpropertyInfo.SetValue(p, TypeConverter.ChangeType(model.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(", propertyInfo.PropertyType), null);\r\n\t\t\t\t\t\t\tpropertyInfo = p.GetType().Get" +
                                "Property(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                        this.Write("\");\r\n\t\t\t\t\t\t\tpropertyInfo.SetValue(p, TypeConverter.ChangeType(item");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(", propertyInfo.PropertyType), null);\r\n\r\n\t\t\t\t\t\t\t");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("DAC.Insert(p);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tforeach (var id");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" in lstIds");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(")\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tDictionary<string, object> dicDelValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(" = new Dictionary<string, object>();\r\n\t\t\t\t\t\tdicDelValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Add(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write("\", id");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Item1);\r\n\t\t\t\t\t\tdicDelValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Add(\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                        this.Write("\", id");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(".Item2);\r\n\t\t\t\t\t\t");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                        this.Write("DAC.DeleteByParam(dicDelValues");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write(");\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n");
                    }
                }
            }

            this.Write("                // Jalrevik\r\n");

            foreach (var att in model.RdAttributes)
            {
                ControlEx ctrlEx = FindControl(att.IdAtributo);
                if (ctrlEx != null)
                {
                    this.Write("                if (!string.IsNullOrEmpty(model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                    this.Write("))\r\n                    szSetAttributes = TorvaTraHelper.AttributeSetValue(" +
                            "\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(att.Nombre));
                    this.Write("\", model.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                    this.Write(", szSetAttributes, null);\r\n");
                }
            }

            this.Write("                string szTrxId = string.Empty;\r\n                if (model is ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithTrxId)\r\n                {\r\n                    szTrxId = ((");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithTrxId)model).TrxId;\r\n                }\r\n                else if (model " +
                    "is ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId)\r\n                {\r\n                    var identity" +
                    " = (ClaimsPrincipal)Thread.CurrentPrincipal;\r\n                    string SessionT" +
                    "oken, DefaultLanguage;\r\n                    JalrevikController.ExtractDataFromCla" +
                    "ims(identity, out SessionToken, out DefaultLanguage);\r\n\r\n                    ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId oModel = model as ");
            this.Write(this.ToStringHelper.ToStringWithCulture(model.CleanFileName));
            this.Write("ModelWithoutTrxId;\r\n\r\n                    GetNewTrxIdRequest oGetNewTrxIdReq =" +
                    " new GetNewTrxIdRequest()\r\n                    {\r\n                        Sessio" +
                    "nToken = SessionToken,\r\n                        UsrId = identity.Identity.Nam" +
                    "e,\r\n                        LanguageId = DefaultLanguage,\r\n                      " +
                    "  OrgId = oModel.OrgId,\r\n                        UoId = oModel.UoId,\r\n         " +
                    "               ProfId = oModel.ProfId,\r\n                        PngId = oModel" +
                    ".PngId,\r\n                        VersionId = oModel.VersionId,\r\n               " +
                    "         SubProId = oModel.SubProId,\r\n                        ActId = oModel.Ac" +
                    "tId,\r\n                        FunctionId = oModel.FunctionId,\r\n                   " +
                    "     PkgId = 1, // PkgType = Com, PkgDescription = Local\r\n                       " +
                    " InsId = 0,\r\n                        Blocked = false\r\n                    };\r\n\r\n   " +
                    "                 GetNewTrxIdSecureResponse oGetNewTrxIdSecureRes = null;\r\n\r\n       " +
                    "             new ClientProxyHelper<IBPService>().Use(\r\n                        serv" +
                    "iceProxy => { oGetNewTrxIdSecureRes = serviceProxy.GetNewTrxIdSecure(oGetNewTrxId" +
                    "Req); },\r\n                        \"WSHttpBinding_IBPService\");\r\n\r\n                   " +
                    " szTrxId = oGetNewTrxIdSecureRes.TrxId.ToString();\r\n                }\r\n\r\n           " +
                    "     // ActivityEnd\r\n                if (bActivityEnd)\r\n                    JalrevikOB" +
                    "PIHelper.ActivityEnd(szTrxId, szSetAttributes);\r\n                else\r\n            " +
                    "        TorvaTraHelper.PackageDelOne(szTrxId);\r\n              \r\n              " +
                    "  transaction.Complete();\r\n\t\t    } // Fin TransactionScope\r\n              \r\n    " +
                    "        return Ok();\r\n        \r\n        }\r\n");
            this.Write("    }\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }

        private string GetModelProperty(OrigenDeDatos pOrigenDeDatos)
        {
            if (!pOrigenDeDatos.IdOrigenDatos.HasValue)
                return string.Format("JalrevikAttributes.{0}", pOrigenDeDatos.AtributoCampo);

            return string.Format("{0}.{1}", pOrigenDeDatos.OrigenDatos, pOrigenDeDatos.AtributoCampo);
        }

        private void ProcessControlsIndexGet()
        {
            foreach (ControlEx ctrlEx in model.FrmEx.Controles)
            {
                Type ctrlType = ctrlEx.Source.GetType();

                if (!ctrlEx.Source.InsideGrid)
                {
                    if (ctrlType == typeof(ArchivoAdjunto))
                    {
                        this.Write("            // ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write("\r\n            oViewModel.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(" = (string.IsNullOrWhiteSpace(oViewModel.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(") == false) ? oViewModel.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                        this.Write(" : Guid.NewGuid().ToString();\r\n");
                    }
                    else if (ctrlType == typeof(Grilla))
                    {
                        Grilla grdCtrl = (Grilla)ctrlEx.Source;

                        StringBuilder lstColumns = new StringBuilder();

                        for (var i = 0; i < grdCtrl.CamposMostrarEnGrilla.Count; i++)
                        {
                            lstColumns.AppendLine("                    " + grdCtrl.CamposMostrarEnGrilla[i].NombreCampo + " = item." + grdCtrl.CamposMostrarEnGrilla[i].NombreCampo + ",");
                        }

                        StringBuilder sbModel = new StringBuilder();
                        string szClase = grdCtrl.Tabla + "BE";
                        sbModel.AppendLine("                " + szClase + " p = new " + szClase + "() {");

                        bool hasStopped = true;
                        foreach (var sec in grdCtrl.Secciones)
                        {
                            foreach (var col in sec.Columnas)
                            {
                                foreach (var con in col.Controles)
                                {
                                    if (con.GetType() == typeof(Grilla))
                                    {
                                        Grilla gr1 = (Grilla)con;
                                        if (hasStopped)
                                        {
                                            hasStopped = false;
                                            sbModel.Clear();
                                            szClase = grdCtrl.Tabla + gr1.Tabla;
                                            sbModel.AppendLine("                " + szClase + " p = new " + szClase + "() {");
                                        }

                                        lstColumns.AppendLine("                    " + gr1.Tabla + "List = new List<" + gr1.Tabla + "BE>(),");
                                    }
                                }
                            }
                        }

                        string szAtributo = grdCtrl.AtrId;
                        this.Write("            // Grilla ");
                        this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                        this.Write("\r\n            List<");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClase));
                        this.Write("> lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write(" = new List<");
                        this.Write(this.ToStringHelper.ToStringWithCulture(szClase));
                        this.Write(">();\r\n");

                        if (string.IsNullOrWhiteSpace(szAtributo))
                        {
                            this.Write("            List<");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("BE> lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("DAC = ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("DAC.GetAll();    \r\n");
                        }
                        else
                        {
                            this.Write("            string szAtrValue");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write(" = TorvaTraHelper.AttributeGetValue(oViewModel.TrxId, \"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szAtributo));
                            this.Write("\").Trim();\r\n            Dictionary<string, object> dicConditionValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write(this.ToStringHelper.ToStringWithCulture(szAtributo));
                            this.Write(" = new Dictionary<string, object>();\r\n            dicConditionValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write(this.ToStringHelper.ToStringWithCulture(szAtributo));
                            this.Write(".Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szAtributo));
                            this.Write("\", szAtrValue");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write(");\r\n            List<");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("BE> lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("DAC = ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write("DAC.GetByParam(dicConditionValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                            this.Write(this.ToStringHelper.ToStringWithCulture(szAtributo));
                            this.Write(");\r\n");
                        }
                        this.Write("            foreach (");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write("BE item in lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write("DAC)\r\n            {\r\n");

                        WriteLine(sbModel.ToString());
                        WriteLine(lstColumns.ToString());
                        WriteLine("                };");

                        foreach (var sec in grdCtrl.Secciones)
                        {
                            foreach (var col in sec.Columnas)
                            {
                                foreach (var con in col.Controles)
                                {
                                    if (con.GetType() == typeof(Grilla))
                                    {
                                        Grilla gr1 = (Grilla)con;
                                        this.Write("                // Sub grilla \r\n                Dictionary<string, object> dicCo" +
                                                "nditionValues");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write(" = new Dictionary<string, object>();\r\n                dicConditionValues");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write(".Add(\"");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.CampoKey));
                                        this.Write("\", p.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.CampoKey));
                                        this.Write(");\r\n\r\n                List<");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write("BE> lst");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write(" = ");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write("DAC.GetByParam(dicConditionValues");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write(");\r\n                foreach (");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write("BE itemDet in lst");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write(")\r\n                {\r\n                    p.");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write("List.Add(new ");
                                        this.Write(this.ToStringHelper.ToStringWithCulture(gr1.Tabla));
                                        this.Write("BE()\r\n                    {\r\n");
                                        for (int i = 0; i < gr1.CamposMostrarEnGrilla.Count; i++)
                                        {
                                            this.Write("                        ");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(gr1.CamposMostrarEnGrilla[i].NombreCampo));
                                            this.Write(" = itemDet.");
                                            this.Write(this.ToStringHelper.ToStringWithCulture(gr1.CamposMostrarEnGrilla[i].NombreCampo));
                                            this.Write(",\r\n");
                                        }
                                        this.Write("                    });\r\n                }\r\n");
                                    }
                                }
                            }
                        }
                        this.Write("                lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write(".Add(p);\r\n            } \r\n            oViewModel.");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write("List = JsonConvert.SerializeObject(lst");
                        this.Write(this.ToStringHelper.ToStringWithCulture(grdCtrl.Tabla));
                        this.Write(");                \r\n");
                    }
                    else if (ctrlType == typeof(ComboMultiSelect))
                    {
                        if (((ComboMultiSelect)ctrlEx.Source).DestinoDatos != null)
                        {
                            string szModelProperty = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.OrigenDatos;
                            string szClaveExterna = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.ClaveExternaNombre;
                            string szCampoValor = ((ComboMultiSelect)ctrlEx.Source).DestinoDatos.CampoValorNombre;

                            this.Write("            List<string> lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(" = new List<string>();\r\n            Dictionary<string, object> dicCondValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(" = new Dictionary<string, object>();\r\n            dicCondValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(".Add(\"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                            this.Write("\", oViewModel.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(GetModelProperty(ctrlEx.Source.OrigenDatos)));
                            this.Write(");\r\n            List<");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write("BE> db");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(" = ");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write("DAC.GetByParam(dicCondValues");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szClaveExterna));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(");\r\n\r\n            foreach (var item");
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(" in db");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(")\r\n                lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(".Add(item");
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(".");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szCampoValor));
                            this.Write(".ToString());\r\n\r\n            oViewModel.");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write("List = lst");
                            this.Write(this.ToStringHelper.ToStringWithCulture(szModelProperty));
                            this.Write(this.ToStringHelper.ToStringWithCulture(ctrlEx.Id));
                            this.Write(";\r\n");
                        }
                    }
                }
            }
        }

        private ControlEx FindControl(int? piAtributoId)
        {
            ControlEx oRet = null;
            if (piAtributoId != null)
            {
                foreach (ControlEx ctrlEx in model.FrmEx.Controles)
                {
                    if (ctrlEx.Source.OrigenDatos != null
                                        && ctrlEx.Source.GetType() != typeof(ComboMultiSelect))
                    {
                        if (ctrlEx.Source.OrigenDatos.IdAtributoCampo == piAtributoId)
                        {
                            oRet = ctrlEx;
                            break;
                        }
                    }
                }
            }

            return oRet;
        }
    }
}
