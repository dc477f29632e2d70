using System.Configuration;
using System.Text;

namespace CodeGenerator.Back.Common
{
    public static class Common
    {
        /// <summary>
        /// A C# identifier from a name: letters, digits and '_' are kept, everything else dropped;
        /// a leading digit gets a '_' before it.
        /// </summary>
        public static string MakeValidIdentifierName(string pszName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in pszName ?? string.Empty)
                if (char.IsLetterOrDigit(c) || c == '_')
                    sb.Append(c);
            if (sb.Length > 0 && char.IsDigit(sb[0]))
                sb.Insert(0, '_');
            return sb.ToString();
        }
    }

    /// <summary>
    /// Configuration section "DBTypesMapping": &lt;DBTypes&gt;&lt;add name="int" targetType="int" nullableToken="?" /&gt;...
    /// maps SQL type names to the .NET types the generated code declares.
    /// </summary>
    public class DBTypesMappingSection : ConfigurationSection
    {
        [ConfigurationProperty("DBTypes")]
        [ConfigurationCollection(typeof(DBTypeElement))]
        public DBTypeElementCollection DBTypes
        {
            get { return (DBTypeElementCollection)this["DBTypes"]; }
        }
    }

    public class DBTypeElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new DBTypeElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((DBTypeElement)element).Name;
        }
    }

    public class DBTypeElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        [ConfigurationProperty("targetType", IsRequired = true)]
        public string TargetType
        {
            get { return (string)this["targetType"]; }
        }

        [ConfigurationProperty("nullableToken", DefaultValue = "")]
        public string NullableToken
        {
            get { return (string)this["nullableToken"]; }
        }
    }
}
