using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    #region VList

    /// <summary>
    /// List of entities with property-name searching and element-wise copying on top of ListBase.
    /// </summary>
    [Serializable]
	/// <summary>
	/// A strongly-typed class that can be used to hold your APP entities in memory.
	/// </summary>
	public class VList<T> : ListBase<T>
	{
		#region Contructors
		public VList() : base() {}

		/// <summary>
		/// Null entries are dropped, so the result may be shorter than the source. An entry that is
		/// not a T throws InvalidCastException in the foreach cast, and a null list gives an empty
		/// VList.
		/// </summary>
		public VList(System.Collections.IList existingList) : base()
		{
			if (existingList != null)
			{
				foreach (T obj in existingList)
				{
					if (obj != null)
						Items.Add(obj);
				}
			}
		}

		#endregion
		#region Add Methods

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}

		#endregion
		
		/// <summary>
		/// Makes a deep copy of this object's members.
		/// </summary>
		/// <returns>DeepCopy Results</returns>
		public override object Clone()
		{
			return Copy();
		}
		
		/// <summary>
		/// How deep each element is copied is up to ListBase.MakeCopyOf. The result is always a
		/// plain VList&lt;T&gt;, so a derived list type is lost unless the subclass overrides Copy.
		/// </summary>
		public virtual VList<T> Copy()
		{			
			VList<T> deepCopy = new VList<T>();
			foreach(T x in this)
			{
				T _temp = (T)ListBase<T>.MakeCopyOf(x);
				deepCopy.Add(_temp);
			}	
			return deepCopy;			
		}
		
		/// <summary>
		/// Performs the given action on each element of the list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="action">The action.</param>
		public static void ForEach<U>(VList<U> list, Action<U> action)
		{
			list.ForEach( action);
		}
		
		#region Sorting | FindAll | FindIndexof | FindPrevious | FindNext
		
		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual VList<T> FindAll(Enum column, object value)
		{
			// The enum member name must match a property of T; property lookup ignores case.
			return FindAll(column.ToString(), value);
		}
		
		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="ignoreCase">If true, the case is ignored.</param>
		/// <returns></returns>
		public virtual VList<T> FindAll(Enum column, object value, bool ignoreCase)
		{
			return FindAll(column.ToString(), value, ignoreCase);
		}

		/// <summary>
		/// Retrieves all elements matching the propertyName and value passed in into another list.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual VList<T> FindAll(string propertyName, object value)
		{
			return FindAll(propertyName, value, true);
		}

		/// <summary>
		/// Retrieves all elements matching the propertyName and value passed in into another list.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		/// <param name="ignoreCase">If true, the case is ignored.</param>
		/// <returns></returns>
		public virtual VList<T> FindAll(string propertyName, object value, bool ignoreCase)
		{
			// Find returns null when T has no property of that name.
			PropertyDescriptor prop = TypeDescriptor.GetProperties(typeof(T)).Find(propertyName, true);
			VList<T> found = new VList<T>();
			int pos = 0;
			// Each hit resumes the search one past it, so every element is taken at most once and
			// in list order. For example, hits at 2 and 5 run 0→2, 3→5, then 6→-1.
			while(pos > -1)
			{
				pos = FindCore(prop, value, pos, ignoreCase);
				if(pos > -1)
				{
					found.Add(this[pos]);
					pos++;
				}
			}
			return found;
		}
		
		/// <summary>
		/// An enum to describe the different Find types
		/// </summary>
		[Serializable]
		public enum FindAllByType
		{
			StartsWith,
			EndsWith,
			Contains
		}
		
		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="findAllByType">The find all by type.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual VList<T> FindAllBy(VList<T>.FindAllByType findAllByType, Enum column, object value)
		{
			return FindAllBy(findAllByType,column.ToString(), value);
		}
		
		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="findAllByType">The find all by type.</param>
		/// <param name="value">The value.</param>
		/// <param name="ignoreCase">If true, the case is ignored.</param>
		/// <returns></returns>
		public virtual VList<T> FindAllBy(VList<T>.FindAllByType findAllByType, Enum column, object value, bool ignoreCase)
		{
			return FindAllBy(findAllByType, column.ToString(), value, ignoreCase);
		}

		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="findAllByType">The find all by type.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public virtual VList<T> FindAllBy(VList<T>.FindAllByType findAllByType, string propertyName, object value)
		{
			return FindAllBy(findAllByType, propertyName, value, true);
		}

		/// <summary>
		/// Retrieves all elements matching the passed in predicate into another list.
		/// </summary>
		/// <param name="findAllByType">The find all by type.</param>
		/// <param name="value">The value.</param>
		/// <param name="ignoreCase">If true, the case is ignored.</param>
		/// <returns></returns>
		public virtual VList<T> FindAllBy(VList<T>.FindAllByType findAllByType, string propertyName, object value, bool ignoreCase)
		{
			// This looks the property up in ListBase's PropertyCollection rather than through
			// TypeDescriptor as FindAll does. The name match ignores case.
			PropertyDescriptor prop = PropertyCollection.Find(propertyName, true);
			VList<T> found = new VList<T>();
			int pos = 0;
			while(pos > -1)
			{
				pos = FindAllBy(findAllByType, prop, value, pos, ignoreCase);
				if(pos > -1)
				{
					found.Add(this[pos]);
					pos++;
				}
			}
			return found;
		}
        /// <summary>
        /// Returns the first index at or after start whose property value matches key, or -1 if
        /// none does. StartsWith and EndsWith compare in the current culture. Non-string values
        /// ignore findAllByType and use Equals, so the boxed types must agree: an int property
        /// never matches a key of "5" or 5L.
        /// </summary>
        protected virtual int FindAllBy(VList<T>.FindAllByType findAllByType, PropertyDescriptor prop, object key, int start, bool ignoreCase)
        {
            int size = Count;
            for (int i = start; i < size; i++)
            {
                T current = this[i];
                object value = prop.GetValue(current);
                // A null key matches elements whose value is null.
                if (null == key && null == value)
                    return i;

                if (value is string && null != key)
                {
                    switch (findAllByType)
                    {
                        case FindAllByType.StartsWith:
                            if (value.ToString().StartsWith(key.ToString(), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture))
                                return i;
                            break;
                        case FindAllByType.EndsWith:
                            if (value.ToString().EndsWith(key.ToString(), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture))
                                return i;
                            break;
                        case FindAllByType.Contains:
                            if (value.ToString().IndexOf(key.ToString(), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture) >= 0)
                                return i;
                            break;
                    }
                }
                else if (value != null && value.Equals(key))
                    return i;
            }
            return -1;
        }
		#endregion
	}

	#endregion
}
