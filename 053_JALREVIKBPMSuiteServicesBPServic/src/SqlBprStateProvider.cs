using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Entities;

#pragma warning disable 1591

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// 	SqlBprStateProvider class.
	/// 	</summary>
	[
		System.ComponentModel.DataObject,
		System.CLSCompliant(true)
	]
	public class SqlBprStateProvider : SqlBprStateProviderBase
	{

		/// <summary>
		/// SqlBprStateProvider constructor.
		/// </summary>
		/// <param name="connectionString">A string that contains the connection string to be used by the data object.</param>
		/// <param name="useStoredProcedure">Should we use Stored Procedures.</param>
		/// <param name="providerInvariantName">Name of the provider 
		///	<list type="bullet">
		///		<listheader>
		///			<description>Options:</description>
		///		</listheader>
		///		<item>
		///			<description>System.Data.SqlClient</description>
		///		</item>
		///		<item>
		///			<description>Oracle.DataAccess.Client</description>
		///		</item>
		///		<item>
		///			<description>System.Data.OleDb</description>
		///		</item>
		///		<item>
		///			<description>System.Data.OracleClient</description>
		///		</item>
		///	</list>
		/// </param>
		public SqlBprStateProvider
		(
			string connectionString,
			bool useStoredProcedure,
			string providerInvariantName
		)
			: base(connectionString, useStoredProcedure, providerInvariantName) {}
	}
}
