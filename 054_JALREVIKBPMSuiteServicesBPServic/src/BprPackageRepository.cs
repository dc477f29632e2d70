#region Using Directives

using System;
using System.Xml.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// The data structure representation of the 'BPR_PackageRepository' table.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	
	public class BprPackageRepository : BprPackageRepositoryBase
	{
		#region Singleton Constructors

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BprPackageRepository"/> class.
		/// </summary>
		public BprPackageRepository() {}

		#endregion
	}//End Class

} // end namespace
