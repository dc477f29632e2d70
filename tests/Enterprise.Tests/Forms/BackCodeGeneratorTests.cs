/*
 * Renders the back-end code templates for a table, a view and a list of engine attributes, and
 * checks fragments of the generated C# text. Each template runs through ConfiguredDomain.Call, so
 * the namespaces read from App.config resolve even after other tests have swapped the
 * configuration. The bodies capture nothing and get their only input, a dummy 0 or the table flag,
 * as the argument.
 */
using Elrevio.Framework.DataBase.DataEntities;
using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.CustomCode;
using Jalrevik.Forms.BackEnd.BC.BackCodeGenerator.Templates;
using RF = Microsoft.Practices.RepositoryFactory.SchemaDiscovery.ObjectModel.Base;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// 080: the back end generated for the data source's tables and views (data access class, API
    /// controller) and for the process's engine attributes; namespaces from the configuration
    /// (App.config NamespaceBackEndBE/DAC).
    /// </summary>
    public class BackCodeGeneratorTests
    {
        [Fact]
        public void DataAccessClassOfATableQueriesItByParameters()
        {
            string code = ConfiguredDomain.Call(_ => new TemplateDAC(new DACModel(new Table("Cliente"), "DAC", "BE")).TransformText(), 0);

            Assert.Contains("using Tests.Generated.BackEnd.BusinessEntities;", code);
            Assert.Contains("namespace Tests.Generated.BackEnd.DataAccessComponents", code);
            Assert.Contains("public partial class ClienteDAC", code);
            Assert.Contains("public static List<ClienteBE> GetAll()", code);
            Assert.Contains("public static List<ClienteBE> GetByParam(Dictionary<string, object> pConditionValues)", code);
            // The table's query appends the built WHERE text to the SELECT, with each parameter
            // named "p" plus an index counter.
            Assert.Contains("db.Query<ClienteBE>(\"SELECT * FROM [Cliente] \" + szSqlWhere, oParameters)", code);
            Assert.Contains("oParameters.Add(\"p\" + nParamIndex, oKeyValuePair.Value);", code);
        }

        [Fact]
        public void DataAccessClassOfAViewIsTheSameShape()
        {
            string code = ConfiguredDomain.Call(_ => new TemplateDACVistas(new DACModelView(new RF.View { Name = "VClientes" }, "DAC", "BE")).TransformText(), 0);

            Assert.Contains("public partial class VClientesDAC", code);
            // Unlike the table's, the view's query has no WHERE text appended, and its result goes
            // straight to a list.
            Assert.Contains("db.Query<VClientesBE>(\"SELECT * FROM [VClientes]\").ToList()", code);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ApiControllerServesATableOrAView(bool table)
        {
            // The flag crosses into the other domain as the argument. The view is named Cliente
            // like the table, so one set of expected strings covers both cases.
            string code = ConfiguredDomain.Call(t => new TemplateAPIController(t
                ? new ModelAPIController(new Table("Cliente"), null)
                : new ModelAPIController(null, new RF.View { Name = "Cliente" })).TransformText(), table);

            Assert.Contains("public partial class ClienteController : ApiController", code);
            Assert.Contains("return Ok(ClienteDAC.GetByParam(oDicContions));", code);
            Assert.Contains("return Ok(ClienteDAC.GetAll());", code);
        }

        [Fact]
        public void EngineAttributesBecomeStringProperties()
        {
            string code = ConfiguredDomain.Call(_ => new TemplateJalrevikAttributesBE(new JalrevikAttributesBEModel(new[] { "NroCliente", "Monto" }, "BE")).TransformText(), 0);

            Assert.Contains("public partial class JalrevikAttributesBE", code);
            Assert.Contains("public string NroCliente { get; set; }", code);
            Assert.Contains("public string Monto { get; set; }", code);
        }
    }
}
