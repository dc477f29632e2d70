#region Using Directives
using System;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;
using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// The base class for all Entity classes.
	/// </summary>
	[Serializable]
	public abstract class EntityBase : EntityBaseCore
	{
		/// <summary>
		/// This Constructor is inherited 
		/// </summary>
		protected EntityBase()
		{
		}
  	}
}
