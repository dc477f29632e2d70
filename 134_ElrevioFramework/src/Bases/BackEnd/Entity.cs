using System;
using System.IO;
using System.Xml.Serialization;

namespace Elrevio.Framework.Bases.BackEnd
{
    /// <summary>
    /// Base of the business entities (081): an entity is read back from the XML that XmlSerializer
    /// (or DataSet.GetXml with matching root and row names) writes for its type.
    /// </summary>
    [Serializable]
    public class Entity
    {
        /// <summary>
        /// Reads an object of <paramref name="pType"/> from <paramref name="pXml"/>; null or empty
        /// text gives null.
        /// </summary>
        public static object GetObjectFromXml(Type pType, string pXml)
        {
            if (string.IsNullOrEmpty(pXml))
                return null;

            XmlSerializer serializer = new XmlSerializer(pType);
            using (StringReader reader = new StringReader(pXml))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
