using System;
using JALREVIK.BPMSuite.Services.BPService;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	///	The SqlClient implementation of the <see cref="SqlBprBusinessProcessProviderBase"/> class.
	/// </summary>
	[System.ComponentModel.DataObject]
		[CLSCompliant(true)] 	public class SqlBprBusinessProcessProvider : SqlBprBusinessProcessProviderBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SqlBprBusinessProcessProvider class.
		/// </summary>
		public SqlBprBusinessProcessProvider(string connectionString, bool useStoredProcedure, string providerInvariantName) : base (connectionString, useStoredProcedure, providerInvariantName)
		{
		}

		#endregion
	}
}
