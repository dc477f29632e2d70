using System;
using System.Reflection;
using System.Text;
using System.Xml;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// 063 RbtProcessor takes the parts of a robot script (main code, before/after/on-error parts,
    /// display definition) out of the command definition and 064 RbtScriptEngine joins them.
    /// </summary>
    public class RbtScriptPartsTests
    {
        private static readonly Type Processor = Type.GetType("JALREVIK.BPMSuite.Services.RbtProcessor.Engine, JALREVIK.BPMSuite.Services.RbtProcessor", true);

        private static object Call(string method, params object[] args)
        {
            return Processor.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        private static XmlElement Xml(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        // The code of a part: EvalCode (Base64 of UTF-16 when dt:dt is bin.base64, with one
        // leading and one trailing "?" dropped), else the text of a SourceCode node.
        [Theory]
        [InlineData("<Script><EvalCode xmlns:dt='urn:schemas-microsoft-com:datatypes' dt:dt='bin.base64'>{b64}</EvalCode></Script>", "Sub Main\nEnd Sub")]
        [InlineData("<Script><EvalCode>?Sub Main\nEnd Sub?</EvalCode></Script>", "Sub Main\nEnd Sub")]
        [InlineData("<SourceCode>Sub Main\nEnd Sub</SourceCode>", "Sub Main\nEnd Sub")]
        [InlineData("<Script><Language>VBScript</Language></Script>", "")]
        public void Code_of_a_part(string xml, string expected)
        {
            xml = xml.Replace("{b64}", Convert.ToBase64String(Encoding.Unicode.GetBytes("Sub Main\nEnd Sub")));
            Assert.Equal(expected, Call("GetScriptSourceCode", Xml(xml)));
        }

        // The main script comes from FreeDefinition/RobotScript/Script, else from the first
        // Script anywhere; its language defaults to VBScript.
        [Theory]
        [InlineData("<Cmd><Other><Script><EvalCode>b</EvalCode></Script></Other><FreeDefinition><RobotScript><Script><Language>JScript</Language><EvalCode>a</EvalCode></Script></RobotScript></FreeDefinition></Cmd>", "a", "JScript")]
        [InlineData("<Cmd><FreeDefinition/><Other><Script><EvalCode>b</EvalCode></Script></Other></Cmd>", "b", "VBScript")]
        public void Main_script_node(string definition, string code, string language)
        {
            var node = (XmlNode)Call("GetSourceCodeNode", Xml(definition), null);
            Assert.Equal(code, Call("GetScriptSourceCode", node));
            Assert.Equal(language, Call("GetScriptLanguage", node));
        }

        // The display definition travels only when AddDspNode is exactly 1.
        [Theory]
        [InlineData("1", "<DspDef><X /></DspDef>")]
        [InlineData("0", "")]
        public void Display_definition_only_when_asked(string addDspNode, string expected)
        {
            var node = Xml("<Script><AddDspNode>" + addDspNode + "</AddDspNode><DspDef><X /></DspDef></Script>");
            Assert.Equal(expected, Call("GetDspDefXml", node));
        }

        // 064 joins parts only for VBScript (any case, spaces around) and a connection string
        // for the failure record; anything else is refused before the script control is made.
        [Theory]
        [InlineData(null, "cnn", "lenguaje de script")]
        [InlineData("JScript", "cnn", "No es soportado")]
        [InlineData(" vbscript ", " ", "cadena de conexion")]
        public void Script_engine_refuses_other_languages_and_no_connection(string language, string cnn, string message)
        {
            var ex = Assert.ThrowsAny<Exception>(() => JALREVIK.BPMSuite.Services.RbtScriptEngine.Engine.ExecuteScript(
                language, "Sub Main\nEnd Sub", null, null, null, null, 1, null, null, null, null, null, null, cnn));
            Assert.Contains(message, ex.Message);
        }
    }
}
