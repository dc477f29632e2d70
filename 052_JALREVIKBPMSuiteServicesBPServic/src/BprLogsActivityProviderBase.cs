#region Using directives

using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// This class is the base class for any <see cref="BprLogsActivityProviderBase"/> implementation.
	/// It exposes predefined query and save methods based on the table structure, including cascading methods.
	/// 
	/// In practice, base classes are usually defined for each database table and are inherited by 
	/// corresponding classes that may extend the functionality of the base. 
	/// </summary>	
	public abstract class BprLogsActivityProviderBase : BprLogsActivityProviderBaseCore
	{	
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprLogsActivityProviderBase"/> class.
		/// </summary>
		protected BprLogsActivityProviderBase():base()
		{
		}
		#endregion
	} // end class

} // end namespace
