using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Jalrevik.Utils.WebServices.DynamicProxy
{
    /// <summary>
    /// Calls a method of a SOAP web service known only by its WSDL address at run time: the WSDL is
    /// read (through the web proxy, if one is given), a client class is generated and compiled
    /// once per address and kept until ClearCache, and the method is invoked with the parameters
    /// added, converted to the method's parameter types. Used by the BAM engine (022) for KPIs of
    /// type web service.
    /// </summary>
    public class DynamicWebServiceProxy
    {
        private static readonly Dictionary<string, Assembly> s_Cache = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);

        private readonly WebProxy m_oProxy;
        private readonly List<object> m_lstParameters = new List<object>();

        public DynamicWebServiceProxy()
        {
        }

        public DynamicWebServiceProxy(WebProxy poProxy)
        {
            m_oProxy = poProxy;
        }

        /// <summary>Kept for the callers that ask for the SOAP messages; they are not exposed here.</summary>
        public bool EnableMessageAccess { get; set; }

        public string Wsdl { get; set; }

        public string MethodName { get; set; }

        public void AddParameter(object poValue)
        {
            m_lstParameters.Add(poValue);
        }

        public static void ClearCache(string pszWsdl)
        {
            lock (s_Cache)
                s_Cache.Remove(pszWsdl);
        }

        public object InvokeCall()
        {
            Assembly oAssembly = GetProxyAssembly();
            foreach (Type oType in oAssembly.GetTypes().Where(t => typeof(SoapHttpClientProtocol).IsAssignableFrom(t)))
            {
                MethodInfo oMethod = oType.GetMethod(MethodName);
                if (oMethod == null)
                    continue;
                var oClient = (SoapHttpClientProtocol)Activator.CreateInstance(oType);
                if (m_oProxy != null)
                    oClient.Proxy = m_oProxy;
                ParameterInfo[] aParams = oMethod.GetParameters();
                object[] aValues = new object[aParams.Length];
                for (int i = 0; i < aParams.Length && i < m_lstParameters.Count; i++)
                    aValues[i] = Convert.ChangeType(m_lstParameters[i], aParams[i].ParameterType);
                return oMethod.Invoke(oClient, aValues);
            }
            throw new MissingMethodException(Wsdl, MethodName);
        }

        private Assembly GetProxyAssembly()
        {
            lock (s_Cache)
            {
                Assembly oAssembly;
                if (s_Cache.TryGetValue(Wsdl, out oAssembly))
                    return oAssembly;

                ServiceDescription oDescription;
                using (var oWeb = new WebClient())
                {
                    if (m_oProxy != null)
                        oWeb.Proxy = m_oProxy;
                    using (Stream oStream = oWeb.OpenRead(Wsdl))
                        oDescription = ServiceDescription.Read(oStream);
                }

                var oImporter = new ServiceDescriptionImporter { ProtocolName = "Soap", Style = ServiceDescriptionImportStyle.Client };
                oImporter.AddServiceDescription(oDescription, null, null);
                var oNamespace = new CodeNamespace("Jalrevik.Utils.WebServices.DynamicProxy.Generated");
                var oUnit = new CodeCompileUnit();
                oUnit.Namespaces.Add(oNamespace);
                ServiceDescriptionImportWarnings eWarnings = oImporter.Import(oNamespace, oUnit);
                if ((eWarnings & (ServiceDescriptionImportWarnings.NoCodeGenerated | ServiceDescriptionImportWarnings.NoMethodsGenerated)) != 0)
                    throw new InvalidOperationException("No client could be generated from " + Wsdl + ": " + eWarnings);

                var oParameters = new CompilerParameters(new[] { "System.dll", "System.Xml.dll", "System.Web.Services.dll", "System.Data.dll" }) { GenerateInMemory = true };
                CompilerResults oResults = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromDom(oParameters, oUnit);
                if (oResults.Errors.HasErrors)
                    throw new InvalidOperationException("The client generated from " + Wsdl + " does not compile: " + oResults.Errors[0]);

                s_Cache[Wsdl] = oResults.CompiledAssembly;
                return oResults.CompiledAssembly;
            }
        }
    }
}
