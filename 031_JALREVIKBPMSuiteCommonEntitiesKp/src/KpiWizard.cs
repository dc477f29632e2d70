/*
 * Holds KPI wizard settings as objects that XmlSerializer turns into XML and back: three graphics
 * sections that each carry an id, a name and an optional enabled flag, a list of organizations
 * that each hold profiles, and proxy connection settings. Each class keeps public
 * double-underscore fields that carry the XML mapping. Matching properties marked XmlIgnore give
 * code access to the same data. Object-valued properties create their target on first read, so
 * callers can chain without null checks. Value-type fields are written only after their setter
 * raises a companion Specified flag, and the two list-holding classes pass every list operation on
 * to a typed collection.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;

namespace JALREVIK.BPMSuite.Common.Entities.KpiWizard
{
	[XmlType(TypeName="SelectedGraphics")]
	[Serializable()]
	public class SelectedGraphics
	{

		/// <summary>
		/// With IsNullable=false a null field is left out of the output, so a SelectedGraphics with
		/// only Realtime assigned writes only a Realtime element.
		/// </summary>
		[XmlElement(Type=typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.Realtime), ElementName="Realtime", IsNullable=false, Form=XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Realtime __Realtime;

		[XmlElement(Type=typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.Historical), ElementName="Historical", IsNullable=false, Form=XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Historical __Historical;

		[XmlElement(Type=typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.Mobile), ElementName="Mobile", IsNullable=false, Form=XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public Mobile __Mobile;

		/// <summary>
		/// XmlIgnore keeps the property from producing a second Realtime element next to the one
		/// the field already produces.
		/// </summary>
		[XmlIgnore()]
		public Realtime Realtime
		{
			// Creates an empty Realtime when none exists, so reading this property is enough to
			// make an empty Realtime element appear the next time the object is serialized.
			get
			{
				if (__Realtime == null)
					__Realtime = new Realtime();
				return __Realtime;
			}
			// Assigning null drops the section from the output, but the next read through the
			// getter creates a fresh empty one.
			set
			{
				__Realtime = value;
			}
		}

		[XmlIgnore()]
		public Historical Historical
		{
			// Same lazy creation as Realtime: a read makes an empty Historical element appear on
			// the next serialization.
			get
			{
				if (__Historical == null)
					__Historical = new Historical();
				return __Historical;
			}
			set
			{
				__Historical = value;
			}
		}

		[XmlIgnore()]
		public Mobile Mobile
		{
			// Same lazy creation as Realtime, here for the Mobile section.
			get
			{
				if (__Mobile == null)
					__Mobile = new Mobile();
				return __Mobile;
			}
			set
			{
				__Mobile = value;
			}
		}
	}

	/// <summary>
	/// One graphics section with an id, a name and an enabled flag that is written only once it has
	/// been set.
	/// </summary>
	[XmlType(TypeName="Realtime")]
	[Serializable()]
	public class Realtime
	{

		[XmlElement(ElementName="Id", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Id;

		[XmlElement(ElementName="Name", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;

		/// <summary>
		/// The element is written only while __EnabledSpecified is true, so a new instance writes
		/// no Enabled element even though __Enabled holds false.
		/// </summary>
		[XmlElement(ElementName="Enabled", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __Enabled;

		/// <summary>
		/// XmlSerializer pairs this flag with __Enabled because the name is the field name plus
		/// "Specified". On reading, it becomes true only when an Enabled element was present, which
		/// tells an absent flag apart from an explicit false.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __EnabledSpecified;

		[XmlIgnore()]
		public string Id
		{
			get
			{
				return this.__Id;
			}
			set
			{
				this.__Id = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get
			{
				return this.__Name;
			}
			set
			{
				this.__Name = value;
			}
		}

		[XmlIgnore()]
		public bool Enabled
		{
			get
			{
				return this.__Enabled;
			}
			// Setting through the property also marks the value as specified, for example Enabled
			// = false still writes an Enabled element. Writing __Enabled directly leaves the flag
			// alone and the value is dropped on output.
			set
			{
				this.__Enabled = value;
				this.__EnabledSpecified = true;
			}
		}
	}

	/// <summary>
	/// Has the same fields and Specified handling as Realtime.
	/// </summary>
	[XmlType(TypeName="Historical")]
	[Serializable()]
	public class Historical
	{

		[XmlElement(ElementName="Id", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Id;

		[XmlElement(ElementName="Name", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;

		[XmlElement(ElementName="Enabled", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __Enabled;

		/// <summary>
		/// Written and read the same way as the flag in Realtime.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __EnabledSpecified;

		[XmlIgnore()]
		public string Id
		{
			get
			{
				return this.__Id;
			}
			set
			{
				this.__Id = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get
			{
				return this.__Name;
			}
			set
			{
				this.__Name = value;
			}
		}

		[XmlIgnore()]
		public bool Enabled
		{
			get
			{
				return this.__Enabled;
			}
			set
			{
				this.__Enabled = value;
				this.__EnabledSpecified = true;
			}
		}
	}

	/// <summary>
	/// Has the same fields and Specified handling as Realtime.
	/// </summary>
	[XmlType(TypeName="Mobile")]
	[Serializable()]
	public class Mobile
	{

		[XmlElement(ElementName="Id", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Id;

		[XmlElement(ElementName="Name", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;

		[XmlElement(ElementName="Enabled", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="boolean")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __Enabled;

		/// <summary>
		/// Written and read the same way as the flag in Realtime.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __EnabledSpecified;

		[XmlIgnore()]
		public string Id
		{
			get
			{
				return this.__Id;
			}
			set
			{
				this.__Id = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get
			{
				return this.__Name;
			}
			set
			{
				this.__Name = value;
			}
		}

		[XmlIgnore()]
		public bool Enabled
		{
			get
			{
				return this.__Enabled;
			}
			set
			{
				this.__Enabled = value;
				this.__EnabledSpecified = true;
			}
		}
	}

	[XmlType(TypeName="ActiveOrganizations")]
	[Serializable()]
	public class ActiveOrganizations
	{

		/// <summary>
		/// XmlElement on a collection field writes each item as a repeated Organization element
		/// directly inside ActiveOrganizations, with no wrapper element, and appends the items back
		/// in document order on reading.
		/// </summary>
		[XmlElement(Type=typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.Organization), ElementName="Organization", IsNullable=false, Form=XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public OrganizationCollection __OrganizationCollection;

		/// <summary>
		/// DispId -4 marks this as the standard COM enumerator, so COM clients can iterate the
		/// object with For Each. This member and the ones below all go through the
		/// OrganizationCollection property, so they work on an instance whose field is still null.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.OrganizationCollection.GetEnumerator();
		}

		public Organization Add(Organization obj)
		{
			return this.OrganizationCollection.Add(obj);
		}

		[XmlIgnore()]
		public Organization this[int index]
		{
			get
			{
				return this.OrganizationCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.OrganizationCollection.Count;
			}
		}

		public void Clear()
		{
			this.OrganizationCollection.Clear();
		}

		/// <summary>
		/// Looks the item up by position and then removes that same object. It returns the object
		/// so the caller can keep or move it.
		/// </summary>
		public Organization Remove(int index)
		{
			Organization obj = this.OrganizationCollection[index];
			this.OrganizationCollection.Remove(obj);
			return obj;
		}

		/// <summary>
		/// Unlike Remove(int), this overload takes any object through the ArrayList cast and
		/// returns nothing.
		/// </summary>
		public void Remove(object obj)
		{
			((ArrayList)this.OrganizationCollection).Remove(obj);
		}

		/// <summary>
		/// Creates an empty collection on first read. Assigning null makes the next read start a
		/// new empty list.
		/// </summary>
		[XmlIgnore()]
		public OrganizationCollection OrganizationCollection
		{
			get
			{
				if (__OrganizationCollection == null)
					__OrganizationCollection = new OrganizationCollection();
				return __OrganizationCollection;
			}
			set
			{
				__OrganizationCollection = value;
			}
		}
	}

	/// <summary>
	/// One organization: three identifying attributes plus a list of profiles that is handled the
	/// same way as the list in ActiveOrganizations.
	/// </summary>
	[XmlType(TypeName="Organization")]
	[Serializable()]
	public class Organization
	{

		/// <summary>
		/// Id, Name and UoId are written as unqualified attributes on the Organization element, and
		/// a null string leaves its attribute out.
		/// </summary>
		[XmlAttribute(AttributeName="Id", Form=XmlSchemaForm.Unqualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Id;

		[XmlAttribute(AttributeName="Name", Form=XmlSchemaForm.Unqualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;

		[XmlAttribute(AttributeName="UoId", Form=XmlSchemaForm.Unqualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __UoId;

		/// <summary>
		/// Profiles are written as repeated Profile child elements, with no wrapper element,
		/// beneath the organization's attributes.
		/// </summary>
		[XmlElement(Type=typeof(JALREVIK.BPMSuite.Common.Entities.KpiWizard.Profile), ElementName="Profile", IsNullable=false, Form=XmlSchemaForm.Qualified)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public ProfileCollection __ProfileCollection;

		/// <summary>
		/// Enumeration, Add, indexing, Count, Clear and both Remove overloads pass through to
		/// ProfileCollection, just as in ActiveOrganizations.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.ProfileCollection.GetEnumerator();
		}

		public Profile Add(Profile obj)
		{
			return this.ProfileCollection.Add(obj);
		}

		[XmlIgnore()]
		public Profile this[int index]
		{
			get
			{
				return this.ProfileCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.ProfileCollection.Count;
			}
		}

		public void Clear()
		{
			this.ProfileCollection.Clear();
		}

		public Profile Remove(int index)
		{
			Profile obj = this.ProfileCollection[index];
			this.ProfileCollection.Remove(obj);
			return obj;
		}

		public void Remove(object obj)
		{
			((ArrayList)this.ProfileCollection).Remove(obj);
		}

		[XmlIgnore()]
		public string Id
		{
			get
			{
				return this.__Id;
			}
			set
			{
				this.__Id = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get
			{
				return this.__Name;
			}
			set
			{
				this.__Name = value;
			}
		}

		[XmlIgnore()]
		public string UoId
		{
			get
			{
				return this.__UoId;
			}
			set
			{
				this.__UoId = value;
			}
		}

		/// <summary>
		/// Lazily created on first read, like OrganizationCollection, so the list members above
		/// never meet a null collection.
		/// </summary>
		[XmlIgnore()]
		public ProfileCollection ProfileCollection
		{
			get
			{
				if (__ProfileCollection == null)
					__ProfileCollection = new ProfileCollection();
				return __ProfileCollection;
			}
			set
			{
				__ProfileCollection = value;
			}
		}
	}

	/// <summary>
	/// Leaf entry whose Id and Name are written as attributes of a Profile element. It has no
	/// children.
	/// </summary>
	[XmlType(TypeName="Profile")]
	[Serializable()]
	public class Profile
	{

		[XmlAttribute(AttributeName="Id", Form=XmlSchemaForm.Unqualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Id;

		[XmlAttribute(AttributeName="Name", Form=XmlSchemaForm.Unqualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __Name;

		[XmlIgnore()]
		public string Id
		{
			get
			{
				return __Id;
			}
			set
			{
				__Id = value;
			}
		}

		[XmlIgnore()]
		public string Name
		{
			get
			{
				return __Name;
			}
			set
			{
				__Name = value;
			}
		}
	}

	/// <summary>
	/// Proxy settings written as child elements. String fields left null are omitted, and the port
	/// is written only once set through its property.
	/// </summary>
	[XmlType(TypeName="ProxyInfo")]
	[Serializable()]
	public class ProxyInfo
	{

		[XmlElement(ElementName="ProxyServer", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ProxyServer;

		[XmlElement(ElementName="ProxyUser", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ProxyUser;

		[XmlElement(ElementName="ProxyPass", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ProxyPass;

		/// <summary>
		/// The default 0 is not written, because __ProxyPortSpecified starts false.
		/// </summary>
		[XmlElement(ElementName="ProxyPort", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="int")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int __ProxyPort;

		/// <summary>
		/// Paired with __ProxyPort by the name-plus-Specified convention. It is set true on reading
		/// when a ProxyPort element exists.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __ProxyPortSpecified;

		[XmlElement(ElementName="ProxyDomain", IsNullable=false, Form=XmlSchemaForm.Qualified, DataType="string")]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string __ProxyDomain;

		[XmlIgnore()]
		public string ProxyServer
		{
			get
			{
				return this.__ProxyServer;
			}
			set
			{
				this.__ProxyServer = value;
			}
		}

		[XmlIgnore()]
		public string ProxyUser
		{
			get
			{
				return this.__ProxyUser;
			}
			set
			{
				this.__ProxyUser = value;
			}
		}

		[XmlIgnore()]
		public string ProxyPass
		{
			get
			{
				return this.__ProxyPass;
			}
			set
			{
				this.__ProxyPass = value;
			}
		}

		[XmlIgnore()]
		public int ProxyPort
		{
			get
			{
				return this.__ProxyPort;
			}
			// Assigning any value, even 0, marks the port as specified so it is written. Writing
			// __ProxyPort directly does not.
			set
			{
				this.__ProxyPort = value;
				this.__ProxyPortSpecified = true;
			}
		}

		[XmlIgnore()]
		public string ProxyDomain
		{
			get
			{
				return this.__ProxyDomain;
			}
			set
			{
				this.__ProxyDomain = value;
			}
		}
	}

	/// <summary>
	/// A struct used only to hold a constant.
	/// </summary>
	public struct Declarations
	{
		public const string SchemaVersion = "";
	}
}
