/*
 * Wraps ArrayList so that Add, Insert, Remove and the indexer take or return Items objects for XML
 * serialization, while the inherited untyped ArrayList members still accept any object.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Collections;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class ItemsCollection : ArrayList
    {
        
        /// <summary>
        /// Returns the same object it stored, so the caller can go on setting fields on the new
        /// entry.
        /// </summary>
        public Items Add(Items obj)
        {
            base.Add(obj);
            return obj;
        }
        
        public Items Add()
        {
            return this.Add(new Items());
        }
        
        public void Insert(int index, Items obj)
        {
            base.Insert(index, obj);
        }
        
        public void Remove(Items obj)
        {
            base.Remove(obj);
        }
        
        /// <summary>
        /// Hides the object indexer; the cast throws InvalidCastException if a non-Items object was
        /// stored through base members.
        /// </summary>
        public new Items this[int index]
        {
            get
            {
                return ((Items)(base[index]));
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
