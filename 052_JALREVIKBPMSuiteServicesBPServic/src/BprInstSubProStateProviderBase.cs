using System.Data.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// The base class for the provider that work with <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> objects.
	///</summary>
	public abstract class BprInstSubProStateProviderBase : BprInstSubProStateProviderBaseCore
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprInstSubProStateProviderBase"/> class.
		/// </summary>
		protected BprInstSubProStateProviderBase() : base() {}
				
		#endregion
	}
}
