/*
 * Wraps ArrayList with members hidden by OperationalUnit-typed versions, so typed calls accept and
 * return units while calls through the base type still take any object.
 */
using System;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit
{
	/// <remarks/>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class OperationalUnitCollection : System.Collections.ArrayList
	{
		/// <remarks/>
		public new OperationalUnit Add(OperationalUnit obj)
		{
			base.Add(obj);
			return obj;
		}

		/// <remarks/>
		public new OperationalUnit Add()
		{
			return this.Add(new OperationalUnit());
		}

		/// <remarks/>
		public new void Insert(int index, OperationalUnit obj)
		{
			base.Insert(index, obj);
		}

		/// <remarks/>
		public void Remove(OperationalUnit obj)
		{
			base.Remove(obj);
		}

		/// <remarks/>
		public new OperationalUnit this[int index]
		{
			get
			{
				// Throws InvalidCastException if a non-unit was stored through the base ArrayList
				// members.
				return (OperationalUnit)(base[index]);
			}
			set
			{
				base[index] = value;
			}
		}
	}
}
