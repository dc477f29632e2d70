using BusinessEntities.BusinessProcess.Inbox;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    /// <summary>
    /// Description: Clase que permite realizar operaciones de traducción de XML de procesos a entidad correspondiente
    /// </summary>
    /// <remarks>
    /// NOMBRE_APPLICACION:          Framework.NET
    /// CODIGO_MODULO:               FRNT
    /// FECHA_CREACION:              18-jul-2014
    /// DESCRIPCION:                 Clase que permite realizar operaciones de traducción de XML de procesos a entidad correspondiente
    /// ARCHIVO FUENTE:              XmlBusinessProcessTranslator.cs
    /// BASE DE DATOS:               N/A
    /// QUERYS INVOLUCRADAS:
    /// </remarks>
    public static class XmlBusinessProcessTranslator
    {
        /// <summary>
        /// Returns the description whose LanguageId matches the requested language, compared
        /// case-insensitively via ToUpper; returns an empty string when no language matches. A
        /// missing Description, Languages or LanguageId element throws.
        /// </summary>
        public static string TranslateXmlDescription(string pszXmlDescription, string pszLanguageId)
        {
            string sDescription = String.Empty;

            foreach (XElement oLanguage in XDocument.Parse(pszXmlDescription).Element("Description").Element("Languages").Elements("Language"))
            {
                if (((string)oLanguage.Element("LanguageId")).ToUpper() == pszLanguageId.ToUpper())
                {
                    // Only the first matching language is used; later duplicates with the same id
                    // are ignored.
                    sDescription = ((string)oLanguage.Element("Description"));
                    break;
                }
            }

            return sDescription;
        }

        /// <summary>
        /// Builds one attribute entity per Attribute element, keeping document order. Every
        /// Attribute must contain an AtrInitialExtendedValue element or the ContentType read
        /// throws.
        /// </summary>
        public static List<BusinessProcessAttributeBE> TranslateXmlAttributes(string pszXmlAttributes)
        {
            List<BusinessProcessAttributeBE> oAttributesCollection = new List<BusinessProcessAttributeBE>();

            foreach (XElement oAttribute in XDocument.Parse(pszXmlAttributes).Element("Attributes").Elements("Attribute"))
            {
                BusinessProcessAttributeBE oAttribute2 = new BusinessProcessAttributeBE();

                oAttribute2.AtrId = (string)oAttribute.Element("AtrId");
                oAttribute2.AtrInitialValue=(string)oAttribute.Element("AtrInitialValue");

                // The extended value object is always created, so callers never see it null even
                // when the XML carries no data.
                oAttribute2.AtrInitialExtendedValue = new BusinessProcessAtrExtendedValue();

                oAttribute2.AtrInitialExtendedValue.ContentType = (string)oAttribute.Element("AtrInitialExtendedValue").Element("ContentType");

                //convierto base 64 a array
                if (!String.IsNullOrEmpty((string)oAttribute.Element("AtrInitialExtendedValue").Element("Data")))
                {
                    // Data is base64 text; an empty or missing Data element leaves the byte array
                    // unset instead of decoding, and malformed base64 throws.
                    byte[] bData = Convert.FromBase64String((string)oAttribute.Element("AtrInitialExtendedValue").Element("Data"));
                    oAttribute2.AtrInitialExtendedValue.Data = bData;
                }
                oAttributesCollection.Add(oAttribute2);

            }

            return oAttributesCollection;
        }
    }
}
