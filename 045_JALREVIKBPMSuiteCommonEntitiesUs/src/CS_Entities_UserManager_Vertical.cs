/*
 * Holds a list of Vertical entries, each with an Id, a Description and a UserType, in a form
 * XmlSerializer can read and write under a "Verticals" root element. Verticals wraps a
 * VerticalCollection, a typed ArrayList, and routes its add, index, count, clear and remove calls
 * through the lazily created VerticalCollection property. XML goes through the public
 * double-underscore fields, while the matching properties are XmlIgnore'd so each value is written
 * only once.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerVertical
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Collections;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [Serializable()]
    public class VerticalCollection : ArrayList
    {
        /// <summary>
        /// Hides ArrayList.Add, which returns the new index, and returns the added object instead
        /// so callers can keep working with it.
        /// </summary>
        public new JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical Add(JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical obj)
        {
            base.Add((object)obj);
            return obj;
        }

        public JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical Add()
        {
            // Appends a fresh Vertical with all fields null and hands it back for filling in.
            return Add(new JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical());
        }

        public void Insert(int index, JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical obj)
        {
            base.Insert(index: index, value: obj);
        }

        public void Remove(JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical obj)
        {
            base.Remove(obj: (object)(obj));
        }

        public new JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical this[int index]
        {
            get
            {
                // Throws InvalidCastException if a non-Vertical item was put in through the base
                // ArrayList API.
                return ((JALREVIK.BPMSuite.Common.Entities.UserManagerVertical.Vertical)(base[index]));
            }
            set
            {
                base[index] = value;
            }
        }
    }

    [XmlRoot(ElementName = "Verticals", IsNullable = false)]
    [Serializable()]
    public class Verticals
    {
        /// <summary>
        /// Because Type names Vertical on this list field, each item is written as a sibling
        /// &lt;Vertical&gt; element directly under &lt;Verticals&gt;, with no wrapper element.
        /// </summary>
        [XmlElement(Type = typeof(Vertical), ElementName = "Vertical", IsNullable = false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public VerticalCollection __VerticalCollection;

        /// <summary>
        /// DispId -4 marks this as the COM enumerator member.
        /// </summary>
        [DispId(-4)]
        public IEnumerator GetEnumerator()
        {
            return this.VerticalCollection.GetEnumerator();
        }

        public Vertical Add(Vertical obj)
        {
            return VerticalCollection.Add(obj);
        }

        [XmlIgnore()]
        public Vertical this[int index]
        {
            get
            {
                return this.VerticalCollection[index];
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return this.VerticalCollection.Count;
            }
        }

        public void Clear()
        {
            this.VerticalCollection.Clear();
        }

        /// <summary>
        /// Reads the item first so it can be returned; ArrayList.Remove then drops the first entry
        /// equal to that reference, which is the one at index unless the same instance also sits
        /// earlier.
        /// </summary>
        public Vertical Remove(int index)
        {
            Vertical _tmp = this.VerticalCollection[index];
            this.VerticalCollection.Remove(obj: (_tmp));
            return _tmp;
        }

        public void Remove(object obj)
        {
            ((ArrayList)VerticalCollection).Remove(obj: obj);
        }

        [XmlIgnore()]
        public VerticalCollection VerticalCollection
        {
            get
            {
                // Created on first access, so a new object or one deserialized without any
                // Vertical elements never yields a null list.
                if ((__VerticalCollection == null))
                    __VerticalCollection = new VerticalCollection();
                return __VerticalCollection;
            }
            set
            {
                __VerticalCollection = value;
            }
        }
    }

    [XmlType(TypeName = "Vertical")]
    [Serializable()]
    public class Vertical
    {
        /// <summary>
        /// Public fields carry the XML data, since XmlSerializer only handles public members.
        /// </summary>
        [XmlElement(ElementName = "Id", IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Id;

        [XmlElement(ElementName = "Description", IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __Description;

        [XmlElement(ElementName = "UserType", IsNullable = false, DataType = "string")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string __UserType;

        [XmlIgnore()]
        public string Id
        {
            get
            {
                return __Id;
            }
            set
            {
                __Id = value;
            }
        }

        [XmlIgnore()]
        public string Description
        {
            get
            {
                return __Description;
            }
            set
            {
                __Description = value;
            }
        }

        [XmlIgnore()]
        public string UserType
        {
            get
            {
                return __UserType;
            }
            set
            {
                __UserType = value;
            }
        }
    }

    public struct Declarations
    {
        public const string SchemaVersion = "";
    }
}
