using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the Custom provider base class for any custom <see cref="BprBusinessProcessProviderBase"/> implementation.
	///</summary>
	public abstract class BprBusinessProcessProviderBase 
		: BprBusinessProcessProviderBaseCore
	{
	} // end class
} // end namespace
