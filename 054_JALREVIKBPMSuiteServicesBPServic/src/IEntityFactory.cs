namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Creates entity instances from a type name.
    /// </summary>
    public interface IEntityFactory
    {
        /// <summary>
        /// Creates an entity of the given type, or of the default type.
        /// </summary>
        IEntity CreateEntity(string typeString, Type defaultType);

        /// <summary>
        /// Creates a view entity of the given type, or of the default type.
        /// </summary>
        object CreateViewEntity(string typeString, Type defaultType);

        /// <summary> Gets or sets the assembly the entities are created from. </summary>
        Assembly CurrentEntityAssembly {get;set;}
    }
}
