namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Indicates the state of an entity. 
    /// </summary>
	public enum EntityState
	{
        /// <summary> Indicates this entity has not changed. </summary>
		Unchanged = 0,

        /// <summary> Indicates this new element was added to the collection. </summary>
		Added = 1,

        /// <summary> Indicates this entity is marked to be modified. </summary>
		Changed = 2,

        /// <summary> Indicates this entity is marked to be deleted. </summary>
		Deleted = 3,
	}
}
