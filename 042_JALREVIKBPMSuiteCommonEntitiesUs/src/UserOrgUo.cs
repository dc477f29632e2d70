/*
 * Defines an XML-serializable object model: a UserOrgUo root holds User entries, and each User
 * holds Organizations (each with OperationalUnits) and Vertical entries. The public
 * double-underscore fields carry the XmlElement attributes and are what XmlSerializer reads and
 * writes. The same-named properties are marked XmlIgnore and only wrap those fields. Collection
 * properties create their list on first read, so callers can add items straight away. Each list
 * type is an ArrayList with typed Add, Insert, Remove and indexer members that cast to and from
 * object.
 */
#pragma warning disable 1591

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo {
	using System.Xml.Serialization;
	
	
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class OperationalUnitsCollection : System.Collections.ArrayList {
		/// <summary>
		/// The cast to object sends the call to ArrayList.Add(object) rather than back into this
		/// overload, which would recurse; the argument is returned so a caller can chain on it.
		/// </summary>
		public OperationalUnits Add(OperationalUnits obj) {
			this.Add((object) obj);
			return obj;
		}

		/// <summary>
		/// Appends a freshly constructed item with all fields at their defaults and returns it, so
		/// the caller fills it in after it is already in the list.
		/// </summary>
		public OperationalUnits Add() {
			return this.Add(new OperationalUnits());
		}

		public void Insert(int index, OperationalUnits obj) {
			this.Insert(index, (object) obj);
		}

		public void Remove(OperationalUnits obj) {
			this.Remove((object) obj);
		}

		/// <summary>
		/// Hides ArrayList's object indexer; the getter casts, so an item of another type placed
		/// through the untyped base methods throws InvalidCastException here. An index outside
		/// 0..Count-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public new OperationalUnits this[int index] {
			get {
				return ((OperationalUnits) (base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class VerticalCollection : System.Collections.ArrayList {
		/// <summary>
		/// Same pattern as OperationalUnitsCollection: the object cast reaches the base method and
		/// avoids self-recursion.
		/// </summary>
		public Vertical Add(Vertical obj) {
			this.Add((object) obj);
			return obj;
		}

		public Vertical Add() {
			return this.Add(new Vertical());
		}

		public void Insert(int index, Vertical obj) {
			this.Insert(index, (object) obj);
		}

		public void Remove(Vertical obj) {
			this.Remove((object) obj);
		}

		/// <summary>
		/// A non-Vertical item added through the untyped base API makes this getter throw
		/// InvalidCastException.
		/// </summary>
		public new Vertical this[int index] {
			get {
				return ((Vertical) (base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class UserCollection : System.Collections.ArrayList {
		/// <summary>
		/// Same pattern as OperationalUnitsCollection: the object cast reaches the base method and
		/// avoids self-recursion.
		/// </summary>
		public User Add(User obj) {
			this.Add((object) obj);
			return obj;
		}

		public User Add() {
			return this.Add(new User());
		}

		public void Insert(int index, User obj) {
			this.Insert(index, (object) obj);
		}

		public void Remove(User obj) {
			this.Remove((object) obj);
		}

		/// <summary>
		/// A non-User item added through the untyped base API makes this getter throw
		/// InvalidCastException.
		/// </summary>
		public new User this[int index] {
			get {
				return ((User) (base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	public class OrganizationsCollection : System.Collections.ArrayList {
		/// <summary>
		/// Same pattern as OperationalUnitsCollection: the object cast reaches the base method and
		/// avoids self-recursion.
		/// </summary>
		public Organizations Add(Organizations obj) {
			this.Add((object) obj);
			return obj;
		}

		public Organizations Add() {
			return this.Add(new Organizations());
		}

		public void Insert(int index, Organizations obj) {
			this.Insert(index, (object) obj);
		}

		public void Remove(Organizations obj) {
			this.Remove((object) obj);
		}

		/// <summary>
		/// A non-Organizations item added through the untyped base API makes this getter throw
		/// InvalidCastException.
		/// </summary>
		public new Organizations this[int index] {
			get {
				return ((Organizations) (base[index]));
			}
			set {
				base[index] = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute("UserOrgUo", IsNullable=false)]
	public class UserOrgUo {
		
		/// <summary>
		/// Each User element directly under the root is read into or written from this list; the
		/// property below wraps it.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("User", typeof(User), IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public UserCollection __UserCollection;
		
		/// <summary>
		/// DispId -4 is the COM enumerator id, so COM clients can enumerate users; the method also
		/// lets C# foreach walk the users without the type implementing IEnumerable.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public System.Collections.IEnumerator GetEnumerator() {
			return this.UserCollection.GetEnumerator();
		}

		public User Add(User obj) {
			return this.UserCollection.Add(obj);
		}

		[System.Xml.Serialization.XmlIgnore()]
		public User this[int index] {
			get {
				return this.UserCollection[index];
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public int Count {
			get {
				return this.UserCollection.Count;
			}
		}

		public void Clear() {
			this.UserCollection.Clear();
		}

		/// <summary>
		/// Looks the user up by index, then removes by value, and ArrayList removes the first
		/// Equals match. With the same instance stored twice, as in [a, b, a], Remove(2) takes out
		/// index 0, leaving [b, a]. A bad index throws before anything is removed.
		/// </summary>
		public User Remove(int index) {
			User tmp = UserCollection[index];
			UserCollection.Remove(tmp);
			return tmp;
		}

		/// <summary>
		/// ArrayList.Remove leaves the list unchanged when the object is not found.
		/// </summary>
		public void Remove(object obj) {
			this.UserCollection.Remove(obj);
		}

		[System.Xml.Serialization.XmlIgnore()]
		public UserCollection UserCollection {
			get {
				if ((this.__UserCollection == null)) {
					this.__UserCollection = new UserCollection();
				}
				return this.__UserCollection;
			}
			set {
				this.__UserCollection = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="User")]
	public class User {
		
		/// <summary>
		/// IsNullable=false means a null value is left out of the XML instead of being written as
		/// an xsi:nil element; the same holds for every element field in these types.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrLastName", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrLastName;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrFirstName", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrFirstName;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrId", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrId;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrGender", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrGender;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrEMail", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrEMail;
		
		/// <summary>
		/// Each Organizations child element of a User is collected here, with no wrapping container
		/// element around them.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Organizations", typeof(Organizations), IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public OrganizationsCollection __OrganizationsCollection;
		
		[System.Xml.Serialization.XmlElementAttribute("Vertical", typeof(Vertical), IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public VerticalCollection __VerticalCollection;
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrLastName {
			get {
				return this.__UsrLastName;
			}
			set {
				this.__UsrLastName = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrFirstName {
			get {
				return this.__UsrFirstName;
			}
			set {
				this.__UsrFirstName = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrId {
			get {
				return this.__UsrId;
			}
			set {
				this.__UsrId = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrGender {
			get {
				return this.__UsrGender;
			}
			set {
				this.__UsrGender = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UsrEMail {
			get {
				return this.__UsrEMail;
			}
			set {
				this.__UsrEMail = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public OrganizationsCollection OrganizationsCollection {
			get {
				if ((this.__OrganizationsCollection == null)) {
					this.__OrganizationsCollection = new OrganizationsCollection();
				}
				return this.__OrganizationsCollection;
			}
			set {
				this.__OrganizationsCollection = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public VerticalCollection VerticalCollection {
			get {
				if ((this.__VerticalCollection == null)) {
					this.__VerticalCollection = new VerticalCollection();
				}
				return this.__VerticalCollection;
			}
			set {
				this.__VerticalCollection = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Organizations")]
	public class Organizations {
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="OrgId", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __OrgId;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="OrgDescription", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __OrgDescription;
		
		/// <summary>
		/// Kept as a plain string element; nothing in these types checks it against any User's
		/// UsrId.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UsrIdParent", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UsrIdParent;
		
		[System.Xml.Serialization.XmlElementAttribute("OperationalUnits", typeof(OperationalUnits), IsNullable=false)]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public OperationalUnitsCollection __OperationalUnitsCollection;
		
		[System.Xml.Serialization.XmlIgnore()]
		public string OrgId {
			get {
				return this.__OrgId;
			}
			set {
				this.__OrgId = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string OrgDescription {
			get {
				return this.__OrgDescription;
			}
			set {
				this.__OrgDescription = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public string UsrIdParent {
			get {
				return this.__UsrIdParent;
			}
			set {
				this.__UsrIdParent = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore()]
		public OperationalUnitsCollection OperationalUnitsCollection {
			get {
				if ((this.__OperationalUnitsCollection == null)) {
					this.__OperationalUnitsCollection = new OperationalUnitsCollection();
				}
				return this.__OperationalUnitsCollection;
			}
			set {
				this.__OperationalUnitsCollection = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="OperationalUnits")]
	public class OperationalUnits {
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UoId", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UoId;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UoDescription", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UoDescription;
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UoId {
			get {
				return this.__UoId;
			}
			set {
				this.__UoId = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UoDescription {
			get {
				return this.__UoDescription;
			}
			set {
				this.__UoDescription = value;
			}
		}
	}
	
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="Vertical")]
	public class Vertical {
		
		/// <summary>
		/// Typed as xs:int in the XML; whether it is written is governed by __IdSpecified.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Id", IsNullable=false, DataType="int")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int __Id;
		
		/// <summary>
		/// XmlSerializer pairs a bool member named after another member plus Specified with that
		/// member: when false, __Id is not written, and on load it is set to true when an Id
		/// element is present.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __IdSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Name", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="Description", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Description;
		
		[System.Xml.Serialization.XmlElementAttribute(ElementName="UserSecondaryProfile", IsNullable=false, DataType="string")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UserSecondaryProfile;
		
		/// <summary>
		/// The setter also raises __IdSpecified, so any assigned value, 0 included, is written as
		/// an Id element. A value stored straight into __Id without the flag, such as 5, is left
		/// out of the XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public int Id {
			get {
				return this.__Id;
			}
			set {
				this.__Id = value;
				this.__IdSpecified = true;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string Name {
			get {
				return this.__Name;
			}
			set {
				this.__Name = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string Description {
			get {
				return this.__Description;
			}
			set {
				this.__Description = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public string UserSecondaryProfile {
			get {
				return this.__UserSecondaryProfile;
			}
			set {
				this.__UserSecondaryProfile = value;
			}
		}
	}
	
	/// <summary>
	/// Holds the SchemaVersion constant alongside the generated types; its value is fixed at
	/// compile time.
	/// </summary>
	public struct Declarations {
		
		public const string SchemaVersion = "";
	}
}

#pragma warning restore 1591
