/*
 * Holds a schema version constant for the profile rights XML entity types.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Xml.Serialization;
    
    
    public struct Declarations
    {
        
        public const string SchemaVersion = "";
    }
}
