/*
 * Reads per-service settings from an XML file and copies them into typed configuration objects,
 * finding the file's path through a registry value. Each public GetServiceConfig* call first asks
 * GetServiceConfig for the path, then loads the whole file and picks the Service element whose
 * SvcId child matches EVD, SCH or RBT. Nothing is cached, so every call rereads both the registry
 * and the file, and a changed file is seen on the next call. A missing service element leaves the
 * returned object at its default values. A missing or non-numeric property inside a found service
 * element makes the call throw.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using JALREVIK.BPMSuite.Common.Common.Entities;
using Elrevio.LorneZa.Helpers.Data;

namespace JALREVIK.BPMSuite.Common.Common
{
    /// <summary>
    /// Clase que administra el objeto de configuracion
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Obtiene la ruta del archivo de configuracion de JalrevikWindowsService
        /// </summary>
        private static string GetServiceConfig()
        {
            // Registry.GetValue returns the supplied default, null here, both when the key path is
            // absent and when the ConfigFile value is absent. Both cases therefore end in the
            // exception below rather than producing a null path.
            var keyValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Jalrevik Technology\Suite\Services\Configuration", "ConfigFile", null);
            if (keyValue == null)
            {
                throw new Exception("No se pudo obtener la clave 'ConfigFile' desde la registry");
            }

            return keyValue.ToString();
        }

        /// <summary>
        /// Obtiene la configuración de JalrevikWindowsService
        /// </summary>
        public static ConfigurationEVD GetServiceConfigEVD()
        {
            string configPath;
            var config = new ConfigurationEVD();
            var xmlDoc = new XmlDocument();
            // -----------------------------------------------------------------------------
            // Get the XML configuration file
            // -----------------------------------------------------------------------------
            configPath = Configuration.GetServiceConfig();
            // Load throws if the file is missing or is not well-formed XML, so a wrong registry
            // path surfaces here as an IO or XML exception.
            xmlDoc.Load(configPath);

            if (xmlDoc != null)
            {
                // The XPath picks the first Service under JalrevikSvcConfig/Services whose SvcId
                // child has the text EVD. If none matches, RefreshTime and InvalidAttemps keep
                // their default of 0.
                var serviceNode = xmlDoc.SelectSingleNode("JalrevikSvcConfig/Services/Service[SvcId='EVD']");
                if (serviceNode != null)
                {
                    // SelectSingleNode returns null for a missing property, and FirstChild is null
                    // for an empty element, so either case throws NullReferenceException here.
                    // int.Parse throws FormatException for text such as 5s.
                    config.RefreshTime = int.Parse(serviceNode.SelectSingleNode("Properties/RefreshTime").FirstChild.Value);
                    config.InvalidAttemps = int.Parse(serviceNode.SelectSingleNode("Properties/CmdInvalidAttemps").FirstChild.Value);
                }

                // UseHolidays for the EVD settings comes from the SCH service element, not from
                // EVD, so a file with no SCH service leaves it at 0.
                var schSeviceNode = xmlDoc.SelectSingleNode("JalrevikSvcConfig/Services/Service[SvcId='SCH']");
                if (schSeviceNode != null)
                {
                    config.UseHolidays = int.Parse(schSeviceNode.SelectSingleNode("Properties/UseHolidays").FirstChild.Value);
                }
            }
            else
            {
                throw new Exception(string.Format("No se pudo cargar el xml del archivo con ruta física en: '{0}'", configPath));
            }

            return config;
        }

        /// <summary>
        /// Reads the SCH service settings. Unlike in the EVD reader, UseHolidays here is required
        /// inside the SCH element and throws when it is missing.
        /// </summary>
        public static ConfigurationSCH GetServiceConfigSCH()
        {
            string configPath;
            var config = new ConfigurationSCH();
            var xmlDoc = new XmlDocument();
            // -----------------------------------------------------------------------------
            // Get the XML configuration file
            // -----------------------------------------------------------------------------
            configPath = Configuration.GetServiceConfig();
            xmlDoc.Load(configPath);

            if (xmlDoc != null)
            {
                var serviceNode = xmlDoc.SelectSingleNode("JalrevikSvcConfig/Services/Service[SvcId='SCH']");
                if (serviceNode != null)
                {
                    config.RefreshTime = int.Parse(serviceNode.SelectSingleNode("Properties/RefreshTime").FirstChild.Value);
                    config.InvalidAttemps = int.Parse(serviceNode.SelectSingleNode("Properties/CmdInvalidAttemps").FirstChild.Value);
                    config.UseHolidays = int.Parse(serviceNode.SelectSingleNode("Properties/UseHolidays").FirstChild.Value);
                    // CheckISPALock starts as true once the SCH element is found and is cleared
                    // only below. If the SCH element is absent, it stays at the bool default of
                    // false.
                    config.CheckISPALock = true;

                    // RunDueDispatcher is optional: a missing element or empty text keeps the lock
                    // check on. Only the exact, case-sensitive text All_Instances turns it off;
                    // for example, all_instances leaves it true.
                    var serviceRunDueDispatcherNode = serviceNode.SelectSingleNode("Properties/RunDueDispatcher");
                    if (serviceRunDueDispatcherNode != null)
                        if (serviceRunDueDispatcherNode.FirstChild != null)
                            if (serviceRunDueDispatcherNode.FirstChild.Value == "All_Instances")
                                config.CheckISPALock = false;

                }
            }
            else
            {
                throw new Exception(string.Format("No se pudo cargar el xml del archivo con ruta física en: '{0}'", configPath));
            }

            return config;
        }

        /// <summary>
        /// Reads the RBT service settings; once the RBT element exists, all seven properties are
        /// required.
        /// </summary>
        public static ConfigurationRBT GetServiceConfigRBT()
        {
            string configPath;
            var config = new ConfigurationRBT();
            var xmlDoc = new XmlDocument();
            // -----------------------------------------------------------------------------
            // Get the XML configuration file
            // -----------------------------------------------------------------------------
            configPath = Configuration.GetServiceConfig();
            xmlDoc.Load(configPath);

            if (xmlDoc != null)
            {
                var serviceNode = xmlDoc.SelectSingleNode("JalrevikSvcConfig/Services/Service[SvcId='RBT']");
                if (serviceNode != null)
                {
                    config.RefreshTime = int.Parse(serviceNode.SelectSingleNode("Properties/RefreshTime").FirstChild.Value);
                    config.InvalidAttemps = int.Parse(serviceNode.SelectSingleNode("Properties/CmdInvalidAttemps").FirstChild.Value);
                    // The four default identifiers are copied as raw text with no parsing or
                    // trimming.
                    config.DefaultOrgId = serviceNode.SelectSingleNode("Properties/DefaultOrgId").FirstChild.Value;
                    config.DefaultUoId = serviceNode.SelectSingleNode("Properties/DefaultUoId").FirstChild.Value;
                    config.DefaultPrfId = serviceNode.SelectSingleNode("Properties/DefaultPrfId").FirstChild.Value;
                    config.DefaultUsrId = serviceNode.SelectSingleNode("Properties/DefaultUsrId").FirstChild.Value;
                    // DefaultPkgId is the only numeric default, so a non-integer value here makes
                    // the whole read fail with FormatException.
                    config.DefaultPkgId = int.Parse(serviceNode.SelectSingleNode("Properties/DefaultPkgId").FirstChild.Value);
                }
            }
            else
            {
                throw new Exception(string.Format("No se pudo cargar el xml del archivo con ruta física en: '{0}'", configPath));
            }

            return config;

        }

        /// <summary>
        /// Passes the fixed name BusinessProcess to DataHelper; this value comes from neither the
        /// XML file nor the registry value read above.
        /// </summary>
        public static string GetCnnStringJalrevikBPM()
        {
            return DataHelper.GetConnectionStringNet("BusinessProcess");
        }
    }
}
