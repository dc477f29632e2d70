using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	/// <summary>
	/// Represents a record of the 'dbo.Bpr_sub-process' table.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class BprSubProcess : BprSubProcessBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcess"/> class.
		/// </summary>
		public BprSubProcess()
		{
			// nothing here...
		}
	}
}
