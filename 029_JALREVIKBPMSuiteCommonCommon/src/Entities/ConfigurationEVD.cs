/*
 * Adds EVD-specific settings to the shared base and parses the Interaction text into XML on
 * demand.
 */
using System;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class ConfigurationEVD : ConfigurationBase
    {
        public int UseHolidays { get; set; }
        public string Interaction { get; set; }

        // -----------------------------------------------------------------------------
        // Get XML object from Evdule Interaction
        // -----------------------------------------------------------------------------
        public XmlDocument InteractionAsXML
        {
            get
            {
                // A null or empty Interaction gives null instead of a parse error. Any other text
                // is parsed anew on each read and throws XmlException if it is not well-formed.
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
