/*
 * Models a list of users and the organizations each user belongs to, in a form XmlSerializer can
 * read and write. The root UserOrganizations holds UserOrganization items, and each item holds an
 * OrganizationCollection of Organization entries. The serializer reads and writes the public
 * double-underscore fields, while the matching properties carry XmlIgnore so each value appears
 * only once in the XML. Collection getters create an empty list on first access, so code using the
 * properties never sees null. The two collections derive from ArrayList and add typed members over
 * its untyped storage.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrganization
{
    using System.Xml.Serialization;
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("UserOrganizations", IsNullable=false)]
    public class UserOrganizations
    {
        /// <summary>
        /// Naming the element and item type on the field writes each item as a UserOrganization
        /// child directly under the root, with no wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserOrganization", typeof(UserOrganization), IsNullable=false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserOrganizationCollection __UserOrganizationCollection;
        /// <summary>
        /// DispId -4 is the COM enumerator id, so COM clients can iterate this object; C# foreach
        /// also finds this method by name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.UserOrganizationCollection.GetEnumerator();
        }
        /// <summary>
        /// Returns the same instance it was given, so a caller can add an item and keep setting its
        /// fields in one expression.
        /// </summary>
        public UserOrganization Add(UserOrganization obj)
        {
            return this.UserOrganizationCollection.Add(obj);
        }
        /// <summary>
        /// Read-only, and ArrayList throws ArgumentOutOfRangeException for an index outside 0 to
        /// Count-1.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public UserOrganization this[int index]
        {
            get
            {
                return this.UserOrganizationCollection[index];
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public int Count
        {
            get
            {
                return this.UserOrganizationCollection.Count;
            }
        }
        public void Clear()
        {
            this.UserOrganizationCollection.Clear();
        }
        /// <summary>
        /// Removal is by value, not by index. UserOrganization does not override Equals, so the
        /// first reference-equal entry is removed. If one instance sits at 0 and 2, Remove(2)
        /// returns it but removes the entry at 0.
        /// </summary>
        public UserOrganization Remove(int index)
        {
            UserOrganization obj = this.UserOrganizationCollection[index];
            this.UserOrganizationCollection.Remove(obj);
            return obj;
        }
        /// <summary>
        /// The cast reaches ArrayList.Remove, so any object is accepted and a value that is not
        /// found is ignored.
        /// </summary>
        public void Remove(object obj)
        {
            ((System.Collections.ArrayList)this.UserOrganizationCollection).Remove(obj);
        }
        /// <summary>
        /// Every wrapper member above goes through this getter, so they work even before anything
        /// has been added.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public UserOrganizationCollection UserOrganizationCollection
        {
            get
            {
                if ((this.__UserOrganizationCollection == null))
                {
                    this.__UserOrganizationCollection = new UserOrganizationCollection();
                }
                return this.__UserOrganizationCollection;
            }
            // Null is accepted here; the next get replaces it with a new empty collection.
            set
            {
                this.__UserOrganizationCollection = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UserOrganization")]
    public class UserOrganization
    {
        /// <summary>
        /// With IsNullable false, a null string is left out of the XML instead of being written as
        /// an xsi:nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UsrLastName", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrLastName;
        [System.Xml.Serialization.XmlElementAttribute("UsrFirstName", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrFirstName;
        [System.Xml.Serialization.XmlElementAttribute("UsrId", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrId;
        /// <summary>
        /// Organizations are written as repeated Organization elements inside each
        /// UserOrganization, again without a wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Organization", typeof(Organization), IsNullable=false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public OrganizationCollection __OrganizationCollection;
        [System.Xml.Serialization.XmlIgnore()]
        public string UsrLastName
        {
            get
            {
                return this.__UsrLastName;
            }
            set
            {
                this.__UsrLastName = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public string UsrFirstName
        {
            get
            {
                return this.__UsrFirstName;
            }
            set
            {
                this.__UsrFirstName = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public string UsrId
        {
            get
            {
                return this.__UsrId;
            }
            set
            {
                this.__UsrId = value;
            }
        }
        /// <summary>
        /// Same lazy creation as UserOrganizations.UserOrganizationCollection, so adding
        /// organizations needs no prior setup.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public OrganizationCollection OrganizationCollection
        {
            get
            {
                if ((this.__OrganizationCollection == null))
                {
                    this.__OrganizationCollection = new OrganizationCollection();
                }
                return this.__OrganizationCollection;
            }
            set
            {
                this.__OrganizationCollection = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Organization")]
    public class Organization
    {
        /// <summary>
        /// Like the user fields, a null id or description is omitted from the XML rather than
        /// serialized as nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OrgId", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __OrgId;
        [System.Xml.Serialization.XmlElementAttribute("OrgDescription", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __OrgDescription;
        [System.Xml.Serialization.XmlIgnore()]
        public string OrgId
        {
            get
            {
                return this.__OrgId;
            }
            set
            {
                this.__OrgId = value;
            }
        }
        [System.Xml.Serialization.XmlIgnore()]
        public string OrgDescription
        {
            get
            {
                return this.__OrgDescription;
            }
            set
            {
                this.__OrgDescription = value;
            }
        }
    }
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class UserOrganizationCollection : System.Collections.ArrayList
    {
        public UserOrganization Add(UserOrganization obj)
        {
            base.Add(obj);
            return obj;
        }
        /// <summary>
        /// Appends a blank item and returns it, so the caller fills in its fields after it is
        /// already in the list.
        /// </summary>
        public UserOrganization Add()
        {
            return this.Add(new UserOrganization());
        }
        public void Insert(int index, UserOrganization obj)
        {
            base.Insert(index, obj);
        }
        public void Remove(UserOrganization obj)
        {
            base.Remove(obj);
        }
        /// <summary>
        /// The new modifier hides the object indexer so reads need no cast, and the setter accepts
        /// only UserOrganization.
        /// </summary>
        public new UserOrganization this[int index]
        {
            get
            {
                return (UserOrganization)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
    }
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class OrganizationCollection : System.Collections.ArrayList
    {
        public Organization Add(Organization obj)
        {
            base.Add(obj);
            return obj;
        }
        public Organization Add()
        {
            return this.Add(new Organization());
        }
        public void Insert(int index, Organization obj)
        {
            base.Insert(index, obj);
        }
        public void Remove(Organization obj)
        {
            base.Remove(obj);
        }
        public new Organization this[int index]
        {
            get
            {
                return (Organization)base[index];
            }
            set
            {
                base[index] = value;
            }
        }
    }
    public struct Declarations {
        
        public const string SchemaVersion = "";
    }
}
