using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	///<summary>
	/// This class is the base class for any <see cref="JalrevikCqFailedsProviderBaseCore"/> implementation.
	/// </summary>
	public abstract class JalrevikCqFailedsProviderBase : JalrevikCqFailedsProviderBaseCore
	{
	}
} // end namespace
