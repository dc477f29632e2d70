/*
 * Adds SCH settings to the shared base, mixing properties with public fields, and parses the
 * Interaction field into XML on demand.
 */
using System;
using System.Linq;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class ConfigurationSCH : ConfigurationBase
    {
        public int UseHolidays { get; set; }

        public string DefaultOrgId;
        public string DefaultUoId;
        public string DefaultPrfId;
        public string DefaultUsrId;
        public int DefaultPkgId;
        public string Interaction;
        /// <summary>
        /// Configuration.GetServiceConfigSCH sets this to true unless RunDueDispatcher is
        /// All_Instances; a freshly constructed object holds false.
        /// </summary>
        public bool CheckISPALock { get; set; }

        // -----------------------------------------------------------------------------
        // Get XML object from Schedule Interaction
        // -----------------------------------------------------------------------------
        public XmlDocument InteractionAsXML
        {
            get
            {
                // A null or empty Interaction yields null; otherwise a new document is parsed on
                // each read.
                if (String.IsNullOrEmpty(Interaction))
                {
                    return null;
                }
                else
                {
                    XmlDocument myDocument = new XmlDocument();
                    myDocument.LoadXml(Interaction);
                    return myDocument;
                }
            }
        }

    }

}
