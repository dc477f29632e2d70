using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.ValmeRo;
using JALREVIK.BPMSuite.Services.ValmeRo.Interfaces;
using Xunit;
using InvokeMethodName = JALREVIK.BPMSuite.Services.ValmeRo.Services.PESI.InvokeMethodName;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// 050 BPService and 060 PESI started with mono-service as the README starts them, process 2601
    /// (db/BpBam/158_bam.sql holds its monitoring table) defined here: activity 1 ends into state 2,
    /// whose condition starts activity 2 when the Data River value Monto is over 10.
    /// </summary>
    public class BPServiceFixture : IDisposable
    {
        public const int PngId = 2601;
        private readonly Process m_oEngine, m_oPesi;
        private readonly string m_szEngineLock = "/tmp/bpservice-test-" + Guid.NewGuid() + ".lock";
        private readonly string m_szPesiLock = "/tmp/pesi-test-" + Guid.NewGuid() + ".lock";

        public BPServiceFixture()
        {
            DataLayerTests.LoadProvider();
            Define();
            m_oEngine = Start("050_JALREVIKBPMSuiteServicesBPServic", "JALREVIK.BPMSuite.Services.BPService.exe", m_szEngineLock);
            m_oPesi = Start("060_JALREVIKBPMSuiteServicesValmeRo", "JALREVIK.BPMSuite.Services.ValmeRo.exe", m_szPesiLock);
            Thread.Sleep(4000);
        }

        private static Process Start(string part, string exe, string lockFile)
        {
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../" + part + "/bin/Debug/net48"));
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + bin + " " + exe)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_MESSAGING_PROVIDER"] = "rabbitmq";
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        private static byte[] Xml(string text)
        {
            return Encoding.Unicode.GetBytes(text);
        }

        private static void Define()
        {
            DataRepository.BprBusinessProcessProvider.Delete(null, PngId, 1);
            DataRepository.BprBusinessProcessProvider.Insert(new BprBusinessProcess
            {
                PngId = PngId, VersionId = 1, VersionActive = 1, PngDescription = "BP engine tests", PngDefinition = new byte[0],
                PngAttributes = Xml("<Attributes><Attribute><AtrId>Monto</AtrId><AtrInitialValue>0</AtrInitialValue><AtrInitialExtendedValue /><SaveLog>1</SaveLog></Attribute></Attributes>")
            });
            DataRepository.BprSubProcessProvider.Delete(PngId, 1, 1);
            DataRepository.BprSubProcessProvider.Insert(new BprSubProcess
            {
                PngId = PngId, ProId = 1, VersionId = 1, ProDescription = "main",
                ProDefinition = Xml("<SubProcess><SubProId>1</SubProId><SubProcessStateId>2</SubProcessStateId>"
                    + "<Activities><Activity><ActId>1</ActId></Activity><Activity><ActId>2</ActId></Activity></Activities>"
                    + "<States><State><SttId>2</SttId><Conditions><Condition><ConditionId>1</ConditionId></Condition></Conditions></State></States></SubProcess>")
            });
            DataRepository.BprStateProvider.Delete(PngId, 1, 2, 1);
            DataRepository.BprStateProvider.Insert(new BprState
            {
                PngId = PngId, ProId = 1, SttId = 2, VersionId = 1, SttDescription = "amount checked",
                SttDefinition = Xml("<State><SubProId>1</SubProId><SttId>2</SttId><Conditions><Condition><ConditionId>1</ConditionId>"
                    + "<EvalCode Language=\"VBScript\">Function EvalCondition()\nEvalCondition = CInt(DataRiver(\"Monto\")) &gt; 10\nEnd Function</EvalCode>"
                    + "<NotifyEntity><Type>ACT</Type><ActId>2</ActId></NotifyEntity><MonoInstance><Attributes /></MonoInstance></Condition></Conditions></State>")
            });
            // Activity 1 ends with a notification command (057 NTF) under an always-true condition.
            string end = "<Events><Event><Type>end</Type><DispatchersConditions><DispatcherCondition><ConditionId>1</ConditionId>"
                + "<EvalCode Language=\"VBScript\">Function EvalCondition()\nEvalCondition = True\nEnd Function</EvalCode>"
                + "<Dispatchers><Dispatcher><DispatcherId>1</DispatcherId><DispatcherType>NTF</DispatcherType><FreeDefinition><Mail><Subject>ended</Subject></Mail></FreeDefinition></Dispatcher></Dispatchers>"
                + "</DispatcherCondition></DispatchersConditions></Event></Events>";
            DefineActivity(1, "<PreStates /><PosStates><State><SttId>2</SttId></State></PosStates>", end);
            DefineActivity(2, "<PreStates><State><SttId>2</SttId><ConditionId>1</ConditionId></State></PreStates><PosStates />", "<Events />");
        }

        private static void DefineActivity(int actId, string states, string events)
        {
            DataRepository.BprActivityProvider.Delete(PngId, 1, actId, 1);
            DataRepository.BprActivityProvider.Insert(new BprActivity
            {
                PngId = PngId, ProId = 1, ActId = actId, VersionId = 1, ActDescription = "activity " + actId,
                ActDefinition = Xml("<Activity><ActId>" + actId + "</ActId><SubProId>1</SubProId><ExecutionType>M</ExecutionType>" + states
                    + "<PosSubProcesses /><Due><DueTime>0</DueTime></Due>" + events + "</Activity>")
            });
        }

        /// <summary> A package (as 046 makes them) for the process at an activity of an instance (0: none yet), with more Jalrevik attributes. </summary>
        public int Package(int pngId, int insId, int actId, string monto, params string[] more)
        {
            int trxId = DataRepository.BprPackageRepositoryProvider.GetTrxId(null, "bptest", "");
            string jalrevik = "";
            foreach (string[] atr in new[] { new[] { "PngId", pngId.ToString() }, new[] { "SubProId", "1" }, new[] { "ActId", actId.ToString() },
                new[] { "InsId", insId.ToString() }, new[] { "PngInsId", insId.ToString() }, new[] { "VersionId", "1" }, new[] { "UsrId", "bptest" } })
                jalrevik += "<Attribute><AtrId>" + atr[0] + "</AtrId><AtrValue>" + atr[1] + "</AtrValue></Attribute>";
            for (int i = 0; i < more.Length; i += 2)
                jalrevik += "<Attribute><AtrId>" + more[i] + "</AtrId><AtrValue>" + more[i + 1] + "</AtrValue></Attribute>";
            DataRepository.BprPackageRepositoryProvider.Insert(new BprPackageRepository
            {
                TrxId = trxId, TrxDate = DateTime.Now,
                InstDefinition = Xml("<Attributes><DataRiverAttributes><Attribute><AtrId>Monto</AtrId><AtrValue>" + monto + "</AtrValue></Attribute></DataRiverAttributes>"
                    + "<JalrevikAttributes>" + jalrevik + "</JalrevikAttributes></Attributes>")
            });
            return trxId;
        }

        public IPESI Pesi()
        {
            return new ChannelFactory<IPESI>(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:8060/PESI")).CreateChannel();
        }

        /// <summary> Ends the package's activity through PESI; the engine's answer is the state row of the returned Guid. </summary>
        public BpeInsState ActivityEnd(JalrevikCQ body)
        {
            InvokeResponse response = (InvokeResponse)Pesi().Invoke(new InvokeRequest { MethodName = InvokeMethodName.ActivityEnd, Body = body });
            return Until(() => { BpeInsState s = DataRepository.BpeInsStateProvider.GetByBisGuid(response.Body.Guid); return s != null && s.BisState ? s : null; });
        }

        public static T Until<T>(Func<T> probe) where T : class
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            T found;
            while ((found = probe()) == null && DateTime.Now < until)
                Thread.Sleep(200);
            return found;
        }

        public static object Scalar(EService service, string sql)
        {
            using (IDataReader reader = DataHelper.QRYExecuteDataReader(DataHelper.GetConnectionString(service), sql))
                return reader.Read() ? reader[0] : null;
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_oEngine, m_oPesi })
            {
                try { p.Kill(); } catch (InvalidOperationException) { }
                p.Dispose();
            }
            File.Delete(m_szEngineLock);
            File.Delete(m_szPesiLock);
        }
    }

    public class BPServiceJobTests : IClassFixture<BPServiceFixture>
    {
        private readonly BPServiceFixture m_oFx;

        public BPServiceJobTests(BPServiceFixture fixture)
        {
            m_oFx = fixture;
        }

        private int StartInstance()
        {
            BpeInsState state = m_oFx.ActivityEnd(new JalrevikCQ { TrxId = m_oFx.Package(BPServiceFixture.PngId, 0, 1, "0") });
            Assert.NotNull(state);
            // The state row is done as the instance is made; its first activity's BAM row comes last.
            Assert.NotNull(BPServiceFixture.Until(() => BPServiceFixture.Scalar(EService.BpBam, "SELECT mtrEstado FROM Proceso2601 WHERE PngInsId = " + state.BisInsId + " AND ActId = 1")));
            return state.BisInsId.Value;
        }

        [Fact]
        public void A_package_without_instance_starts_one_at_its_first_activity()
        {
            int insId = StartInstance();

            Assert.Equal(1, DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 1, 1).IspaState);
            Assert.Equal(0, DataRepository.BprInstSubProStateProvider.GetByInsIdPngIdProIdSttIdSttConditionVersionId(insId, BPServiceFixture.PngId, 1, 2, 1, 1).SttToken);
            Assert.Equal("0", DataRepository.BprInstAttributesProvider.GetByPngInsId(insId)[0].AtrValue);
            // The BAM row of the first activity (051 BAMEngine.InsertOne, per-process procedure).
            Assert.Equal(1, Convert.ToInt32(BPServiceFixture.Scalar(EService.BpBam, "SELECT mtrEstado FROM Proceso2601 WHERE PngInsId = " + insId + " AND ActId = 1")));
        }

        /// <summary> Ends activity 1 of the instance with the Data River value Monto. </summary>
        private void EndFirstActivity(int insId, string monto)
        {
            JalrevikCQ body = new JalrevikCQ { TrxId = m_oFx.Package(BPServiceFixture.PngId, insId, 1, monto) };
            body.PcqDefinition.Attributes.Add(new JalrevikCQ.Definition.Attribute { AtrId = "Monto", AtrValue = monto });
            Assert.NotNull(m_oFx.ActivityEnd(body));
        }

        [Fact]
        public void Ending_an_activity_moves_the_token_whose_condition_holds_and_starts_the_next()
        {
            int insId = StartInstance();
            EndFirstActivity(insId, "15");

            Assert.Equal(0, DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 1, 1).IspaState);
            Assert.Equal(1, DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 2, 1).IspaState);
            // The token set on state 2 by its condition, then taken by activity 2 as it started.
            Assert.Equal(0, DataRepository.BprInstSubProStateProvider.GetByInsIdPngIdProIdSttIdSttConditionVersionId(insId, BPServiceFixture.PngId, 1, 2, 1, 1).SttToken);
            Assert.Equal(1, Convert.ToInt32(BPServiceFixture.Scalar(EService.Jalrevik, "SELECT COUNT(*) FROM BprLogsActivity WHERE InsId = " + insId + " AND SttId = 2 AND LogAction = 1")));
            Assert.Equal("15", DataRepository.BprInstAttributesProvider.GetByPngInsId(insId)[0].AtrValue);
            Assert.Equal("2 1 15", BPServiceFixture.Scalar(EService.BpBam, "SELECT CONCAT(ActId, ' ', mtrEstado, ' ', att_Monto) FROM Proceso2601 WHERE UniqueId = (SELECT MAX(UniqueId) FROM Proceso2601 WHERE PngInsId = " + insId + ")"));
        }

        [Fact]
        public void An_end_dispatcher_queues_its_command()
        {
            int insId = StartInstance();
            EndFirstActivity(insId, "5");

            // 057 wrote the notification command (NTF_CG_AddCommand) with the instance as its source.
            bool found = false;
            using (IDataReader reader = DataHelper.QRYExecuteDataReader(DataHelper.GetConnectionStringNet("BusinessProcess"), "SELECT CmdDefinition FROM NTF_Commands ORDER BY CmdId DESC"))
                for (int i = 0; i < 20 && !found && reader.Read(); i++)
                    found = Encoding.Unicode.GetString((byte[])reader[0]).Contains("<PngInsId>" + insId + "</PngInsId>");
            Assert.True(found);
            // Monto 5: the condition on state 2 does not hold, activity 2 does not start.
            Assert.Equal(0, DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 2, 1).IspaState);
        }

        [Fact]
        public void A_command_for_an_unknown_process_is_kept_as_failed()
        {
            int trxId = m_oFx.Package(999999, 0, 1, "0");
            m_oFx.Pesi().Invoke(new InvokeRequest { MethodName = InvokeMethodName.ActivityEnd, Body = new JalrevikCQ { TrxId = trxId } });

            int count;
            JalrevikCqFaileds failed = BPServiceFixture.Until(() => DataRepository.JalrevikCqFailedsProvider.GetByPcqTrxId(null, trxId, 0, int.MaxValue, out count));
            Assert.NotNull(failed);
            Assert.Equal("ACE", failed.PcqType);
        }

        [Fact]
        public void Pesi_answers_a_package_value_locks_its_activity_and_deletes_it()
        {
            int insId = StartInstance();
            int trxId = m_oFx.Package(BPServiceFixture.PngId, insId, 1, "15");
            IPESI pesi = m_oFx.Pesi();

            var value = (InvokeSimpleResponse)pesi.Invoke(new InvokeSimpleRequest { MethodName = InvokeMethodName.AttributeGetValue, ParamList = "TrxId=" + trxId + ",AtrId=Monto" });
            Assert.Equal("15", value.Result);

            pesi.Invoke(new InvokeSimpleRequest { MethodName = InvokeMethodName.InstanceLockUnlock, ParamList = "TrxId=" + trxId + ",Lock=1" });
            BprInstSubProActivity activity = DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(insId, BPServiceFixture.PngId, 1, 1, 1);
            Assert.Equal(1, activity.IspaLock);
            Assert.Equal("bptest", activity.IspaUsrIdLock);

            pesi.Invoke(new InvokeSimpleRequest { MethodName = InvokeMethodName.PackageDelOne, ParamList = "TrxId=" + trxId });
            Assert.Null(DataRepository.BprPackageRepositoryProvider.GetByTrxId(trxId));
        }
    }
}
