/*
 * Models an XML document whose root "NewDataSet" holds repeated "Table" rows, each with an id, a
 * type, a description and a binary definition. NewDataSet forwards its list operations to a
 * TableCollection, a typed ArrayList that it creates on first access, so callers never meet a null
 * list. Each Table keeps its values in public fields that XmlSerializer reads, and exposes them
 * again through properties that the serializer ignores.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd {

	/// <remarks/>
	[SerializableAttribute()]
	[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
	public class TableCollection : ArrayList {
		
		/// <summary>
		/// Returns the same instance it appended, so a caller can add a row and keep filling it in.
		/// </summary>
		public Table Add(Table obj) {
			base.Add(((object)(obj)));
			return obj;
		}
		
		/// <summary>
		/// Appends a fresh default Table; edits to the returned object show up in the collection
		/// because the list holds that same reference.
		/// </summary>
		public Table Add() {
			return this.Add(new Table());
		}
		
		public void Insert(int index, Table obj) {
			base.Insert(index, ((object)(obj)));
		}
		
		public void Remove(Table obj) {
			base.Remove(((object)(obj)));
		}
		
		/// <summary>
		/// The getter casts, so an item added through the inherited object-typed ArrayList methods
		/// that is not a Table throws InvalidCastException here; an index outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		new public Table this[int index] {
			get {
				return ((Table)(base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute(ElementName="NewDataSet", IsNullable=false)]
	public class NewDataSet {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(Type=typeof(Table), ElementName="Table", IsNullable=false)]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public TableCollection __TableCollection;
		
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="Member")]
		[DispId(-4)]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IEnumerator GetEnumerator() {
			// Reading through the TableCollection property means enumerating an empty set creates
			// the list instead of hitting null.
			return this.TableCollection.GetEnumerator();
		}
		
		public Table Add(Table obj) {
			return this.TableCollection.Add(obj);
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public Table this[int index] {
			get {
				return this.TableCollection[index];
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int Count {
			get {
				return this.TableCollection.Count;
			}
		}
		
		public void Clear() {
			this.TableCollection.Clear();
		}
		
		/// <summary>
		/// Removes by value, not by position: if one Table is stored at index 0 and again at 2,
		/// Remove(2) returns it but deletes the entry at index 0.
		/// </summary>
		public Table Remove(int index) {
			Table obj = this.TableCollection[index];
			this.TableCollection.Remove(obj);
			return obj;
		}
		
		/// <summary>
		/// Casting to ArrayList selects the object overload; an object not in the list is ignored.
		/// </summary>
		public void Remove(object obj) {
			((ArrayList)(this.TableCollection)).Remove(obj);
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public TableCollection TableCollection {
			get {
				// Lazy creation also replaces a null assigned through the setter on the next read.
				if ((this.__TableCollection == null)) {
					this.__TableCollection = new TableCollection();
				}
				return this.__TableCollection;
			}
			set {
				this.__TableCollection = value;
			}
		}
	}
	
	/// <remarks/>
	[SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Table")]
	public class Table {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="SvcWndId", IsNullable=false, DataType="int")]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public int __SvcWndId;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public bool __SvcWndIdSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="SvcWndType", IsNullable=false, DataType="string")]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string __SvcWndType;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="SvcWndDescription", IsNullable=false, DataType="string")]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public string __SvcWndDescription;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="SvcWndDefinition", IsNullable=false, DataType="base64Binary")]
		[EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		public byte[] __SvcWndDefinition;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public int SvcWndId {
			get {
				return this.__SvcWndId;
			}
			set {
				// Setting the id raises the Specified flag, which XmlSerializer pairs with
				// __SvcWndId to decide whether to write the element; without it an unset id of 0
				// is left out.
				this.__SvcWndId = value;
				this.__SvcWndIdSpecified = true;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string SvcWndType {
			get {
				return this.__SvcWndType;
			}
			set {
				this.__SvcWndType = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string SvcWndDescription {
			get {
				return this.__SvcWndDescription;
			}
			set {
				this.__SvcWndDescription = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public byte[] SvcWndDefinition {
			// Returns the stored array itself, so changing its bytes changes this row; it is
			// serialized as base64.
			get {
				return this.__SvcWndDefinition;
			}
			set {
				this.__SvcWndDefinition = value;
			}
		}
	}
	
	public struct Declarations {
		public const string SchemaVersion = "";
	}
}
