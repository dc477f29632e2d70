#region Using Directives
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web.Configuration;

using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
#endregion

#pragma warning disable 1591

namespace JALREVIK.BPMSuite.Services.BPService.Data
{	
	///<summary>
	/// This class is used to construct a DataRepository instance by providing a specific connection.
	/// </summary>
	[System.CLSCompliant(true)]
	public sealed class DataRepository
	{
		#region Constructors
		
		// singleton pattern
		private DataRepository()
		{
		}
		#endregion
		
		#region LoadProvider
		
		/// <summary>
		/// Loads a specific provider.
		/// </summary>
		public static void LoadProvider(NetTiersProvider provider)
		{
			// This overload never replaces an existing default. The provider becomes the default
			// only if none has been set yet.
			LoadProvider(provider, false);
		}
		
		/// <summary>
		/// Loads a specific provider.
		/// </summary>
		public static void LoadProvider(NetTiersProvider provider, bool setAsDefault)
		{
			// A null provider is rejected before any shared state is touched, so a failed call
			// leaves the collection and the default unchanged.
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}
			
			// Load Providers
			if (_providers == null)
			{
				lock (SyncRoot)
				{
					if (_providers == null)
					{
						_providers = new NetTiersProviderCollection();
					}
				}
			}
			
			// A provider whose name is already in the collection is not added again, so the first
			// instance registered under a name stays there. The default below is still taken from
			// the argument, so with setAsDefault the default can be an instance the collection
			// does not hold.
			if (_providers[provider.Name] == null)
			{
				lock ( _providers.SyncRoot )
				{
					_providers.Add(provider);
				}
			}
			
			// The first provider ever loaded becomes the default even without setAsDefault, and a
			// later one replaces it only when setAsDefault is true. The test is repeated inside
			// the lock so that two first callers cannot both assign.
			if ((_provider == null) || setAsDefault)
			{
				lock (SyncRoot)
				{
					if ((_provider == null) || setAsDefault)
					{
						_provider = provider;
					}
				}
			}
		}
		#endregion
		
		#region LoadProviders

		// Load Providers
		private static void LoadProviders()
		{
			// Configuration is read only while no default provider exists. Once LoadProvider has
			// set one, this returns at once. The providers listed in configuration are then never
			// instantiated, and the collection holds only the providers loaded by hand.
			if (_provider == null)
			{
				lock (SyncRoot)
				{
					if (_provider == null)
					{
						// A fresh collection replaces any earlier one. After a failed attempt the
						// default is still null, so the next access repeats the whole load and
						// rebuilds the collection.
						_providers = new NetTiersProviderCollection();
						// Every type listed in the configuration's providers must derive from
						// NetTiersProvider. Each one is created and initialized from its
						// configured parameters.
						System.Web.Configuration.ProvidersHelper.InstantiateProviders(NetTiersSection.Providers, _providers, typeof(BPService.Data.Bases.NetTiersProvider));
						// The collection's indexer returns null for an unknown name rather than
						// throwing, hence the check below.
						_provider = _providers[NetTiersSection.DefaultProvider];
						
						// If the configured default name matches no instantiated provider, the
						// default stays null. Every later access then throws again until the
						// configuration is corrected or a provider is loaded by hand.
						if (_provider == null)
						{
							throw new System.Configuration.Provider.ProviderException("Unable to load default Provider");
						}

					}
				}
			}
		}
		#endregion
		
		#region Properties
	
		/// <summary>
		/// Gets the current provider.
		/// </summary>
		public static NetTiersProvider Provider
		{
			get 
			{
				// The first access loads from configuration unless a provider was already loaded
				// by hand. It throws ProviderException if the configured default cannot be found.
				LoadProviders();
				return _provider;
			}
		}
		
		/// <summary>
		/// Gets the provider collection.
		/// </summary>
		public static NetTiersProviderCollection Providers
		{
			get 
			{
				// After a configuration load this holds every configured provider; after
				// LoadProvider it holds only the providers loaded that way.
				LoadProviders();
				return _providers;
			}
		}

		/// <summary>
		/// Transaction to handle multiple calls separetly from another service.
		/// </summary>
		public TransactionManager CreateTransaction()
		{
			return _provider.CreateTransaction();
		}

		/// <summary>
		/// Exposes the native NetTiers configuration section.
		/// </summary>		
		public static NetTiersServiceSection NetTiersSection
		{
			get
			{
				// The configured netTiersService section is read once and kept, so the parameters
				// that a ConnectionProvider sets on its providers stay. Without one an empty
				// section is used.
				if (_section == null)
				{
					_section = ConfigurationManager.GetSection("netTiersService") as NetTiersServiceSection ?? new NetTiersServiceSection();
				}
				return _section;
			}
		}
		
		/// <summary>
		/// Exposes the ConnectionString section of the native configuration for the web application.
		/// </summary>	
        public static ConnectionStringSettingsCollection ConnectionStrings
        {
            get
            {
                // Connection strings are read from the application's web configuration on every
                // access.
                return WebConfigurationManager.ConnectionStrings;
            }
        }

		/// <summary>
		/// These are volatile so that the unlocked null checks in the double-checked loads see a
		/// fully published reference written by another thread.
		/// </summary>
		private static volatile NetTiersProvider _provider;
		private static volatile NetTiersProviderCollection _providers;
		private static volatile NetTiersServiceSection _section;
		/// <summary>
		/// One lock is shared by the static loaders, every ConnectionProvider and the connection
		/// dictionary. This keeps a ConnectionProvider that edits provider parameters from
		/// overlapping the default load or another ConnectionProvider.
		/// </summary>
		private static object SyncRoot = new object ();
		
		/// <summary>
		/// Class to create new connection by specifing connectionStringName.
		/// </summary>
		public sealed class ConnectionProvider
		{
			#region Variables
			private NetTiersProvider _provider;
			private NetTiersProviderCollection _providers;
			private string _connectionStringName;
			private string _connectionString;
			#endregion
						
			#region Constructors
			
			/// <summary>
			/// Constructs the ConnectionProvider object and specify the new connectionStringName.
			/// </summary>
			/// <param name="connectionStringName">The connection string name to used.</param>
			public ConnectionProvider(string connectionStringName)
			{
				// Only the name is kept, so any connectionString parameter in the configuration is
				// removed when this instance loads its providers.
				_connectionStringName = connectionStringName;
			}
			
			/// <summary>
			/// Constructs the ConnectionProvider object and specify the new connectionStringName and connectionString.
			/// </summary>
			/// <param name="connectionStringName">The connection string name to used.</param>
			/// <param name="connectionString">The connection string to used.</param>
			public ConnectionProvider(string connectionStringName, string connectionString)
			{
				// A null or empty connectionString behaves like the name-only constructor, and the
				// configured connection string name is then used alone.
				_connectionString = connectionString;
				_connectionStringName = connectionStringName;
			}
			
			#endregion Constructors
			
			#region Properties
			
			/// <summary>
			/// Gets the current provider.
			/// </summary>
			public NetTiersProvider Provider
			{
				get 
				{
					LoadProviders();
					return _provider;
				}
			}
		
			/// <summary>
			/// Gets the provider collection.
			/// </summary>
			public NetTiersProviderCollection Providers
			{
				get 
				{
					LoadProviders();
					return _providers;
				}
			}
			#endregion properties
			
			#region LoadProviders
			// Load Providers
			private void LoadProviders()
			{
				// Loads the shared default first, so a configuration without a valid default
				// provider throws ProviderException here before this connection's providers are
				// built.
				DataRepository.LoadProviders();
				
				// Providers are built once per ConnectionProvider instance and kept for its
				// lifetime. A connection replaced through AddConnection gets a new instance, which
				// loads again.
				if (_providers == null)
				{
					lock (DataRepository.SyncRoot)
					{
						if (_providers == null)
						{
							// The provider entries get their connectionStringName parameter set
							// before InstantiateProviders runs below.
							for (int i = 0; i < DataRepository.NetTiersSection.Providers.Count; i++)
							{
								DataRepository.NetTiersSection.Providers[i].Parameters["connectionStringName"] = _connectionStringName;
								// The old connection string is removed every time and put back
								// only when this instance has a non-empty one. Without the
								// removal, a ConnectionProvider built from a name alone would keep
								// the literal string written by an earlier ConnectionProvider.
								DataRepository.NetTiersSection.Providers[i].Parameters.Remove("connectionString");
								
								if (!String.IsNullOrEmpty(_connectionString))
								{
									DataRepository.NetTiersSection.Providers[i].Parameters["connectionString"] = _connectionString;
								}
							}

							_providers = new NetTiersProviderCollection();
							System.Web.Configuration.ProvidersHelper.InstantiateProviders(DataRepository.NetTiersSection.Providers, _providers, typeof(BPService.Data.Bases.NetTiersProvider));
							// Unlike the static loader, an unknown default name raises no error
							// here and Provider returns null for this connection. The collection
							// is already set, so the load is not retried.
							_provider = _providers[DataRepository.NetTiersSection.DefaultProvider];
						}
					}
				}
			}
			#endregion LoadProviders
		}
		
		/// <summary>
		/// Exposes the ConnectionString section of the native configuration for each ConnectionProvider.
		/// </summary>	
		public static Dictionary<string, ConnectionProvider> Connections
		{
			get
			{	
				if (_connections == null)
				{
					lock (DataRepository.SyncRoot)
					{
						if (_connections == null)
						{
							_connections = new Dictionary<string, ConnectionProvider>();
							// There is one entry per connection string in the web configuration,
							// keyed by its name. No provider is instantiated until that entry's
							// Provider or Providers is first read.
							foreach( ConnectionStringSettings connection in ConnectionStrings)
							{
								_connections.Add(connection.Name, new ConnectionProvider(connection.Name));
							}
						}
					}
				}
				
				return _connections;
			}
		}
		
		/// <summary>
		/// Adds a new customized connection.
		/// </summary>
		public static void AddConnection(string connectionStringName, string connectionString)
		{
			lock (DataRepository.SyncRoot)
			{
				// Removing first lets an existing name be replaced without the ArgumentException
				// that Dictionary.Add throws on a duplicate key, and Remove just returns false
				// when the name is absent. The Connections getter takes the same lock, which is
				// reentrant for this thread. A null name throws ArgumentNullException.
				Connections.Remove(connectionStringName);
				// The new ConnectionProvider has no providers yet; they are created on its first
				// Provider or Providers access. Code still holding the previous instance keeps
				// that instance's providers.
				ConnectionProvider connection = new ConnectionProvider(connectionStringName, connectionString);
				Connections.Add(connectionStringName, connection);
			}
		}
		
		private static Dictionary<string, ConnectionProvider> _connections;
		#endregion
	
		#region Bpe_ins_stateProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BpeInsStateProviderBase BpeInsStateProvider
		{
			get 
			{
				// Every store property below follows this pattern: make sure the default provider
				// is loaded, then return that provider's store. They always use the default
				// provider, and a store for a named connection is reached through
				// Connections[name].Provider instead. Each throws ProviderException when no
				// default can be loaded.
				LoadProviders();
				return _provider.BpeInsStateProvider;
			}
		}
		#endregion

		#region Bpr_Logs_ActivityProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprLogsActivityProviderBase BprLogsActivityProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprLogsActivityProvider;
			}
		}
		#endregion

		#region Bpr_Package_RepositoryProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprPackageRepositoryProviderBase BprPackageRepositoryProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprPackageRepositoryProvider;
			}
		}
		#endregion

		#region Bpr_StateProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprStateProviderBase BprStateProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprStateProvider;
			}
		}
		#endregion

		#region Bpr_Sub_ProcessProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprSubProcessProviderBase BprSubProcessProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprSubProcessProvider;
			}
		}
		#endregion

		#region Bpr_Inst_Sub_Pro_StateProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprInstSubProStateProviderBase BprInstSubProStateProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprInstSubProStateProvider;
			}
		}
		#endregion

		#region Bpr_Inst_Sub_Pro_ActivityProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprInstSubProActivityProviderBase BprInstSubProActivityProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprInstSubProActivityProvider;
			}
		}
		#endregion

		#region Bpr_ActivityProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprActivityProviderBase BprActivityProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprActivityProvider;
			}
		}
		#endregion

		#region Bpr_Business_ProcessProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprBusinessProcessProviderBase BprBusinessProcessProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprBusinessProcessProvider;
			}
		}
		#endregion

		#region Bpr_InstancesProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprInstancesProviderBase BprInstancesProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprInstancesProvider;
			}
		}
		#endregion

		#region BPR_INST_ATTRIBUTESProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprInstAttributesProviderBase BprInstAttributesProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprInstAttributesProvider;
			}
		}
		#endregion

		#region Jalrevik_CQ_FaileDsProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static JalrevikCqFailedsProviderBase JalrevikCqFailedsProvider
		{
			get 
			{
				LoadProviders();
				return _provider.JalrevikCqFailedsProvider;
			}
		}
		#endregion

		#region BPR_TRX_IDSEEDProvider	
			
		/// <summary>
		/// Provides direct access to the configured provider class implementation.
		/// <remarks>
		/// This implementation is specific to the architecture of the application, and is used in generated methods below.
		/// </remarks>
		/// </summary>
		public static BprTrxIdSeedProviderBase BprTrxIdSeedProvider
		{
			get 
			{
				LoadProviders();
				return _provider.BprTrxIdSeedProvider;
			}
		}
		#endregion

	}
	
	#region BpeInsStateFilters

	/// <summary>
	/// Represents a set of BpeInsState filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BpeInsStateFilters : BpeInsStateFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BpeInsStateFilters class. 
		/// </summary>
		public BpeInsStateFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BpeInsStateFilters class. 
		/// </summary>
		public BpeInsStateFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BpeInsStateFilters class. 
		/// </summary>
		public BpeInsStateFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BpeInsStateQuery
	
	/// <summary>
	/// Represents a BpeInsState query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BpeInsStateQuery : BpeInsStateParameterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// The query types only forward to their parameter builder base, passing ignoreCase and
		/// useAnd through unchanged. The same holds for every Query class below.
		/// </summary>
		public BpeInsStateQuery() : base() {}
		public BpeInsStateQuery(bool ignoreCase) : base(ignoreCase) {}
		public BpeInsStateQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprLogsActivityFilters

	/// <summary>
	/// Represents a set of BPR_LOGS_ACTIVITY filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprLogsActivityFilters : BprLogsActivityFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprLogsActivityFilters class. 
		/// </summary>
		public BprLogsActivityFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprLogsActivityFilters class. 
		/// </summary>
		public BprLogsActivityFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprLogsActivityFilters class. 
		/// </summary>
		public BprLogsActivityFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprLogsActivityQuery
	
	/// <summary>
	/// Represents a BPR_LOGS_ACTIVITY query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprLogsActivityQuery : BprLogsActivityParameterBuilder
	{
		#region Constructors
		
		public BprLogsActivityQuery() : base() {}
		public BprLogsActivityQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprLogsActivityQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprPackageRepositoryFilters

	/// <summary>
	/// Represents a set of BPR_PACKAGE_REPOSITORY filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprPackageRepositoryFilters : BprPackageRepositoryFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprPackageRepositoryFilters class. 
		/// </summary>
		public BprPackageRepositoryFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprPackageRepositoryFilters class. 
		/// </summary>
		public BprPackageRepositoryFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprPackageRepositoryFilters class. 
		/// </summary>
		public BprPackageRepositoryFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprPackageRepositoryQuery
	
	/// <summary>
	/// Represents a BPR_PACKAGE_REPOSITORY query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprPackageRepositoryQuery : BprPackageRepositoryParameterBuilder
	{
		#region Constructors
		
		public BprPackageRepositoryQuery() : base() {}
		public BprPackageRepositoryQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprPackageRepositoryQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprStateFilters

	/// <summary>
	/// Represents a set of BPR_STATE filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprStateFilters : BprStateFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprStateFilters class. 
		/// </summary>
		public BprStateFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprStateFilters class. 
		/// </summary>
		public BprStateFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprStateFilters class. 
		/// </summary>
		public BprStateFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprStateQuery
	
	/// <summary>
	/// Represents a BPR_STATE query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprStateQuery : BprStateParameterBuilder
	{
		#region Constructors
		
		public BprStateQuery() : base() {}
		public BprStateQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprStateQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprSubProcessFilters

	/// <summary>
	/// Represents a set of BPR_SUB_PROCESS filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprSubProcessFilters : BprSubProcessFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprSubProcessFilters class. 
		/// </summary>
		public BprSubProcessFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprSubProcessFilters class. 
		/// </summary>
		public BprSubProcessFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprSubProcessFilters class. 
		/// </summary>
		public BprSubProcessFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprSubProcessQuery
	
	/// <summary>
	/// Represents a BPR_SUB_PROCESS query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprSubProcessQuery : BprSubProcessParameterBuilder
	{
		#region Constructors
		
		public BprSubProcessQuery() : base() {}
		public BprSubProcessQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprSubProcessQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprInstSubProStateFilters

	/// <summary>
	/// Represents a set of BPR_INST_SUB_PRO_STATE filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprInstSubProStateFilters : BprInstSubProStateFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprInstSubProStateFilters class. 
		/// </summary>
		public BprInstSubProStateFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprInstSubProStateFilters class. 
		/// </summary>
		public BprInstSubProStateFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprInstSubProStateFilters class. 
		/// </summary>
		public BprInstSubProStateFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprInstSubProStateQuery
	
	/// <summary>
	/// Represents a BPR_INST_SUB_PRO_STATE query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprInstSubProStateQuery : BprInstSubProStateParameterBuilder
	{
		#region Constructors
		
		public BprInstSubProStateQuery() : base() {}
		public BprInstSubProStateQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprInstSubProStateQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprInstSubProActivityFilters

	/// <summary>
	/// Represents a set of BPR_INST_SUB_PRO_ACTIVITY filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprInstSubProActivityFilters : BprInstSubProActivityFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprInstSubProActivityFilters class. 
		/// </summary>
		public BprInstSubProActivityFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprInstSubProActivityFilters class. 
		/// </summary>
		public BprInstSubProActivityFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprInstSubProActivityFilters class. 
		/// </summary>
		public BprInstSubProActivityFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprInstSubProActivityQuery
	
	/// <summary>
	/// Represents a BPR_INST_SUB_PRO_ACTIVITY query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprInstSubProActivityQuery : BprInstSubProActivityParameterBuilder
	{
		#region Constructors
		
		public BprInstSubProActivityQuery() : base() {}
		public BprInstSubProActivityQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprInstSubProActivityQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprActivityFilters

	/// <summary>
	/// Represents a set of BPR_ACTIVITY filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprActivityFilters : BprActivityFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprActivityFilters class. 
		/// </summary>
		public BprActivityFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprActivityFilters class. 
		/// </summary>
		public BprActivityFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprActivityFilters class. 
		/// </summary>
		public BprActivityFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprActivityQuery
	
	/// <summary>
	/// Represents a BPR_ACTIVITY query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprActivityQuery : BprActivityParameterBuilder
	{
		#region Constructors
		
		public BprActivityQuery() : base() {}
		public BprActivityQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprActivityQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprBusinessProcessFilters

	/// <summary>
	/// Represents a set of BPR_BUSINESS_PROCESS filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprBusinessProcessFilters : BprBusinessProcessFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprBusinessProcessFilters class. 
		/// </summary>
		public BprBusinessProcessFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprBusinessProcessFilters class. 
		/// </summary>
		public BprBusinessProcessFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprBusinessProcessFilters class. 
		/// </summary>
		public BprBusinessProcessFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprBusinessProcessQuery
	
	/// <summary>
	/// Represents a BPR_BUSINESS_PROCESS query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprBusinessProcessQuery : BprBusinessProcessParameterBuilder
	{
		#region Constructors
		
		public BprBusinessProcessQuery() : base() {}
		public BprBusinessProcessQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprBusinessProcessQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprInstancesFilters

	/// <summary>
	/// Represents a set of BPR_INSTANCES filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprInstancesFilters : BprInstancesFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprInstancesFilters class. 
		/// </summary>
		public BprInstancesFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprInstancesFilters class. 
		/// </summary>
		public BprInstancesFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprInstancesFilters class. 
		/// </summary>
		public BprInstancesFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprInstancesQuery
	
	/// <summary>
	/// Represents a BPR_INSTANCES query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprInstancesQuery : BprInstancesParameterBuilder
	{
		#region Constructors
		
		public BprInstancesQuery() : base() {}
		public BprInstancesQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprInstancesQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region BprInstAttributesFilters

	/// <summary>
	/// Represents a set of BPR_INST_ATTRIBUTES filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class BprInstAttributesFilters : BprInstAttributesFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the BprInstAttributesFilters class. 
		/// </summary>
		public BprInstAttributesFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the BprInstAttributesFilters class. 
		/// </summary>
		public BprInstAttributesFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the BprInstAttributesFilters class. 
		/// </summary>
		public BprInstAttributesFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region BprInstAttributesQuery
	
	/// <summary>
	/// Represents a BPR_INST_ATTRIBUTES query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class BprInstAttributesQuery : BprInstAttributesParameterBuilder
	{
		#region Constructors
		
		public BprInstAttributesQuery() : base() {}
		public BprInstAttributesQuery(bool ignoreCase) : base(ignoreCase) {}
		public BprInstAttributesQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
	
	#region JalrevikCqFailedsFilters

	/// <summary>
	/// Represents a set of JALREVIK_CQ_FAILED filters.
	/// </summary>		
	[System.CLSCompliant(true)]
	public class JalrevikCqFailedsFilters : JalrevikCqFailedsFilterBuilder
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the JalrevikCqFailedsFilters class. 
		/// </summary>
		public JalrevikCqFailedsFilters() : base() {}
		/// <summary>
		/// Initializes a new instance of the JalrevikCqFailedsFilters class. 
		/// </summary>
		public JalrevikCqFailedsFilters(bool ignoreCase) : base(ignoreCase) {}
		/// <summary>
		/// Initializes a new instance of the JalrevikCqFailedsFilters class. 
		/// </summary>
		public JalrevikCqFailedsFilters(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion

	}
		
	#endregion
	
	#region JalrevikCqFailedsQuery
	
	/// <summary>
	/// Represents a JALREVIK_CQ_FAILED query.
	/// </summary>
	[System.CLSCompliant(true)]
	public class JalrevikCqFailedsQuery : JalrevikCqFailedsParameterBuilder
	{
		#region Constructors
		
		public JalrevikCqFailedsQuery() : base() {}
		public JalrevikCqFailedsQuery(bool ignoreCase) : base(ignoreCase) {}
		public JalrevikCqFailedsQuery(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) {}
		#endregion
	}
	#endregion
		
}
