using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Provider;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
    /// <summary> How a fill treats an entity that is already tracked with changes. </summary>
    public enum LoadPolicy
    {
        /// <summary> Tracked entities with changes keep them. </summary>
        PreserveChanges,
        /// <summary> Tracked entities are overwritten with the database values. </summary>
        DiscardChanges
    }

    /// <summary>
    /// The data provider: its settings and one entity provider per table.
    /// </summary>
    public abstract class NetTiersProvider : ProviderBase
    {
        private bool _enableEntityTracking;
        private bool _useEntityFactory = true;
        private Type _entityCreationalFactoryType;
        private LoadPolicy _currentLoadPolicy = LoadPolicy.DiscardChanges;

        /// <summary> Whether fills reuse the tracked instance of a row. </summary>
        public virtual bool EnableEntityTracking
        {
            get { return _enableEntityTracking; }
            set { _enableEntityTracking = value; }
        }

        /// <summary> Whether fills create entities through <see cref="EntityCreationalFactoryType"/>. </summary>
        public virtual bool UseEntityFactory
        {
            get { return _useEntityFactory; }
            set { _useEntityFactory = value; }
        }

        /// <summary> The IEntityFactory type named by the entityFactoryType setting. </summary>
        public virtual Type EntityCreationalFactoryType
        {
            get { return _entityCreationalFactoryType; }
            set { _entityCreationalFactoryType = value; }
        }

        public virtual LoadPolicy CurrentLoadPolicy
        {
            get { return _currentLoadPolicy; }
            set { _currentLoadPolicy = value; }
        }

        /// <summary> Reads the settings common to every provider (names as in the service's configuration). </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            if (config == null)
                throw new ArgumentNullException("config");
            base.Initialize(name, config);
            bool b;
            if (bool.TryParse(config["enableEntityTracking"], out b)) _enableEntityTracking = b;
            if (bool.TryParse(config["useEntityFactory"], out b)) _useEntityFactory = b;
            string factory = config["entityFactoryType"];
            if (!string.IsNullOrEmpty(factory))
            {
                Type t = Type.GetType(factory, false);
                if (t == null)
                {
                    // A type name without assembly: look in the entities' assembly.
                    t = typeof(Entities.EntityFactory).Assembly.GetType(factory, false);
                }
                if (t == null)
                    throw new ProviderException("Unable to load the entity factory type " + factory);
                _entityCreationalFactoryType = t;
            }
        }

        /// <summary> A transaction on this provider's database. </summary>
        public abstract TransactionManager CreateTransaction();

        public abstract BpeInsStateProviderBase BpeInsStateProvider { get; }
        public abstract BprLogsActivityProviderBase BprLogsActivityProvider { get; }
        public abstract BprPackageRepositoryProviderBase BprPackageRepositoryProvider { get; }
        public abstract BprStateProviderBase BprStateProvider { get; }
        public abstract BprSubProcessProviderBase BprSubProcessProvider { get; }
        public abstract BprInstSubProStateProviderBase BprInstSubProStateProvider { get; }
        public abstract BprInstSubProActivityProviderBase BprInstSubProActivityProvider { get; }
        public abstract BprActivityProviderBase BprActivityProvider { get; }
        public abstract BprBusinessProcessProviderBase BprBusinessProcessProvider { get; }
        public abstract BprInstancesProviderBase BprInstancesProvider { get; }
        public abstract BprInstAttributesProviderBase BprInstAttributesProvider { get; }
        public abstract JalrevikCqFailedsProviderBase JalrevikCqFailedsProvider { get; }
        public abstract BprTrxIdSeedProviderBase BprTrxIdSeedProvider { get; }
    }

    /// <summary> The loaded providers by name. </summary>
    public class NetTiersProviderCollection : ProviderCollection
    {
        public new NetTiersProvider this[string name]
        {
            get { return (NetTiersProvider)base[name]; }
        }

        public override void Add(ProviderBase provider)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            if (!(provider is NetTiersProvider))
                throw new ArgumentException("Invalid provider type", "provider");
            base.Add(provider);
        }
    }

    /// <summary> The configuration section listing the providers and the default one. </summary>
    public class NetTiersServiceSection : ConfigurationSection
    {
        [ConfigurationProperty("providers")]
        public ProviderSettingsCollection Providers
        {
            get { return (ProviderSettingsCollection)base["providers"]; }
        }

        [ConfigurationProperty("defaultProvider", DefaultValue = "SqlJalrevikProvider")]
        public string DefaultProvider
        {
            get { return (string)base["defaultProvider"]; }
            set { base["defaultProvider"] = value; }
        }
    }
}
