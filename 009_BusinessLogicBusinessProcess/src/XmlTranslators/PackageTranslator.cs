/*
 * Parses instance-definition XML into a PackageBE in two passes. Jalrevik attributes both fill
 * typed package fields chosen by AtrId and are copied into a list, while DataRiver attributes are
 * only copied into their own list. Any attribute may carry an AtrExtendedValue whose Data is
 * Base64-decoded into bytes. Each attribute list stays null when the XML has no attributes of that
 * kind.
 */
using System;
using System.Collections.Generic;
using BusinessEntities.BusinessProcess.Function;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Data.SqlTypes;
using BusinessLogic.BusinessProcess.Factories;
using BusinessLogic.BusinessProcess.Interfaces;


namespace BusinessLogic.BusinessProcess.XmlTranslators {
    public static class PackageTranslator {
        /// <summary>
        /// Builds a package from instance-definition XML; every Jalrevik attribute sets a matching
        /// field and is also kept in the attribute list.
        /// </summary>
        public static PackageBE TranslateInsDefToPackageBE(string pxmlInsDef) {
            PackageBE package = new PackageBE();
            XDocument xml = XDocument.Parse(pxmlInsDef);
            Int32 intNum;

            // The path is absolute, so it is evaluated from the document root. Each matched
            // Attribute needs AtrId and AtrValue children, or the Value reads throw.
            foreach (var ID in xml.Root.XPathSelectElements("/Attributes/JalrevikAttributes/Attribute")) {
                switch (ID.Element("AtrId").Value) {
                    // PkgId uses int.Parse, so a non-numeric value throws, unlike the numeric ids
                    // handled with TryParse below.
                    case "PkgId":
                       package.PkgId = int.Parse(ID.Element("AtrValue").Value);
                        break;
                    case "OrgId":
                       package.OrgId = ID.Element("AtrValue").Value;
                        break;
                    case "UoId":
                        package.UoId = ID.Element("AtrValue").Value;
                        break;
                    case "PrfId":
                        package.PrfId = ID.Element("AtrValue").Value;
                        break;
                    case "UsrId":
                        package.UsrId = ID.Element("AtrValue").Value;
                        break;
                    case "PngId":
                        // TryParse sets intNum to 0 on failure, so a value like "abc" or an empty
                        // string gives PngId 0 without an error; the same holds for each TryParse
                        // case below.
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.PngId = intNum;
                        break;
                    case "VersionId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.VersionId = intNum;
                        break;
                    case "SubProId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.SubProId = intNum;
                        break;
                    case "ActId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.ActId = intNum;
                        break;
                    case "InsId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.InsId = intNum;
                        break;
                    case "PngInsId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.PngInsId = intNum;
                        break;
                    case "FncId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.FncId = intNum;
                        break;
                    case "TrxId":
                        Int32.TryParse(ID.Element("AtrValue").Value.Trim(), out intNum); package.TrxId = intNum;
                        break;
                    case "LanguageId":
                        package.LanguageId = ID.Element("AtrValue").Value;
                        break;
                    // An unrecognised AtrId sets no field but is still added to the attribute list
                    // below.
                    default:
                        break;
                }

                AttributeBE att = new AttributeBE();
                att.Id = ID.Element("AtrId").Value;
                att.Value = ID.Element("AtrValue").Value;
                // XPathSelectElement returns null when AtrExtendedValue is absent, leaving
                // AtrExtValue unset.
                XElement value = ID.XPathSelectElement("AtrExtendedValue");
                if(value != null){
                    AttributeExtendedValueBE extValue = new AttributeExtendedValueBE();
                    extValue.ContentType = value.Element("ContentType").Value;
                    // Data must be valid Base64, otherwise Convert.FromBase64String throws
                    // FormatException and the whole translation fails.
                    extValue.Data = Convert.FromBase64String(value.Element("Data").Value);
                    att.AtrExtValue = extValue;
                }
                if (package.JalrevikAttributes == null) {
                    package.JalrevikAttributes = new List<AttributeBE>();
                }
                package.JalrevikAttributes.Add(att);
            }


            foreach (var ID in xml.XPathSelectElements("/Attributes/DataRiverAttributes/Attribute")) {

                AttributeBE att = new AttributeBE();
                // DataRiver attributes are read by position, not by name: the first child element
                // is the id and the next one the value, so element order in the XML matters.
                att.Id = ((XElement)ID.FirstNode).Value;
                att.Value =  ((XElement)ID.FirstNode.NextNode).Value;

                XElement value = ID.XPathSelectElement("AtrExtendedValue");
                if (value != null) {
                    AttributeExtendedValueBE extValue = new AttributeExtendedValueBE();
                    // The extended value is also positional: the first child is the content type
                    // and the second the Base64 data.
                    extValue.ContentType = ((XElement)value.FirstNode).Value;
                    extValue.Data = Convert.FromBase64String(((XElement)value.FirstNode.NextNode).Value);                    
                    att.AtrExtValue = extValue;
                }
                if (package.DataRiverAttributes == null) {
                    package.DataRiverAttributes = new List<AttributeBE>();
                }
                package.DataRiverAttributes.Add(att);
            }

                return package;
        }

    }

}
