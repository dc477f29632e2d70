namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// An entity that exposes its primary key.
    /// </summary>
    public interface IEntityId<EntityKey> : IEntity where EntityKey : IEntityKey, new()
    {
        /// <summary> Gets or sets the key of the entity. </summary>
        EntityKey EntityId {get;set;}
    }
}
