/*
 * Holds one SCH job command row as public fields and parses the UTF-16 JobDefinitions bytes into
 * XML on request.
 */
using System;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common.Entities;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class SchCommand
    {
        public int CmdId;
        public string JobDescriptions;
        public byte[] JobDefinitions;
        public DateTime JobNextExecution;
        public string UsrId;
        public DateTime JobCreateDate;
        public int JobId;
        public int InsId;
        /// <summary>
        /// Nullable, so an absent invalid-attempt count is distinct from a count of 0.
        /// </summary>
        public int? CmdInvalidAttemps;
        public int SchState;

        public XmlDocument JobDefinitionsAsXML
        {
            get
            {
                if (JobDefinitions == null)
                {
                    return null;
                }
                else
                {
                    XmlDocument myDocument = new XmlDocument();
                    // Each read decodes and parses again; malformed text throws XmlException, and
                    // null bytes give null.
                    myDocument.LoadXml(System.Text.Encoding.Unicode.GetString(JobDefinitions));
                    return myDocument;
                }
            }
        }

    }

}
