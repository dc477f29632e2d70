/*
 * COM-visible serviced component that writes user audit rows only for services whose configuration
 * turns auditing on. AddUsrAudit looks up serviceId in a map of audit flags and inserts a UsrAudit
 * row when the flag is true. The map is built once per process: the SvcId of each UsrAuditService
 * row goes to a late-bound COM configuration object, and the Audit node of the XML it returns sets
 * the flag. The result is then cached in the static SharedProperties dictionary. Connection
 * strings come from an external lookup for the DigitalGate service, with any OLE DB provider
 * prefix cut off.
 */
using TalnoTec.Data.Repositories;
using JALREVIK.BPMSuite.Common.ObdaTix;
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

namespace TalnoTec
{
    /// <summary>
    /// A dual interface lets COM clients call AddUsrAudit either through the vtable or through
    /// IDispatch.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IEngine
    {
        void AddUsrAudit(string usrId, int serviceId, int entityId, int operationId, string added = null, string modified = null, string deleted = null);
    }

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch), MustRunInClientContext(false), EventTrackingEnabled(true), JustInTimeActivation(true), Synchronization(SynchronizationOption.Required)]
    public class Engine : ServicedComponent, IEngine, IDisposable
    {
        /// <summary>
        /// Service name passed to the connection-string lookup for both repositories.
        /// </summary>
        private const string SERVICE = "DigitalGate";

        // The per-process shared properties (COM+ SharedPropertyGroupManager is not on Mono).
        private static readonly Dictionary<string, object> SharedProperties = new Dictionary<string, object>();

        // ServicedComponent.Dispose is not on Mono; the component holds nothing to release.
        void IDisposable.Dispose() { }

        /// <summary>
        /// AutoComplete votes to commit the COM+ context when the method returns normally and to
        /// abort when it throws.
        /// </summary>
        [AutoComplete(true)]
        public void AddUsrAudit(string usrId, int serviceId, int entityId, int operationId, string added = null, string modified = null, string deleted = null)
        {
            // The map is keyed by UsrAuditServiceId, so serviceId must match that column; an id
            // with no UsrAuditService row makes the indexer throw KeyNotFoundException.
            if(GetConfiguration()[serviceId])
            {
                UsrAuditRepository repository = new UsrAuditRepository(GetConnectionString(SERVICE));
                // UsrAuditId and AuditDate are left unset, because the generated insert skips the
                // identity key and writes GETDATE() for the audit date.
                repository.Insert(new Entities.UsrAudit { UsrId = usrId, ServiceId = serviceId, EntityId = entityId, OperationId = operationId, Added = added, Modified = modified, Deleted = deleted });
            }
        }

        private string GetConnectionString(string service)
        {
            // For example, "Provider=X;Server=S;Database=D" becomes "Server=S;Database=D", and a
            // string without the prefix passes through unchanged.
            string cnnString = JALREVIK.BPMSuite.Common.ObdaTix.Engine.GetCnnString(service);
            // SqlClient takes the string without its leading OLE DB "Provider=...;" segment.
            return cnnString.TrimStart().StartsWith("provider", StringComparison.OrdinalIgnoreCase) ? cnnString.Remove(0, cnnString.IndexOf(';') + 1) : cnnString;
        }

        private string GetConfig()
        {
            var config = string.Empty;
            var hConfig = GetConfiguration();
            foreach(int i in hConfig.Keys)
            {
                config += String.Format("{0} = {1}", i, hConfig[i]) + "; ";
            }
            return config;
        }

        /// <summary>
        /// Returns the audit flags keyed by UsrAuditServiceId; the first call builds them from the
        /// database and the service configuration object.
        /// </summary>
        private Dictionary<int, bool> GetConfiguration()
        {
            object property;
            // The lock is held until the method returns, so concurrent callers wait rather than
            // building the map twice.
            lock (SharedProperties)
            {
            if (!SharedProperties.TryGetValue("AuditConfiguration", out property))
            {
                UsrAuditServiceRepository repository = new UsrAuditServiceRepository(GetConnectionString(SERVICE));
                Dictionary<int, bool> config = new Dictionary<int, bool>();
                // Creates the COM object by ProgID without a compile-time type, so its members are
                // reached through InvokeMember.
                object instance = Microsoft.VisualBasic.Interaction.CreateObject("JalrevikServiceConfig.Engine");
                Type type = instance.GetType();
                try
                {
                    foreach(var service in repository.GetAll())
                    {
                        // The returned node object is read through its xml property below to get
                        // the configuration text for this SvcId.
                        var xmlNode = type.InvokeMember("GetServiceConfig", BindingFlags.InvokeMethod, null, instance, new object[] { service.SvcId });
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(xmlNode.GetType().InvokeMember("xml", BindingFlags.GetProperty, null, xmlNode, null).ToString());
                        // A missing Audit node counts as off; only text equal to TRUE after
                        // trimming, in any letter case, turns auditing on.
                        if (xDoc != null && xDoc.SelectSingleNode("/Service/Properties/Audit") != null)
                        {
                            config.Add(service.UsrAuditServiceId, xDoc.SelectSingleNode("/Service/Properties/Audit").InnerText.Trim().ToUpper().Equals("TRUE"));
                        }
                        else
                        {
                            config.Add(service.UsrAuditServiceId, false);
                        }
                    }
                }
                finally
                {
                    // The COM object is released even when the loop throws; nothing is cached in
                    // that case, so the next call builds the map again.
                    if (instance != null && Marshal.IsComObject(instance))
                    {
                        Marshal.ReleaseComObject(instance);
                    }
                }
                // Assigning to both the cache and the local lets the single return below serve the
                // fresh map and the cached one alike.
                SharedProperties["AuditConfiguration"] = property = config;
            }
            return (Dictionary<int, bool>)property;
            }
        }
    }
}
