/*
 * Converts objects to and from XML text with XmlSerializer, using UTF-8 bytes in a MemoryStream as
 * the intermediate form. Serialization writes to the stream, then decodes its bytes and strips the
 * XML declaration; deserialization encodes the string back to bytes and reads them.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Jalrevik.Forms.BackEnd.BC.Helpers
{
    public static class SerializationHelpers
    {
        private static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);

            // Removes the declaration only in exactly this spelling and casing, so callers get
            // text starting at the root element.
            constructedString = constructedString.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");

            return (constructedString);
        }

        private static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }

        ///<summary>
        /// Serializa un Objeto
        ///</summary>
        ///<param name="obj">Objeto a serializar</param>
        ///<returns>Codigo XML del Objeto</returns>
        public static string SerializeObject<T>(T obj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(T));
                XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, UTF8Encoding.UTF8);
                xs.Serialize(xmlTextWriter, obj);
                return UTF8ByteArrayToString(((MemoryStream)(xmlTextWriter.BaseStream)).ToArray());
            }
            catch (Exception ex)
            {
                // On failure the exception message is returned instead of XML, and both come back
                // as a plain string.
                return ex.Message;
            }
        }

        public static T DeserializeObject<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, UTF8Encoding.UTF8);
            // Reads straight from the byte stream; text that is not valid XML for T makes
            // Deserialize throw InvalidOperationException.
            return (T)serializer.Deserialize(memoryStream);
        }
    }
}
