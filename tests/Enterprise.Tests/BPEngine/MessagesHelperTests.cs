/*
 * Exercises MessagesHelper, which checks queue payloads and reads UTF-16 XML definitions into the
 * Def entities for activities, states, subprocesses and attributes. A payload is accepted only if
 * it is a JalrevikCQ; anything else is read as an empty command. The definition readers return
 * null for bytes that are not UTF-16 XML with the expected root. Two tests also write entities
 * back to XML with GetXmlFromEntity, rename elements the way the engine does, and check that the
 * paths the dispatcher and due handling read are still there.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Services.BPService.Components;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Xunit;
using Def = JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;

namespace Enterprise.Tests.BPEngine
{
    /// <summary>
    /// 051 MessagesHelper: which queue payloads the engine accepts, and the definitions it reads
    /// from the definition columns (UTF-16 XML) and hands on to the event dispatcher.
    /// </summary>
    public class MessagesHelperTests
    {
        /// <summary>
        /// Encoding.Unicode gives little-endian UTF-16, the encoding the definition readers expect.
        /// </summary>
        private static byte[] Utf16(string xml) { return Encoding.Unicode.GetBytes(xml); }

        [Fact]
        public void A_command_that_crossed_the_queue_is_accepted_as_itself()
        {
            JalrevikCQ sent = new JalrevikCQ { TrxId = 42, PcqType = "ACE" };
            sent.PcqDefinition.PngId = 7;
            sent.PcqDefinition.InsId = 3;

            // The queue carries the command BinaryFormatter-serialized (116 EGenericBody).
            object received;
            // A BinaryFormatter round trip makes received a new object, as it would be after
            // crossing the queue.
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, sent);
                ms.Position = 0;
                received = new BinaryFormatter().Deserialize(ms);
            }

            // ValidateMessage accepts the deserialized object because it is a JalrevikCQ.
            Assert.True(MessagesHelper.ValidateMessage(received));
            JalrevikCQ cq = MessagesHelper.GetJalrevikCQ(received);
            // GetJalrevikCQ returns the object it was given, not a copy.
            Assert.Same(received, cq);
            Assert.Equal(42, cq.TrxId);
            Assert.Equal(7, cq.PcqDefinition.PngId);
        }

        [Theory]
        [InlineData("<JalrevikCQ><TrxId>1</TrxId></JalrevikCQ>")]
        [InlineData(12)]
        public void Any_other_payload_is_rejected_and_read_as_an_empty_command(object payload)
        {
            // Both a string holding command XML and an int are rejected; the string is not parsed.
            Assert.False(MessagesHelper.ValidateMessage(payload));
            JalrevikCQ cq = MessagesHelper.GetJalrevikCQ(payload);
            // The result is an empty command rather than null: TrxId 0 and a PcqDefinition whose
            // InsId is 0.
            Assert.Equal(0, cq.TrxId);
            Assert.Equal(0, cq.PcqDefinition.InsId);
        }

        [Fact]
        public void The_activity_definition_gives_states_subprocesses_due_and_events()
        {
            string xml =
                "<Activity><ActId>5</ActId><SubProId>2</SubProId><Type>I</Type><ExecutionType>A</ExecutionType>" +
                "<PreStates><State><SttId>1</SttId><ConditionId>2</ConditionId></State></PreStates>" +
                "<PosStates><State><SttId>3</SttId></State><State><SttId>4</SttId></State></PosStates>" +
                "<PosSubProcesses><SubProcess><SubProId>9</SubProId></SubProcess></PosSubProcesses>" +
                "<Due><DueTime>2</DueTime><UnitDueTime>1</UnitDueTime></Due>" +
                "<Events><Event><Type>init</Type><DispatchersConditions><DispatcherCondition><ConditionId>1</ConditionId>" +
                "<Description><Languages><Language><LanguageId>es</LanguageId></Language></Languages></Description>" +
                "<EvalCode Language=\"VBScript\">Function EvalCondition() EvalCondition = True End Function</EvalCode>" +
                "<Dispatchers><Dispatcher><DispatcherId>8</DispatcherId><DispatcherType>NTF</DispatcherType>" +
                "<FreeDefinition><Mail><To>a@b</To></Mail></FreeDefinition></Dispatcher></Dispatchers>" +
                "</DispatcherCondition></DispatchersConditions></Event></Events></Activity>";

            // The bytes are UTF-16, the same form the definition columns hold.
            Def.Activity act = MessagesHelper.GetActivityDef(Utf16(xml));

            Assert.Equal(5, act.ActId);
            Assert.Equal("A", act.ExecutionType);
            // Pre-state 1 carries condition 2; post-states keep document order, 3 then 4.
            Assert.Equal(2, act.PreStates[0].ConditionId);
            Assert.Equal(new[] { 3, 4 }, new[] { act.PosStates[0].SttId, act.PosStates[1].SttId });
            Assert.Equal(9, act.PosSubProcesses[0].SubProId);
            Assert.Equal(2, act.Due.DueTime);
            var condition = act.Events[0].DispatchersConditions[0];
            Assert.Equal("VBScript", condition.EvalCode.Language);
            // Dispatchers holds a single Dispatcher element, read as one object rather than a
            // list.
            Assert.Equal("NTF", condition.Dispatchers.Dispatcher.DispatcherType);
        }

        [Fact]
        public void The_conditions_handed_to_the_dispatcher_keep_what_it_reads()
        {
            string xml =
                "<Activity><ActId>5</ActId><Events><Event><Type>end</Type><DispatchersConditions><DispatcherCondition>" +
                "<ConditionId>1</ConditionId><EvalCode Language=\"VBScript\">code</EvalCode>" +
                "<Dispatchers><Dispatcher><DispatcherType>SCH</DispatcherType>" +
                "<FreeDefinition><Scheduler><Job><Name>j</Name></Job></Scheduler></FreeDefinition></Dispatcher></Dispatchers>" +
                "</DispatcherCondition></DispatchersConditions></Event></Events></Activity>";
            Def.Activity act = MessagesHelper.GetActivityDef(Utf16(xml));

            // As 051 Dispatchers.DispatchOne renames the serialized array for 057.
            string text = MessagesHelper.GetXmlFromEntity(act.Events[0].DispatchersConditions)
                .Replace("<ArrayOfActivityEventDispatcherCondition", "<DispatchersConditions")
                .Replace("<ActivityEvent", "<").Replace("</ActivityEvent", "</")
                .Replace("</ArrayOfActivityEventDispatcherCondition", "</DispatchersConditions");
            XmlDocument doc = new XmlDocument();
            // Load fails if the renaming left open and close tags that no longer match.
            doc.LoadXml(text);

            // What 057 EvdDspCmdSingle and Condition read from each condition.
            XmlNode cond = doc.DocumentElement.ChildNodes[0];
            Assert.Equal("DispatcherCondition", cond.Name);
            Assert.Equal("VBScript", cond.SelectSingleNode("EvalCode").Attributes.GetNamedItem("Language").InnerText);
            Assert.Equal("code", cond.SelectSingleNode("EvalCode").InnerText);
            XmlNode dispatcher = cond.SelectSingleNode("Dispatchers").ChildNodes[0];
            Assert.Equal("SCH", dispatcher.SelectSingleNode("DispatcherType").InnerText);
            // The free definition passes through unchanged, down to the scheduler job name.
            Assert.Equal("j", dispatcher.SelectSingleNode("FreeDefinition/Scheduler/Job/Name").InnerText);
        }

        [Fact]
        public void The_due_handed_on_reads_as_BPE_Due()
        {
            Def.ActivityDue due = new Def.ActivityDue
            {
                DueTime = 3,
                UnitDueTime = 2,
                StartTime = new Def.ActivityDueStartTime { DateValue = 45000, TimeValue = "5" }
            };
            // ActivityDue is renamed to Due, the name read from the source data.
            string text = MessagesHelper.GetXmlFromEntity(due).Replace("<ActivityDue", "<Due").Replace("</ActivityDue", "</Due");
            XmlDocument doc = new XmlDocument();
            // Cutting from the first "<Due" drops anything before the element, such as an XML
            // declaration, so the fragment can nest inside BPE.
            doc.LoadXml("<BPE>" + text.Substring(text.IndexOf("<Due")) + "</BPE>");

            // As 058 reads it from the source data.
            Assert.Equal("3", doc.SelectSingleNode("BPE/Due/DueTime").InnerText);
            Assert.Equal("2", doc.SelectSingleNode("BPE/Due/UnitDueTime").InnerText);
            Assert.Equal("45000", doc.SelectSingleNode("BPE/Due/StartTime/DateValue").InnerText);
        }

        [Fact]
        public void The_state_definition_gives_condition_code_mono_instance_and_next_activity()
        {
            string xml =
                "<State><SttId>4</SttId><Conditions><Condition><ConditionId>2</ConditionId>" +
                "<EvalCode Language=\"VBScript\">Function EvalCondition() EvalCondition = True End Function</EvalCode>" +
                "<NotifyEntity><Type>A</Type><ActId>11</ActId></NotifyEntity>" +
                "<MonoInstance><Attributes><Attribute><AtrId>Cuit</AtrId></Attribute></Attributes></MonoInstance>" +
                "</Condition></Conditions></State>";

            // GetStateDef reads the same UTF-16 form.
            Def.State state = MessagesHelper.GetStateDef(Utf16(xml));

            Def.StateCondition c = state.Conditions[0];
            Assert.Equal(2, c.ConditionId);
            Assert.Equal("VBScript", c.EvalCode.Language);
            // EvalCode.Value holds the code text, while Language comes from the attribute.
            Assert.StartsWith("Function EvalCondition()", c.EvalCode.Value);
            // NotifyEntity's ActId 11 names the activity the condition notifies.
            Assert.Equal(11, c.NotifyEntity.ActId);
            Assert.Equal("Cuit", c.MonoInstance.Attributes[0].AtrId);
        }

        [Fact]
        public void The_subprocess_and_attribute_definitions_give_what_an_instance_is_made_of()
        {
            Def.SubProcess sp = MessagesHelper.GetSubProcessDef(Utf16(
                "<SubProcess><SubProId>2</SubProId><Activities><Activity><ActId>5</ActId></Activity></Activities>" +
                "<States><State><SttId>1</SttId><Conditions><Condition><ConditionId>1</ConditionId></Condition>" +
                "<Condition><ConditionId>2</ConditionId></Condition></Conditions></State></States>" +
                "<SubProcessStateId>1</SubProcessStateId></SubProcess>"));
            Assert.Equal(5, sp.Activities[0].ActId);
            Assert.Equal(2, sp.States[0].Conditions[1].ConditionId);

            Def.Attributes atrs = MessagesHelper.GetAttributesDef(Utf16(
                "<Attributes><Attribute><AtrId>Monto</AtrId><AtrInitialValue>0</AtrInitialValue></Attribute>" +
                "<Attribute><AtrId>Cuit</AtrId></Attribute></Attributes>"));
            // Attributes keep document order, and an attribute without AtrInitialValue is still
            // read.
            Assert.Equal(new[] { "Monto", "Cuit" }, new[] { atrs.Attribute[0].AtrId, atrs.Attribute[1].AtrId });
            Assert.Equal("0", atrs.Attribute[0].AtrInitialValue);
        }

        [Theory]
        [InlineData("<State><SttId>4</SttId></State>", false)]
        [InlineData("<Other/>", true)]
        [InlineData("not xml", true)]
        public void A_definition_that_is_not_UTF16_XML_of_the_type_reads_as_null(string xml, bool utf16)
        {
            // Each case reads as null: valid state XML encoded as UTF-8, UTF-16 XML with the wrong
            // root, and UTF-16 text that is not XML.
            byte[] bytes = utf16 ? Utf16(xml) : Encoding.UTF8.GetBytes(xml);
            Assert.Null(MessagesHelper.GetStateDef(bytes));
        }
    }
}
