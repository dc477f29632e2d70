/*
 * Serves as the root element of the profile rights XML, holding the list of groups and exposing
 * list-like members that delegate to it. Every member goes through the GroupsCollection property,
 * which creates an empty list on first use. An instance made with new, or one whose group list was
 * never set, therefore acts as empty rather than failing on null.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Collections;
    using System.Xml.Serialization;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System;
    
    
    [Serializable()]
    [XmlRootAttribute(ElementName="ProfileRights", IsNullable=false)]
    public class ProfileRights
    {
        
        /// <summary>
        /// Groups appear as repeated Groups elements directly under the root, with no wrapping
        /// element.
        /// </summary>
        [XmlElement(typeof(Groups), ElementName="Groups", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public GroupsCollection __GroupsCollection;
        
        /// <summary>
        /// DispId -4 is the COM enumerator id, so COM clients can loop over the groups with For
        /// Each.
        /// </summary>
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.GroupsCollection.GetEnumerator();
        }
        
        public Groups Add(Groups obj)
        {
            return this.GroupsCollection.Add(obj);
        }
        
        [XmlIgnore()]
        public Groups this[int index]
        {
            get
            {
                return this.GroupsCollection[index];
            }
        }
        
        [XmlIgnore()]
        public int Count
        {
            get
            {
                return this.GroupsCollection.Count;
            }
        }
        
        public void Clear()
        {
            this.GroupsCollection.Clear();
        }
        
        /// <summary>
        /// The list indexer throws ArgumentOutOfRangeException for a bad index before anything is
        /// removed; the group is then removed by reference.
        /// </summary>
        public Groups Remove(int index)
        {
            Groups obj = this.GroupsCollection[index];
            this.GroupsCollection.Remove(obj);
            return obj;
        }
        
        /// <summary>
        /// Accepts any object; ArrayList.Remove does nothing if it is not in the list.
        /// </summary>
        public void Remove(object obj)
        {
            this.GroupsCollection.Remove(obj);
        }
        
        [XmlIgnore()]
        public GroupsCollection GroupsCollection
        {
            get
            {
                if ((this.__GroupsCollection == null))
                {
                    this.__GroupsCollection = new GroupsCollection();
                }
                return this.__GroupsCollection;
            }
            // Replacing the list swaps every group at once; setting null leaves the next read to
            // create an empty one.
            set
            {
                this.__GroupsCollection = value;
            }
        }
    }
}
