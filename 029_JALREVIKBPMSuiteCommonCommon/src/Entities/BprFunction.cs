/*
 * Holds one function record whose definition is stored as UTF-16 bytes and exposed as a parsed
 * XmlDocument through FncDefinitionAsXML.
 */
using System.Linq;
using System.Text;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprFunction
    {
        public int FncId { get; set; }
		public string FncConType { get; set; }
		public string FncCategory { get; set; }
		public string FncVersion { get; set; }
		public string FncDescription { get; set; }
		public byte[] FncDefinition { get; set; }

        // -----------------------------------------------------------------------------
        // Get XML object from Function Definition
        // -----------------------------------------------------------------------------
		public XmlDocument FncDefinitionAsXML
        {
            get
            {
                if (this.FncDefinition == null)
                {
                    return null;
                }
                else
                {
                    // A new document is parsed on every read, so edits made to the returned
                    // XmlDocument are not written back to FncDefinition.
                    XmlDocument myDocument = new XmlDocument();
                    // LoadXml throws XmlException when the decoded text is not well-formed XML.
                    myDocument.LoadXml(System.Text.Encoding.Unicode.GetString(this.FncDefinition));
                    return myDocument;
                }
            }
        }
    }

}
