/*
 * Two tests write process definitions and instance rows through DataRepository, run the engine
 * once and read back what it wrote. The first stores a state with a JScript condition and an
 * activity waiting on it, builds an instance with one attribute and two state rows, calls
 * States.AddToken and reads back the state's token. The second stores an automatic activity with
 * init and end events, calls Activity.InitActivity, then reads the newest NTF_Commands rows to
 * check the order of the commands it queued. Each run creates a new instance, so the checks look
 * only at rows carrying its InsId.
 */
using System;
using System.Data;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.BPService.Components;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Xunit;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// 051 States.AddToken with a JScript state condition (the engine adds PngInsId, its
    /// SCR_DATARIVER_JS helper and 046's Data River as oAtr): the instance's Monto over 10 sets the
    /// state's token; the activity it names waits on another state, so it does not start here.
    /// </summary>
    public class StateConditionTests
    {
        /// <summary>
        /// Every definition and instance row here uses this PngId; definitions are deleted by key
        /// before they are inserted, so a rerun replaces them instead of adding duplicates.
        /// </summary>
        private const int PngId = 2611;

        private static byte[] Xml(string text)
        {
            // Definitions are stored as UTF-16 bytes, the same encoding used further down to turn
            // NTF_Commands definitions back into text.
            return Encoding.Unicode.GetBytes(text);
        }

        private static void Define()
        {
            // The data provider has to be loaded before any DataRepository call.
            DataLayerTests.LoadProvider();

            DataRepository.BprStateProvider.Delete(PngId, 1, 2, 1);
            // The script is XML-escaped: &gt; reads back as >, so the condition is Monto > 10.
            // Condition 1 names activity 2 as the entity to notify.
            DataRepository.BprStateProvider.Insert(new BprState
            {
                PngId = PngId, ProId = 1, SttId = 2, VersionId = 1, SttDescription = "amount checked",
                SttDefinition = Xml("<State><SubProId>1</SubProId><SttId>2</SttId><Conditions><Condition><ConditionId>1</ConditionId>"
                    + "<EvalCode Language=\"JScript\">function EvalCondition() { return Number(DataRiver(\"Monto\")) &gt; 10; }</EvalCode>"
                    + "<NotifyEntity><Type>ACT</Type><ActId>2</ActId></NotifyEntity><MonoInstance><Attributes /></MonoInstance></Condition></Conditions></State>")
            });
            DataRepository.BprActivityProvider.Delete(PngId, 1, 2, 1);
            // Activity 2 has two pre-states, 2 and 3, both on condition 1. The test only raises
            // state 2, so the activity still has state 3 to wait for.
            DataRepository.BprActivityProvider.Insert(new BprActivity
            {
                PngId = PngId, ProId = 1, ActId = 2, VersionId = 1, ActDescription = "activity 2",
                ActDefinition = Xml("<Activity><ActId>2</ActId><SubProId>1</SubProId><ExecutionType>M</ExecutionType>"
                    + "<PreStates><State><SttId>2</SttId><ConditionId>1</ConditionId></State><State><SttId>3</SttId><ConditionId>1</ConditionId></State></PreStates>"
                    + "<PosStates /><PosSubProcesses /><Due><DueTime>0</DueTime></Due><Events /></Activity>")
            });
        }

        /// <summary>
        /// For example, Monto "25" gives 25 &gt; 10, which is true, so the token is 1. Monto "5"
        /// gives false, so the token stays 0.
        /// </summary>
        [Theory]
        [InlineData("25", 1)]
        [InlineData("5", 0)]
        public void JScript_condition_on_the_data_river_sets_the_token(string monto, int token)
        {
            Define();
            BprInstances instance = new BprInstances { PngId = PngId, ProId = 1, VersionId = 1, InsDate = DateTime.Now, InsOrigin = new byte[0], InsStateLog = new byte[0] };
            // Insert assigns InsId. PngInsId can only be set after that, so the row is saved a
            // second time.
            DataRepository.BprInstancesProvider.Insert(instance);
            instance.PngInsId = instance.InsId;
            DataRepository.BprInstancesProvider.Save(instance);
            // This is the attribute the condition reads through DataRiver("Monto").
            DataRepository.BprInstAttributesProvider.Insert(new BprInstAttributes { PngInsId = instance.InsId, AtrId = "Monto", AtrValue = monto, PngId = PngId, UsrId = "sttest" });
            // Both state rows start with token 0, so a token of 1 afterwards can only come from
            // the condition being met.
            foreach (int sttId in new[] { 2, 3 })
                DataRepository.BprInstSubProStateProvider.Insert(new BprInstSubProState { InsId = instance.InsId, PngId = PngId, ProId = 1, SttId = sttId, SttCondition = 1, VersionId = 1, SttToken = 0 });

            var definition = new JalrevikCQ.Definition { PngId = PngId, SubProId = 1, PngInsId = instance.InsId, InsId = instance.InsId, UsrId = "sttest" };
            States.AddToken(definition, 2, 1, instance.InsId, Guid.NewGuid().ToString());

            // The lookup takes its keys in the order of the method's name: InsId, PngId, ProId,
            // SttId (2), SttCondition (1), VersionId.
            Assert.Equal(token, DataRepository.BprInstSubProStateProvider.GetByInsIdPngIdProIdSttIdSttConditionVersionId(instance.InsId, PngId, 1, 2, 1, 1).SttToken);
        }

        /// <summary> 051 Activity.InitActivity on an automatic activity: its init command (057 NTF) is queued before its end command. </summary>
        [Fact]
        public void An_automatic_activity_queues_its_init_actions_before_its_end_actions()
        {
            // This test shares PngId but uses activity 4, so the activity 2 that Define stores is
            // left as it is.
            DataLayerTests.LoadProvider();
            string events = "";
            // Each event gets a VBScript condition that returns True and one NTF dispatcher whose
            // mail subject is the event's type, so the commands it queues can be told apart by
            // subject.
            foreach (string type in new[] { "init", "end" })
                events += "<Event><Type>" + type + "</Type><DispatchersConditions><DispatcherCondition><ConditionId>1</ConditionId>"
                    + "<EvalCode Language=\"VBScript\">Function EvalCondition()\nEvalCondition = True\nEnd Function</EvalCode>"
                    + "<Dispatchers><Dispatcher><DispatcherId>1</DispatcherId><DispatcherType>NTF</DispatcherType><FreeDefinition><Mail><Subject>" + type + "</Subject></Mail></FreeDefinition></Dispatcher></Dispatchers>"
                    + "</DispatcherCondition></DispatchersConditions></Event>";
            DataRepository.BprActivityProvider.Delete(PngId, 1, 4, 1);
            DataRepository.BprActivityProvider.Insert(new BprActivity
            {
                PngId = PngId, ProId = 1, ActId = 4, VersionId = 1, ActDescription = "activity 4",
                ActDefinition = Xml("<Activity><ActId>4</ActId><SubProId>1</SubProId><ExecutionType>A</ExecutionType><PreStates /><PosStates /><PosSubProcesses />"
                    + "<Due><DueTime>0</DueTime></Due><Events>" + events + "</Events></Activity>")
            });
            BprInstances instance = new BprInstances { PngId = PngId, ProId = 1, VersionId = 1, InsDate = DateTime.Now, InsOrigin = new byte[0], InsStateLog = new byte[0] };
            DataRepository.BprInstancesProvider.Insert(instance);
            instance.PngInsId = instance.InsId;
            DataRepository.BprInstancesProvider.Save(instance);
            DataRepository.BprInstSubProActivityProvider.Insert(new BprInstSubProActivity { InsId = instance.InsId, PngId = PngId, ProId = 1, ActId = 4, VersionId = 1, UsrId = "sttest", IspaDate = DateTime.Now });
            string guid = Guid.NewGuid().ToString();
            DataRepository.BpeInsStateProvider.Insert(new BpeInsState { BisGuid = guid, BisState = false });

            var definition = new JalrevikCQ.Definition { PngId = PngId, SubProId = 1, PngInsId = instance.InsId, InsId = instance.InsId, UsrId = "sttest" };
            Activity.InitActivity(definition, 4, 1, instance.InsId, true, guid, 0, false);

            string subjects = "";
            // Rows are read newest first, at most 20 of them, and only rows holding this
            // instance's PngInsId are kept, so commands from other runs are ignored.
            using (IDataReader reader = DataHelper.QRYExecuteDataReader(DataHelper.GetConnectionStringNet("BusinessProcess"), "SELECT CmdDefinition FROM NTF_Commands ORDER BY CmdId DESC"))
                for (int i = 0; i < 20 && reader.Read(); i++)
                {
                    string command = Encoding.Unicode.GetString((byte[])reader[0]);
                    if (command.Contains("<PngInsId>" + instance.InsId + "</PngInsId>"))
                        subjects = (command.Contains("<Subject>init</Subject>") ? "init " : "end ") + subjects;
                }
            Assert.Equal("init end ", subjects);
            Assert.Equal(0, DataRepository.BprInstSubProActivityProvider.GetByInsIdPngIdProIdActIdVersionId(instance.InsId, PngId, 1, 4, 1).IspaState);
        }
    }
}
