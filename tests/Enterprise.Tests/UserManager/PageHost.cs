using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// An ASP.NET application domain over a temporary site root (the test assemblies in its bin),
    /// in which pages of the tests run through Page.ProcessRequest as the site runs them.
    /// </summary>
    public class PageHost : IDisposable
    {
        public readonly string SiteRoot;
        public readonly PageRunner Runner;

        public PageHost()
        {
            SiteRoot = Path.Combine(Path.GetTempPath(), "jalrevik-tests-site-" + Guid.NewGuid().ToString("N"));
            string szBin = Path.Combine(SiteRoot, "bin");
            Directory.CreateDirectory(szBin);
            foreach (string szFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (szFile.EndsWith(".dll") || szFile.EndsWith(".config"))
                    File.Copy(szFile, Path.Combine(szBin, Path.GetFileName(szFile)));
            Runner = (PageRunner)ApplicationHost.CreateApplicationHost(typeof(PageRunner), "/", SiteRoot + Path.DirectorySeparatorChar);
        }

        /// <summary>Writes a language file where CultureHelper looks for it.</summary>
        public void WriteLanguageFile(string pszName, string pszXml)
        {
            string szDir = Path.Combine(SiteRoot, "App_Data", "Languages");
            Directory.CreateDirectory(szDir);
            File.WriteAllText(Path.Combine(szDir, pszName), pszXml);
        }

        public void Dispose()
        {
            try { Directory.Delete(SiteRoot, true); } catch { }
        }
    }

    [Xunit.CollectionDefinition("Pages")]
    public class PageCollection : Xunit.ICollectionFixture<PageHost> { }

    /// <summary>Runs a page type of the tests for a URL inside the application domain.</summary>
    public class PageRunner : MarshalByRefObject
    {
        public string Run(Type pPageType, string pszPage, string pszQuery)
        {
            IProbePage oPage = (IProbePage)Activator.CreateInstance(pPageType);
            HttpContext oContext = new HttpContext(new SimpleWorkerRequest(pszPage, pszQuery, new StringWriter()));
            HttpContext.Current = oContext;
            try
            {
                ((IHttpHandler)oPage).ProcessRequest(oContext);
            }
            finally
            {
                HttpContext.Current = null;
            }
            return oPage.Result;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>A test page: what it saw, as text for the calling domain.</summary>
    public interface IProbePage
    {
        string Result { get; }
    }
}
