using System;
using System.Data.SqlClient;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Services.BPService.Entities.Validation;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	/// <summary>
	/// Represents a record of the 'dbo.Bpr_state' table.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class BprState : BprStateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BprState"/> class.
		/// </summary>
		public BprState()
		{
			// nothing here...
		}
	}
}
