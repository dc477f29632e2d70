/*
 * Models one group element of the profile rights XML: an id, a description, a user and a date, all
 * kept as text, plus a nested list of item elements. XmlSerializer reads and writes the public
 * double-underscore fields. The matching properties are marked XmlIgnore, so each value appears
 * only once in the XML. The item list property creates its list on first read, so callers can add
 * items without a null check.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [Serializable()]
    [XmlTypeAttribute(TypeName="Groups")]
    public class Groups
    {
        
        [XmlElement(ElementName="Id", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Id;
        
        [XmlElement(ElementName="Description", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Description;
        
        [XmlElement(ElementName="User", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __User;
        
        /// <summary>
        /// Kept as a string, so the serializer writes and reads it verbatim with no date parsing or
        /// format check.
        /// </summary>
        [XmlElement(ElementName="Date", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Date;
        
        /// <summary>
        /// Each Items object in this list becomes a repeated Items element directly inside the
        /// group, with no wrapping element, because XmlElement is used rather than XmlArray.
        /// </summary>
        [XmlElement(typeof(Items), ElementName="Items", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ItemsCollection __ItemsCollection;
        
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
        
        [XmlIgnore()]
        public ItemsCollection ItemsCollection
        {
            get
            {
                // The field stays null until a list is assigned or created here, so this getter
                // swaps null for an empty list instead of handing null to callers.
                if ((this.__ItemsCollection == null))
                {
                    this.__ItemsCollection = new ItemsCollection();
                }
                return this.__ItemsCollection;
            }
            set
            {
                // Assigning null is accepted; the next get then creates a fresh empty list.
                this.__ItemsCollection = value;
            }
        }
    }
}
