using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{		
	///<summary>
	/// This class is the base class for any <see cref="BprPackageRepositoryProviderBase"/> implementation.
	/// It exposes methods that manipulate both the current type properties and related type properties of the <see cref="BprPackageRepository"/> class.
	/// All custom <see cref="BprPackageRepositoryProviderBase"/> should inherit from this class.
	///</summary>
	public abstract class BprPackageRepositoryProviderBase : BprPackageRepositoryProviderBaseCore
	{
    } // end class
} // end namespace
