/*
 * Models a list of organizations, each holding its own list of profiles, as objects that
 * XmlSerializer maps to and from XML. Each outer class keeps its children in a public field that
 * the serializer reads and writes. It wraps that field in a lazily created collection property.
 * The Add, indexer, Count, Clear, Remove and GetEnumerator members all go through that property,
 * so none of them meets a null collection even when the field is null.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Jalrevik.Common.Entities.KpiWizard
{
  /// <summary>
  /// The organizations are written as repeated Organization elements directly under this element,
  /// with no wrapping element around them.
  /// </summary>
  [System.Serializable]
  [XmlType(TypeName="ActiveOrganizations")]
  public class ActiveOrganizations
  {
    /// <summary>
    /// Raw storage for the serializer; the list-style members below use OrganizationCollection
    /// instead so they never dereference this field while it is null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(Type=typeof(Organization),ElementName="Organization",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
    public OrganizationCollection __OrganizationCollection;

    /// <summary>
    /// DispId -4 marks this as the enumerator member for COM clients. In C# it also lets foreach
    /// walk the organizations, since foreach only needs a public GetEnumerator.
    /// </summary>
    [DispId(-4)]
    public IEnumerator GetEnumerator()
    {
      return OrganizationCollection.GetEnumerator();
    }

    public Organization Add(Organization obj)
    { 
      return this.OrganizationCollection.Add(obj);
    }

    [XmlIgnore]
    public Organization this[int index] 
    {
      get    { return OrganizationCollection[index]; }
    }

    [XmlIgnore]
    public int Count 
    {
      get    { return OrganizationCollection.Count; }
    }

    public void Clear() 
    {
      OrganizationCollection.Clear();
    }

    /// <summary>
    /// Reads the entry first so the removed object can be handed back to the caller, then removes
    /// it by value rather than by position.
    /// </summary>
    public Organization Remove(int index) 
    {
      Organization obj = OrganizationCollection[index];
      OrganizationCollection.Remove(obj);
      return obj;
    }

    public void Remove(object obj)
    {
      OrganizationCollection.Remove(obj);
    }

    /// <summary>
    /// XmlIgnore keeps the serializer from writing the organizations a second time through this
    /// property, because the backing field already carries them.
    /// </summary>
    [XmlIgnore]
    public OrganizationCollection OrganizationCollection
    {
      // Creates an empty collection on first read. Count on a new object therefore gives 0 instead
      // of failing, and assigning null only resets the list to empty on the next read.
      get    
      { if (__OrganizationCollection == null) __OrganizationCollection = new OrganizationCollection();
        return __OrganizationCollection;
      }
      set { __OrganizationCollection = value; }
    }
  }

  /// <summary>
  /// Id, Name and UoId are written as unqualified XML attributes, and the profiles become repeated
  /// qualified Profile child elements.
  /// </summary>
  [System.Serializable]
  [XmlType(TypeName="Organization")]
  public class Organization
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlAttribute(AttributeName="Id",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
    public string __Id;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlAttribute(AttributeName="Name",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
    public string __Name;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlAttribute(AttributeName="UoId",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
    public string __UoId;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(Type=typeof(Profile),ElementName="Profile",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
    public ProfileCollection __ProfileCollection;

    [DispId(-4)]
    public IEnumerator GetEnumerator()
    {
      return ProfileCollection.GetEnumerator();
    }

    public Profile Add(Profile obj)
    { 
      return this.ProfileCollection.Add(obj);
    }

    [XmlIgnore]
    public Profile this[int index] 
    {
      get    { return ProfileCollection[index]; }
    }

    [XmlIgnore]
    public int Count 
    {
      get    { return ProfileCollection.Count; }
    }

    public void Clear() 
    {
      ProfileCollection.Clear();
    }

    public Profile Remove(int index) 
    {
      Profile obj = ProfileCollection[index];
      ProfileCollection.Remove(obj);
      return obj;
    }

    public void Remove(object obj)
    {
      ProfileCollection.Remove(obj);
    }

    /// <summary>
    /// These are plain wrappers with no checks. Null or empty values pass straight through, and a
    /// null string attribute is simply left out of the XML.
    /// </summary>
    [XmlIgnore]
    public string Id
    {
      get    { return __Id; }
      set { __Id = value; }
    }

    [XmlIgnore]
    public string Name
    {
      get    { return __Name; }
      set { __Name = value; }
    }

    [XmlIgnore]
    public string UoId
    {
      get    { return __UoId; }
      set { __UoId = value; }
    }

    [XmlIgnore]
    public ProfileCollection ProfileCollection
    {
      get    
      { if (__ProfileCollection == null) __ProfileCollection = new ProfileCollection();
        return __ProfileCollection;
      }
      set { __ProfileCollection = value; }
    }
  }

  /// <summary>
  /// Leaf entry under an organization, carrying only an Id and a Name, both serialized as
  /// attributes.
  /// </summary>
  [System.Serializable]
  [XmlType(TypeName="Profile")]
  public class Profile
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlAttribute(AttributeName="Id",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
    public string __Id;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlAttribute(AttributeName="Name",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
    public string __Name;

    [XmlIgnore]
    public string Id
    {
      get    { return __Id; }
      set { __Id = value; }
    }

    [XmlIgnore]
    public string Name
    {
      get    { return __Name; }
      set { __Name = value; }
    }
  }
}
