using System;
using System.ComponentModel;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the Sql implementation of the SqlBprInstAttributesProviderBase.
	/// </summary>
	[DataObject]
	[CLSCompliant(true)]
	public class SqlBprInstAttributesProvider : SqlBprInstAttributesProviderBase
	{		
		/// <summary>
		/// Creates a new <see cref="SqlBprInstAttributesProvider"/> instance.
		/// </summary>
        /// <param name="connectionString">The name of connection string setting in the application's configuration file.</param>
        /// <param name="useStoredProcedure">Whether we use a stored procedure to save, update and delete data.</param>
        /// <param name="providerInvariantName">The provider name (System.Data.SqlClient or System.Data.OleDb).</param>
		public SqlBprInstAttributesProvider(string connectionString, bool useStoredProcedure, string providerInvariantName) : base (connectionString, useStoredProcedure, providerInvariantName){}
		
	}
}
