/*
 * Holds the settings shared by the EVD, SCH and RBT configuration types; Configuration's readers
 * fill RefreshTime and InvalidAttemps.
 */
namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class ConfigurationBase
    {
        public string ConnectionString { get; set; }
        public int RefreshTime { get; set; }
        public int InvalidAttemps { get; set; }
        
    }

}
