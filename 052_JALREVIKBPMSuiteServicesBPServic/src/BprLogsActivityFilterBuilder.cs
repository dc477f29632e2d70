using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;



namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// Represents a Filter implementation for BprLogsActivity objects.
	///</summary>
	/// <remarks>
	/// It will return a where clause for the SqlCommand query with a search criteria.
	/// </remarks>
	[CLSCompliant(true)]
	public class BprLogsActivityFilterBuilder : SqlFilterBuilder<BprLogsActivityColumn>
	{	
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityFilterBuilder"/> class.
		///</summary>
		public BprLogsActivityFilterBuilder() : base() { }
		
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityFilterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		public BprLogsActivityFilterBuilder(bool ignoreCase):base(ignoreCase) { }
		
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityFilterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		///<param name="useAnd"></param>
		public BprLogsActivityFilterBuilder(bool ignoreCase, bool useAnd):base(ignoreCase, useAnd) { }
	} // end class
} // end namespace
