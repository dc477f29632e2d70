using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Enterprise.Tests.ScriptEngine
{
    /// <summary>
    /// The scripts the suite writes, run through its own callers of the script control: 057's
    /// dispatcher conditions and 064's robot scripts (with their SendMail and WriteLog routines).
    /// </summary>
    public class ScriptTests
    {
        // 057 Condition.EvalCondition: the VBScript condition's EvalCondition gives the answer.
        [Theory]
        [InlineData("\"SI\"", true)]
        [InlineData("\"NO\"", false)]
        public void Dispatcher_condition_gives_the_scripts_answer(string value, bool expected)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Condition><EvalCode Language=\"VBScript\"><![CDATA[Function EvalCondition()\r\n" +
                "  Dim strValue\r\n  strValue = " + value + "\r\n" +
                "  If UCase(Trim(strValue)) = \"SI\" And CInt(\"12\") >= 10 Then\r\n    EvalCondition = True\r\n" +
                "  Else\r\n    EvalCondition = False\r\n  End If\r\nEnd Function]]></EvalCode></Condition>");
            Assert.Equal(expected, JALREVIK.BPMSuite.Services.EvdGenerator.Condition.EvalCondition(doc.DocumentElement, "15"));
        }

        // 064 ExecuteScript runs Main with the script's globals (TrxId, the interaction node, the
        // display definition as an MSXML2 node): its WriteLog line lands in the file and its
        // SendMail leaves an .eml in the pickup folder.
        [Fact]
        public void Robot_script_main_writes_the_log_and_sends_the_mail()
        {
            string log = Path.Combine(Path.GetTempPath(), "rbt-" + Guid.NewGuid().ToString("N") + ".log");
            string subject = "Robot " + Guid.NewGuid().ToString("N");
            string main = "Sub Main\r\n" +
                "  WriteLog \"" + log + "\", \"Trx \" & TrxId & \" node \" & strInteractionNode & \" \" & oNodeDspDef.selectSingleNode(\"Title\").text\r\n" +
                "  Call SendMail(\"robot@example.com\", \"user@example.com\", \"\", \"\", \"" + subject + "\", \"<b>Done</b>\", 2)\r\n" +
                "End Sub\r\n";
            try
            {
                JALREVIK.BPMSuite.Services.RbtScriptEngine.Engine.ExecuteScript("VBScript", main, 0, 1, 2, 3, 1, "a\"b", null, null, null, null, "<DspDef><Title>Alta\r\ncliente</Title></DspDef>", "cnn");
                Assert.Equal("Trx 0 node a\"b Alta\r\ncliente\r\n", File.ReadAllText(log));
                string eml = Directory.GetFiles(CDO.Message.PickupDirectory, "*.eml").Single(f => File.ReadAllText(f).Contains(subject));
                string text = File.ReadAllText(eml);
                File.Delete(eml);
                Assert.Contains("To: user@example.com\r\n", text);
                Assert.Contains("Importance: high\r\n", text);
                Assert.EndsWith("\r\n\r\n<b>Done</b>", text);
            }
            finally
            {
                File.Delete(log);
            }
        }

        // 064 joins a main code that does not end with a line break and a before part: MainBefore,
        // then Main run.
        [Fact]
        public void Robot_script_runs_a_before_part_after_a_main_code_without_a_final_line_break()
        {
            string log = Path.Combine(Path.GetTempPath(), "rbt-" + Guid.NewGuid().ToString("N") + ".log");
            try
            {
                JALREVIK.BPMSuite.Services.RbtScriptEngine.Engine.ExecuteScript("VBScript", "Sub Main\r\n  WriteLog \"" + log + "\", \"main\"\r\nEnd Sub",
                    null, null, null, null, 1, null, "Sub MainBefore\r\n  WriteLog \"" + log + "\", \"before\"\r\nEnd Sub", null, null, null, null, "cnn");
                Assert.Equal("before\r\nmain\r\n", File.ReadAllText(log));
            }
            finally
            {
                File.Delete(log);
            }
        }
    }
}
