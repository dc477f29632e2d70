using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Enterprise.Tests.CollectionOrder", "Enterprise.Tests")]

namespace Enterprise.Tests
{
    /// <summary>
    /// xunit's own order, with the core services' collection first: under Mono, once a test has made a
    /// System.Web.Services SOAP call in this process, ConfigurationManager reads ASP.NET's configuration,
    /// and the client endpoints of this test assembly's App.config (TorvaTra.Engine's) are no longer found.
    /// </summary>
    public class CollectionOrder : ITestCollectionOrderer
    {
        readonly DefaultTestCollectionOrderer order;

        public CollectionOrder() { order = new DefaultTestCollectionOrderer(); }

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
            => order.OrderTestCollections(collections).OrderBy(c => c.DisplayName == "CoreServicesSite" ? 0 : 1);
    }
}
