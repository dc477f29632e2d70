using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace BusinessLogic.Common.Helpers
{
    public static class MessagesHelper<T> where T : class
    {
        /// <summary>
        /// A definition blob (UTF-16 XML of T) as the entity; null when it is not one.
        /// </summary>
        public static T GetDefinition(byte[] pDefinition)
        {
            try
            {
                using (StreamReader oReader = new StreamReader(new MemoryStream(pDefinition), Encoding.Unicode))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(oReader);
            }
            catch
            {
                return null;
            }
        }
    }
}
