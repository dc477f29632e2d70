/*
 * Loads workflow command rows from WFData and turns their stored XML definitions into WFCommandBE
 * objects. It also builds the input argument map for a command from Engine attribute values, and
 * loads a function's assembly type and timeout from an XML definition. After a run, it writes
 * output values back through Engine.AttributeSetValue and closes the activity with ActivityEnd.
 * For a failed command, it stores the serialized definition through WFData.SetWFCommandFailed.
 * Both list readers and GetWFFunction close their data reader in a finally block, so the
 * connection is released even when processing throws.
 */
namespace JALREVIK.BPMSuite.Services.WF {
    using JALREVIK.BPMSuite.Common.Entities.LogEntity;
    using TelleTix;
    using System;
    using Exception = System.Exception;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Stateless helpers; every method creates its own reader, Engine or serializer per call.
    /// </summary>
    public static class WFCommandsBL {
        /// <summary>
        /// Module name passed to LogEntityHelper.Fill so logged exceptions can be traced to this
        /// class.
        /// </summary>
        private const string MODULO = "WFCommands BL";

        /// <summary>
        /// Any exception, including one from a single bad row in ProcessWFCommands, is logged and
        /// makes the method return null rather than a partial or empty list.
        /// </summary>
        public static List<WFCommandBE> GetWFCommands() {
            List<WFCommandBE> lstWFCommands = null;
            IDataReader reader = null;
            try {
                reader = WFData.GetWFCommands;
                lstWFCommands = ProcessWFCommands(reader);
            }
            catch (Exception ex) {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, MODULO));
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }
            return lstWFCommands;
        }

        /// <summary>
        /// Same flow as GetWFCommands, but reads the running-command result set; it also returns
        /// null on error.
        /// </summary>
        public static List<WFCommandBE> GetWFCommandsRunning() {
            List<WFCommandBE> lstWFCommands = null;
            IDataReader reader = null;
            try {
                reader = WFData.GetWFCommandsRunning;
                lstWFCommands = ProcessWFCommands(reader);
            }
            catch (Exception ex) {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, MODULO));
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }
            return lstWFCommands;
        }

        /// <summary>
        /// Builds one WFCommandBE per row; the caller owns and closes the reader.
        /// </summary>
        private static List<WFCommandBE> ProcessWFCommands(IDataReader pDr) {
            var lstWFCmd = new List<WFCommandBE>();
            WFCommandBE wfCmd;
            long retval;
            long startIndex;
            // Both blob columns in this class are read in 100-byte chunks into a MemoryStream.
            var bufferSize = 100;
            var buffer = new byte[bufferSize];
            Stream stream;
            XmlSerializer ser;
            while (pDr.Read()) {
                wfCmd = new WFCommandBE();
                stream = new MemoryStream();

                startIndex = 0;

                // Read bytes into buffer
                retval = pDr.GetBytes(pDr.GetOrdinal("CmdDefinition"), startIndex, buffer, 0, bufferSize);
                // GetBytes returns the count actually copied, so a full chunk means more may
                // follow. For 250 bytes the reads return 100, 100 and 50, and the final 50 are
                // written after the loop. For exactly 200 bytes the last read returns 0, so
                // nothing extra is written.
                while (retval == bufferSize) {
                    stream.Write(buffer, 0, bufferSize);
                    startIndex += bufferSize;

                    retval = pDr.GetBytes(pDr.GetOrdinal("CmdDefinition"), startIndex, buffer, 0, bufferSize);
                }

                // Escribir el último de los bytes en la transmisión
                stream.Write(buffer, 0, (int) retval);

                // The stream must be rewound, or the deserializer would start at the end and find
                // no XML.
                stream.Position = 0;
                ser = new XmlSerializer(typeof(WFGenerator.WFCommand));
                wfCmd.Definition = (WFGenerator.WFCommand) ser.Deserialize(stream);

                // State is read as a single byte, CmdId as Int32 and CmdDate as DateTime, so the
                // column types must match.
                wfCmd.State = pDr.GetByte(pDr.GetOrdinal("State"));
                wfCmd.CmdId = pDr.GetInt32(pDr.GetOrdinal("CmdId"));
                wfCmd.Date = pDr.GetDateTime(pDr.GetOrdinal("CmdDate"));

                lstWFCmd.Add(wfCmd);
            }
            return lstWFCmd;
        }

        /// <summary>
        /// Keys are the ItemMap.WF names and values come from Engine.AttributeGetValue for the
        /// transaction. A WF name that repeats within or across the two arrays makes Dictionary.Add
        /// throw, and nothing here catches it.
        /// </summary>
        public static Dictionary<string, object> GetWFArguments(long pTrxId, WFGenerator.ItemMap[] pArgsIn, WFGenerator.ItemMap[] pArgsInOut) {
            Dictionary<string, object> dicJalrevikValues = new Dictionary<string, object>();

            Engine pe = new Engine();

            foreach (WFGenerator.ItemMap item in pArgsIn) {
                dicJalrevikValues.Add(item.WF, pe.AttributeGetValue(pTrxId, item.Jalrevik));
            }

            foreach (WFGenerator.ItemMap item in pArgsInOut) {
                dicJalrevikValues.Add(item.WF, pe.AttributeGetValue(pTrxId, item.Jalrevik));
            }

            return dicJalrevikValues;
        }

        /// <summary>
        /// If no row is found, the method returns a WFFunctionBE with default fields. Unlike the
        /// list methods, it does not catch exceptions; the reader is only closed in the finally
        /// block.
        /// </summary>
        public static WFFunctionBE GetWFFunction(int fncId) {
            WFFunctionBE wfFunction = new WFFunctionBE();

            long retval;
            long startIndex = 0;
            var bufferSize = 100;
            var buffer = new byte[bufferSize];
            var stream = new MemoryStream();

            var reader = (SqlDataReader) WFData.GetBprFunction(fncId);
            try {

            if (reader.Read()) {
                startIndex = 0;

                // Read bytes into buffer
                retval = reader.GetBytes(reader.GetOrdinal("FncDefinition"), startIndex, buffer, 0, bufferSize);
                while (retval == bufferSize) {
                    stream.Write(buffer, 0, bufferSize);
                    startIndex += bufferSize;

                    retval = reader.GetBytes(reader.GetOrdinal("FncDefinition"), startIndex, buffer, 0, bufferSize);
                }

                // Escribir el último de los bytes en la transmisión
                stream.Write(buffer, 0, (int) retval);

                stream.Position = 0;

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string xml = string.Empty;

                // The blob is decoded as UTF-16 little-endian, so every two bytes form one
                // character of the XML text.
                foreach (char item in Encoding.Unicode.GetChars(stream.ToArray())) {
                    xml = xml + item.ToString();
                }

                doc.LoadXml(xml);

                // Expects a Function/Definition/dll element whose first child is a CDATA section
                // holding the Base64 assembly image.
                XmlNode dlls = doc.SelectSingleNode(@"Function/Definition/dll");
                var rb = new byte[Convert.ToInt32(dlls.Attributes["lengh"].Value)];
                rb = Convert.FromBase64String(((XmlCDataSection) dlls.ChildNodes[0]).Value);
                string type = doc.SelectSingleNode(@"Function/Definition/type").InnerText;

                // The loaded assembly's types are matched by full name. If nothing matches, WFType
                // stays null.
                foreach (Type item in Assembly.Load(rb).GetTypes()) {
                    if (item.FullName == type) {
                        wfFunction.WFType = item;
                    }
                }

                XmlNode timeout = doc.SelectSingleNode(@"Function/Definition/timeout");
                wfFunction.WFTimeOut = Convert.ToDouble(timeout.InnerText);
            }
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            return wfFunction;
        }

        /// <summary>
        /// Sets only the Result attribute to the given state and ends the activity. It returns true
        /// only if both Engine calls succeed; otherwise the error is logged and false is returned.
        /// </summary>
        public static bool SetJalrevikAttributes(WFCommandBE pCmd, string state) {
            bool result = false;
            try {
                Engine pe = new Engine();

                string xml = string.Empty;

                // AttributeSetValue takes the accumulated XML and returns it extended, so each
                // call must feed the previous result.
                xml = pe.AttributeSetValue(pCmd.Definition.Result, state, xml);

                pe.ActivityEnd(pCmd.Definition.TrxId, xml);
                result = true;
            }
            catch (Exception ex) {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, MODULO));
            }
            return result;
        }

        /// <summary>
        /// ArgsOut entries missing from pOutParams are skipped. Every ArgsInOut name must be
        /// present and hold a string; otherwise the exception is logged and false is returned.
        /// </summary>
        public static bool SetJalrevikAttributes(WFCommandBE pCmd, Dictionary<string, object> pOutParams, string state) {
            bool result = false;
            try {
                Engine pe = new Engine();

                string xml = string.Empty;

                foreach (WFGenerator.ItemMap item in pCmd.Definition.ArgsOut) {
                    if (pOutParams.ContainsKey(item.WF)) {
                        xml = pe.AttributeSetValue(item.Jalrevik, (string) pOutParams[item.WF], xml);
                    }
                }

                foreach (WFGenerator.ItemMap item in pCmd.Definition.ArgsInOut) {
                    xml = pe.AttributeSetValue(item.Jalrevik, (string) pOutParams[item.WF], xml);
                }

                // Result is appended last, after all output attributes, and the combined XML is
                // passed to ActivityEnd in one call.
                xml = pe.AttributeSetValue(pCmd.Definition.Result, state, xml);

                pe.ActivityEnd(pCmd.Definition.TrxId, xml);
                result = true;
            }
            catch (Exception ex) {
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, MODULO));
            }
            return result;
        }

        /// <summary>
        /// Re-serializes the command definition to XML bytes and stores them with CmdId, Date, the
        /// state byte and the failure text. Errors are not caught here.
        /// </summary>
        public static void SetWFCommandFailed(WFCommandBE cmd, byte state, string faileddescription) {
            MemoryStream stream = new MemoryStream();
            XmlSerializer ser = new XmlSerializer(typeof(WFGenerator.WFCommand));
            ser.Serialize(stream, cmd.Definition);

            WFData.SetWFCommandFailed(cmd.CmdId, cmd.Date, stream.ToArray(), state, faileddescription);
        }
    }
}
