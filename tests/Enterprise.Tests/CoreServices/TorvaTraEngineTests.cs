/*
 * Drives the TorvaTra Engine through late-bound COM creation by ProgID, cast to IEngine. Most
 * tests build a package row in BprPackageRepository with Package, which first creates a user
 * through GDServiceTests.NewUser so the package's user, org, unit and profile ids exist. The test
 * then calls engine methods and checks the results either directly or through SQL read with
 * CoreServicesSite.Scalar. The registry test writes HKLM values and removes them in a finally
 * block.
 */
using System;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using Microsoft.VisualBasic;
using TelleTix;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>112's Engine as robot scripts get it (CreateObject("TorvaTra.Engine")), against the served
    /// core services (this host's "TorvaTraService.ITorvaTraService" endpoint), on a package made for each test.</summary>
    [Collection("CoreServicesSite")]
    public class TorvaTraEngineTests
    {
        /// <summary>
        /// Receives the collection's site fixture but keeps nothing from it; the engine is not
        /// given the site's Url.
        /// </summary>
        public TorvaTraEngineTests(CoreServicesSite poSite) { }

        private static IEngine Engine()
        {
            // Each call creates a new COM object; CreateObject throws if the ProgID is not
            // registered on the machine.
            return (IEngine)Interaction.CreateObject("TorvaTra.Engine");
        }

        /// <summary>A package of instance piInsId (process 31, version 2, subprocess 1, activity 4) of a new
        /// user, with DataRiver attributes Amount and Doc (extended value "42", text/plain); gives its TrxId.</summary>
        private static int Package(int piInsId)
        {
            // The "O", "U" and "P" prefixes below match the ids NewUser gives the user's org, unit
            // and profile.
            string szUsr = GDServiceTests.NewUser();
            int iTrxId = new Random().Next(100000000, 900000000);
            // piInsId is written as both InsId and PngInsId. Doc has an empty AtrValue, and its
            // content lives only in the extended value with its content type.
            string szDefinition = "<Attributes><JalrevikAttributes>"
                + "<Attribute><AtrId>PngId</AtrId><AtrValue>31</AtrValue></Attribute><Attribute><AtrId>VersionId</AtrId><AtrValue>2</AtrValue></Attribute>"
                + "<Attribute><AtrId>SubProId</AtrId><AtrValue>1</AtrValue></Attribute><Attribute><AtrId>ActId</AtrId><AtrValue>4</AtrValue></Attribute>"
                + "<Attribute><AtrId>InsId</AtrId><AtrValue>" + piInsId + "</AtrValue></Attribute><Attribute><AtrId>PngInsId</AtrId><AtrValue>" + piInsId + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>UsrId</AtrId><AtrValue>" + szUsr + "</AtrValue></Attribute><Attribute><AtrId>OrgId</AtrId><AtrValue>O" + szUsr + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>UoId</AtrId><AtrValue>U" + szUsr + "</AtrValue></Attribute><Attribute><AtrId>PrfId</AtrId><AtrValue>P" + szUsr + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>TrxId</AtrId><AtrValue>" + iTrxId + "</AtrValue></Attribute></JalrevikAttributes>"
                + "<DataRiverAttributes><Attribute><AtrId>Amount</AtrId><AtrValue>125.50</AtrValue></Attribute>"
                + "<Attribute><AtrId>Doc</AtrId><AtrValue></AtrValue><AtrExtendedValue><ContentType>text/plain</ContentType><Data>NDI=</Data></AtrExtendedValue></Attribute></DataRiverAttributes></Attributes>";
            // Stored as UTF-16 bytes, as the other definition columns in these tests are.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackageRepository (TrxId, InstDefinition, TrxDate) VALUES (@p0, @p1, @p2)",
                iTrxId, Encoding.Unicode.GetBytes(szDefinition), DateTime.Now);
            return iTrxId;
        }

        [Fact]
        public void Attributes_are_read_through_the_service_and_from_the_package_as_the_type_asked()
        {
            // Only the package is stored; no BprInstances row exists for this random instance id.
            int iTrxId = Package(new Random().Next(100000000, 900000000));
            IEngine oEngine = Engine();

            // The stored text comes back unchanged, and the default "none" is not used.
            Assert.Equal("125.50", oEngine.AttributeGetValue(iTrxId, "Amount", "none"));
            // The last argument picks the type of the returned value; with 3 the test expects the
            // extended value as the integer 42.
            Assert.Equal(42, oEngine.AttributeGetValueExtended(iTrxId, "Doc", null, 3));
            Assert.Equal("text/plain", oEngine.AttributeGetContentType(iTrxId, "Doc", "none", null, null));
            // For an attribute the package lacks, the default "none" is returned instead of a
            // fault.
            Assert.Equal("none", oEngine.AttributeGetValue(iTrxId, "Missing", "none", null, null));
        }

        [Fact]
        public void Activity_end_sends_the_attributes_set_and_the_engine_keeps_its_pending_state()
        {
            int iTrxId = Package(new Random().Next(100000000, 900000000));
            IEngine oEngine = Engine();

            // AttributeSetValue builds the attribute argument that ActivityEnd sends. ActivityEnd
            // returns a guid string that keys the BPE_InsState row.
            string szGuid = oEngine.ActivityEnd(iTrxId, oEngine.AttributeSetValue("Amount", "130", ""));
            // Scalar returns a boxed value, so the stored bit must compare equal to a boxed false.
            Assert.Equal(false, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT bis_state FROM BPE_InsState WHERE bis_guid = @p0", szGuid));
            Assert.False(oEngine.InstanceGetOneState(szGuid));
        }

        [Fact]
        public void Package_is_read_as_its_node_and_deleted()
        {
            int iTrxId = Package(new Random().Next(100000000, 900000000));
            IEngine oEngine = Engine();

            Assert.Equal("125.50", oEngine.PackageGetOneNode(iTrxId, null).SelectSingleNode("DataRiverAttributes/Attribute[AtrId='Amount']/AtrValue").InnerText);
            oEngine.PackageDelOne(iTrxId);
            // COUNT(*) comes back boxed, so it is converted before being compared with 0.
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprPackageRepository WHERE TrxId = @p0", iTrxId)));
        }

        [Fact]
        public void Instance_is_locked_for_the_package_user_and_deleted()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            int iTrxId = Package(iInsId);
            // Seeds the instance with PngId 31 and VersionId 2, matching the package's attributes,
            // so the engine can find it from the TrxId.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate, InsState) VALUES (@p0, @p0, 31, 1, 2, @p1, 0)", iInsId, DateTime.Now);
            // Seeds the activity row unlocked (ISPALock 0) for activity 4, so the lock below has
            // something to change.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, 31, 1, 4, 2, 1, 'starter', @p1, 0)", iInsId, DateTime.Now);
            IEngine oEngine = Engine();

            // Locking through the TrxId returns 1, and the stored ISPALock must become 1.
            Assert.Equal(1, oEngine.InstanceLockUnLock(iTrxId, true));
            Assert.Equal(1, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPALock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
            oEngine.InstanceDelOne(iInsId);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprInstances WHERE InsId = @p0", iInsId)));
        }

        /// <summary>GetSites sends the operation's request as 130 serves it, and so ends in the service's fault
        /// (the licence: 138 reads no password back), as GetDocuments does.</summary>
        [Fact]
        public void Sites_are_asked_of_the_service_which_answers_its_fault()
        {
            // The engine is expected to surface the service's fault with the code name
            // ServiceManagerNotConfigured.
            Assert.Equal("ServiceManagerNotConfigured", Assert.ThrowsAny<System.ServiceModel.FaultException>(() => Engine().GetSites()).Code.Name);
        }

        [Fact]
        public void Registry_gives_the_transaction_and_soap_url_a_launch_leaves()
        {
            // Writing under HKEY_LOCAL_MACHINE needs rights to change that hive.
            const string szKey = @"HKEY_LOCAL_MACHINE\Software\Jalrevik Technology\Suite";
            // Both values are written as strings, and RegistryTrxIdGet is expected to return 4711
            // as a number.
            Microsoft.Win32.Registry.SetValue(szKey, "TrxId", "4711");
            Microsoft.Win32.Registry.SetValue(szKey, "SoapUrl", "http://127.0.0.1/pectrasoapport");
            try
            {
                Assert.Equal(4711, Engine().RegistryTrxIdGet());
                Assert.Equal("http://127.0.0.1/pectrasoapport", Engine().RegistrySoapUrlGet());
            }
            finally
            {
                // Passing false means no exception if a value is already missing. The Suite key
                // itself is left in place.
                using (var oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Jalrevik Technology\Suite", true))
                {
                    oKey.DeleteValue("TrxId", false);
                    oKey.DeleteValue("SoapUrl", false);
                }
            }
        }
    }
}
