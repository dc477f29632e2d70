/*
 * Loads the engine's data provider, using stored procedures over SqlClient on the Jalrevik
 * service's connection, and checks that the rows the engine writes when it starts an instance read
 * back correctly. LoadProvider is shared: BPServiceFixture calls it before writing its
 * definitions, and the test calls it itself first. Each call builds and loads a new provider. The
 * test follows an instance start: a pending state row, the instance row, the completed state row,
 * then an attribute found through the parameter builder, changed and saved.
 */
using System;
using System.Collections.Specialized;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Xunit;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// The engine's data layer as 050 loads it (SqlJalrevikProvider on the Jalrevik service's
    /// connection), through the SQL Server stand-in to db/Jalrevik/054_bpservice.sql.
    /// </summary>
    public class DataLayerTests
    {
        internal static void LoadProvider()
        {
            // Settings the provider reads in Initialize: stored procedures on, entity tracking and
            // method authorization off, and entities made by the named factory.
            NameValueCollection cfg = new NameValueCollection();
            cfg.Add("useStoredProcedure", "true");
            cfg.Add("enableEntityTracking", "false");
            cfg.Add("entityFactoryType", "JALREVIK.BPMSuite.Services.BPService.Entities.EntityFactory");
            cfg.Add("useEntityFactory", "true");
            cfg.Add("enableMethodAuthorization", "false");
            cfg.Add("connectionString", DataHelper.GetConnectionString(EService.Jalrevik));
            cfg.Add("providerInvariantName", "System.Data.SqlClient");
            SqlJalrevikProvider provider = new SqlJalrevikProvider();
            // The provider must be initialized before DataRepository takes it.
            provider.Initialize("SqlJalrevikProvider", cfg);
            DataRepository.LoadProvider(provider, true);
        }

        [Fact]
        public void A_new_instance_is_written_and_read_back_as_the_engine_starts_it()
        {
            LoadProvider();

            // The producer's state row (060 PESI), found and completed by the engine (051 SubProcess).
            string guid = Guid.NewGuid().ToString();
            // BisState false means the row exists but the engine has not finished with it.
            Assert.True(DataRepository.BpeInsStateProvider.Insert(new BpeInsState { BisGuid = guid, BisState = false }));

            // 051 Instances.CreateNewInstance: the identity comes back, then the instance is its own process instance.
            BprInstances instance = new BprInstances { PngId = 1, ProId = 1, VersionId = 1, InsDate = DateTime.Now, InsOrigin = new byte[0], InsStateLog = new byte[0] };
            Assert.True(DataRepository.BprInstancesProvider.Insert(instance));
            // Insert fills InsId with the identity the database generated.
            Assert.True(instance.InsId > 0);
            // PngInsId can only be set to InsId after the insert, so a second Save is needed.
            instance.PngInsId = instance.InsId;
            DataRepository.BprInstancesProvider.Save(instance);
            Assert.Equal(instance.InsId, DataRepository.BprInstancesProvider.GetByInsId(instance.InsId).PngInsId);

            BpeInsState state = DataRepository.BpeInsStateProvider.GetByBisGuid(guid);
            // Completing the row records the instance and sets BisState, which is the condition
            // ActivityEnd waits for.
            state.BisInsId = instance.InsId;
            state.BisState = true;
            DataRepository.BpeInsStateProvider.Update(state);
            BpeInsState reread = DataRepository.BpeInsStateProvider.GetByBisGuid(guid);
            Assert.Equal(instance.InsId, reread.BisInsId);
            Assert.True(reread.BisState);

            // 051 Attributes.SetAtrValues: the instance's attribute found by the parameter builder, changed and saved.
            DataRepository.BprInstAttributesProvider.Insert(new BprInstAttributes { PngInsId = instance.InsId, AtrId = "Monto", AtrValue = "10", PngId = 1, UsrId = "usr" });
            // Terms are joined by AND, so this finds only the Monto row of this instance.
            BprInstAttributesParameterBuilder filters = new BprInstAttributesParameterBuilder();
            filters.Append(BprInstAttributesColumn.PngInsId, instance.InsId.ToString());
            filters.Append(BprInstAttributesColumn.AtrId, "Monto");
            TList<BprInstAttributes> found = DataRepository.BprInstAttributesProvider.Find(filters);
            // The instance is new, so exactly one row matches.
            Assert.Single(found);
            found[0].AtrValue = "25";
            DataRepository.BprInstAttributesProvider.Save(found[0]);
            // Reads the row back by instance; Monto is its only attribute.
            Assert.Equal("25", DataRepository.BprInstAttributesProvider.GetByPngInsId(instance.InsId)[0].AtrValue);
        }
    }
}
