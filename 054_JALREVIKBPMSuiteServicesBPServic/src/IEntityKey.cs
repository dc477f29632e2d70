namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System.Collections;

    /// <summary>
    /// The primary key of an entity.
    /// </summary>
    public interface IEntityKey
    {
        /// <summary>
        /// Loads the key values from the given dictionary.
        /// </summary>
        void Load(IDictionary values);

        /// <summary>
        /// Returns the key values as a dictionary.
        /// </summary>
        IDictionary ToDictionary();
    }
}
