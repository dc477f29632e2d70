/*
 * Acts as the XML root element, whose repeated OperationalUnit child elements map directly into
 * the list field without a wrapper element. Every other member goes through the
 * OperationalUnitCollection property, which creates the list on first access. GetEnumerator, with
 * DispId(-4), lets foreach and COM clients walk the units.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerOperationalUnit
{
	/// <remarks/>
	[Serializable()]
	[XmlRoot(ElementName = "OperationalUnits", IsNullable = false)]
	public class OperationalUnits
	{
		/// <remarks/>
		[XmlElement(Type = typeof(OperationalUnit), ElementName = "OperationalUnit", IsNullable = false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public OperationalUnitCollection __OperationalUnitCollection;

		/// <remarks/>
		[DispId(-4)]
		public System.Collections.IEnumerator GetEnumerator()
		{
			return this.OperationalUnitCollection.GetEnumerator();
		}

		/// <remarks/>
		public OperationalUnit Add(OperationalUnit obj)
		{
			return this.OperationalUnitCollection.Add(obj);
		}

		/// <remarks/>
		[XmlIgnore]
		public OperationalUnit this[int index]
		{
			get
			{
				return this.OperationalUnitCollection[index];
			}
		}

		/// <remarks/>
		[XmlIgnore]
		public int Count
		{
			get
			{
				return this.OperationalUnitCollection.Count;
			}
		}

		/// <remarks/>
		public void Clear()
		{
			this.OperationalUnitCollection.Clear();
		}

		/// <remarks/>
		public OperationalUnit Remove(int index)
		{
			// Removal is by value, so the first equal entry goes: with [a, b, a], Remove(2)
			// fetches a and leaves [b, a].
			OperationalUnit obj = this.OperationalUnitCollection[index];
			this.OperationalUnitCollection.Remove(obj);
			return obj;
		}

		/// <remarks/>
		public void Remove(object obj)
		{
			this.OperationalUnitCollection.Remove(obj);
		}

		/// <remarks/>
		[XmlIgnore]
		public OperationalUnitCollection OperationalUnitCollection
		{
			get
			{
				// The field is null on a new instance or after null is set, and creating it here
				// spares every delegating member a null check.
				if ((this.__OperationalUnitCollection == null))
				{
					this.__OperationalUnitCollection = new OperationalUnitCollection();
				}
				return this.__OperationalUnitCollection;
			}
			set
			{
				this.__OperationalUnitCollection = value;
			}
		}
	}
}
