/*
 * Serves as the XML root element that holds a list of WebSite entries and offers list operations
 * over them. XmlSerializer reads and writes only the public field, as repeated WebSite child
 * elements. Every other member is ignored by the serializer and goes through the WebSiteCollection
 * property, which creates the list on first use, so callers never get a null list.
 */
namespace JALREVIK.BPMSuite.Common.Entities.UserManagerUsrTools
{
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    [System.Serializable()]
    [XmlRoot(ElementName="UsrTools", IsNullable=false)]
    public class UsrTools
    {
        [XmlElement(Type=typeof(WebSite), ElementName="WebSite", IsNullable=false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public WebSiteCollection __WebSiteCollection;

        [DispId(-4)]
        public IEnumerator GetEnumerator()
        {
            return this.WebSiteCollection.GetEnumerator();
        }

        public WebSite Add(WebSite obj)
        {
            return ((this.WebSiteCollection.Add(obj)));
        }

        [XmlIgnore()]
        public WebSite this[int index]
        {
            get
            {
                return ((WebSite)(this.WebSiteCollection[index]));
            }
        }

        [XmlIgnore()]
        public int Count
        {
            get
            {
                return this.WebSiteCollection.Count;
            }
        }

        public void Clear()
        {
            this.WebSiteCollection.Clear();
        }

        /// <summary>
        /// Looks up the entry at index, then removes it by instance. ArrayList removes the first
        /// matching reference, so if the same instance is also stored earlier, that earlier slot is
        /// removed instead. An out-of-range index throws before anything is removed.
        /// </summary>
        public WebSite Remove(int index)
        {
            WebSite o = ((WebSite)(this.WebSiteCollection[index]));
            this.WebSiteCollection.Remove(o);
            return o;
        }

        public void Remove(object obj)
        {
            this.WebSiteCollection.Remove(obj);
        }

        [XmlIgnore()]
        public WebSiteCollection WebSiteCollection
        {
            get
            {
                if ((this.__WebSiteCollection == null))
                {
                    this.__WebSiteCollection = new WebSiteCollection();
                }
                return this.__WebSiteCollection;
            }
            set
            {
                this.__WebSiteCollection = value;
            }
        }
    }
}
