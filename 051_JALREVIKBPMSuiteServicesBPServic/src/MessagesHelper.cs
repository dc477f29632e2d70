/*
 * Converts between message objects, byte arrays and XML for the BPM engine. The Get*Def methods
 * turn stored UTF-16 XML definitions into State, SubProcess, Attributes, Activity or
 * InstDefinition objects through the shared private Deserialize. GetJalrevikCQ and ValidateMessage
 * check and cast queue payloads. GetXmlFromEntity serializes any entity back to an XML string
 * without its byte-order mark. GenerateSourceNode builds a SourceData XML fragment that carries
 * instance ids and a connection string obtained from a COM component. Most methods swallow
 * exceptions and return an empty or default value instead.
 */
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using Elrevio.LorneZa.Helpers.Data;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    /// <summary>
    /// Stateless helper; every member is static, so no instance is needed.
    /// </summary>
    public class MessagesHelper
    {
        /// <summary>
        /// Reads the bytes as UTF-16 text and hands them to an XmlSerializer for the requested
        /// type. Any failure, including a null array or malformed XML, is swallowed and gives null.
        /// </summary>
        private static object Deserialize(byte[] definition, Type type)
        {
            object deserializeRet = null;

            var ser = new XmlSerializer(type);

            try
            {
                MemoryStream m = new MemoryStream(definition);
                // Encoding.Unicode is UTF-16 little-endian, the same encoding GetXmlFromEntity
                // writes, so definitions stored from its output read back correctly.
                StreamReader s = new StreamReader(m, Encoding.Unicode);
                deserializeRet = ser.Deserialize(s);
                s.Close();
                m.Close();
                s = null;
            }
            catch
            {
            }
            return deserializeRet;
        }

        /// <summary>
        /// Serializes with BinaryFormatter and returns the stream's bytes. The array is taken
        /// before the finally block closes the stream. A serialization failure gives a zero-length
        /// array rather than null.
        /// </summary>
        public static byte[] ObjectToByteArray(object data)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(ms, data);
                return ms.ToArray();
            }
            catch
            {
                return new byte[0];
            }
            finally
            {
                try
                {
                    ms.Close();
                }
                catch
                {
                }
                ms = null;
                bf = null;
            }
        }

        /// <summary>
        /// A payload of any other type gives a fresh empty JalrevikCQ, never null.
        /// </summary>
        public static JalrevikCQ GetJalrevikCQ(object data)
        {
            JalrevikCQ jalrevikCQ;
            if (MessagesHelper.ValidateMessage(data))
            {
                jalrevikCQ = (JalrevikCQ)data;
            }
            else
            {
                jalrevikCQ = new JalrevikCQ();
            }
            return jalrevikCQ;
        }

        public static bool ValidateMessage(object data)
        {
            // Exact type match only, so a subclass of JalrevikCQ is rejected; throws if data is
            // null.
            return data.GetType().Equals(typeof(JalrevikCQ));
        }

        /// <summary>
        /// Deserialize returns null rather than throwing on bad input, and casting null to State
        /// succeeds. A malformed definition therefore makes this method return null; the fresh
        /// State is reached only when the cast itself throws.
        /// </summary>
        public static State GetStateDef(byte[] definition)
        {
            try
            {
                return (State)MessagesHelper.Deserialize(definition, typeof(State));
            }
            catch
            {
            }
            return new State();
        }

        /// <summary>
        /// Uses the same pattern as GetStateDef, so a definition that fails to parse also comes
        /// back as null here. The same holds for the three methods below.
        /// </summary>
        public static Entities.Jalrevik.SubProcess GetSubProcessDef(byte[] definition)
        {
            try
            {
                return (Entities.Jalrevik.SubProcess)MessagesHelper.Deserialize(definition, typeof(Entities.Jalrevik.SubProcess));
            }
            catch
            {
            }
            return new Entities.Jalrevik.SubProcess();
        }

        public static Entities.Jalrevik.Attributes GetAttributesDef(byte[] definition)
        {
            try
            {
                return (Entities.Jalrevik.Attributes)MessagesHelper.Deserialize(definition, typeof(Entities.Jalrevik.Attributes));
            }
            catch
            {
            }
            return new Entities.Jalrevik.Attributes();
        }

        public static Entities.Jalrevik.Activity GetActivityDef(byte[] definition)
        {
            try
            {
                return (Entities.Jalrevik.Activity)MessagesHelper.Deserialize(definition, typeof(Entities.Jalrevik.Activity));
            }
            catch
            {
            }
            return new Entities.Jalrevik.Activity();
        }

        public static InstDefinition GetInstDefinitionDef(byte[] definition)
        {
            try
            {
                return (InstDefinition)MessagesHelper.Deserialize(definition, typeof(InstDefinition));
            }
            catch
            {
            }
            return new InstDefinition();
        }

        /// <summary>
        /// Serializes the entity to UTF-16 XML and decodes the bytes back into a string. A null
        /// entity throws at GetType, outside the try block. Any serialization failure gives an
        /// empty string.
        /// </summary>
        public static string GetXmlFromEntity(object entity)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(entity.GetType());
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter streamWriter = new StreamWriter(memoryStream, Encoding.Unicode);
            string result;
            try
            {
                // The StreamWriter writes the UTF-16 preamble first, so the byte array starts with
                // FF FE.
                xmlSerializer.Serialize(streamWriter, entity);
                byte[] array = memoryStream.ToArray();
                result = Encoding.Unicode.GetString(array);
                // Encoding.GetString keeps that preamble as U+FEFF (65279), which is above 255, so
                // the first character is dropped. An empty result makes ConvertToUtf32 throw, and
                // the catch then yields string.Empty. Any other first character above 255 would
                // also be removed.
                if (char.ConvertToUtf32(result, 0) > 255)
                {
                    result = result.Substring(1);
                }
                array = null;
            }
            catch
            {
                result = string.Empty;
            }
            finally
            {
                try
                {
                    streamWriter.Close();
                    memoryStream.Close();
                    streamWriter = null;
                    memoryStream = null;
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Builds SourceData with SourceType BPE and a BPE element holding PngId, SubProId, ActId,
        /// VersionId, PngInsId, InsId and a Locations/OLEDB/ConnectionString node. The XML is
        /// returned as a string.
        /// </summary>
        public static string GenerateSourceNode(JalrevikCQ.Definition poDef, int piActId, int piVersionId, int piInsId, string pszDue)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = xmlDocument.CreateElement("SourceData");
            xmlNode.AppendChild(xmlDocument.CreateElement("SourceType")).InnerText = "BPE";
            xmlNode.AppendChild(xmlDocument.CreateElement("BPE"));
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("PngId")).InnerText = poDef.PngId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("SubProId")).InnerText = poDef.SubProId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("ActId")).InnerText = piActId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("VersionId")).InnerText = piVersionId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("PngInsId")).InnerText = poDef.PngInsId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("InsId")).InnerText = piInsId.ToString();
            xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.CreateElement("Locations"));
            xmlNode.SelectSingleNode("BPE/Locations").AppendChild(xmlDocument.CreateElement("Type")).InnerText = "OLEDB";
            xmlNode.SelectSingleNode("BPE/Locations").AppendChild(xmlDocument.CreateElement("OLEDB"));
            // The connection string comes from a COM component created by ProgID at run time; if no
            // class carries that ProgID, CreateObject throws.
            object obj = Microsoft.VisualBasic.Interaction.CreateObject("JalrevikCnnManager.Engine");
            // The COM method is invoked late-bound by name and receives the enum member's name as
            // its only argument. Its result is turned into text with ToString.
            string value = obj.GetType().InvokeMember("GetCnnString", BindingFlags.InvokeMethod, null, obj, new object[]
            {
                EService.JALREVIK.ToString()
            }).ToString();
            obj = null;
            xmlNode.SelectSingleNode("BPE/Locations/OLEDB").AppendChild(xmlDocument.CreateElement("ConnectionString")).InnerText = value;
            try
            {
                // A null pszDue also passes this test; LoadXml then throws and the catch skips the
                // optional node. Any unparsable text likewise leaves the BPE element without it.
                if (pszDue != string.Empty)
                {
                    XmlDocument xmlDocument2 = new XmlDocument();
                    xmlDocument2.LoadXml(pszDue);
                    // The parsed root is imported into xmlDocument because nodes cannot be
                    // appended across documents. The import is deep, so all its children come
                    // along.
                    xmlNode.SelectSingleNode("BPE").AppendChild(xmlDocument.ImportNode(xmlDocument2.DocumentElement.Clone(), true));
                }
            }
            catch
            {
            }
            // The root is attached only after all children are built; the relative
            // SelectSingleNode paths above work on the detached element.
            xmlDocument.AppendChild(xmlNode);
            return xmlDocument.OuterXml;
        }
    }
}
