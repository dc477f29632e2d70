namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools
{
    using System.Xml.Serialization;
    /// <summary>
    /// Holds constants shared by the serialized entity types.
    /// </summary>
    public struct Declarations
    {
        /// <summary>
        ///Default XSD version for serialized objects
        ///</summary>
        public const string SchemaVersion = "";
    }
}
