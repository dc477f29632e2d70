using System;
using System.IO;
using System.Xml.Serialization;

namespace Elrevio.LorneZa.Helpers.Serialization
{
    /// <summary>Objects to and from XmlSerializer text.</summary>
    public static class SerializationHelper
    {
        /// <summary>The object's XmlSerializer text (UTF-16 declaration), e.g. "&lt;string&gt;x&lt;/string&gt;" for a string.</summary>
        public static string Serialize(object poObject)
        {
            XmlSerializer oSerializer = new XmlSerializer(poObject.GetType());
            using (StringWriter oWriter = new StringWriter())
            {
                oSerializer.Serialize(oWriter, poObject);
                return oWriter.ToString();
            }
        }

        /// <summary>An object of the type from its XmlSerializer text in bytes (encoding read from the bytes).</summary>
        public static object Deserialize(byte[] pbyData, Type pType)
        {
            using (MemoryStream oStream = new MemoryStream(pbyData))
            {
                return new XmlSerializer(pType).Deserialize(oStream);
            }
        }
    }
}
