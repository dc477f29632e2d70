#region Using Directives

using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// This class is the base class for any <see cref="BprInstancesProviderBase"/> implementation.
	/// It exposes additional non-standard methods (not auto-generated).
	/// </summary>
	public abstract class BprInstancesProviderBase : BprInstancesProviderBaseCore
	{
	} // end class
} // end namespace
