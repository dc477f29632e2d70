using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;



namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// Represents a Filter implementation for BprActivity objects.
	///</summary>
	/// <remarks>
	/// It will return a where clause for the SqlCommand query with a search criteria.
	/// </remarks>
	[CLSCompliant(true)]
	public class BprActivityFilterBuilder : SqlFilterBuilder<BprActivityColumn>
	{	
		///<summary>
		/// Creates an instance of the <see cref="BprActivityFilterBuilder"/> class.
		///</summary>
		public BprActivityFilterBuilder() : base() { }
		
		///<summary>
		/// Creates an instance of the <see cref="BprActivityFilterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		public BprActivityFilterBuilder(bool ignoreCase):base(ignoreCase) { }
		
		///<summary>
		/// Creates an instance of the <see cref="BprActivityFilterBuilder"/> class.
		///</summary>
		///<param name="ignoreCase"></param>
		///<param name="useAnd"></param>
		public BprActivityFilterBuilder(bool ignoreCase, bool useAnd):base(ignoreCase, useAnd) { }
	} // end class
} // end namespace
