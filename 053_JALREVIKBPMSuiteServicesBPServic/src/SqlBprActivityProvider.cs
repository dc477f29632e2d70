using System;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// The SqlClient implementation of the <see cref="SqlBprActivityProviderBase"/> class.
	/// </summary>
	///
	[System.ComponentModel.DataObject]
	[CLSCompliant(true)]
	public class SqlBprActivityProvider : SqlBprActivityProviderBase
	{

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprActivityProvider"/> class.
		/// </summary>
		/// <param name="connectionString">The Connection string.</param>
		/// <param name="useStoredProcedure">if set to <c>true</c> [use stored procedure].</param>
		/// <param name="providerInvariantName">Name of the provider invariant.</param>
		public SqlBprActivityProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}

		#endregion
	}
}
