using System.Collections.Specialized;

namespace JALREVIK.BPMSuite.Utils.ConfigurationManager
{
    /// <summary>
    /// Reads the suite's settings from the running program's configuration file: a section path
    /// such as "JalrevikConfigurations/ServicesBAM" names a key/value section of that file.
    /// </summary>
    public class Engine
    {
        public string GetKey(string key, string section)
        {
            NameValueCollection values = System.Configuration.ConfigurationManager.GetSection(section) as NameValueCollection;
            return values == null ? null : values[key];
        }
    }
}
