/*
 * An XML-serializable object model for a log document: the root Events element holds repeated
 * Event elements, and each Event has Properties, Error and Source children. Events wraps an
 * EventCollection (an ArrayList subclass) and forwards enumeration, add, indexing, count, clear
 * and remove to it. XmlSerializer reads and writes the public double-underscore fields. The
 * same-named properties are marked XmlIgnore and create missing child objects on first read, so
 * callers never get null from them.
 */
namespace JALREVIK.BPMSuite.Utils.LogManager.Jalrevik.LogManager
{
    using System.Xml.Serialization;
	using System.Collections;

	using System;
	[System.Xml.Serialization.XmlRoot(ElementName="Events", IsNullable=false)]
	[Serializable()]
	public class Events
	{

		#region Class Members

		/// <summary>
		/// Because XmlElement is on a collection field, each item is written straight under the
		/// root as an Event element, with no wrapper; a null field writes nothing.
		/// </summary>
		[System.Xml.Serialization.XmlElement(Type=typeof(Event), ElementName="Event", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public EventCollection __EventCollection;
		#endregion

		#region Class Methods

		#region GetEnumerator
		/// <summary>
		/// DispId -4 is the COM enumerator id, which lets COM clients use For Each over this
		/// object.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			// Goes through the property, not the field, so an empty collection is created on
			// demand instead of failing on null.
			return this.EventCollection.GetEnumerator();
		}
		#endregion
		#region Add
		public Event Add(Event obj)
		{
			return this.EventCollection.Add(obj);
		}
		#endregion
		#region Item
		[System.Xml.Serialization.XmlIgnore()]
		public Event this[int index]
		{
			get
			{
				return this.EventCollection[index];
			}
		}
		#endregion
		#region Count
		[System.Xml.Serialization.XmlIgnore()]
		public int Count
		{
			get
			{
				return this.EventCollection.Count;
			}
		}
		#endregion
		#region Clear
		public void Clear()
		{
			this.EventCollection.Clear();
		}
		#endregion
		#region Remove
		/// <summary>
		/// Reads the item first so it can be returned, then removes it by value. An out-of-range
		/// index throws from the ArrayList indexer before anything is removed.
		/// </summary>
		public Event Remove(int index)
		{
			Event obj;
			obj = this.EventCollection[index];
			this.EventCollection.Remove(obj);
			return obj;
		}
		public void Remove(object obj)
		{
			// A non-Event argument makes this cast throw InvalidCastException; null passes the
			// cast.
			this.EventCollection.Remove((Event) obj);
		}
		#endregion
		#region Events
		/// <summary>
		/// The setter accepts null; the next get then replaces it with a new empty collection.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public EventCollection EventCollection
		{
			get
			{
				if (this.__EventCollection == null)
				{
					this.__EventCollection = new EventCollection();
				}
				return this.__EventCollection;
			}
			set
			{
				this.__EventCollection= value;
			}
		}
		#endregion
	
		#endregion
	}


	/// <summary>
	/// The Event-typed overloads sit beside ArrayList's untyped members, which remain callable, so
	/// stored items are not guaranteed to be Event; the typed indexer's cast would throw on one
	/// that is not.
	/// </summary>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[Serializable()]
	public class EventCollection : System.Collections.ArrayList
	{
		#region Class Members

		#endregion

#region Class Methods

#region Add

		public Event Add(Event obj) 
		{
			base.Add (obj);
			return obj;
		}

		/// <summary>
		/// Appends a new empty Event and returns it so the caller can fill it in place.
		/// </summary>
		public Event Add() 
		{
			return Add(new Event());
		}
#endregion

#region Insert
		public void Insert(int index, Event obj) 
		{
			base.Insert (index, obj); 
		}
#endregion

#region Remove
		public void Remove(Event obj)
		{
			base.Remove (obj); 
		}
#endregion

#region Item
	
		/// <summary>
		/// Hides ArrayList's object indexer with an Event-typed one; reads cast each element back
		/// to Event.
		/// </summary>
		public new Event this[int index]
		{
			get
			{
				return (Event) base[index]; 
			}
			set
			{ 
				base[index] = value; 
			}
		}

#endregion
		
#endregion
		
	}


	[System.Xml.Serialization.XmlType(TypeName="Event")]
	[Serializable()]
	public class Event
	{

		#region Class Members

		[System.Xml.Serialization.XmlElement(Type=typeof(Properties), ElementName="Properties", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Properties __Properties;
		[System.Xml.Serialization.XmlElement(Type=typeof(Error), ElementName="Error", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Error __Error;
		[System.Xml.Serialization.XmlElement(Type=typeof(Source), ElementName="Source", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Source __Source;
		#endregion

		#region Class Methods

		#region Properties
		/// <summary>
		/// Reading this creates an empty Properties object that will then be serialized, so a mere
		/// read adds an empty Properties element to the output.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public Properties Properties
		{
			get
			{
				if (this.__Properties == null)
				{
					this.__Properties = new Properties();
				}
				return this.__Properties;
			}
			set
			{
				this.__Properties= value;
			}
		}
		#endregion
		#region Error
		[System.Xml.Serialization.XmlIgnore()]
		public Error Error
		{
			get
			{
				if (this.__Error == null)
				{
					this.__Error = new Error();
				}
				return this.__Error;
			}
			set
			{
				this.__Error= value;
			}
		}
		#endregion
		#region Source
		[System.Xml.Serialization.XmlIgnore()]
		public Source Source
		{
			get
			{
				if (this.__Source == null)
				{
					this.__Source = new Source();
				}
				return this.__Source;
			}
			set
			{
				this.__Source= value;
			}
		}
		#endregion
		#endregion

	}


	/// <summary>
	/// All four values are plain strings, so Date keeps whatever text the caller set and is never
	/// parsed. A null field is left out of the XML.
	/// </summary>
	[System.Xml.Serialization.XmlType(TypeName="Properties")]
	[Serializable()]
	public class Properties
	{

		#region Class Members

		[System.Xml.Serialization.XmlElement(ElementName="Type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Type;
		[System.Xml.Serialization.XmlElement(ElementName="Date", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Date;
		[System.Xml.Serialization.XmlElement(ElementName="Description", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Description;
		[System.Xml.Serialization.XmlElement(ElementName="UsrId", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrId;
		#endregion

		#region Class Methods

		#region Type
		/// <summary>
		/// Unlike Event's child properties, these accessors create nothing, so null stays null.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public string Type
		{
			get
			{
				return this.__Type;
			}
			set
			{
				__Type = value;
			}
		}
		#endregion
		#region Date
		[System.Xml.Serialization.XmlIgnore()]
		public string Date
		{
			get
			{
				return this.__Date;
			}
			set
			{
				__Date = value;
			}
		}
		#endregion
		#region Description
		[System.Xml.Serialization.XmlIgnore()]
		public string Description
		{
			get
			{
				return this.__Description;
			}
			set
			{
				__Description = value;
			}
		}
		#endregion
		#region UsrId
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrId
		{
			get
			{
				return this.__UsrId;
			}
			set
			{
				__UsrId = value;
			}
		}
		#endregion
		#endregion

	}
}
