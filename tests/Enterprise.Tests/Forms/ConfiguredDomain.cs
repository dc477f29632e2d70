using System;
using System.IO;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// Runs a test body in an application domain of its own that reads the test assembly's
    /// configuration (App.config): code that reads its settings through ConfigurationManager sees
    /// them even after other tests of the run have put ASP.NET's configuration in place of the
    /// program's (or another program's configuration file, given). The body must capture nothing; its argument and result cross by value.
    /// </summary>
    public class ConfiguredDomain : MarshalByRefObject
    {
        public TResult Run<TArg, TResult>(Func<TArg, TResult> body, TArg arg)
        {
            return body(arg);
        }

        public static TResult Call<TArg, TResult>(Func<TArg, TResult> body, TArg arg, string configurationFile = null)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain domain = AppDomain.CreateDomain("configured", null, new AppDomainSetup
            {
                ApplicationBase = dir,
                ConfigurationFile = configurationFile ?? Path.Combine(dir, "Enterprise.Tests.dll.config")
            });
            try
            {
                ConfiguredDomain runner = (ConfiguredDomain)domain.CreateInstanceAndUnwrap(typeof(ConfiguredDomain).Assembly.FullName, typeof(ConfiguredDomain).FullName);
                return runner.Run(body, arg);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
