/*
 * Exercises the business-process service through its client. Each test first writes its own rows
 * into the BP engine's tables, then asserts what the service reads, computes or changes. Keys come
 * from Random so that rows of one test or run stay apart from the rest, and instance ids are a
 * process id plus a small offset. XML definitions go into the tables as UTF-16 bytes. Calls that
 * need a session pass a token made for the user the request names, and several asserts read the
 * database back with Scalar to see what a call wrote. InstancesOfAnActivity seeds a process with
 * one activity and three instances for the two instance tests at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceInterface.BusinessProcess.DataContracts.Inbox;
using System.ServiceModel;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.BusinessProcess.MessageContracts;
using ServiceInterface.BusinessProcess.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>127 BPService on the served site, on rows of the BP engine's tables (db/Jalrevik/054) made
    /// for each test.</summary>
    [Collection("CoreServicesSite")]
    public class BPServiceTests
    {
        private readonly CoreServicesSite m_oSite;
        public BPServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        [Fact]
        public void A_package_is_read_with_the_token_its_first_read_binds_and_refused_to_another()
        {
            // A nine-digit random TrxId keeps this package row apart from other rows of the
            // repository.
            int iTrxId = new Random().Next(100000000, 900000000);
            // The stored definition splits the attributes in two. The Jalrevik attributes become
            // the package's own fields (Id, OrgId, TrxId), and the data river attributes come back
            // as a list.
            string szDefinition = "<Attributes><JalrevikAttributes>"
                + "<Attribute><AtrId>PkgId</AtrId><AtrValue>7</AtrValue></Attribute><Attribute><AtrId>OrgId</AtrId><AtrValue>ORG</AtrValue></Attribute>"
                + "<Attribute><AtrId>TrxId</AtrId><AtrValue>" + iTrxId + "</AtrValue></Attribute></JalrevikAttributes>"
                + "<DataRiverAttributes><Attribute><AtrId>Amount</AtrId><AtrValue>125.50</AtrValue></Attribute></DataRiverAttributes></Attributes>";
            // The definition goes in as UTF-16 bytes, with TrxDate set to the current time.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackageRepository (TrxId, InstDefinition, TrxDate) VALUES (@p0, @p1, @p2)",
                iTrxId, Encoding.Unicode.GetBytes(szDefinition), DateTime.Now);
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            // This first read with token tk-1 needs no user or session token, only the TrxId, the
            // token and a language.
            var oPackage = oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package;
            Assert.Equal(7, oPackage.Id);
            Assert.Equal("ORG", oPackage.OrgId);
            Assert.Equal(iTrxId, oPackage.TrxId);
            // The amount comes back as the exact string '125.50', with no number formatting
            // applied.
            Assert.Equal("125.50", Assert.Single(oPackage.DataRiverAttributes, a => a.Id == "Amount").Value);

            // A second read with the same token is still served.
            Assert.Equal(7, oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package.Id);
            // A different token is refused with a fault. ThrowsAny also accepts types derived from
            // FaultException, such as FaultException<T>.
            Assert.ThrowsAny<FaultException>(() => oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-2", LanguageId = "English" }));
            // After the refusal, tk-1 still works, so a refused read does not move the binding to
            // the new token.
            Assert.Equal(7, oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package.Id);
        }

        [Fact]
        public void An_instance_is_locked_for_the_user_with_its_lock_log_and_a_second_lock_is_refused()
        {
            int iInsId = new Random().Next(100000000, 900000000);
            // The activity row starts unlocked (ISPALock 0) under another user. Its ids are the
            // ones the request repeats: PngId 31, ProId 1 (SubProId in the request), ActId 4 and
            // VersionId 2.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, 31, 1, 4, 2, 1, 'starter', @p1, 0)",
                iInsId, DateTime.Now);
            var oClient = m_oSite.Client<IBPService>("BPService.svc");
            // Builds the same request for a lock (true) or an unlock (false). UsrLock names who
            // takes the lock, and LockAdditionalData is checked below in the log's FreeDef.
            Func<bool, InstanceLockUnLockRequest> fnRequest = bLock => new InstanceLockUnLockRequest { UsrId = "lockusr", SessionToken = CoreServicesSite.Token("lockusr"),
                LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = "PRF", Lock = bLock, UsrLock = "lockusr", PngId = 31, VersionId = 2, SubProId = 1, ActId = 4, InsId = iInsId, LockAdditionalData = "by test" };

            oClient.InstanceLockUnLock(fnRequest(true));
            // The lock flag and the lock user are read back as one string, which after locking is
            // '1|lockusr'.
            Assert.Equal("1|lockusr", CoreServicesSite.Scalar(EService.Jalrevik, "SELECT CAST(ISPALock AS varchar(5)) + '|' + ISPAUsrIdLock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId));
            // LockLog is stored as UTF-16 bytes, so it is decoded before its XML is searched. The
            // log writes its values as CDATA sections.
            string szLog = Encoding.Unicode.GetString((byte[])CoreServicesSite.Scalar(EService.Jalrevik, "SELECT LockLog FROM BprInstSubProActivity WHERE InsId = @p0", iInsId));
            Assert.Contains("<Lock><OrgId><![CDATA[ORG]]></OrgId>", szLog);
            Assert.Contains("<ISPALock><![CDATA[1]]></ISPALock><FreeDef><![CDATA[by test]]></FreeDef>", szLog);

            // Locking an instance that is already locked is refused with a fault, even when the
            // same user asks.
            Assert.ThrowsAny<FaultException>(() => oClient.InstanceLockUnLock(fnRequest(true)));

            oClient.InstanceLockUnLock(fnRequest(false));
            // Unlocking puts ISPALock back to 0. Convert.ToInt32 accepts whatever numeric type the
            // column comes back as.
            Assert.Equal(0, Convert.ToInt32(CoreServicesSite.Scalar(EService.Jalrevik, "SELECT ISPALock FROM BprInstSubProActivity WHERE InsId = @p0", iInsId)));
        }

        [Fact]
        public void The_process_and_profile_documentation_come_from_the_stored_definition_in_the_asked_language()
        {
            int iPngId = new Random().Next(100000000, 900000000);
            // Each documentation block holds a Spanish and an English text, such as 'Profile es'
            // and 'Profile en', so the asserts show which language was picked.
            Func<string, string> fnLanguages = t => "<Documentation><Languages><Language><LanguageId>Spanish</LanguageId><Description>" + t + " es</Description></Language>"
                + "<Language><LanguageId>English</LanguageId><Description>" + t + " en</Description></Language></Languages></Documentation>";
            // Profile documentation sits under the engine's profile whose PrfId matches. Process
            // documentation sits under the graph's net.
            string szDefinition = "<JalrevikBP><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>PRF</PrfId>" + fnLanguages("Profile") + "</Profile></Profiles></BusinessProcess></JalrevikBPEngine>"
                + "<JalrevikBPGraph><Nets><Net>" + fnLanguages("Process") + "</Net></Nets></JalrevikBPGraph></JalrevikBP>";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, VersionActive) VALUES (@p0, 1, 'Compras', @p1, 1)",
                iPngId, Encoding.Unicode.GetBytes(szDefinition));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");
            string szToken = CoreServicesSite.Token("docusr");

            // An English request gets the net's English text.
            Assert.Equal("Process en", oClient.GetProcessDocumentation(new GetProcessDocumentationRequest { UsrId = "docusr", SessionToken = szToken, LanguageId = "English", PngId = iPngId, VersionId = 1 }).Description);
            // A Spanish request gets the Spanish text; pPrfId picks profile PRF out of the
            // definition's profiles.
            Assert.Equal("Profile es", oClient.GetProfileDocumentation(new GetProfileDocumentationRequest { UsrId = "docusr", SessionToken = szToken, LanguageId = "Spanish", PngId = iPngId, VersionId = 1, pPrfId = "PRF" }).Description);
        }

        [Fact]
        public void A_new_TrxId_stores_the_package_of_the_function_with_the_process_data_river()
        {
            // One random id serves as the process, function and package id, and it also names the
            // profile and the user.
            int iId = new Random().Next(100000000, 900000000);
            string szPrf = "pkg" + iId, szUsr = "pkgusr" + iId;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 1, 1)", szPrf, szUsr);
            // The profile gets a UsrPrfRgtItems row (group BPW, item EjecFnc, value '1') before
            // any TrxId is asked for.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrPrfRgtItems (PrfId, GrpId, ItemId, ItemDefValue) VALUES (@p0, 'BPW', 'EjecFnc', '1')", szPrf);
            // The package lives in the Jalrevik database, while the function that names it as its
            // Package lives in BpRepository.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackages (PkgId, PkgDescription, PkgDefinition) VALUES (@p0, 'Alta', @p1)",
                iId, Encoding.Unicode.GetBytes("<Package><Properties><GetExtendedValues>0</GetExtendedValues></Properties></Package>"));
            CoreServicesSite.Exec(EService.BpRepository, "INSERT INTO BprFunctions (FncId, FncDescription, FncDefinition) VALUES (@p0, 'Alta de compra', @p1)",
                iId, Encoding.Unicode.GetBytes("<Function><Package>" + iId + "</Package></Function>"));
            // The process menu for szPrf holds activity 4 only. The process attributes give Amount
            // an initial value of 10, and that value becomes the package's data river.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, @p3, 1)",
                iId, Encoding.Unicode.GetBytes("<BPDefinition><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><Type>Activity</Type>"
                    + "<BusinessProcessProperties><ActId>4</ActId></BusinessProcessProperties></MenuItem></MenuItems></Profile></Profiles></BusinessProcess></JalrevikBPEngine></BPDefinition>"),
                Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Amount</AtrId><AtrInitialValue>10</AtrInitialValue></Attribute></Attributes>"),
                Encoding.Unicode.GetBytes("<Description><Languages><Language><LanguageId>English</LanguageId><Description>Purchases</Description></Language></Languages></Description>"));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            // Every id in the request is the same iId; the TrxId in the answer is a long.
            long lTrxId = oClient.GetNewTrxId(new GetNewTrxIdRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = szPrf, PngId = iId, VersionId = 1, FunctionId = iId, PkgId = iId }).TrxId;
            Assert.True(lTrxId > 0);

            var oPackage = oClient.PackageGetOne(new PackageGetOneRequest { TrxId = lTrxId, LanguageId = "English" }).Package;
            Assert.Equal(iId, oPackage.Id);
            Assert.Equal(szPrf, oPackage.PrfId);
            Assert.Equal(lTrxId, oPackage.TrxId);
            // The data river holds one attribute, valued with its initial value as text: '10'.
            Assert.Equal("10", Assert.Single(oPackage.DataRiverAttributes).Value);
            // The repository row records the user that the request named.
            Assert.Equal(szUsr, CoreServicesSite.Scalar(EService.Jalrevik, "SELECT UsrId FROM BprPackageRepository WHERE TrxId = @p0", lTrxId));

            // From an activity: only a profile whose menu holds it gets a package.
            Func<long, GetNewTrxIdRequest> fnFromActivity = lActId => new GetNewTrxIdRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = szPrf, PngId = iId, VersionId = 1, ActId = lActId, FunctionId = iId, PkgId = iId };
            // Activity 5 is not in the profile's menu, so the secure call faults.
            Assert.ThrowsAny<FaultException>(() => oClient.GetNewTrxIdSecure(fnFromActivity(5)));
            // Activity 4 is in the menu, and the secure call returns a Guid rather than a number.
            // PackageGetOneSecure takes that Guid.
            Guid? oGuid = oClient.GetNewTrxIdSecure(fnFromActivity(4)).TrxId;
            var oSecure = oClient.PackageGetOneSecure(new PackageGetOneSecureRequest { TrxId = oGuid.Value, LanguageId = "English" }).Package;
            // The secure package's numeric TrxId is greater than the one made before it.
            Assert.True(oSecure.TrxId > lTrxId);
            Assert.Equal(iId, oSecure.Id);
        }

        [Fact]
        public void The_inbox_counts_take_the_live_instances_of_the_activity_that_the_given_or_the_node_filters_select()
        {
            // The random base stays below 800000000, and the instances are base+1 to base+4.
            int iPngId = new Random().Next(100000000, 800000000);
            // Regions by instance: 1 North, 2 North, 3 South, 4 North.
            string[] aRegions = { "North", "North", "South", "North" };
            for (int k = 1; k <= 4; k++)
            {
                // Each instance is its own process instance: PngInsId equals InsId.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + k, iPngId, DateTime.Now);
                // Instances 1 to 3 get ISPAState 1 and instance 4 gets 0. Only the first three are
                // counted in every assert below.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, @p2, 'starter', @p3, 0)",
                    iPngId + k, iPngId, k == 4 ? 0 : 1, DateTime.Now);
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", iPngId + k, aRegions[k - 1], iPngId);
                // The amounts are 10, 20, 30 and 40 for instances 1 to 4, stored as text.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Amount', @p1, @p2)", iPngId + k, (k * 10).ToString(), iPngId);
            }
            var oClient = m_oSite.Client<IBPService>("BPService.svc");
            string szToken = CoreServicesSite.Token("cntusr");
            Func<List<InstanceFilter>, GetInboxCantRequest> fnRequest = lFilters => new GetInboxCantRequest { UsrId = "cntusr", SessionToken = szToken, LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = "PRF", PngId = iPngId, VersionId = 1, ActId = 4, InstanceFilters = lFilters };

            // With no filters, instances 1, 2 and 3 count, and instance 4 is left out by its
            // state.
            Assert.Equal(3, oClient.GetInboxCant(fnRequest(new List<InstanceFilter>())).Cantidad);
            // Region equal to North selects instances 1 and 2. Instance 4 is North too but is not
            // counted.
            Assert.Equal(2, oClient.GetInboxCant(fnRequest(new List<InstanceFilter> { new InstanceFilter { AttributeId = "Region", AttributeValue = "North",
                EvalType = InstanceEvalOperatorType.Equal, ConvertType = InstanceConvertType.String } })).Cantidad);
            // Amount greater than 15, compared as decimals, selects 20 and 30, so the count is 2.
            // The value 40 belongs to instance 4.
            Assert.Equal(2, oClient.GetInboxCant(fnRequest(new List<InstanceFilter> { new InstanceFilter { AttributeId = "Amount", AttributeValue = "15",
                EvalType = InstanceEvalOperatorType.Major, ConvertType = InstanceConvertType.Decimal } })).Cantidad);

            // The profile's inbox node of the activity filters North: the instance count and its pages.
            string szPrf = "cnt" + iPngId;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, 'cntusr', 0, 1)", szPrf);
            // This profile definition gives node N1 of activity 4 a Region = North filter. The
            // requests below reach it through NodeKey.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('ORG', 'UO', @p0, @p1, 1, @p2)", iPngId, szPrf,
                Encoding.Unicode.GetBytes("<Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters><Filter><FilterId>1</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType></Filter></Filters><Functions /></BusinessProcessProperties>"
                + "<MenuItems /></MenuItem></MenuItems></Profile>"));
            // The request carries no filters of its own, so only the node's filter applies, with
            // one row per page.
            var oCount = oClient.GetInstanceCount(new GetInstanceCountRequest { UsrId = "cntusr", SessionToken = szToken, LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf,
                PngId = iPngId, VersionId = 1, SubProId = 1, ActId = 4, NodeKey = "N1", InstanceFilters = new List<InstanceFilter>(), PaginateRowsByPage = 1 });
            // Node N1 keeps North instances 1 and 2: two instances, which at one row per page make
            // two pages.
            Assert.Equal(2, oCount.InstancesCount);
            Assert.Equal(2, oCount.PagesCount);

            // The node's filters come back as exactly one InstanceFilter.
            InstanceFilter oNodeFilter = Assert.Single(oClient.GetInboxInstanceFilters(new GetInboxFiltersRequest { UsrId = "cntusr", SessionToken = szToken, LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = szPrf, InboxUsrId = "cntusr", PngId = iPngId, VersionId = 1, SubProId = 1, ActId = 4, NodeKey = "N1" }).InstanceFilters);
            Assert.Equal("Region=North", oNodeFilter.AttributeId + "=" + oNodeFilter.AttributeValue);
        }

        [Fact]
        public void The_activity_filters_are_the_inbox_attributes_with_their_select_values_and_the_activity_s_own()
        {
            int iPngId = new Random().Next(100000000, 900000000);
            // Region is visible in the inbox, and its initial value is a select statement, escaped
            // in the XML. Amount is hidden from the inbox.
            string szAttributes = "<Attributes>"
                + "<Attribute><AtrId>Region</AtrId><AtrDataType>1</AtrDataType><VisibleFilterInbox>1</VisibleFilterInbox><Description><Languages><Language><LanguageId>English</LanguageId><Description>Region</Description></Language></Languages></Description>"
                + "<AtrInitialValue>&lt;select&gt;SELECT 'N' AS v, 'North' AS t, NULL AS s UNION ALL SELECT 'S', 'South', NULL ORDER BY 1&lt;/select&gt;</AtrInitialValue></Attribute>"
                + "<Attribute><AtrId>Amount</AtrId><AtrDataType>2</AtrDataType><VisibleFilterInbox>0</VisibleFilterInbox><Description><Languages><Language><LanguageId>English</LanguageId><Description>Amount</Description></Language></Languages></Description>"
                + "<AtrInitialValue>0</AtrInitialValue></Attribute></Attributes>";
            // PngDefinition is an empty element, since only the attributes matter here.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iPngId, Encoding.Unicode.GetBytes("<JalrevikBP />"), Encoding.Unicode.GetBytes(szAttributes));
            // The activity's own attribute list names Amount, which is how an attribute hidden
            // from the inbox still reaches the filters.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                iPngId, Encoding.Unicode.GetBytes("<Activity><Attributes><Attribute><AtrId>Amount</AtrId></Attribute></Attributes></Activity>"));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var lAttributes = oClient.GetActivityFilters(new GetActivityFiltersRequest { UsrId = "fltusr", SessionToken = CoreServicesSite.Token("fltusr"), LanguageId = "English",
                PngId = iPngId, VersionId = 1, ActId = 4 }).Attributes;
            // Region comes first and Amount second.
            Assert.Equal(new[] { "Region", "Amount" }, lAttributes.Select(a => a.AtrId).ToArray());
            // The select's rows become value=text pairs in its ORDER BY order: N=North, then
            // S=South.
            Assert.Equal("N=North|S=South", string.Join("|", lAttributes[0].AtrSelectValues.Select(v => v.Value + "=" + v.Text)));
            // Amount is listed with VisibleFilterInbox false, as its definition says.
            Assert.False(lAttributes[1].VisibleFilterInbox);
        }

        [Fact]
        public void The_trace_lists_the_logged_activities_of_the_instance_with_their_users_and_logged_attributes()
        {
            int iId = new Random().Next(100000000, 900000000);
            string szUsr = "trc" + iId;
            // This user row supplies the first and last name that the trace reports for the logged
            // instance.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, 'Ana', 'Rey')", szUsr);
            // One id serves as the instance, the process instance and the process id.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p0, 1, 1, @p1)", iId, DateTime.Now);
            string[] aActs = { "Register", "Approve" };
            for (int iAct = 1; iAct <= 2; iAct++)
            {
                // Activity 1 is Register and activity 2 is Approve, by their English descriptions;
                // the ActDescription column is 'x' for both.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, @p1, 1, 'x', @p2)", iId, iAct,
                    Encoding.Unicode.GetBytes("<Activity><Type>N</Type><ExecutionType>M</ExecutionType><Description><Languages><Language><LanguageId>English</LanguageId><Description>"
                        + aActs[iAct - 1] + "</Description></Language></Languages></Description></Activity>"));
                // Each activity row has ISPADue 2, which comes back as the string '2'.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock, ISPADue) VALUES (@p0, @p0, 1, @p1, 1, 1, @p2, @p3, 0, 2)",
                    iId, iAct, szUsr, DateTime.Now);
                // Each activity has one log, nine and eight minutes back, with Amount 10 and 20 in
                // UTF-16 XML.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 1, @p2, 1, @p1, @p1, 1, @p3, @p4)",
                    szUsr, iId, iAct, DateTime.Now.AddMinutes(iAct - 10), Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Amount</AtrId><AtrValue>" + (iAct * 10) + "</AtrValue></Attribute></Attributes>"));
            }
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var lActivities = oClient.GetTraceText(new GetTraceTextRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                PngId = iId, VersionId = 1, InsId = iId, ShowAll = true }).Activities;
            // Activities come back in the order Register, Approve, named by their English text
            // rather than the 'x' column.
            Assert.Equal(aActs, lActivities.Select(a => a.Properties.ActDescription).ToArray());
            // Approve has exactly one logged instance, which carries its user's names from
            // UsrDefinition and its logged Amount of 20.
            var oDone = Assert.Single(lActivities[1].Instances);
            Assert.Equal("Ana Rey", oDone.UsrProperties.FirstName + " " + oDone.UsrProperties.LastName);
            Assert.Equal("20", Assert.Single(oDone.AtrLogs).AtrValue);
            Assert.Equal("2", lActivities[1].Properties.Due);
        }

        [Fact]
        public void The_trace_takes_the_logs_of_each_process_instance_of_the_history_though_one_id_ends_another()
        {
            // The instance belongs to process instance iPng, which hangs from iRoot: iRoot's id ends in iPng's digits.
            int iPng = new Random().Next(100000000, 900000000), iRoot = iPng + 1000000000;
            string szUsr = "trh" + iPng;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, 'Ana', 'Rey')", szUsr);
            // Three instance rows: iPng+1 under process instance iPng, iPng under iRoot, and iRoot
            // as its own root, all of process iPng. For example, iPng 123456789 gives iRoot
            // 1123456789, which stays within int range because iPng is below 900000000.
            foreach (int[] aIns in new[] { new[] { iPng + 1, iPng }, new[] { iPng, iRoot }, new[] { iRoot, iRoot } })
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p1, @p2, 1, 1, @p3)", aIns[0], aIns[1], iPng, DateTime.Now);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 1, 1, 'x', @p1)", iPng,
                Encoding.Unicode.GetBytes("<Activity><Type>N</Type><ExecutionType>M</ExecutionType><Description><Languages><Language><LanguageId>English</LanguageId><Description>Approve</Description></Language></Languages></Description></Activity>"));
            // The activity row and its one log belong to iPng, the middle level of the history.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock, ISPADue) VALUES (@p0, @p0, 1, 1, 1, 1, @p1, @p2, 0, 0)",
                iPng, szUsr, DateTime.Now);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate) VALUES (@p0, @p1, 1, 1, 1, @p1, @p1, 1, @p2)",
                szUsr, iPng, DateTime.Now.AddMinutes(-5));

            // The trace is asked for from the leaf instance, iPng+1.
            var lActivities = m_oSite.Client<IBPService>("BPService.svc").GetTraceText(new GetTraceTextRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                PngId = iPng, VersionId = 1, InsId = iPng + 1, ShowAll = true }).Activities;
            // Exactly one Approve comes back, so the log of the history is taken once.
            Assert.Equal("Approve", Assert.Single(lActivities).Properties.ActDescription);
        }

        [Fact]
        public void The_activity_info_gives_its_description_documentation_process_and_the_profiles_whose_menu_holds_it()
        {
            int iPngId = new Random().Next(100000000, 900000000);
            string szPrf = "act" + iPngId;
            Func<string, string> fnLanguages = t => "<Languages><Language><LanguageId>English</LanguageId><Description>" + t + "</Description></Language></Languages>";
            // The profile's description, 'Buyers', comes from UsrProfDefinition.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, 'Buyers')", szPrf);
            // The process definition has two profiles, and only szPrf's menu holds activity 4.
            // OTHER's empty menu keeps that profile out of the result.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iPngId, Encoding.Unicode.GetBytes("<BPDefinition><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><Type>Activity</Type>"
                    + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId></BusinessProcessProperties></MenuItem></MenuItems></Profile>"
                    + "<Profile><PrfId>OTHER</PrfId><MenuItems /></Profile></Profiles></BusinessProcess></JalrevikBPEngine></BPDefinition>"),
                Encoding.Unicode.GetBytes("<Description>" + fnLanguages("Purchases") + "</Description>"));
            // The activity's English description and documentation differ from its ActDescription
            // column, 'Aprobar'.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                iPngId, Encoding.Unicode.GetBytes("<Activity><Description>" + fnLanguages("Approve") + "</Description><Documentation>" + fnLanguages("Check the amount") + "</Documentation></Activity>"));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var oActivity = oClient.GetActivityInfo(new GetActivityInfoRequest { UsrId = "actusr", SessionToken = CoreServicesSite.Token("actusr"), LanguageId = "English",
                PngId = iPngId, VersionId = 1, ActId = 4 }).Activity;
            // Description is the English text from the definition, not the column value.
            Assert.Equal("Approve", oActivity.Description);
            // BpName is the process's English extended description, not PngDescription.
            Assert.Equal("Purchases", oActivity.BpProperties.BpName);
            Assert.Equal("Check the amount", oActivity.Documentation.Documentation);
            var oProfile = Assert.Single(oActivity.Profiles);
            // The one profile pairs its id with the description it has in UsrProfDefinition.
            Assert.Equal(szPrf + "|Buyers", oProfile.PrfNameId + "|" + oProfile.PrfDescription);
        }

        [Fact]
        public void The_inbox_page_lists_the_activity_s_live_instances_the_node_filter_selects_with_description_and_sender()
        {
            // The random base stays below 800000000, and the instances are base+1 to base+4.
            int iPngId = new Random().Next(100000000, 800000000);
            string szPrf = "inb" + iPngId, szUsr = "inbusr" + iPngId;
            Func<string, string> fnLanguages = t => "<Languages><Language><LanguageId>English</LanguageId><Description>" + t + "</Description></Language></Languages>";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrFirstName, UsrLastName) VALUES (@p0, 'Ana', 'Rey')", szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 0, 1)", szPrf, szUsr);
            // Region is the process's only attribute and starts empty. 'Purchases' is the English
            // extended description.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngAttributes, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, @p3, 1)",
                iPngId, Encoding.Unicode.GetBytes("<BPDefinition />"),
                Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Region</AtrId><AtrInitialValue /><AtrInitialExtendedValue><ContentType /><Data /></AtrInitialExtendedValue></Attribute></Attributes>"),
                Encoding.Unicode.GetBytes("<Description>" + fnLanguages("Purchases") + "</Description>"));
            // The instance description template DataRiver("Region") is filled from each instance's
            // own Region value.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                iPngId, Encoding.Unicode.GetBytes("<Activity><SubProId>1</SubProId><ActId>4</ActId><Type>N</Type><ExecutionType>M</ExecutionType><Description>" + fnLanguages("Approve")
                    + "</Description><InsAttributes /><InsDescription>" + fnLanguages("Order from DataRiver(\"Region\")") + "</InsDescription><Attributes /></Activity>"));
            // Node N1 of the profile filters Region = North.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('ORG', 'UO', @p0, @p1, 1, @p2)", iPngId, szPrf,
                Encoding.Unicode.GetBytes("<Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters><Filter><FilterId>1</FilterId><AtrId>Region</AtrId><AtrValue>North</AtrValue><EvalType>=</EvalType></Filter></Filters><Functions /></BusinessProcessProperties>"
                + "<MenuItems /></MenuItem></MenuItems></Profile>"));
            // Regions by instance: 1 North, 2 South, 3 North, 4 North. Instance 4 gets ISPAState 2
            // below, and the others get 1.
            string[] aRegions = { "North", "South", "North", "North" };
            for (int k = 1; k <= 4; k++)
            {
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", iPngId + k, iPngId, DateTime.Now);
                // Every instance was sent by szUsr, whose first name comes back as the sender.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, @p2, @p3, @p4, 0)",
                    iPngId + k, iPngId, k == 4 ? 2 : 1, szUsr, DateTime.Now);
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", iPngId + k, aRegions[k - 1], iPngId);
            }
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            // Node N1 is read with one row per page and no request filters.
            var oInbox = oClient.GetInbox(new GetInboxRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf,
                PngId = iPngId, VersionId = 1, SubProId = 1, ActId = 4, NodeKey = "N1", InstanceFilters = new List<InstanceFilter>(), PaginateRowsByPage = 1 }).Inbox;
            // The North live instances are 1 and 3, so at one row per page there are two pages.
            Assert.Equal("Purchases|Approve|2", oInbox.Properties.PngDescription + "|" + oInbox.Properties.ActDescription + "|" + oInbox.Properties.Pages.PagesCount);
            // Page one holds only instance 1.
            var oInstance = Assert.Single(oInbox.Instances);
            Assert.Equal(iPngId + 1, oInstance.InsId);
            // The template with Region North gives 'Order from North'.
            Assert.Equal("Order from North", oInstance.Description);
            Assert.Equal("Ana", oInstance.From.FirstName);

            // All the inboxes of the process in a full search: every live instance, whatever the node; in the historic, those that left.
            Func<BPModeSearch, int[]> fnSearch = eMode => Assert.Single(oClient.GetInboxAll(new GetInboxAllRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                PngId = iPngId, VersionId = 1, InstanceFilters = new List<InstanceFilter>(), PaginateRowsByPage = 10, ModeSearch = eMode }).InstanceViewer.Inboxes).Instances.Select(i => i.InsId).ToArray();
            // A full search returns live instances 1, 2 and 3, whatever the node's North filter
            // says.
            Assert.Equal(new[] { iPngId + 1, iPngId + 2, iPngId + 3 }, fnSearch(BPModeSearch.FullSearch));
            // A historic-only search returns instance 4, the one in state 2.
            Assert.Equal(new[] { iPngId + 4 }, fnSearch(BPModeSearch.FullSearchOnlyHistoric));

            // The inboxes of the user's profiles' trees (VistaFiltro), of its inbox definitions (BuscarEnProcesoDeNegocio): the node's.
            foreach (var eMode in new[] { BPModeSearch.VistaFiltro, BPModeSearch.BuscarEnProcesoDeNegocio })
            {
                // These modes are given the organization, unit and profile, and the node's filter
                // leaves North live instances 1 and 3.
                var oNode = Assert.Single(oClient.GetInboxAll(new GetInboxAllRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English", OrgId = "ORG", UoId = "UO", ProfId = szPrf,
                    PngId = iPngId, VersionId = 1, InstanceFilters = new List<InstanceFilter>(), PaginateRowsByPage = 10, ModeSearch = eMode }).InstanceViewer.Inboxes);
                Assert.Equal(new[] { iPngId + 1, iPngId + 3 }, oNode.Instances.Select(i => i.InsId).ToArray());
            }
        }
    
        [Fact]
        public void The_tree_gives_the_profile_s_active_processes_with_their_menu_in_the_user_s_language()
        {
            int iPngId = new Random().Next(100000000, 900000000);
            string szPrf = "tv" + iPngId, szUsr = "tvusr" + iPngId;
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 0, 1)", szPrf, szUsr);
            // The process is active (VersionActive 1), with the English description Purchases.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                iPngId, Encoding.Unicode.GetBytes("<BPDefinition />"),
                Encoding.Unicode.GetBytes("<Description><Languages><Language><LanguageId>English</LanguageId><Description>Purchases</Description></Language></Languages></Description>"));
            // The profile's one menu item has key N1, description Pending, activity 4 and no
            // filters.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('ORG', 'UO', @p0, @p1, 1, @p2)", iPngId, szPrf,
                Encoding.Unicode.GetBytes("<Profile><PrfId>" + szPrf + "</PrfId><MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters /><Functions /></BusinessProcessProperties><MenuItems /></MenuItem></MenuItems></Profile>"));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var oTree = oClient.GetTreeView(new GetTreeViewRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                OrgId = "ORG", UoId = "UO", ProfId = szPrf }).TreeView;
            var oProcess = Assert.Single(oTree.BusinessProcesses);
            // The process carries its id and its English description.
            Assert.Equal(iPngId + "|Purchases", oProcess.PngId + "|" + oProcess.Description);
            var oItem = Assert.Single(oProcess.MenuItems);
            Assert.Equal("N1|Pending|4", oItem.Key + "|" + oItem.Description + "|" + oItem.BusinessProcessProperties.ActId);
            // No delegates were set up, so the list comes back empty; Assert.Empty would fail on
            // null.
            Assert.Empty(oTree.Delegates);
        }
    
        [Fact]
        public void The_function_gives_its_definition_with_its_connector_type_and_package_described()
        {
            int iId = new Random().Next(100000000, 900000000);
            // Connector type 'T' + iId is kept in the BpRepository database, and the function's
            // ConType names it.
            CoreServicesSite.Exec(EService.BpRepository, "INSERT INTO BprCnnTypes (CnnTypeId, CnnTypeDescription) VALUES (@p0, 'Web page')", "T" + iId);
            // The package definition's description, 'Purchase data', differs from the
            // PkgDescription column, 'Alta'.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackages (PkgId, PkgDescription, PkgDefinition) VALUES (@p0, 'Alta', @p1)",
                iId, Encoding.Unicode.GetBytes("<Package><Properties><Id>" + iId + "</Id><Description>Purchase data</Description></Properties></Package>"));
            // The function properties give the description, category, version and connector type.
            // Package/PkgId links the package, and Definition is the part returned as raw XML.
            CoreServicesSite.Exec(EService.BpRepository, "INSERT INTO BprFunctions (FncId, FncDescription, FncDefinition) VALUES (@p0, 'Alta de compra', @p1)",
                iId, Encoding.Unicode.GetBytes("<Function><Properties><Id>" + iId + "</Id><Description>New purchase</Description><Category>Buy</Category><Version>2</Version>"
                    + "<Remarks /><ConType>T" + iId + "</ConType></Properties><Package><PkgId>" + iId + "</PkgId></Package><Definition><Url>buy.aspx</Url></Definition></Function>"));
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var oFunction = oClient.GetFunction(new GetFunctionRequest { UsrId = "fncusr", SessionToken = CoreServicesSite.Token("fncusr"), LanguageId = "English", FunctionId = iId }).Function;
            // Description, category and version come from the definition's Properties, not from
            // the FncDescription column.
            Assert.Equal("New purchase|Buy|2", oFunction.Description + "|" + oFunction.Category + "|" + oFunction.Version);
            // The connector type's description is looked up by its id.
            Assert.Equal("T" + iId + "|Web page", oFunction.Type.Id + "|" + oFunction.Type.Description);
            // The package description comes from the package's definition.
            Assert.Equal(iId + "|Purchase data", oFunction.Package.Id + "|" + oFunction.Package.Description);
            // Definition comes back as the XML of its element, outer tags included.
            Assert.Equal("<Definition><Url>buy.aspx</Url></Definition>", oFunction.Definition);
        }
    
        /// <summary>A process whose profile's menu holds activity 4 (instance description "Order from DataRiver(Region)") and
        /// three instances of it: North and South waiting there, a North one that has left it (ISPAState 2).</summary>
        private static void InstancesOfAnActivity(int piPngId, string pszPrf, string pszUsr)
        {
            Func<string, string> fnLanguages = t => "<Languages><Language><LanguageId>English</LanguageId><Description>" + t + "</Description></Language></Languages>";
            // One menu is shared by the process definition and the BprProfiles row: node N1 on
            // activity 4, with no filters.
            string szMenu = "<MenuItems><MenuItem><MenuItemId>1</MenuItemId><Key>N1</Key><Type>Activity</Type><Description>Pending</Description>"
                + "<BusinessProcessProperties><ActId>4</ActId><SubProId>1</SubProId><Filters /><Functions /></BusinessProcessProperties><MenuItems /></MenuItem></MenuItems>";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault, Activo) VALUES ('ORG', 'UO', @p0, @p1, 0, 1)", pszPrf, pszUsr);
            // The process definition puts activity 4 in the profile's menu, and that profile is
            // what the instance info lists under the activity.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprBusinessProcess (PngId, VersionId, PngDescription, PngDefinition, PngExtendedDescription, VersionActive) VALUES (@p0, 1, 'Compras', @p1, @p2, 1)",
                piPngId, Encoding.Unicode.GetBytes("<BPDefinition><JalrevikBPEngine><BusinessProcess><Profiles><Profile><PrfId>" + pszPrf + "</PrfId>" + szMenu + "</Profile></Profiles></BusinessProcess></JalrevikBPEngine></BPDefinition>"),
                Encoding.Unicode.GetBytes("<Description>" + fnLanguages("Purchases") + "</Description>"));
            // The activity column ActDescription 'Aprobar' differs from the English 'Approve'.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprActivity (PngId, ProId, ActId, VersionId, ActDescription, ActDefinition) VALUES (@p0, 1, 4, 1, 'Aprobar', @p1)",
                piPngId, Encoding.Unicode.GetBytes("<Activity><Description>" + fnLanguages("Approve") + "</Description><InsDescription>" + fnLanguages("Order from DataRiver(\"Region\")") + "</InsDescription></Activity>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprProfiles (OrgId, UoId, PngId, PrfId, VersionId, PrfDefinition) VALUES ('ORG', 'UO', @p0, @p1, 1, @p2)", piPngId, pszPrf,
                Encoding.Unicode.GetBytes("<Profile><PrfId>" + pszPrf + "</PrfId>" + szMenu + "</Profile>"));
            // Regions by instance: 1 North, 2 South, 3 North.
            string[] aRegions = { "North", "South", "North" };
            for (int k = 1; k <= 3; k++)
            {
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstances (InsId, PngInsId, PngId, ProId, VersionId, InsDate) VALUES (@p0, @p0, @p1, 1, 1, @p2)", piPngId + k, piPngId, DateTime.Now);
                // Instance 3 gets ISPAState 2. ISPADate moves one day forward per instance, always
                // at 10:00, and the instance info reports it as DateInit.
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstSubProActivity (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ISPALock) VALUES (@p0, @p1, 1, 4, 1, @p2, 'starter', @p3, 0)",
                    piPngId + k, piPngId, k == 3 ? 2 : 1, new DateTime(2026, 3, k, 10, 0, 0));
                CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprInstAttributes (PngInsId, AtrId, AtrValue, PngId) VALUES (@p0, 'Region', @p1, @p2)", piPngId + k, aRegions[k - 1], piPngId);
            }
        }

        [Fact]
        public void The_instance_info_gives_the_instance_as_the_user_s_inbox_shows_it_with_its_data_river_and_activity_profiles()
        {
            int iPngId = new Random().Next(100000000, 800000000);
            string szPrf = "ii" + iPngId, szUsr = "iiusr" + iPngId;
            InstancesOfAnActivity(iPngId, szPrf, szUsr);
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            // Instance 1 is viewed through profile szPrf.
            var oInstance = Assert.Single(oClient.GetInstanceInfo(new GetInstanceInfoRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                InsId = iPngId + 1, ProfileId = szPrf }).Instances.InstanceInfo);
            // The description is filled from Region, UserInt is the activity row's UsrId
            // 'starter', and DateInit is that row's ISPADate.
            Assert.Equal("Order from North|starter|2026-03-01 10:00", oInstance.Description + "|" + oInstance.UserInt + "|" + oInstance.DateInit.ToString("yyyy-MM-dd HH:mm"));
            Assert.Equal("Region=North", string.Join(",", oInstance.Attributes.Attribute.Select(a => a.Id + "=" + a.Value)));
            // The process description is the English one, while the activity's is the
            // ActDescription column value, 'Aprobar'.
            Assert.Equal("Purchases|Aprobar", oInstance.BusinessProcessData.Description + "|" + oInstance.Activity.Description);
            // The activity's one profile is reported with the profile id as its Description.
            Assert.Equal(szPrf, Assert.Single(oInstance.Activity.Profiles.Profile).Description);

            // The instance that has left the activity is in no inbox: it is found in the historic.
            Func<bool, GetInstanceInfoRequest> fnLeft = bHistoric => new GetInstanceInfoRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                InsId = iPngId + 3, ProfileId = szPrf, CheckHistoric = bHistoric };
            // Instance 3 is in state 2, so without CheckHistoric nothing is found.
            Assert.Empty(oClient.GetInstanceInfo(fnLeft(false)).Instances.InstanceInfo);
            var oHistoric = Assert.Single(oClient.GetInstanceInfo(fnLeft(true)).Instances.InstanceInfo);
            // Found in the historic, it still gets its filled description and FindInHistoric set
            // to true.
            Assert.Equal("Order from North|True", oHistoric.Description + "|" + oHistoric.FindInHistoric);
        }

        [Fact]
        public void The_instance_viewer_lists_the_process_inboxes_instances_the_filters_select_and_on_request_those_that_left()
        {
            int iPngId = new Random().Next(100000000, 800000000);
            string szPrf = "iv" + iPngId, szUsr = "ivusr" + iPngId;
            InstancesOfAnActivity(iPngId, szPrf, szUsr);
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            // The Region = North filter with CheckHistoric set returns the live inbox first, then
            // the historic one.
            var lInboxes = oClient.GetInstanceViewer(new GetInstanceViewerRequest { UsrId = szUsr, SessionToken = CoreServicesSite.Token(szUsr), LanguageId = "English",
                PngId = iPngId, VersionId = 1, CheckHistoric = true, AttributesParameters = new List<InstanceFilter> { new InstanceFilter { AttributeId = "Region", AttributeValue = "North",
                EvalType = InstanceEvalOperatorType.Equal, ConvertType = InstanceConvertType.String } } }).ViewInstances.InboxsView.Inboxs;
            // Two inboxes come back: the live one, then the historic one.
            Assert.Equal(new[] { false, true }, lInboxes.Select(i => i.FindInHistoric).ToArray());
            // Instance 2 (South) is filtered out and instance 3 has left the activity, so the live
            // inbox holds instance 1 only, with activity 4, ORG and the profile.
            var oLive = Assert.Single(lInboxes[0].Instances.Instance);
            Assert.Equal((iPngId + 1) + "|Order from North|4|ORG|" + szPrf, oLive.Id + "|" + oLive.Description + "|" + oLive.ActivityId + "|" + oLive.OrgId + "|" + oLive.PrfId);
            // The historic inbox holds instance 3, which is North but in state 2.
            Assert.Equal(iPngId + 3, Assert.Single(lInboxes[1].Instances.Instance).Id);
        }
    }
}
