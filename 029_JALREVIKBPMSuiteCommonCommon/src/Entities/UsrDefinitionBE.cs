/*
 * Holds one user record, keeping the picture as raw bytes beside its content type and exposing the
 * definition as parsed XML.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class UsrDefinitionBE
    {
        public string UsrId;
        public string UsrPwd;
        public string UsrFirstName;
        public string UsrLastName;
        public string UsrGender;
        public string UsrEMail;
        public byte[] UsrPicture;
        public string UsrPicContentType;
        public byte[] UsrDefinition;
        public DateTime UsrDate;
        public DateTime UsrLastUpdate;
        public string UsrValidate;

        // -----------------------------------------------------------------------------
        // Get XML object from User Definition
        // -----------------------------------------------------------------------------
        public XmlDocument UsrDefinitionAsXML
        {
            get
            {
                // A null definition gives null rather than an empty document, so callers must
                // check the result before selecting nodes.
                if (this.UsrDefinition == null)
                {
                    return null;
                }
                else
                {
                    XmlDocument myDocument = new XmlDocument();
                    // The bytes are read as UTF-16; text stored in another encoding decodes
                    // wrongly, and LoadXml then throws if the result is not well-formed XML.
                    myDocument.LoadXml(System.Text.Encoding.Unicode.GetString(this.UsrDefinition));
                    return myDocument;
                }
            }
        }


    }

}
