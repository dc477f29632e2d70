/*
 * Holds proxy connection settings (server, user, password, port and domain) as qualified XML
 * elements. XmlSerializer reads and writes them through the public backing fields, and code uses
 * the matching properties. The port is a value type, so a paired Specified flag records whether it
 * was set. A ProxyPort element is written only while that flag is true, and reading XML that
 * contains one sets it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalrevik.Common.Entities.KpiWizard
{
  [System.Serializable]
  [XmlType(TypeName="ProxyInfo")]
  public class ProxyInfo
  {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="ProxyServer",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __ProxyServer;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="ProxyUser",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __ProxyUser;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="ProxyPass",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __ProxyPass;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="ProxyPort",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="int")]
    public int __ProxyPort;

    /// <summary>
    /// Follows the serializer's Specified naming for __ProxyPort: while false, no ProxyPort element
    /// is written, whatever the field holds. XmlIgnore keeps the flag itself out of the XML.
    /// </summary>
    [XmlIgnore]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public bool __ProxyPortSpecified;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlElement(ElementName="ProxyDomain",IsNullable=false,Form=System.Xml.Schema.XmlSchemaForm.Qualified,DataType="string")]
    public string __ProxyDomain;

    [XmlIgnore]
    public string ProxyServer
    {
      get    { return __ProxyServer; }
      set { __ProxyServer = value; }
    }

    [XmlIgnore]
    public string ProxyUser
    {
      get    { return __ProxyUser; }
      set { __ProxyUser = value; }
    }

    [XmlIgnore]
    public string ProxyPass
    {
      get    { return __ProxyPass; }
      set { __ProxyPass = value; }
    }

    [XmlIgnore]
    public int ProxyPort
    {
      get    { return __ProxyPort; }
      // Setting the port, even to 0, raises the Specified flag, so the value is then written. Only
      // assigning the field directly can clear it again.
      set 
      { 
        __ProxyPort = value; 
        __ProxyPortSpecified = true;
      }
    }

    [XmlIgnore]
    public string ProxyDomain
    {
      get    { return __ProxyDomain; }
      set { __ProxyDomain = value; }
    }
  }
}
