namespace Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates
{
    using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode;
    using RF = Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;

    /// <summary>
    /// Data access class of one table of the data source: the code TemplateDACVistas writes for a
    /// view (GetAll and GetByParam over Dapper, the two methods the generated API controller
    /// calls), under the table's name.
    /// </summary>
    public class TemplateDAC : TemplateDACBase
    {
        public DACModel model = null;

        public TemplateDAC(DACModel pModel)
        {
            this.model = pModel;
        }

        public virtual string TransformText()
        {
            return new TemplateDACVistas(new DACModelView(new RF.View { Name = model.Table.Name }, model.DACSuffix, model.BESuffix)).TransformText();
        }
    }
}
