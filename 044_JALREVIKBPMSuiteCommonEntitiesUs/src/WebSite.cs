/*
 * Holds one web site record (an id, a binary definition, a date and a user) in the form
 * XmlSerializer maps to WebSite elements. The serializer works on the public double-underscore
 * fields and ignores the properties. The id and date setters also set the matching Specified flag,
 * which XmlSerializer checks to decide whether that element is written.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    [System.Serializable()]
    [XmlType(TypeName="WebSite")]
    public class WebSite
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName="WSId", IsNullable=false, DataType="int")]
        public int __WSId;

        /// <summary>
        /// Setting the field directly leaves this false, so WSId is left out on serialization; only
        /// the WSId setter sets it to true.
        /// </summary>
        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __WSIdSpecified;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlElement(ElementName="WSDefinition", IsNullable=false, DataType="base64Binary")]
        public byte[] __WSDefinition;

        [XmlElement(ElementName="WSDate", IsNullable=false, DataType="dateTime")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public DateTime __WSDate;

        [XmlIgnore()]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool __WSDateSpecified;

        [XmlElement(ElementName="WSUser", IsNullable=false, DataType="string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __WSUser;

        [XmlIgnore()]
        public int WSId
        {
            get
            {
                return this.__WSId;
            }
            set
            {
                this.__WSId = value;
                this.__WSIdSpecified = true;
            }
        }

        [XmlIgnore()]
        public byte[] WSDefinition
        {
            get
            {
                return this.__WSDefinition;
            }
            set
            {
                this.__WSDefinition = value;
            }
        }

        [XmlIgnore()]
        public DateTime WSDate
        {
            get
            {
                return this.__WSDate;
            }
            set
            {
                this.__WSDate = value;
                this.__WSDateSpecified = true;
            }
        }

        /// <summary>
        /// Gives a UTC view of the stored date. Reads convert it with ToUniversalTime, and writes
        /// store the local-time equivalent and mark the date as specified.
        /// </summary>
        [XmlIgnore()]
        public DateTime WSDateUtc
        {
            get
            {
                return __WSDate.ToUniversalTime();
            }
            set
            {
                this.__WSDate = value.ToLocalTime();
                this.__WSDateSpecified = true;
            }
        }

        [XmlIgnore()]
        public string WSUser
        {
            get
            {
                return this.__WSUser;
            }
            set
            {
                this.__WSUser = value;
            }
        }

        /// <summary>
        /// Seeds the date with the current local time but leaves __WSDateSpecified false, so a new
        /// instance writes no WSDate until one of the date setters is used.
        /// </summary>
        public WebSite()
        {
            this.__WSDate = DateTime.Now;
        }
    }
}
