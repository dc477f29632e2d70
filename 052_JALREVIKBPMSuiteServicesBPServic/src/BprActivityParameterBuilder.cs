using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;


using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// Represents a ParameterBuilder implementation for BprActivity objects.
	///</summary>
	/// <remarks>
	/// It will creates a parameterized where clause with a given search criteria for the SqlCommand query .
	/// </remarks>
	[CLSCompliant(true)]
	public class BprActivityParameterBuilder : ParameterizedSqlFilterBuilder<BprActivityColumn>
	{
		///<summary>
		/// Creates an instance of the <see cref="BprActivityParameterBuilder"/> class.
		///</summary>
		public BprActivityParameterBuilder() : base() {}
		
		///<summary>
		/// Creates an instance of the <see cref="BprActivityParameterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		public BprActivityParameterBuilder(bool ignoreCase):base(ignoreCase) { }
			
		///<summary>
		/// Creates an instance of the <see cref="BprActivityParameterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		///<param name="useAnd"></param>
		public BprActivityParameterBuilder(bool ignoreCase, bool useAnd):base(ignoreCase, useAnd) { }
	} // end class
} // end namespace
