using System;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// A bindable list with searching and copying; base of TList and VList.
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
    /// The list of entities the providers fill; tells the list's listeners when one of them changes.
    /// </summary>
    [Serializable]
    public class TList<T> : ListBase<T> where T : IEntity, new()
    {
        public TList() : base() { }

        protected override void InsertItem(int index, T item)
        {
            if (item != null)
                item.ParentCollection = this;
            base.InsertItem(index, item);
        }

        /// <summary> Called by an entity of the list after one of its columns changed. </summary>
        public void EntityChanged(T entity)
        {
            int i = IndexOf(entity);
            if (i >= 0)
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, i));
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
    }
}
