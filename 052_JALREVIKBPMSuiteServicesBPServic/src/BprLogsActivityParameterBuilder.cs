using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;


using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// Represents a ParameterBuilder implementation for BprLogsActivity objects.
	///</summary>
	/// <remarks>
	/// It will creates a parameterized where clause with a given search criteria for the SqlCommand query .
	/// </remarks>
	[CLSCompliant(true)]
	public class BprLogsActivityParameterBuilder : ParameterizedSqlFilterBuilder<BprLogsActivityColumn>
	{
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityParameterBuilder"/> class.
		///</summary>
		public BprLogsActivityParameterBuilder() : base() {}
		
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityParameterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		public BprLogsActivityParameterBuilder(bool ignoreCase):base(ignoreCase) { }
			
		///<summary>
		/// Creates an instance of the <see cref="BprLogsActivityParameterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		///<param name="useAnd"></param>
		public BprLogsActivityParameterBuilder(bool ignoreCase, bool useAnd):base(ignoreCase, useAnd) { }
	} // end class
} // end namespace
