/*
 * Adds the RBT default identifiers and package id, which Configuration.GetServiceConfigRBT fills
 * from the RBT service element.
 */
namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class ConfigurationRBT : ConfigurationBase
    {
        public string DefaultOrgId { get; set; }
        public string DefaultUoId { get; set; }
        public string DefaultPrfId { get; set; }
        public string DefaultUsrId { get; set; }
        public int DefaultPkgId { get; set; }
    }

}
