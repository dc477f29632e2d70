using System;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// This type supports the framework infrastructure and is not intended to be used directly from your code.
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	public class BprBusinessProcess : BprBusinessProcessBase
	{
		#region Constructors
		
		///<summary>
		/// Initializes a new instance of the <see cref="BprBusinessProcess"/> class.
		///<para/> 
		/// </summary>
		public BprBusinessProcess() : base()
        {                        
        }
		#endregion
	}
}
