/*
 * Wraps ArrayList so that Add, Insert, Remove and the indexer take or return Groups objects for
 * XML serialization, while the inherited untyped ArrayList members still accept any object.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights
{
    using System.Collections;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class GroupsCollection : ArrayList
    {
        
        /// <summary>
        /// Returns the same object it stored, so the caller can go on setting fields on the new
        /// entry.
        /// </summary>
        public Groups Add(Groups obj)
        {
            base.Add(obj);
            return obj;
        }
        
        public Groups Add()
        {
            return this.Add(new Groups());
        }
        
        public void Insert(int index, Groups obj)
        {
            base.Insert(index, obj);
        }
        
        public void Remove(Groups obj)
        {
            base.Remove(obj);
        }
        
        /// <summary>
        /// Hides the object indexer; the cast throws InvalidCastException if a non-Groups object
        /// was stored through base members.
        /// </summary>
        public new Groups this[int index]
        {
            get
            {
                return ((Groups)(base[index]));
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
