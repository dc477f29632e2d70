using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprStateProviderBase"/> implementation.
	/// It exposes methods that manipulate both the current type properties and related type properties of the <see cref="BprState"/> class.
	/// All custom <see cref="BprStateProviderBase"/> should inherit from this class.
	///</summary>
	public abstract class BprStateProviderBase : BprStateProviderBaseCore
	{
	} // end class
} // end namespace
