/*
 * Models three graphic choices, realtime, historical and mobile, each as an optional child element
 * with an Id, a Name and an Enabled flag. SelectedGraphics keeps each child in a public field the
 * serializer uses and exposes it through a property that creates an empty child on first read.
 * Realtime, Historical and Mobile share one shape: their property setter for Enabled raises a
 * Specified flag, so Enabled appears in the XML only after a value has been assigned.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalrevik.Common.Entities.KpiWizard
{
  [System.Serializable]
  [XmlType(TypeName="SelectedGraphics")]
  public class SelectedGraphics
  {
    /// <summary>
    /// A null child is omitted, because IsNullable=false rules out writing it as a nil element.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(Type=typeof(Realtime),ElementName="Realtime",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
    public Realtime __Realtime;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(Type=typeof(Historical),ElementName="Historical",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
    public Historical __Historical;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(Type=typeof(Mobile),ElementName="Mobile",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
    public Mobile __Mobile;

    /// <summary>
    /// Reading this property when no Realtime child exists creates one. A later serialization then
    /// writes an empty Realtime element that was not there before, so test the field against null
    /// to check presence without that side effect.
    /// </summary>
    [XmlIgnore]
    public Realtime Realtime
    {
      get    
      { if (__Realtime == null) __Realtime = new Realtime();
        return __Realtime;
      }
      set { __Realtime = value; }
    }

    /// <summary>
    /// Same lazy creation as Realtime: a read alone adds an empty Historical element to later
    /// output.
    /// </summary>
    [XmlIgnore]
    public Historical Historical
    {
      get    
      { if (__Historical == null) __Historical = new Historical();
        return __Historical;
      }
      set { __Historical = value; }
    }

    /// <summary>
    /// Same lazy creation, here for the Mobile element.
    /// </summary>
    [XmlIgnore]
    public Mobile Mobile
    {
      get    
      { if (__Mobile == null) __Mobile = new Mobile();
        return __Mobile;
      }
      set { __Mobile = value; }
    }
  }

  [System.Serializable]
  [XmlType(TypeName="Realtime")]
  public class Realtime
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Id",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Id;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Name",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Name;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Enabled",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="boolean")]
    public bool __Enabled;

    /// <summary>
    /// A bool always has a value, so this flag is the only way to tell whether Enabled came from
    /// the XML or is just the default false.
    /// </summary>
    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool __EnabledSpecified;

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
    public bool Enabled
    {
      get    { return __Enabled; }
      // Any assignment, false included, marks Enabled as specified, so an explicit false is
      // written out.
      set 
      { 
        __Enabled = value; 
        __EnabledSpecified = true;
      }
    }
  }

  /// <summary>
  /// Same fields and Enabled handling as Realtime, as a separate type so it serializes under the
  /// Historical type name.
  /// </summary>
  [System.Serializable]
  [XmlType(TypeName="Historical")]
  public class Historical
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Id",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Id;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Name",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Name;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Enabled",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="boolean")]
    public bool __Enabled;

    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool __EnabledSpecified;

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
    public bool Enabled
    {
      get    { return __Enabled; }
      set 
      { 
        __Enabled = value; 
        __EnabledSpecified = true;
      }
    }
  }

  /// <summary>
  /// Same layout again, under the Mobile type name.
  /// </summary>
  [System.Serializable]
  [XmlType(TypeName="Mobile")]
  public class Mobile
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Id",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Id;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Name",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __Name;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="Enabled",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="boolean")]
    public bool __Enabled;

    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool __EnabledSpecified;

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
    public bool Enabled
    {
      get    { return __Enabled; }
      // As in the other two setters, any assignment makes Enabled appear in the XML.
      set 
      { 
        __Enabled = value; 
        __EnabledSpecified = true;
      }
    }
  }
}
