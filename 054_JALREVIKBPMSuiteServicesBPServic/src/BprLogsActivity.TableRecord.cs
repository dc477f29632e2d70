using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	/// <summary>
	/// Represents a record of the 'dbo.Bpr_logs_activity' table.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class BprLogsActivity : BprLogsActivityBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprLogsActivity"/> class.
		/// </summary>
		public BprLogsActivity()
		{
			// nothing here...
		}
	}
}
