/*
 * Defines the XML shape of a list of users, each with its own list of verticals, for use with
 * XmlSerializer: a "UserVerticals" root holds repeated "UserVertical" elements, and each of those
 * holds three string fields and repeated "Vertical" children. The public double-underscore fields
 * carry the XML mapping. The matching properties are marked XmlIgnore and only wrap those fields,
 * so serialization reads and writes the fields directly. Each list is an ArrayList subclass with
 * typed Add, Insert, Remove and indexer members that cast to and from object. The collection
 * properties create an empty list on first read, so callers never get null through them, even when
 * the raw field is null.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical {
    
    
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class VerticalCollection : System.Collections.ArrayList {
        /// <summary>
        /// Appends to the end and returns the same instance, so a caller can add first and fill in
        /// fields afterwards; ArrayList also accepts null here.
        /// </summary>
        public Vertical Add(Vertical obj) {
            base.Add((object) obj);
            return obj;
        }

        /// <summary>
        /// Creates a default Vertical, appends it and returns it for populating.
        /// </summary>
        public Vertical Add() {
            return this.Add(new Vertical());
        }

        /// <summary>
        /// The index must be in 0..Count; outside that range ArrayList throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, Vertical obj) {
            base.Insert(index, ((object) (obj)));
        }

        /// <summary>
        /// Removes only the first element equal to obj; Vertical does not override Equals, so this
        /// matches by reference, and nothing happens when obj is absent.
        /// </summary>
        public void Remove(Vertical obj) {
            base.Remove(((object) (obj)));
        }

        /// <summary>
        /// Hides the object indexer of ArrayList. The getter casts, so it throws
        /// InvalidCastException if a non-Vertical was stored through the untyped ArrayList members
        /// that stay public.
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
    
    /// <summary>
    /// Typed wrapper for UserVertical items, following the same pattern and rules as
    /// VerticalCollection.
    /// </summary>
    [System.Serializable()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class UserVerticalCollection : System.Collections.ArrayList {
        public UserVertical Add(UserVertical obj) {
            base.Add((object) obj);
            return obj;
        }

        public UserVertical Add() {
            return this.Add(new UserVertical());
        }

        public void Insert(int index, UserVertical obj) {
            base.Insert(index, ((object) (obj)));
        }

        public void Remove(UserVertical obj) {
            base.Remove(((object) (obj)));
        }

        public new UserVertical this[int index] {
            get {
                return ((UserVertical) (base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="UserVerticals", IsNullable=false)]
    public class UserVerticals {
        /// <summary>
        /// XmlSerializer fills this field by appending one item per UserVertical element found
        /// directly under the root, with no extra wrapper element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(UserVertical), ElementName="UserVertical", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserVerticalCollection __UserVerticalCollection;

        /// <summary>
        /// DispId -4 is the COM enumerator dispatch id, which lets COM clients iterate with
        /// for-each; it enumerates the lazily created list.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.UserVerticalCollection.GetEnumerator();
        }

        public UserVertical Add(UserVertical obj) {
            return this.UserVerticalCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnore()]
        public UserVertical this[int index] {
            get {
                return this.UserVerticalCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.UserVerticalCollection.Count;
            }
        }

        public void Clear() {
            this.UserVerticalCollection.Clear();
        }

        /// <summary>
        /// Looks up the item by index, then removes it by value, which drops the first equal entry.
        /// For example, in [a, b, a] Remove(2) fetches a but removes index 0, leaving [b, a].
        /// </summary>
        public UserVertical Remove(int index) {
            UserVertical obj = this.UserVerticalCollection[index];
            this.UserVerticalCollection.Remove(obj);
            return obj;
        }

        /// <summary>
        /// The argument is typed object, so this binds to ArrayList.Remove(object); an item that is
        /// absent or of another type is silently ignored.
        /// </summary>
        public void Remove(object obj) {
            UserVerticalCollection.Remove(obj);
        }

        /// <summary>
        /// Lazily creates an empty list so that Add, Count and the indexer never see null. Setting
        /// null is allowed, and the next get then replaces it with a new empty list.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public UserVerticalCollection UserVerticalCollection {
            get {
                if ((this.__UserVerticalCollection == null)) {
                    this.__UserVerticalCollection = new UserVerticalCollection();
                }
                return this.__UserVerticalCollection;
            }
            set {
                this.__UserVerticalCollection = value;
            }
        }
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UserVertical")]
    public class UserVertical {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="UsrLastName", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrLastName;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="UsrFirstName", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrFirstName;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="UsrId", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __UsrId;

        /// <summary>
        /// Each Vertical element sits directly inside its UserVertical, with no wrapper element,
        /// and is appended to this field on deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Vertical), ElementName="Vertical", IsNullable=false)]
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

        /// <summary>
        /// Creates the list on first read; a deserialized UserVertical with no Vertical children
        /// has a null field until this getter runs.
        /// </summary>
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
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Vertical")]
    public class Vertical {
        /// <summary>
        /// Because this is an int, it can't be null; whether the Id element is written depends on
        /// __IdSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Id", IsNullable=false, DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __Id;

        /// <summary>
        /// Follows XmlSerializer's "member name plus Specified" convention for __Id. When false,
        /// the Id element is left out on write, and the serializer sets it on read when Id is
        /// present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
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
        /// The setter always raises __IdSpecified, even when the value is 0, so any assignment
        /// causes Id to be serialized. Nothing here clears the flag again.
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
    /// Declaration constants
    /// </summary>
    public struct Declarations {
        
        /// <summary>
        /// Schema version tag
        /// </summary>
        public const string SchemaVersion = "";
    }
}
