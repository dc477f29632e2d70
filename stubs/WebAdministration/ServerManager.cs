// Stand-in for IIS administration (Microsoft.Web.Administration), which no package registry serves
// and which has no IIS to manage here. It holds only what 015 Deployer.BC.Engine calls: the web
// sites with their applications and virtual directories, and the application pools, kept in an
// applicationHost.config-shaped XML file (environment variable APPHOST_CONFIG, else
// /etc/jalrevik/applicationHost.config) that CommitChanges writes back. No web server reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode { Integrated = 0, Classic = 1 }

    public class ServerManager
    {
        private readonly string path;
        private readonly XDocument doc;

        public ServerManager()
        {
            path = Environment.GetEnvironmentVariable("APPHOST_CONFIG") ?? "/etc/jalrevik/applicationHost.config";
            doc = File.Exists(path)
                ? XDocument.Load(path)
                : new XDocument(new XElement("configuration", new XElement("system.applicationHost",
                    new XElement("applicationPools"), new XElement("sites"))));
        }

        private XElement Host { get { return doc.Root.Element("system.applicationHost"); } }

        public SiteCollection Sites { get { return new SiteCollection(Host.Element("sites")); } }

        public ApplicationPoolCollection ApplicationPools { get { return new ApplicationPoolCollection(Host.Element("applicationPools")); } }

        public void CommitChanges()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            doc.Save(path);
        }
    }

    public class SiteCollection : IEnumerable<Site>
    {
        private readonly XElement sites;

        internal SiteCollection(XElement sites) { this.sites = sites; }

        public Site this[string name]
        {
            get
            {
                XElement e = sites.Elements("site").FirstOrDefault(s => (string)s.Attribute("name") == name);
                return e == null ? null : new Site(e);
            }
        }

        public IEnumerator<Site> GetEnumerator() { return sites.Elements("site").Select(e => new Site(e)).GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Site
    {
        private readonly XElement site;

        internal Site(XElement site) { this.site = site; }

        public string Name { get { return (string)site.Attribute("name"); } }

        public ApplicationCollection Applications { get { return new ApplicationCollection(site); } }
    }

    public class ApplicationCollection
    {
        private readonly XElement site;

        internal ApplicationCollection(XElement site) { this.site = site; }

        public Application this[int index] { get { return new Application(site.Elements("application").ElementAt(index)); } }

        public Application this[string path]
        {
            get
            {
                XElement e = site.Elements("application").FirstOrDefault(a => (string)a.Attribute("path") == path);
                return e == null ? null : new Application(e);
            }
        }

        public Application Add(string path, string physicalPath)
        {
            XElement e = new XElement("application", new XAttribute("path", path),
                new XElement("virtualDirectory", new XAttribute("path", "/"), new XAttribute("physicalPath", physicalPath)));
            site.Add(e);
            return new Application(e);
        }
    }

    public class Application
    {
        private readonly XElement application;

        internal Application(XElement application) { this.application = application; }

        public string ApplicationPoolName
        {
            get { return (string)application.Attribute("applicationPool"); }
            set { application.SetAttributeValue("applicationPool", value); }
        }

        public VirtualDirectoryCollection VirtualDirectories { get { return new VirtualDirectoryCollection(application); } }
    }

    public class VirtualDirectoryCollection
    {
        private readonly XElement application;

        internal VirtualDirectoryCollection(XElement application) { this.application = application; }

        public VirtualDirectory this[string path]
        {
            get
            {
                XElement e = application.Elements("virtualDirectory").FirstOrDefault(v => (string)v.Attribute("path") == path);
                // The VirtualDirectory returned here carries none of the element's settings,
                // whereas the Microsoft.Web.Administration class exposes its Path and
                // PhysicalPath.
                return e == null ? null : new VirtualDirectory();
            }
        }

        public VirtualDirectory Add(string path, string physicalPath)
        {
            XElement e = new XElement("virtualDirectory", new XAttribute("path", path), new XAttribute("physicalPath", physicalPath));
            application.Add(e);
            return new VirtualDirectory();
        }
    }

    /// <summary>A virtual directory of an application (the deployer only checks for one and adds it).</summary>
    public class VirtualDirectory
    {
        internal VirtualDirectory() { }
    }

    public class ApplicationPoolCollection
    {
        private readonly XElement pools;

        internal ApplicationPoolCollection(XElement pools) { this.pools = pools; }

        public ApplicationPool this[string name]
        {
            get
            {
                XElement e = pools.Elements("add").FirstOrDefault(p => (string)p.Attribute("name") == name);
                return e == null ? null : new ApplicationPool(e);
            }
        }

        public ApplicationPool Add(string name)
        {
            XElement e = new XElement("add", new XAttribute("name", name));
            // A pool name that is already present is added a second time here, whereas IIS
            // configuration rejects a duplicate entry with the same name.
            pools.Add(e);
            return new ApplicationPool(e);
        }
    }

    public class ApplicationPool
    {
        private readonly XElement pool;

        internal ApplicationPool(XElement pool) { this.pool = pool; }

        public string ManagedRuntimeVersion
        {
            get { return (string)pool.Attribute("managedRuntimeVersion"); }
            set { pool.SetAttributeValue("managedRuntimeVersion", value); }
        }

        public ManagedPipelineMode ManagedPipelineMode
        {
            get { return (string)pool.Attribute("managedPipelineMode") == "Classic" ? ManagedPipelineMode.Classic : ManagedPipelineMode.Integrated; }
            set { pool.SetAttributeValue("managedPipelineMode", value.ToString()); }
        }
    }
}
