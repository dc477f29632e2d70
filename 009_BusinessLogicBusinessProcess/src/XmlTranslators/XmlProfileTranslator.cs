using System.Collections.Generic;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessEntities.BusinessProcess.TreeView;
using System.Xml.Linq;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    /// <summary>
    /// Clase que permite realizar operaciones de traducción de XML de perfiles a entidad correspondiente
    /// </summary>
    /// <remarks>
    /// NOMBRE_APPLICACION:          Framework.NET
    /// CODIGO_MODULO:               FRNT
    /// FECHA_CREACION:              02-sept-2014
    /// DESCRIPCION:                 Clase que permite realizar operaciones de traducción de XML de perfiles a entidad correspondiente
    /// ARCHIVO FUENTE:              XmlProfileTranslator.cs
    /// BASE DE DATOS:               N/A
    /// QUERYS INVOLUCRADAS:
    /// </remarks>
    public static class XmlProfileTranslator
    {
        /// <summary>
        /// Requires Profile, PrfId and MenuItems elements. Menu items of type Profile_Node are
        /// flattened: their children are added in their place, one level deep only.
        /// </summary>
        public static ProfileBE TranslateXmlProfile(string pszXmlProfile)
        {
            ProfileBE oProfileBE = new ProfileBE();
            XDocument oXDocument = XDocument.Parse(pszXmlProfile);

            oProfileBE.PrfId = (string)oXDocument.Element("Profile").Element("PrfId");

            oProfileBE.MenuItems = new List<MenuItemBE>();

            foreach (XElement oMenuItem in oXDocument.Element("Profile").Element("MenuItems").Elements("MenuItem"))
            {
                // A MenuItem without a Type element throws here, because the cast gives null
                // before Equals is called.
                if (!((string)oMenuItem.Element("Type")).Equals("Profile_Node"))
                {
                    MenuItemBE oMenuItem2 = XmlTreeViewTranslator.TranslateMenuItemXml(oMenuItem);
                    oProfileBE.MenuItems.Add(oMenuItem2);
                }
                else
                {
                    // A Profile_Node must have a MenuItems child; its own entry is not added to
                    // the list.
                    foreach (XElement oChildMenuItem in oMenuItem.Element("MenuItems").Elements("MenuItem"))
                    {
                        MenuItemBE oMenuItem3 = XmlTreeViewTranslator.TranslateMenuItemXml(oChildMenuItem);
                        oProfileBE.MenuItems.Add(oMenuItem3);
                    }
                }
            }

            return oProfileBE;
        }
    }
}
