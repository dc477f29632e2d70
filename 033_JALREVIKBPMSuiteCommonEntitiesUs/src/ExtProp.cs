/*
 * Defines an XML-serializable model: an ExtProps root element holds ExtProp groups, and each group
 * has GrpId, GrpDescription and a list of Item entries. XmlSerializer reads and writes the public
 * double-underscore fields. The same-named properties are marked XmlIgnore so each value is
 * written once. Collection properties create their backing list on first read, so code that reads
 * them never gets null. The typed ArrayList subclasses add ExtProp- or Item-typed overloads on top
 * of the inherited object-based ones.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp
{
	#pragma warning disable 1591
	
	/// <summary>
	/// The indexer getter casts, so an element that is not an ExtProp, if added through an
	/// inherited object overload, throws InvalidCastException when read.
	/// </summary>
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class ExtPropCollection : System.Collections.ArrayList {
		public ExtProp Add(ExtProp obj) {
			base.Add(obj);
			return obj;
		}

		/// <summary>
		/// Creates an empty ExtProp, appends it and returns it so the caller can fill it in.
		/// </summary>
		public ExtProp Add() {
			return this.Add(new ExtProp());
		}

		public void Insert(int index, ExtProp obj) {
			base.Insert(index, obj);
		}

		public void Remove(ExtProp obj) {
			base.Remove(obj);
		}

		public ExtProp this[int index] {
			get {
				return ((ExtProp)(base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class ItemCollection : System.Collections.ArrayList {
		public Item Add(Item obj) {
			base.Add(obj);
			return obj;
		}

		public Item Add() {
			return this.Add(new Item());
		}

		public void Insert(int index, Item obj) {
			base.Insert(index, obj);
		}

		public void Remove(Item obj) {
			base.Remove(obj);
		}

		public Item this[int index] {
			get {
				return ((Item)(base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute(ElementName="ExtProps", IsNullable=false)]
	public class ExtProps {
		/// <summary>
		/// Passing typeof(ExtProp) writes each list entry as a repeated ExtProp element directly
		/// under ExtProps, with no wrapper element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(typeof(ExtProp), ElementName="ExtProp", IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ExtPropCollection __ExtPropCollection;

		/// <summary>
		/// DispId(-4) is the COM new-enumerator id, so COM clients can iterate it. Going through
		/// the property means an unset list enumerates as empty.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public System.Collections.IEnumerator GetEnumerator() {
			return this.ExtPropCollection.GetEnumerator();
		}

		public ExtProp Add(ExtProp obj) {
			return this.ExtPropCollection.Add(obj);
		}

		[System.Xml.Serialization.XmlIgnore()]
		public ExtProp this[int index] {
			get {
				return this.ExtPropCollection[index];
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public int Count {
			get {
				return this.ExtPropCollection.Count;
			}
		}

		public void Clear() {
			this.ExtPropCollection.Clear();
		}

		/// <summary>
		/// Looks up by index, then removes by equality, which drops the first equal element. For
		/// example, with [a, b, a], Remove(2) removes the element at 0 and returns a. An
		/// out-of-range index throws.
		/// </summary>
		public ExtProp Remove(int index) {
			ExtProp tmp = this.ExtPropCollection[index];
			this.ExtPropCollection.Remove(tmp);
			return tmp;
		}

		/// <summary>
		/// Removes the first equal element; nothing happens if none matches.
		/// </summary>
		public void Remove(object obj) {
			this.ExtPropCollection.Remove(obj);
		}

		/// <summary>
		/// A null assigned here is replaced by a new empty list on the next read.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public ExtPropCollection ExtPropCollection {
			set {
				__ExtPropCollection = value;
			}
			get {
				if((this.__ExtPropCollection == null))
					this.__ExtPropCollection = new ExtPropCollection();
				
				return this.__ExtPropCollection;
			}
		}
	}

	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="ExtProp")]
	public class ExtProp {
		/// <summary>
		/// With IsNullable=false, a null field is left out of the XML instead of written as nil.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="GrpId", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __GrpId;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="GrpDescription", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __GrpDescription;

		/// <summary>
		/// Each Item is written as a repeated Item element inside its ExtProp, with no wrapper.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(typeof(Item), ElementName="Item", IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ItemCollection __ItemCollection;

		/// <summary>
		/// Plain pass-through to the field, so setting it here changes what gets serialized.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public string GrpId {
			set {
				__GrpId = value;
			}
			get {
				return __GrpId;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string GrpDescription {
			set {
				__GrpDescription = value;
			}
			get {
				return __GrpDescription;
			}
		}

		/// <summary>
		/// Created on first read, like ExtProps.ExtPropCollection.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public ItemCollection ItemCollection {
			set {
				__ItemCollection = value;
			}
			get {
				if((this.__ItemCollection == null))
					this.__ItemCollection = new ItemCollection();
				
				return this.__ItemCollection;
			}
		}
	}

	/// <summary>
	/// Its three string fields become the child elements ItemId, ItemDescription and ItemValue.
	/// </summary>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Item")]
	public class Item {
		[System.Xml.Serialization.XmlElementAttribute(ElementName="ItemId", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ItemId;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="ItemDescription", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ItemDescription;

		[System.Xml.Serialization.XmlElementAttribute(ElementName="ItemValue", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ItemValue;

		[System.Xml.Serialization.XmlIgnore()]
		public string ItemId {
			set {
				__ItemId = value;
			}
			get {
				return __ItemId;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string ItemDescription {
			set {
				__ItemDescription = value;
			}
			get {
				return __ItemDescription;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string ItemValue {
			set {
				__ItemValue = value;
			}
			get {
				return __ItemValue;
			}
		}
	}

	#pragma warning restore 1591
}
