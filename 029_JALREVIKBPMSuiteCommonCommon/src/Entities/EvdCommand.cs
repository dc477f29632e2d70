/*
 * Holds one EVD command row whose definition bytes are decoded as UTF-16 and parsed into XML on
 * request.
 */
using System;
using System.Text;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class EvdCommand
    {
        public int CmdId { get; set; }
        public DateTime CmdDate { get; set; }
        public byte[] CmdDefinition { get; set; }

        /// <summary>
        /// Nullable, so a command can carry no invalid-attempt count, which is distinct from a
        /// count of 0.
        /// </summary>
        public int? CmdInvalidAttemps { get; set; }

        public XmlDocument CmdDefinitionAsXML
        {
            get
            {
                if (this.CmdDefinition == null)
                {
                    return null;
                }
                else
                {
                    XmlDocument myDocument = new XmlDocument();
                    // Each read builds a new document, and malformed text throws XmlException.
                    myDocument.LoadXml(System.Text.Encoding.Unicode.GetString(this.CmdDefinition));
                    return myDocument;
                }
            }
        }
    }

}
