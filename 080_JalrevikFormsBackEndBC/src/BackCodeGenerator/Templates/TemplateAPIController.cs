namespace Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates
{
    using Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;
    using System.Collections.Generic;
    using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class TemplateAPIController : TemplateAPIControllerBase
    {
public ModelAPIController model = null; 
        public TemplateAPIController(ModelAPIController pModel)
        {
    this. model = pModel;

        }
        
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write(" \r\nusing JalrevikForms.WebApplication.BackEnd.API.Models;\r\nusing JalrevikForms.WebApp" +
                    "lication.BackEnd.BusinessEntities;\r\nusing JalrevikForms.WebApplication.BackEnd.Dat" +
                    "aAccessComponents;\r\nusing System.Collections.Generic;\r\nusing System.Web.Http;\r\nus" +
                    "ing System.Web.Http.Description;\r\n\r\nnamespace JalrevikForms.WebApplication.BackEnd" +
                    ".API.Controllers\r\n{\r\n");
            
                string strName = string.Empty;
                if (model.Table != null)
                    strName = model.Table.Name;
                else if (model.View != null)
                    strName = ((Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base.Table)model.View).Name;

            this.Write("    [Authorize]\r\n    public partial class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(strName));
            this.Write("Controller : ApiController\r\n    {\r\n        /// <summary>\r\n        /// Obtiene reg" +
                    "istros según filtro.\r\n        /// </summary>\r\n        /// <param name=\"filtro\">C" +
                    "ondiciones de búsqueda separadas por coma. Ej.:campo1:valor1,campo2:valor2.</par" +
                    "am>\r\n        /// <returns></returns>\r\n        [ResponseType(typeof(List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(strName));
            this.Write("BE>))]\r\n        [HttpGet]\r\n        public IHttpActionResult GetByParam(ConditionsR" +
                    "equest filtro)\r\n        {\r\n            var oDicContions = new Dictionary<string, " +
                    "object>();\r\n            if (filtro != null)\r\n            {\r\n                forea" +
                    "ch (var item in filtro.conditionValues)\r\n                    oDicContions.Add(ite" +
                    "m.field, item.value);\r\n\r\n                return Ok(");
            this.Write(this.ToStringHelper.ToStringWithCulture(strName));
            this.Write("DAC.GetByParam(oDicContions));\r\n            }\r\n            else\r\n                r" +
                    "eturn BadRequest(\"Incorrect parameters.\");\r\n        }\r\n\r\n        /// <summary>\r\n" +
                    "        /// Obtiene todos los registros.\r\n        /// </summary>\r\n        /// <re" +
                    "turns></returns>\r\n        [ResponseType(typeof(List<");
            this.Write(this.ToStringHelper.ToStringWithCulture(strName));
            this.Write("BE>))]\r\n        [HttpGet]\r\n        public IHttpActionResult GetAll()\r\n        {\r\n  " +
                    "          return Ok(");
            this.Write(this.ToStringHelper.ToStringWithCulture(strName));
            this.Write("DAC.GetAll());\r\n        }\r\n\r\n    }\r\n}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
