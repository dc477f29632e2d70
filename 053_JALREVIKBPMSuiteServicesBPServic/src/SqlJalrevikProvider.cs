/*
 * Reads the provider settings in Initialize: a connection string given directly or looked up by
 * name in the configuration's connection strings, a stored-procedure flag and a provider invariant
 * name. Each table property then lazily builds one SqlClient table provider from those three
 * settings and returns that same instance on every later call. Initialize has to run first,
 * because a table provider reads the fields only when it is created and keeps what it got.
 * CreateTransaction reads the connection string on each call.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// The SQL Server data provider of the BPService tables (missing from the first commit): reads its
	/// settings in Initialize and hands out one SqlClient provider per table.
	/// </summary>
	public sealed class SqlJalrevikProvider : NetTiersProvider
	{
		/// <summary>
		/// Static, so all instances of this class share one lock. It is only taken while a cached
		/// table provider is still null, so contention stays at first creation.
		/// </summary>
		private static readonly object syncRoot = new object();
		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;

		private SqlBpeInsStateProvider innerSqlBpeInsStateProvider;
		private SqlBprLogsActivityProvider innerSqlBprLogsActivityProvider;
		private SqlBprPackageRepositoryProvider innerSqlBprPackageRepositoryProvider;
		private SqlBprStateProvider innerSqlBprStateProvider;
		private SqlBprSubProcessProvider innerSqlBprSubProcessProvider;
		private SqlBprInstSubProStateProvider innerSqlBprInstSubProStateProvider;
		private SqlBprInstSubProActivityProvider innerSqlBprInstSubProActivityProvider;
		private SqlBprActivityProvider innerSqlBprActivityProvider;
		private SqlBprBusinessProcessProvider innerSqlBprBusinessProcessProvider;
		private SqlBprInstancesProvider innerSqlBprInstancesProvider;
		private SqlBprInstAttributesProvider innerSqlBprInstAttributesProvider;
		private SqlJalrevikCqFailedsProvider innerSqlJalrevikCqFailedsProvider;
		private SqlBprTrxIdSeedProvider innerSqlBprTrxIdSeedProvider;

		/// <summary>
		/// Settings: connectionString (or connectionStringName of the program's configuration),
		/// useStoredProcedure, providerInvariantName, and those of NetTiersProvider
		/// (enableEntityTracking, entityFactoryType, useEntityFactory).
		/// </summary>
		public override void Initialize(string name, NameValueCollection config)
		{
			// A null collection is rejected before anything is read. A missing name falls back to
			// the class name, so error texts can still name the provider.
			if (config == null)
				throw new ArgumentNullException("config");
			if (string.IsNullOrEmpty(name))
				name = "SqlJalrevikProvider";
			base.Initialize(name, config);

			_connectionString = config["connectionString"];
			// An explicit connectionString wins. connectionStringName is only looked up when it is
			// empty. If that name is empty too, or not in ConfigurationManager.ConnectionStrings,
			// Initialize throws ProviderException.
			if (string.IsNullOrEmpty(_connectionString))
			{
				string cnnName = config["connectionStringName"];
				ConnectionStringSettings cnn = string.IsNullOrEmpty(cnnName) ? null : ConfigurationManager.ConnectionStrings[cnnName];
				if (cnn == null)
					throw new ProviderException("connectionString or connectionStringName must be set for " + name);
				_connectionString = cnn.ConnectionString;
			}
			bool b;
			// A missing, empty or unparsable value gives false. Only "true", in any letter case,
			// turns stored procedures on.
			_useStoredProcedure = bool.TryParse(config["useStoredProcedure"], out b) && b;
			// A missing or empty setting gives "System.Data.SqlClient", so table providers never
			// receive an empty invariant name.
			_providerInvariantName = string.IsNullOrEmpty(config["providerInvariantName"]) ? "System.Data.SqlClient" : config["providerInvariantName"];
		}

		public override TransactionManager CreateTransaction()
		{
			// Each call returns a new TransactionManager on the same connection string the table
			// providers use.
			return new TransactionManager(_connectionString);
		}

		/// <summary>
		/// Double-checked creation. The first null test skips the lock once the cache is filled,
		/// and the second, inside the lock, makes sure only one racing thread runs create. The
		/// field is passed by ref so the helper writes straight into the property's own cache
		/// field.
		/// </summary>
		private T Inner<T>(ref T field, Func<T> create) where T : class
		{
			if (field == null)
			{
				lock (syncRoot)
				{
					if (field == null)
						field = create();
				}
			}
			return field;
		}

		/// <summary>
		/// Every table property follows this pattern. The first get builds the provider with the
		/// settings of that moment, and later gets return that instance even if Initialize runs
		/// again.
		/// </summary>
		public override BpeInsStateProviderBase BpeInsStateProvider
		{
			get { return Inner(ref innerSqlBpeInsStateProvider, () => new SqlBpeInsStateProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprLogsActivityProviderBase BprLogsActivityProvider
		{
			get { return Inner(ref innerSqlBprLogsActivityProvider, () => new SqlBprLogsActivityProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprPackageRepositoryProviderBase BprPackageRepositoryProvider
		{
			get { return Inner(ref innerSqlBprPackageRepositoryProvider, () => new SqlBprPackageRepositoryProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprStateProviderBase BprStateProvider
		{
			get { return Inner(ref innerSqlBprStateProvider, () => new SqlBprStateProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprSubProcessProviderBase BprSubProcessProvider
		{
			get { return Inner(ref innerSqlBprSubProcessProvider, () => new SqlBprSubProcessProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprInstSubProStateProviderBase BprInstSubProStateProvider
		{
			get { return Inner(ref innerSqlBprInstSubProStateProvider, () => new SqlBprInstSubProStateProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprInstSubProActivityProviderBase BprInstSubProActivityProvider
		{
			get { return Inner(ref innerSqlBprInstSubProActivityProvider, () => new SqlBprInstSubProActivityProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprActivityProviderBase BprActivityProvider
		{
			get { return Inner(ref innerSqlBprActivityProvider, () => new SqlBprActivityProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprBusinessProcessProviderBase BprBusinessProcessProvider
		{
			get { return Inner(ref innerSqlBprBusinessProcessProvider, () => new SqlBprBusinessProcessProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprInstancesProviderBase BprInstancesProvider
		{
			get { return Inner(ref innerSqlBprInstancesProvider, () => new SqlBprInstancesProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprInstAttributesProviderBase BprInstAttributesProvider
		{
			get { return Inner(ref innerSqlBprInstAttributesProvider, () => new SqlBprInstAttributesProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override JalrevikCqFailedsProviderBase JalrevikCqFailedsProvider
		{
			get { return Inner(ref innerSqlJalrevikCqFailedsProvider, () => new SqlJalrevikCqFailedsProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}

		public override BprTrxIdSeedProviderBase BprTrxIdSeedProvider
		{
			get { return Inner(ref innerSqlBprTrxIdSeedProvider, () => new SqlBprTrxIdSeedProvider(_connectionString, _useStoredProcedure, _providerInvariantName)); }
		}
	}
}
