using System;
using System.Configuration.Provider;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary>
    /// Abstract base class for view providers of the supplied entity type.
    /// </summary>
    [CLSCompliant(true)]
    [Serializable]
	public abstract class EntityViewProviderBase<Entity> : EntityViewProviderBaseCore<Entity> where Entity : new()
	{
		/// <summary>
		/// Protected, so only derived providers can be created; Entity must also have a public
		/// parameterless constructor.
		/// </summary>
		protected EntityViewProviderBase()
		{
			// Does nothing
		}
	}
}
