/*
 * Integration tests of TorvaTraService on the site shared through the CoreServicesSite collection,
 * writing rows straight into the Jalrevik and Analize databases and asserting on what the service
 * leaves behind. Package creates a fresh GD user, stores a package row whose definition is Unicode
 * XML of engine attributes plus an Amount of 125.50, and logs the user in for a session token.
 * Instance adds matching instance and activity rows when a test needs them. Each test picks random
 * ids, calls one operation on the plain, restricted or secure endpoint, and then reads back
 * states, locks, logs, documents or the engine's message queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Messaging;
using System.ServiceModel;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.GeneralDomain.MessageContracts;
using ServiceInterface.GeneralDomain.ServiceContracts;
using ServiceInterface.TorvaTra.MessageContracts;
using ServiceInterface.TorvaTra.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>130 TorvaTraService on the served site (ITorvaTraService), for a user with a GD Login, on a package (BprPackageRepository) and instance rows of the BP engine (db/Jalrevik/054) made
    /// for each test.</summary>
    [Collection("CoreServicesSite")]
    public class TorvaTraServiceTests
    {
        private readonly CoreServicesSite m_oSite;
        /// <summary>
        /// xUnit hands every test class in the collection the same site object.
        /// </summary>
        public TorvaTraServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        /// <summary>A package of instance piInsId (process 31, version 2, subprocess 1, activity 4) of the
        /// new user's org/unit/profile; gives its TrxId and the user's Login token.</summary>
        private int Package(int piInsId, out string pszUsr, out string pszToken)
        {
            // Org, unit and profile ids are the user id prefixed with O, U and P, so a test can
            // later grant rights to that profile by the same rule ("P" + user).
            pszUsr = GDServiceTests.NewUser();
            // The upper bound of Next is exclusive, so ids fall in 100000000–899999999, which
            // keeps runs from clashing on existing rows.
            int iTrxId = new Random().Next(100000000, 900000000);
            // The Jalrevik attributes place the package at process 31, version 2, subprocess 1,
            // activity 4 of the given instance; the DataRiver Amount is the value the
            // AttributeGetValue tests read back.
            string szDefinition = "<Attributes><JalrevikAttributes>"
                + "<Attribute><AtrId>PngId</AtrId><AtrValue>31</AtrValue></Attribute><Attribute><AtrId>VersionId</AtrId><AtrValue>2</AtrValue></Attribute>"
                + "<Attribute><AtrId>SubProId</AtrId><AtrValue>1</AtrValue></Attribute><Attribute><AtrId>ActId</AtrId><AtrValue>4</AtrValue></Attribute>"
                + "<Attribute><AtrId>InsId</AtrId><AtrValue>" + piInsId + "</AtrValue></Attribute><Attribute><AtrId>PngInsId</AtrId><AtrValue>" + piInsId + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>UsrId</AtrId><AtrValue>" + pszUsr + "</AtrValue></Attribute><Attribute><AtrId>OrgId</AtrId><AtrValue>O" + pszUsr + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>UoId</AtrId><AtrValue>U" + pszUsr + "</AtrValue></Attribute><Attribute><AtrId>PrfId</AtrId><AtrValue>P" + pszUsr + "</AtrValue></Attribute>"
                + "<Attribute><AtrId>TrxId</AtrId><AtrValue>" + iTrxId + "</AtrValue></Attribute></JalrevikAttributes>"
                + "<DataRiverAttributes><Attribute><AtrId>Amount</AtrId><AtrValue>125.50</AtrValue></Attribute></DataRiverAttributes></Attributes>";
            // The definition is stored as UTF-16 bytes (Encoding.Unicode), the same encoding the
            // tests use to decode the logs they read.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackageRepository (TrxId, InstDefinition, TrxDate) VALUES (@p0, @p1, @p2)",
                iTrxId, Encoding.Unicode.GetBytes(szDefinition), DateTime.Now);
            // The token from GD Login is what ValidateSession and the restricted endpoint check
            // against.
            pszToken = m_oSite.Client<IGDService>("GDService.svc").Login(new LoginRequest { UsrId = pszUsr, UsrPwd = "pwd1", LanguageId = "English" }).SessionToken;
            return iTrxId;
        }

        private ITorvaTraService Client()
        {
            return m_oSite.Client<ITorvaTraService>("TorvaTraService.svc");
        }

        [Fact]
        public void Activity_end_writes_the_pending_state_row_and_queues_the_message_for_the_BP_engine()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);

            // Ends the activity with Amount changed to 130; the returned GUID identifies both the
            // state row and the queued message.
            string szGuid = Client().ActivityEnd(new ActivityEndRequest { TrxID = iTrxId, UserId = szUsr, MessagePriority = MessagePriority.Normal,
                Attributes = new List<ServiceInterface.TorvaTra.DataContracts.Attribute> { new ServiceInterface.TorvaTra.DataContracts.Attribute("Amount", "130") } }).GUID;

            // A false bis_state is the pending row the service writes before the engine runs.
            Assert.Equal(false, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT bis_state FROM BPE_InsState WHERE bis_guid = @p0", szGuid));
            using (var oQueue = new MessageQueue(@".\private$\JalrevikBPService"))
            {
                // The formatter must list EGenericBody or the body cannot be deserialized.
                oQueue.Formatter = new XmlMessageFormatter(new[] { typeof(Elrevio.LorneZa.Libraries.gMSGQ.EGenericBody) });
                string szBlob = null;
                // the queue's messages in turn until this one (the engine, when it runs, reads them the same way)
                for (int i = 0; i < 200 && szBlob == null; i++)
                {
                    var oBody = (Elrevio.LorneZa.Libraries.gMSGQ.EGenericBody)oQueue.Receive(TimeSpan.FromSeconds(5)).Body;
                    // The body's Data is Base64 of UTF-8 text, and the right message is the one
                    // containing this call's GUID.
                    string szData = Encoding.UTF8.GetString(Convert.FromBase64String(oBody.Data.ToString()));
                    if (szData.Contains(szGuid))
                        szBlob = szData;
                }
                Assert.NotNull(szBlob);
                Assert.Contains("ACE", szBlob);
            }
        }
        /// <summary>Instance piInsId of process 31 version 2 (state 0) with its activity 4 of subprocess 1 (state 1, lock as given).</summary>
        private static void Instance(int piInsId, int piLock, string pszLockUsr)
        {
            // @p0 fills both InsId and PngInsId; the instance starts in state 0.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate, InsState) VALUES (@p0, @p0, 31, 1, 2, @p1, 0)", piInsId, DateTime.Now);
            // The activity starts in state 1 with the lock flag and lock user the test passes.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock, ISPAUsrIdLock) VALUES (@p0, 31, 1, 4, 2, 1, 'starter', @p1, @p2, @p3)",
                piInsId, DateTime.Now, piLock, pszLockUsr);
        }

        [Fact]
        public void Activity_cancel_unlocks_the_instance_and_deletes_the_package()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 1, szUsr);

            // Cancel needs only the TrxID; it must clear the lock set up just before and delete
            // the package row.
            Assert.True(Client().ActivityCancel(new ActivityCancelRequest { TrxID = iTrxId }).Result);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPALock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprPackageRepository WHERE TrxId = @p0", iTrxId)));
        }

        [Fact]
        public void Instance_del_one_deletes_the_instance_and_its_activities()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 0, null);

            // The instance was left unlocked, and deleting it removes its row and its activity
            // rows.
            Assert.True(Client().InstanceDelOne(new InstanceDelOneRequest { TrxID = iTrxId, InsId = iInsId }).Result);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprInstances WHERE InsId = @p0", iInsId)));
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }

        [Fact]
        public void Instance_lock_locks_the_activity_for_the_user_with_the_package_org_in_its_log()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 0, null);

            // Lock returns 1, and the activity then holds lock 1 with the locking user, read as
            // "1|user".
            Assert.Equal(1, Client().InstanceLockUnLock(new InstanceLockUnLockRequest { TrxID = iTrxId, Lock = true, UsrLock = szUsr, PngId = 31, VersionId = 2, SubProId = 1, ActId = 4, InsId = iInsId }).Result);
            Assert.Equal("1|" + szUsr, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT CAST(ISPALock AS varchar(5)) + '|' + ISPAUsrIdLock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId));
            // LockLog is UTF-16 XML, and the OrgId it records comes from the package ("O" + user),
            // not from the request.
            Assert.Contains("<OrgId><![CDATA[O" + szUsr + "]]></OrgId>", Encoding.Unicode.GetString((byte[])CoreServicesSite.Scalar(EService.Jalrevik,
                "SELECT LockLog FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }

        [Fact]
        public void Instance_state_change_to_cancelled_stores_the_state_with_its_log_and_idles_the_activities()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 0, null);

            // State 2 cancels; the org, unit and profile sent are placeholders.
            Client().InstanceStateChangeOne(new InstanceStateChangeOneRequest { TrxID = iTrxId, InsId = iInsId, State = 2, OrgId = "ORG", UoId = "UO", PrfId = "PRF", UsrId = szUsr });
            Assert.Equal(2, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT InsState FROM BprInstances WHERE InsId = @p0", iInsId)));
            string szLog = Encoding.Unicode.GetString((byte[])CoreServicesSite.Scalar(EService.Jalrevik, "SELECT InsStateLog FROM BprInstances WHERE InsId = @p0", iInsId));
            // The log records the move from 0 to 2, and the activity goes idle (state 0).
            Assert.Contains("<PreviousState>0</PreviousState><NewState>2</NewState>", szLog);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPAState FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }

        [Fact]
        public void Instance_state_change_logs_the_activity_in_the_Position_node_and_back_to_normal_restarts_it_from_there()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 0, null);

            // Cancels first, then returns to state 0 with a second call.
            Client().InstanceStateChangeOne(new InstanceStateChangeOneRequest { TrxID = iTrxId, InsId = iInsId, State = 2, OrgId = "ORG", UoId = "UO", PrfId = "PRF", UsrId = szUsr });
            Client().InstanceStateChangeOne(new InstanceStateChangeOneRequest { TrxID = iTrxId, InsId = iInsId, State = 0, OrgId = "ORG", UoId = "UO", PrfId = "PRF", UsrId = szUsr });
            string szLog = Encoding.Unicode.GetString((byte[])CoreServicesSite.Scalar(EService.Jalrevik, "SELECT InsStateLog FROM BprInstances WHERE InsId = @p0", iInsId));
            // The Position node records process, version, subprocess, activity and user; returning
            // to 0 restarts that activity, so ISPAState is 1 again.
            Assert.Contains("<Position><PngId>31</PngId><VersionId>2</VersionId><ProId>1</ProId><ActId>4</ActId><UsrId>" + szUsr + "</UsrId></Position>", szLog);
            Assert.Equal(1, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPAState FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }
        [Fact]
        public void Attribute_get_value_reads_the_packages_attribute()
        {
            string szUsr, szToken;
            int iTrxId = Package(new Random().Next(100000000, 900000000), out szUsr, out szToken);

            // The value comes back as the text stored in the package, "125.50".
            Assert.Equal("125.50", Client().AttributeGetValue(new AttributeGetValueRequest { TrxID = iTrxId, AtrId = "Amount" }).AttributeValue);
        }

        [Fact]
        public void Validate_session_holds_the_login_token_for_its_user_only()
        {
            string szUsr, szToken;
            Package(new Random().Next(100000000, 900000000), out szUsr, out szToken);

            // The token holds for the user it was issued to, and the same token is refused for any
            // other user id.
            Assert.True(Client().ValidateSession(new ValidateSessionRequest { UsrId = szUsr, GUID = szToken }).Result);
            Assert.False(Client().ValidateSession(new ValidateSessionRequest { UsrId = "other" + szUsr, GUID = szToken }).Result);
        }

        [Fact]
        public void The_document_jobs_end_in_a_fault_as_138_reads_no_password_back()
        {
            // Only the fault code name is compared.
            Assert.Equal("ServiceManagerNotConfigured", Assert.ThrowsAny<FaultException>(() => Client().GetSites()).Code.Name);
        }

        /// <summary>The restricted endpoint (TorvaTraService.svc/Restricted): the first token read binds the package; another token is refused.</summary>
        [Fact]
        public void The_restricted_endpoint_binds_the_package_to_the_first_token_and_refuses_another()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            Instance(iInsId, 0, null);
            IRestrictedTorvaTra oClient = m_oSite.Client<IRestrictedTorvaTra>("TorvaTraService.svc/Restricted");

            // The first read with a token binds it to the package, and the Token column then holds
            // it.
            Assert.Equal("125.50", oClient.AttributeGetValue(new AttributeGetValueTokenRequest { TrxID = iTrxId, AtrId = "Amount", Token = szToken }).AttributeValue);
            Assert.Equal(szToken, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT Token FROM BprPackageRepository WHERE TrxId = @p0", iTrxId));
            // while the package read with the first token is cached, another token is refused too
            Assert.Equal("InvalidToken", Assert.ThrowsAny<FaultException>(() => oClient.AttributeGetValue(new AttributeGetValueTokenRequest { TrxID = iTrxId, AtrId = "Amount", Token = "other" + szToken })).Code.Name);
            // A lock with another token is refused as well, and the check below shows the activity
            // stayed unlocked.
            Assert.Equal("InvalidToken", Assert.ThrowsAny<FaultException>(() => oClient.InstanceLockUnLock(new InstanceLockUnLockTokenRequest { TrxID = iTrxId, Token = "other" + szToken,
                Lock = true, UsrLock = szUsr, PngId = 31, VersionId = 2, SubProId = 1, ActId = 4, InsId = iInsId })).Code.Name);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPALock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }

        /// <summary>The Secure operations find the package by its Guid (SecureTrxID).</summary>
        [Fact]
        public void The_secure_operations_find_the_package_by_its_guid()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken;
            Guid oGuid = Guid.NewGuid();
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            // The Guid column is set after the insert, so the secure operations have it to look
            // up.
            CoreServicesSite.Exec(EService.Jalrevik, "UPDATE BprPackageRepository SET Guid = @p0 WHERE TrxId = @p1", oGuid, iTrxId);
            Instance(iInsId, 1, szUsr);

            // Both calls find the package by its Guid alone; cancelling clears the lock and
            // deletes the package row.
            Assert.Equal("125.50", Client().AttributeGetValueSecure(new AttributeGetValueSecureRequest { SecureTrxID = oGuid, AtrId = "Amount" }).AttributeValue);
            Assert.True(Client().ActivityCancelSecure(new ActivityCancelSecureRequest { SecureTrxID = oGuid }).Result);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPALock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprPackageRepository WHERE TrxId = @p0", iTrxId)));
        }
        /// <summary>Mono's SqlClient does not enlist (Enlist=false), so the TransactionScope keeps the two
        /// registry writes made before the document service's settings fail.</summary>
        [Fact]
        public void Delete_document_checks_the_right_and_the_registry_before_the_fault()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            string szUsr, szToken, szDoc = Guid.NewGuid().ToString();
            int iTrxId = Package(iInsId, out szUsr, out szToken);
            // The document is registered in both databases: BprInstDocuments in Jalrevik and
            // GdDocuments in Analize.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstDocuments (DocumentGuid, TrxId, PngInsId, DocumentUrl) VALUES (@p0, @p1, @p2, 'http://127.0.0.1/JalrevikDocuments/a.pdf')", szDoc, iTrxId, iInsId);
            CoreServicesSite.Exec(EService.Analize, "INSERT INTO GdDocuments (PngId, VersionId, PngInsId, DocumentGuid, DocumentUrl, DocumentName, Action) VALUES (31, 2, @p0, @p1, 'http://127.0.0.1/JalrevikDocuments/a.pdf', 'a.pdf', 'Upload')", iInsId, szDoc);

            // without the profile's GDOC/Delete right the registry stays as it is
            Assert.ThrowsAny<FaultException>(() => Client().DeleteDocument(new DeleteDocumentRequest { TrxID = iTrxId, Guid = szDoc }));
            Assert.Equal(1, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprInstDocuments WHERE DocumentGuid = @p0", szDoc)));
            // Grants the GDOC/Delete right to the user's profile ("P" + user), after which the
            // second delete goes further.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'GDOC', 'Delete', '1')", "P" + szUsr);

            // This time the fault carries ServiceManagerNotConfigured, yet the document row is
            // gone and a Delete row with the user id is logged.
            Assert.Equal("ServiceManagerNotConfigured", Assert.ThrowsAny<FaultException>(() => Client().DeleteDocument(new DeleteDocumentRequest { TrxID = iTrxId, Guid = szDoc })).Code.Name);
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprInstDocuments WHERE DocumentGuid = @p0", szDoc)));
            Assert.Equal(szUsr, CoreServicesSite.Scalar(EService.Analize, "SELECT UsrId FROM GdDocuments WHERE DocumentGuid = @p0 AND Action = 'Delete'", szDoc));
        }
        [Fact]
        public void Instance_series_gives_the_instances_whose_attributes_meet_every_filter()
        {
            // The random number serves as both the process id and the first instance id, so only
            // these rows belong to the process.
            int iPngId = new Random().Next(100000000, 900000000), iInsId = iPngId;
            // Three instances: North/5, North/1 and South/9. Only the first meets both Region =
            // North and Amount > 3.
            foreach (var oIns in new[] { new { Id = iInsId, Region = "North", Amount = "5" }, new { Id = iInsId + 1, Region = "North", Amount = "1" }, new { Id = iInsId + 2, Region = "South", Amount = "9" } })
            {
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate, InsState) VALUES (@p0, @p0, @p1, 1, 2, @p2, 0)", oIns.Id, iPngId, DateTime.Now);
                // Inserts both attribute rows of an instance in one multi-row VALUES statement.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2), (@p0, 'Amount', @p3, @p2)", oIns.Id, oIns.Region, iPngId, oIns.Amount);
            }

            // The result is each matching id followed by the delimiter, so one match gives "id;".
            Assert.Equal(iInsId + ";", Client().InstanceSeriesGetDelimiter(new InstanceSeriesGetDelimiterRequest { PngId = iPngId, VersionId = 2, Delimiter = ";",
                FilterAttributes = new List<ServiceInterface.TorvaTra.DataContracts.InstanceFilter> {
                    new ServiceInterface.TorvaTra.DataContracts.InstanceFilter("Region", "North", "=", null),
                    new ServiceInterface.TorvaTra.DataContracts.InstanceFilter("Amount", "3", ">", null) } }).Result);
        }
    }
}
