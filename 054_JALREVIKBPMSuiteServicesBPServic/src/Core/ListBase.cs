using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// A bindable list with property look-ups, searching and copying; base of TList and VList.
    /// </summary>
    [Serializable]
    public abstract class ListBase<T> : BindingList<T>, ICloneable
    {
        [NonSerialized]
        private PropertyDescriptorCollection _propertyCollection;

        protected ListBase() : base() { }

        /// <summary> The properties of T, for the find methods. </summary>
        protected PropertyDescriptorCollection PropertyCollection
        {
            get
            {
                if (_propertyCollection == null)
                    _propertyCollection = TypeDescriptor.GetProperties(typeof(T));
                return _propertyCollection;
            }
        }

        public abstract object Clone();

        /// <summary> A copy of the item through ICloneable, the item itself for value types. </summary>
        public static object MakeCopyOf(object x)
        {
            if (x == null)
                return null;
            if (x is ICloneable)
                return ((ICloneable)x).Clone();
            if (x.GetType().IsValueType)
                return x;
            throw new NotSupportedException("Object Does Not Implement the ICloneable Interface.");
        }

        public void ForEach(Action<T> action)
        {
            foreach (T item in this)
                action(item);
        }

        public T Find(Predicate<T> match)
        {
            foreach (T item in this)
                if (match(item))
                    return item;
            return default(T);
        }

        public bool Exists(Predicate<T> match)
        {
            foreach (T item in this)
                if (match(item))
                    return true;
            return false;
        }

        public T[] ToArray()
        {
            T[] a = new T[Count];
            CopyTo(a, 0);
            return a;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override bool SupportsSearchingCore { get { return true; } }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            return FindCore(prop, key, 0, false);
        }

        /// <summary> Index of the first item from <paramref name="start"/> whose property equals the key, else -1. </summary>
        protected virtual int FindCore(PropertyDescriptor prop, object key, int start, bool ignoreCase)
        {
            if (prop == null)
                return -1;
            for (int i = start; i < Count; i++)
            {
                object value = prop.GetValue(this[i]);
                if (key == null && value == null)
                    return i;
                if (value == null || key == null)
                    continue;
                if (ignoreCase && value is string)
                {
                    if (string.Equals((string)value, key.ToString(), StringComparison.OrdinalIgnoreCase))
                        return i;
                }
                else if (value.Equals(key) || value.ToString() == key.ToString())
                    return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// The list of entities the providers fill and save; keeps the removed entities to be deleted.
    /// </summary>
    [Serializable]
    public class TList<T> : ListBase<T> where T : IEntity, new()
    {
        private readonly List<T> _deletedItems = new List<T>();

        public TList() : base() { }

        public TList(IList<T> existing) : base()
        {
            if (existing != null)
                foreach (T item in existing)
                    Add(item);
        }

        /// <summary> The entities removed from the list that were stored before (deleted by Save). </summary>
        public List<T> DeletedItems { get { return _deletedItems; } }

        /// <summary> Whether any entity of the list or of the deleted ones has changes to save. </summary>
        public bool IsDirty
        {
            get
            {
                if (_deletedItems.Count > 0)
                    return true;
                foreach (T item in this)
                    if (item.IsDirty)
                        return true;
                return false;
            }
        }

        public bool IsValid
        {
            get
            {
                foreach (T item in this)
                    if (!item.IsValid)
                        return false;
                return true;
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (item != null)
                item.ParentCollection = this;
            base.InsertItem(index, item);
        }

        /// <summary> A stored entity removed from the list is marked to delete and kept in DeletedItems. </summary>
        protected override void RemoveItem(int index)
        {
            T item = this[index];
            if (item != null && item.EntityState != EntityState.Added)
            {
                item.MarkToDelete();
                _deletedItems.Add(item);
            }
            base.RemoveItem(index);
        }

        /// <summary> Called by an entity of the list after one of its columns changed. </summary>
        public void EntityChanged(T entity)
        {
            int i = IndexOf(entity);
            if (i >= 0)
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
        }

        /// <summary> Accepts the changes of every entity and forgets the deleted ones. </summary>
        public void AcceptChanges()
        {
            foreach (T item in this)
                item.AcceptChanges();
            _deletedItems.Clear();
        }

        public override object Clone()
        {
            return Copy();
        }

        public virtual TList<T> Copy()
        {
            TList<T> copy = new TList<T>();
            foreach (T x in this)
                copy.Add((T)MakeCopyOf(x));
            return copy;
        }

        public virtual TList<T> FindAll(Predicate<T> match)
        {
            TList<T> found = new TList<T>();
            foreach (T item in this)
                if (match(item))
                    found.Add(item);
            return found;
        }

        public virtual TList<T> FindAll(Enum column, object value)
        {
            return FindAll(column.ToString(), value, true);
        }

        public virtual TList<T> FindAll(string propertyName, object value, bool ignoreCase)
        {
            PropertyDescriptor prop = PropertyCollection.Find(propertyName, true);
            TList<T> found = new TList<T>();
            int pos = 0;
            while ((pos = FindCore(prop, value, pos, ignoreCase)) > -1)
            {
                found.Add(this[pos]);
                pos++;
            }
            return found;
        }
    }
}
