using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Keeps the entities read by the providers, by tracking key, so one row is one instance.
    /// </summary>
    public static class EntityManager
    {
        private static readonly Dictionary<string, WeakReference> _tracked = new Dictionary<string, WeakReference>();
        private static readonly Dictionary<Type, IEntityFactory> _factories = new Dictionary<Type, IEntityFactory>();
        private static bool _trackChangedEntities;

        /// <summary> Whether a changed entity stays tracked under its old key. </summary>
        public static bool TrackChangedEntities
        {
            get { return _trackChangedEntities; }
            set { _trackChangedEntities = value; }
        }

        /// <summary>
        /// Returns the tracked entity of the key, or a new one made by the factory
        /// (tracked from now on when <paramref name="enableTracking"/>).
        /// </summary>
        public static T LocateOrCreate<T>(string key, string typeString, Type entityFactoryType, bool enableTracking) where T : class, IEntity, new()
        {
            if (enableTracking && key != null)
            {
                lock (_tracked)
                {
                    WeakReference w;
                    if (_tracked.TryGetValue(key, out w))
                    {
                        T found = w.Target as T;
                        if (found != null)
                            return found;
                        _tracked.Remove(key);
                    }
                }
            }
            T entity = Create<T>(typeString, entityFactoryType);
            if (enableTracking && key != null)
            {
                entity.EntityTrackingKey = key;
                entity.IsEntityTracked = true;
                lock (_tracked)
                    _tracked[key] = new WeakReference(entity);
            }
            return entity;
        }

        private static T Create<T>(string typeString, Type entityFactoryType) where T : class, IEntity, new()
        {
            if (entityFactoryType == null)
                return new T();
            IEntityFactory factory;
            lock (_factories)
            {
                if (!_factories.TryGetValue(entityFactoryType, out factory))
                {
                    factory = (IEntityFactory)Activator.CreateInstance(entityFactoryType);
                    _factories[entityFactoryType] = factory;
                }
            }
            return (factory.CreateEntity(typeString, typeof(T)) as T) ?? new T();
        }

        /// <summary> Stops tracking the entity under the key. </summary>
        public static bool StopTracking(string key)
        {
            if (key == null)
                return false;
            lock (_tracked)
            {
                WeakReference w;
                if (!_tracked.TryGetValue(key, out w))
                    return false;
                IEntity e = w.Target as IEntity;
                if (e != null)
                    e.IsEntityTracked = false;
                return _tracked.Remove(key);
            }
        }
    }

    /// <summary>
    /// Builds tracking keys the way the providers' Fill methods do: "Type|key1|key2".
    /// </summary>
    public static class EntityLocator
    {
        public static string ConstructKeyFromPkItems(Type type, params object[] pkItems)
        {
            StringBuilder sb = new StringBuilder(type.Name);
            foreach (object o in pkItems)
                sb.Append("|").Append(o == null ? string.Empty : o.ToString());
            return sb.ToString();
        }
    }

    /// <summary>
    /// Creates entities of this assembly by type name (provider setting entityFactoryType).
    /// </summary>
    public class EntityFactory : IEntityFactory
    {
        private Assembly _assembly = typeof(EntityFactory).Assembly;

        public Assembly CurrentEntityAssembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }

        public IEntity CreateEntity(string typeString, Type defaultType)
        {
            return (IEntity)CreateViewEntity(typeString, defaultType);
        }

        public object CreateViewEntity(string typeString, Type defaultType)
        {
            Type t = null;
            if (!string.IsNullOrEmpty(typeString))
                t = _assembly.GetType(typeString, false) ?? _assembly.GetType(defaultType.Namespace + "." + typeString, false);
            return Activator.CreateInstance(t ?? defaultType);
        }
    }

    /// <summary>
    /// Conversion and reflection helpers used by the generated code.
    /// </summary>
    public static class EntityUtil
    {
        /// <summary> Converts a value to the type, nullable types and enums included. </summary>
        public static object ChangeType(object value, Type conversionType)
        {
            if (conversionType == null)
                throw new ArgumentNullException("conversionType");
            Type target = Nullable.GetUnderlyingType(conversionType);
            if (target != null)
            {
                if (value == null || value == DBNull.Value)
                    return null;
                conversionType = target;
            }
            if (value == null || value == DBNull.Value)
                return conversionType.IsValueType ? Activator.CreateInstance(conversionType) : null;
            if (conversionType.IsInstanceOfType(value))
                return value;
            if (conversionType.IsEnum)
                return value is string ? Enum.Parse(conversionType, (string)value, true) : Enum.ToObject(conversionType, value);
            if (conversionType == typeof(Guid))
                return new Guid(value.ToString());
            return Convert.ChangeType(value, conversionType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Copies and attribute look-ups for entities.
    /// </summary>
    public static class EntityHelper
    {
        /// <summary> Deep copy by binary serialization. </summary>
        public static T Clone<T>(T item)
        {
            if (item == null)
                return default(T);
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, item);
                ms.Position = 0;
                return (T)bf.Deserialize(ms);
            }
        }

        /// <summary> The attribute of type T on an enum member (e.g. EnumTextValue, ColumnEnum), or null. </summary>
        public static T GetAttribute<T>(Enum e) where T : Attribute
        {
            FieldInfo fi = e.GetType().GetField(e.ToString());
            if (fi == null)
                return null;
            object[] attrs = fi.GetCustomAttributes(typeof(T), false);
            return attrs.Length > 0 ? (T)attrs[0] : null;
        }

        /// <summary> The EnumTextValue text of an enum member, else its name. </summary>
        public static string GetEnumTextValue(Enum e)
        {
            EnumTextValueAttribute a = GetAttribute<EnumTextValueAttribute>(e);
            return a != null ? a.Text : e.ToString();
        }
    }

    /// <summary>
    /// Compares two objects by the value of a named property (nulls first).
    /// </summary>
    public class EntityPropertyComparer : IComparer
    {
        private readonly string _propertyName;

        public EntityPropertyComparer(string propertyName)
        {
            _propertyName = propertyName;
        }

        public int Compare(object x, object y)
        {
            object a = GetValue(x), b = GetValue(y);
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            IComparable c = a as IComparable;
            if (c != null)
                return c.CompareTo(b);
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }

        private object GetValue(object o)
        {
            if (o == null)
                return null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(o).Find(_propertyName, true);
            return p == null ? null : p.GetValue(o);
        }
    }

    /// <summary> The database text of a column enum member: [EnumTextValue("col")]. </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class EnumTextValueAttribute : Attribute
    {
        private readonly string _text;
        public EnumTextValueAttribute(string text) { _text = text; }
        public string Text { get { return _text; } }
    }

    /// <summary> The column a column enum member stands for: name, CLR and database type, key/identity/null flags, length. </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ColumnEnumAttribute : Attribute
    {
        public ColumnEnumAttribute(string name, Type systemType, System.Data.DbType dbType, bool isPrimaryKey, bool isIdentity, bool allowDbNull, int length)
        {
            Name = name; SystemType = systemType; DbType = dbType;
            IsPrimaryKey = isPrimaryKey; IsIdentity = isIdentity; AllowDbNull = allowDbNull; Length = length;
        }

        public ColumnEnumAttribute(string name, Type systemType, System.Data.DbType dbType, bool isPrimaryKey, bool isIdentity, bool allowDbNull)
            : this(name, systemType, dbType, isPrimaryKey, isIdentity, allowDbNull, -1) { }

        public string Name { get; private set; }
        public Type SystemType { get; private set; }
        public System.Data.DbType DbType { get; private set; }
        public bool IsPrimaryKey { get; private set; }
        public bool IsIdentity { get; private set; }
        public bool AllowDbNull { get; private set; }
        public int Length { get; private set; }
    }
}
