/*
 * Defines user records and containers that can be written both as XML and as data contracts. Each
 * User keeps its data in public double-underscore fields that carry the XML element names, and
 * wraps them in properties marked XmlIgnore, so each value appears only once in XML. Users wraps a
 * UserCollection, which is an ArrayList with User-typed Add, Insert, Remove and indexer members.
 * Users creates that collection on first access through its UserCollection property. The date
 * setters also set matching Specified flags, and the Utc properties convert to and from the stored
 * local value.
 */
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUser
{
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "UserCollection", IsNullable = false, Namespace = "http://jalrevik.com/UserCollection/")]
    public partial class UserCollection : System.Collections.ArrayList
    {
        /// <summary>
        /// Appends obj and returns the same reference so the caller can keep using it. ArrayList
        /// accepts null and duplicate entries, so neither is rejected here.
        /// </summary>
        public User Add(User obj)
        {
            base.Add(obj);
            return obj;
        }

        /// <summary>
        /// Builds a new User, whose constructor stamps both dates with the current local time,
        /// appends it, and returns it for the caller to fill in.
        /// </summary>
        public User Add()
        {
            return this.Add(new User());
        }

        /// <summary>
        /// Valid indexes run from 0 to Count inclusive, where Count appends at the end; ArrayList
        /// throws ArgumentOutOfRangeException for anything else.
        /// </summary>
        public void Insert(int index, User obj)
        {
            base.Insert(index, obj);
        }

        /// <summary>
        /// Removes the first element that Equals obj. Nothing happens if no element matches.
        /// </summary>
        public void Remove(User obj)
        {
            base.Remove(obj);
        }

        /// <summary>
        /// Hides ArrayList's object indexer. The cast throws InvalidCastException if a non-User was
        /// stored through the inherited object-typed members, which stay callable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "this", Type = typeof(int), IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public new User this[int index]
        {
            get { return ((User)(base[index])); }
            set { base[index] = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Users", IsNullable = false)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class Users
    {

        /// <summary>
        /// XmlElement on a collection field writes each item as a repeated "User" element directly
        /// under the "Users" root, with no wrapper element. If the field is null, no User elements
        /// are written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type = typeof(User), ElementName = "User", IsNullable = false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserCollection __UserCollection;

        /// <summary>
        /// DispId -4 is the COM dispatch id for enumeration. Going through the UserCollection
        /// property means this never enumerates a null collection.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.UserCollection.GetEnumerator();
        }

        public User Add(User obj)
        {
            return this.UserCollection.Add(obj);
        }

        /// <summary>
        /// Read-only view of the collection's indexer. An out-of-range index throws from ArrayList.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public User this[int index]
        {
            get
            {
                return this.UserCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Count
        {
            get
            {
                return this.UserCollection.Count;
            }
            // Assignments are discarded, so Count always reports the live collection size.
            private set
            {
            }
        }

        public void Clear()
        {
            this.UserCollection.Clear();
        }

        /// <summary>
        /// Reads the element at index first, which throws if the index is out of range. It then
        /// removes that element by value and returns it.
        /// </summary>
        public User Remove(int index)
        {
            User obj = this.UserCollection[index];
            this.UserCollection.Remove(obj);
            return obj;
        }

        /// <summary>
        /// The cast selects ArrayList's object overload instead of the User overload, so any object
        /// can be passed. Nothing happens if it is not present.
        /// </summary>
        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.UserCollection).Remove(obj);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserCollection UserCollection
        {
            // Creates an empty collection on first read, so callers never see null here. A null
            // assigned through the setter is replaced on the next read.
            get { if ((this.__UserCollection == null)) { this.__UserCollection = new UserCollection(); } return this.__UserCollection; }
            set { this.__UserCollection = value; }
        }

    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "User")]
    public partial class User
    {

        /// <summary>
        /// These underscore fields are what XmlSerializer reads and writes. The matching properties
        /// below are ignored by XML and exposed to data-contract serialization instead.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrId", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrId;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrPwd", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrPwd;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrFirstName", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrFirstName;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrLastName", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrLastName;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrGender", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrGender;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrEMail", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrEMail;

        /// <summary>
        /// Written to XML as base64 text and decoded back into bytes when read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrPicture", IsNullable = false, DataType = "base64Binary")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] __UsrPicture;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrPicContentType", IsNullable = false, DataType = "string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrPicContentType;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrDefinition", IsNullable = false, DataType = "base64Binary")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] __UsrDefinition;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrDate", IsNullable = false, DataType = "dateTime")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.DateTime __UsrDate;

        /// <summary>
        /// By XmlSerializer's naming convention, this flag controls whether __UsrDate is written. A
        /// new User leaves it false until a date is assigned through a property, so the
        /// constructor's timestamp alone is not emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __UsrDateSpecified;

        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UsrLastUpdate", IsNullable = false, DataType = "dateTime")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.DateTime __UsrLastUpdate;

        /// <summary>
        /// Plays the same role for __UsrLastUpdate as __UsrDateSpecified plays for __UsrDate.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __UsrLastUpdateSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrId
        {
            get { return this.__UsrId; }
            set { this.__UsrId = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrPwd
        {
            get { return this.__UsrPwd; }
            set { this.__UsrPwd = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrFirstName
        {
            get { return this.__UsrFirstName; }
            set { this.__UsrFirstName = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrLastName
        {
            get { return this.__UsrLastName; }
            set { this.__UsrLastName = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrGender
        {
            get { return this.__UsrGender; }
            set { this.__UsrGender = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrEMail
        {
            get { return this.__UsrEMail; }
            set { this.__UsrEMail = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] UsrPicture
        {
            get { return this.__UsrPicture; }
            set { this.__UsrPicture = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UsrPicContentType
        {
            get { return this.__UsrPicContentType; }
            set { this.__UsrPicContentType = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] UsrDefinition
        {
            get { return this.__UsrDefinition; }
            set { this.__UsrDefinition = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrDate
        {
            get { return this.__UsrDate; }
            // Assigning the date through the property marks it for XML output.
            set { this.__UsrDate = value; this.__UsrDateSpecified = true; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrDateUtc
        {
            // Converts the stored local time to UTC. For example, on a UTC+2 machine a stored
            // 10:00 local value reads back as 08:00 UTC. A value whose Kind is Unspecified is
            // treated as local.
            get { return this.UsrDate.ToUniversalTime(); }
            // Converts the incoming value to local time before storing it, so the underlying field
            // always holds local time. A value whose Kind is already Local is stored unchanged.
            set { this.UsrDate = value.ToLocalTime(); this.__UsrDateSpecified = true; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrLastUpdate
        {
            get { return this.__UsrLastUpdate; }
            // Like UsrDate, setting this property flags the value for XML output.
            set { this.__UsrLastUpdate = value; this.__UsrLastUpdateSpecified = true; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UsrLastUpdateUtc
        {
            // Converts in the same way as UsrDateUtc, using the last-update timestamp.
            get { return this.UsrLastUpdate.ToUniversalTime(); }
            set { this.UsrLastUpdate = value.ToLocalTime(); this.__UsrLastUpdateSpecified = true; }
        }

        /// <summary>
        /// Both timestamps start at the current local time. Because the fields are written
        /// directly, the Specified flags stay false.
        /// </summary>
        public User()
        {
            this.__UsrDate = System.DateTime.Now;
            this.__UsrLastUpdate = System.DateTime.Now;
        }
    }

    public struct Declarations
    {
        public const string SchemaVersion = "";
    }
}
