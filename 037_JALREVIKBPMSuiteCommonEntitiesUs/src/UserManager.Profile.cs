/*
 * Defines XML-serializable data classes for a list of profiles. Profiles is the root element
 * "Profiles" and holds repeated "Profile" elements in a ProfileCollection, an ArrayList subclass
 * with typed wrappers. Each Profile keeps its data in public double-underscore fields that
 * XmlSerializer reads and writes, while the matching properties give code access to those same
 * fields. Profiles creates its collection lazily and forwards enumeration, adding, indexing,
 * counting, clearing and removal to it.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfile {
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Profile")]
    public class Profile {
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ProfId", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __ProfId;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="ProfDescription", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __ProfDescription;

        /// <summary>
        /// The byte array is written to XML as base64 text and decoded back into bytes on read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="ProfDefinition", IsNullable=false, DataType="base64Binary")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] __ProfDefinition;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="ProfParent", IsNullable=false, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __ProfParent;

        [System.Xml.Serialization.XmlElementAttribute(ElementName="ProfIsPosition", IsNullable=false, DataType="int")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int __ProfIsPosition;

        /// <summary>
        /// XmlSerializer's "Specified" convention: when this is false, the ProfIsPosition element
        /// is left out on write, and reading sets it to true when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ProfIsPositionSpecified;

        /// <summary>
        /// The properties are marked XmlIgnore so each value is serialized once, through its field,
        /// rather than twice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public string ProfId {
            get {
                return this.__ProfId;
            }
            set {
                this.__ProfId = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string ProfDescription {
            get {
                return this.__ProfDescription;
            }
            set {
                this.__ProfDescription = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public byte[] ProfDefinition {
            get {
                return this.__ProfDefinition;
            }
            set {
                this.__ProfDefinition = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string ProfParent {
            get {
                return this.__ProfParent;
            }
            set {
                this.__ProfParent = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int ProfIsPosition {
            get {
                return this.__ProfIsPosition;
            }
            // Setting the value through the property also marks it as specified, so a value of 0
            // is still written. Assigning __ProfIsPosition directly does not mark it.
            set {
                this.__ProfIsPosition = value;
                this.__ProfIsPositionSpecified = true;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Profiles", IsNullable=false)]
    public class Profiles {
        /// <summary>
        /// Putting XmlElement on a collection field writes its items as flat repeated Profile
        /// elements directly under Profiles, with no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(Profile), ElementName="Profile", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProfileCollection __ProfileCollection;

        [System.Xml.Serialization.XmlIgnore()]
        public ProfileCollection ProfileCollection {
            get {
                // Lazy creation means the forwarding members never see null. After the setter is
                // given null, the next read creates a fresh empty collection.
                if ((this.__ProfileCollection == null)) {
                    this.__ProfileCollection = new ProfileCollection();
                }
                return this.__ProfileCollection;
            }
            set {
                this.__ProfileCollection = value;
            }
        }

        /// <summary>
        /// Dispatch ID -4 is the standard COM new-enumerator ID, so COM clients can enumerate this
        /// object. C# foreach also works on Profiles because this method exists.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ProfileCollection.GetEnumerator();
        }

        public Profile Add(Profile obj) {
            return this.ProfileCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnore()]
        public Profile this[int index] {
            get {
                return this.ProfileCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.ProfileCollection.Count;
            }
        }

        public void Clear() {
            this.ProfileCollection.Clear();
        }

        /// <summary>
        /// An out-of-range index throws from the indexer before anything is removed. Removal is
        /// then by reference, so if the same instance also sits at a lower index, that earlier
        /// occurrence is the one removed.
        /// </summary>
        public Profile Remove(int index) {
            Profile removeObj = this.ProfileCollection[index];
            this.ProfileCollection.Remove(removeObj);
            return removeObj;
        }

        /// <summary>
        /// An argument of type object binds to ArrayList.Remove(object), which does nothing when
        /// the item is absent.
        /// </summary>
        public void Remove(object obj) {
            this.ProfileCollection.Remove(obj);
        }
    }
    
    /// <summary>
    /// The inherited ArrayList methods still accept any object. An item that is not a Profile makes
    /// the typed indexer throw InvalidCastException when it is read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ProfileCollection : System.Collections.ArrayList {

        public Profile Add(Profile obj)
        {
            base.Add((object) obj);
            return obj;
        }

        /// <summary>
        /// Appends a blank Profile and returns it, so the caller can fill it in place.
        /// </summary>
        public Profile Add()
        {
            return this.Add(new Profile());
        }

        public void Insert(int index, Profile obj){
            base.Insert(index, ((object)(obj)));
        }

        public void Remove(Profile obj) {
            base.Remove(((object)(obj)));
        }

        public Profile this[int index] {
            get {
                return ((Profile)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Const values are copied into the assemblies that reference them at compile time, so changing
    /// SchemaVersion means rebuilding those callers.
    /// </summary>
    public struct Declarations
    {
        public const string SchemaVersion = "";
    }
}
