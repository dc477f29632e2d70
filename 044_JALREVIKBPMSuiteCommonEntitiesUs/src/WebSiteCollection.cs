/*
 * Typed list of WebSite entries built on ArrayList. The new members hide the base ones, so they
 * apply only when called through this type. An item added through an ArrayList reference makes the
 * indexer's cast throw.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools
{
    using System.Collections;
    using System.ComponentModel;
    [System.Serializable()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class WebSiteCollection : ArrayList
    {
        public new WebSite Add(WebSite obj)
        {
            base.Add(obj);
            return obj;
        }

        /// <summary>
        /// Appends a default WebSite and returns it.
        /// </summary>
        public WebSite Add()
        {
            return this.Add(new WebSite());
        }

        public new void Insert(int index, WebSite obj)
        {
            base.Insert(index, obj);
        }

        public void Remove(WebSite obj)
        {
            base.Remove(obj);
        }

        public new WebSite this[int index]
        {
            get
            {
                return ((WebSite)(base[index]));
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
