/*
 * Holds one package row and derives a PkgDefinitionBE from the UTF-16 XML stored in PkgDefinition.
 */
using System;
using System.Text;
using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprPackagesBE
    {
        public int PkgId;
        public string PkgType;
        public string PkgDescription;
        public byte[] PkgDefinition;
        public DateTime PkgDate;

        public PkgDefinitionBE PkgDefinitionBE
        { 
            get
            {
                if (this.PkgDefinition == null)
                {
                    return null;
                }
                XmlDocument myDocument = new XmlDocument();
                myDocument.LoadXml(System.Text.Encoding.Unicode.GetString(this.PkgDefinition));
                XmlElement element = myDocument.DocumentElement;
                // The path is relative to the root element, so the root must contain
                // Properties/GetExtendedValues or this line throws. Only the exact text 1 gives
                // true; for example, true or 01 give false.
                var pkgDefinitionBE = new PkgDefinitionBE() { GetExtendedValues = (element.SelectSingleNode("Properties/GetExtendedValues").InnerText == "1" ? true : false) } ;
                return pkgDefinitionBE;
            }
        }

    }

    public class PkgDefinitionBE
    {
        public bool GetExtendedValues;

    }

}
