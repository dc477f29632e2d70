using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprSubProcessProviderBaseCore"/> implementation.
	/// It exposes methods to access all 
	/// the methods and all combinations of custom methods.
	///</summary>
	public abstract class BprSubProcessProviderBase : BprSubProcessProviderBaseCore
	{
	
		#region Constructors
	
		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcessProviderBase"/> class.
		/// </summary>
		protected BprSubProcessProviderBase():base(){}
		
		#endregion

	} // end class
} // end namespace
