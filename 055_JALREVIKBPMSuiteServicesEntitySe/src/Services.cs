/*
 * XML-serializable model of a list of service records, with Services as the root element
 * "Services" holding one "Service" element per entry. Services forwards its members to a
 * ServiceCollection that is created on first access. Each Service keeps its values in public
 * double-underscore fields that XmlSerializer reads and writes, and hides the matching properties
 * with XmlIgnore. Setting IDService or IsActive through its property also sets a Specified flag,
 * and XmlSerializer writes that element only when the flag is true.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;
using System.Runtime.InteropServices;

namespace JALREVIK.BPMSuite.Services.EntityServices
{
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.SerializableAttribute()]
    public class ServiceCollection : System.Collections.ArrayList
    {
        /// <summary>
        /// Returns the same instance it stores, so a caller can add an item and then fill it in.
        /// </summary>
        public Service Add(Service obj)
        {
            base.Add(obj);
            return obj;
        }
        /// <summary>
        /// The new Service has every field at its default and both Specified flags false, so
        /// IDService and IsActive are left out of the XML until their properties are set.
        /// </summary>
        public Service Add()
        {
            return Add(new Service());
        }

        public void Insert(int index, Service obj)
        {
            base.Insert(index, obj);
        }

        public void Remove(Service obj)
        {
            base.Remove(obj);
        }

        /// <summary>
        /// Hides ArrayList's object indexer with a typed one. Items stored through the inherited
        /// object-typed members are not checked, and a non-Service item makes this getter throw
        /// InvalidCastException.
        /// </summary>
        public new Service this[int index]
        {
            get { return (Service)base[index]; }
            set { base[index] = value; }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Services", IsNullable = false)]
    public class Services
    {
        /// <summary>
        /// The only member XmlSerializer maps for the list. Each Service is written as a sibling
        /// "Service" element directly under the root, with no wrapper element.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("Service", typeof(Service), IsNullable = false)]
        public ServiceCollection __ServiceCollection;

        /// <summary>
        /// DispId -4 marks this as the enumerator member for COM clients. The public GetEnumerator
        /// also lets C# foreach iterate a Services instance.
        /// </summary>
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return ServiceCollection.GetEnumerator();
        }

        public Service Add(Service obj)
        {
            return ServiceCollection.Add(obj);
        }

        [System.Xml.Serialization.XmlIgnore]
        public Service this[int index]
        {
            get
            {
                return ServiceCollection[index];
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int Count
        {
            get
            {
                return ServiceCollection.Count;
            }
        }

        public void Clear()
        {
            ServiceCollection.Clear();
        }

        /// <summary>
        /// ArrayList.Remove deletes the first item that Equals the one found, and Service uses
        /// reference equality. With [A, B, A], Remove(2) returns A but removes index 0, leaving [B,
        /// A].
        /// </summary>
        public Service Remove(int index)
        {
            Service obj = ServiceCollection[index];
            ServiceCollection.Remove(obj);
            return obj;
        }
        public void Remove(object obj)
        {
            ServiceCollection.Remove(obj);
        }

        /// <summary>
        /// Creates the collection when it is first read. Count, the indexer and Clear therefore
        /// work on a new instance without a null check, and setting this to null only means a fresh
        /// empty collection appears on the next read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ServiceCollection ServiceCollection
        {
            get
            {
                if ((__ServiceCollection == null))
                    __ServiceCollection = new ServiceCollection();
                return __ServiceCollection;
            }
            set
            {
                __ServiceCollection = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("Service")]
    public class Service
    {
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("IDService", IsNullable = false, DataType = "unsignedByte")]
        public byte __IDService;

        /// <summary>
        /// XmlSerializer pairs this with __IDService by its name plus "Specified". When false,
        /// IDService is omitted on write, and it is set true when the element is read. Writing
        /// __IDService directly leaves it unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __IDServiceSpecified;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("Name", IsNullable = false, DataType = "string")]
        public string __Name;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("Alias", IsNullable = false, DataType = "string")]
        public string __Alias;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("URL", IsNullable = false, DataType = "string")]
        public string __URL;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlElementAttribute("IsActive", IsNullable = false, DataType = "boolean")]
        public bool __IsActive;

        /// <summary>
        /// Works the same way for __IsActive as __IDServiceSpecified does for __IDService.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __IsActiveSpecified;

        [System.Xml.Serialization.XmlIgnore]
        public byte IDService
        {
            get
            {
                return this.__IDService;
            }
            set
            {
                this.__IDService = value;
                this.__IDServiceSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Name
        {
            get
            {
                return this.__Name;
            }
            set
            {
                this.__Name = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Alias
        {
            get
            {
                return this.__Alias;
            }
            set
            {
                this.__Alias = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string URL
        {
            get
            {
                return this.__URL;
            }
            set
            {
                this.__URL = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsActive
        {
            get
            {
                return this.__IsActive;
            }
            set
            {
                this.__IsActive = value;
                this.__IsActiveSpecified = true;
            }
        }
    }

    public struct Declarations
    {
        public const string SchemaVersion = "";
    }

}
