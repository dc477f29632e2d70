namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	#region using directives

	using System.Data.SqlClient;

	using Microsoft.Practices.EnterpriseLibrary.Data;
	using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
	using Elrevio.LorneZa.Helpers.Data;

	#region JALREVIK.BPMSuite.Services.BPService.Entities

	using JALREVIK.BPMSuite.Services.BPService.Data;
	using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
	
	using JALREVIK.BPMSuite.Services.BPService.Entities;

	
	#endregion

	#endregion

	
	/// <summary>
	/// This class is the base class for any <see cref="BprLogsActivityProviderBase"/> implementation.
	/// It exposes methods to retreive and persist <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity"/> centric objects.
	/// </summary>
	public abstract partial class SqlBprLogsActivityProviderBase : BprLogsActivityProviderBase
	{
		#region Variable Declarations

		/// <summary>
		/// Each provider keeps its own copy of these settings, apart from any other provider built
		/// from the same configuration.
		/// </summary>
		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprLogsActivityProviderBase"/> class.
		/// </summary>
		public SqlBprLogsActivityProviderBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprLogsActivityProviderBase"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="useStoredProcedure">True to use stored procedures, false to use text queries.</param>
		/// <param name="providerInvariantName">Name of the provider invariant.</param>
		public SqlBprLogsActivityProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			// No check is made here; a null or empty connection string is accepted and only fails
			// when a command first opens a connection.
			this._connectionString = connectionString;
			this._useStoredProcedure = useStoredProcedure;
			this._providerInvariantName = providerInvariantName;
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Sets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString
		{
			// A new value is used by later calls that read this field; anything already built from
			// the old value is not changed.
			set { this._connectionString = value; }
			get { return this._connectionString; }
		}

		/// <summary>
		/// Sets a value indicating whether to use stored procedures.
		/// </summary>
		/// <value>
		/// 	<see langword="true"/> if it should use stored procedures; otherwise, <see langword="false"/>.
		/// </value>
		public bool UseStoredProcedure
		{
			// The flag is only stored here; this class never reads it itself.
			set { this._useStoredProcedure = value; }
			get { return this._useStoredProcedure; }
		}

		/// <summary>
		/// Sets the name of the provider invariant.
		/// </summary>
		/// <value>The name of the provider invariant.</value>
		public string ProviderInvariantName
		{
			set { this._providerInvariantName = value; }
			get { return this._providerInvariantName; }
		}

		#endregion
	}//End Class
}
