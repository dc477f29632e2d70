/*
 * Models one item inside a group: a text id, description, user and date, plus two integers, Value
 * and Type, that may be absent from the XML. As in the group type, the serializer works on the
 * public double-underscore fields, and the properties are XmlIgnore wrappers. Each integer pairs
 * with a Specified flag that XmlSerializer checks before writing and sets when it reads the
 * element. Because the property setters raise that flag, a value set through a property is
 * written, and one left unset is omitted rather than written as 0.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [Serializable()]
    [XmlTypeAttribute(TypeName="Items")]
    public class Items
    {
        
        [XmlElement(ElementName="Id", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Id;
        
        [XmlElement(ElementName="Description", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Description;
        
        /// <summary>
        /// Stays 0 when the element is missing, so check __ValueSpecified to tell an absent value
        /// from a real 0.
        /// </summary>
        [XmlElement(ElementName="Value", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __Value;
        
        /// <summary>
        /// XmlSerializer pairs this flag with __Value by name; while it is false, no Value element
        /// is written, even if __Value is nonzero.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __ValueSpecified;
        
        [XmlElement(ElementName="Type", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="int")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int __Type;
        
        /// <summary>
        /// Same pairing for __Type: the element is written only while this flag is true, and
        /// reading a Type element sets it.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __TypeSpecified;
        
        [XmlElement(ElementName="User", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __User;
        
        [XmlElement(ElementName="Date", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Date;
        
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
        public string Description
        {
            get
            {
                return this.__Description;
            }
            set
            {
                this.__Description = value;
            }
        }
        
        [XmlIgnore()]
        public int Value
        {
            get
            {
                return this.__Value;
            }
            set
            {
                this.__Value = value;
                // Raising the flag is what gets the value into the XML: assigning __Value = 5
                // directly leaves the flag false, so no Value element is written.
                this.__ValueSpecified = true;
            }
        }
        
        [XmlIgnore()]
        public int Type
        {
            get
            {
                return this.__Type;
            }
            set
            {
                this.__Type = value;
                // Setting Type to 0 still writes a Type element, because the flag becomes true; no
                // member clears it again.
                this.__TypeSpecified = true;
            }
        }
        
        [XmlIgnore()]
        public string User
        {
            get
            {
                return this.__User;
            }
            set
            {
                this.__User = value;
            }
        }
        
        [XmlIgnore()]
        public string Date
        {
            get
            {
                return this.__Date;
            }
            set
            {
                this.__Date = value;
            }
        }
    }
}
