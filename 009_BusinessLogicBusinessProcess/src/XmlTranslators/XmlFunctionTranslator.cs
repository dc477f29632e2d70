/*
 * Turns XML nodes into function, connection type and package entities using XPath lookups relative
 * to the given node. TranslateXml fills a FunctionBE from three optional children (Properties,
 * Package, Definition), each checked for presence before it is read. TranslatePackageXml reads a
 * similar optional Properties child, while TranslateTypeXml reads its two fields directly with no
 * presence check.
 */
using BusinessEntities.BusinessProcess.Function;
using System.Xml;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    /// <summary>
    /// Description: Clase que permite realizar operaciones de traducción de XML de funciones a entidad correspondiente
    /// </summary>
    /// <remarks>
    /// NOMBRE_APPLICACION:          Framework.NET
    /// CODIGO_MODULO:               FRNT
    /// FECHA_CREACION:              06-sep-2014
    /// DESCRIPCION:                 Clase que permite realizar operaciones de traducción de XML de funciones a entidad correspondiente
    /// ARCHIVO FUENTE:              XmlFunctionTranslator.cs
    /// BASE DE DATOS:               N/A
    /// QUERYS INVOLUCRADAS:
    /// </remarks>
    public static class XmlFunctionTranslator
    {
        public static FunctionBE TranslateXml(XmlNode poFunctionNode)
        {
            FunctionBE oFunction = new FunctionBE();
            // A missing section leaves its fields unset, so a node with no known children yields a
            // bare FunctionBE.
            if (poFunctionNode.SelectSingleNode("Properties") != null)
            {
                XmlNode oPropertiesNode = poFunctionNode.SelectSingleNode("Properties");

                // Once Properties exists, Id, Description, Category, Version, Remarks and ConType
                // are required: a missing one makes SelectSingleNode return null and InnerText
                // throw, and Id must parse as an int.
                oFunction.Id = int.Parse(oPropertiesNode.SelectSingleNode("Id").InnerText);
                oFunction.Description = oPropertiesNode.SelectSingleNode("Description").InnerText;
                oFunction.Category = oPropertiesNode.SelectSingleNode("Category").InnerText;
                oFunction.Version = oPropertiesNode.SelectSingleNode("Version").InnerText;
                
                // TipoVertical is the only optional property, and an absent one gives Vertical an
                // empty string rather than null.
                if(oPropertiesNode.SelectSingleNode("TipoVertical") != null)
                {
                    oFunction.Vertical = oPropertiesNode.SelectSingleNode("TipoVertical").InnerText;
                }
                else
                {
                    oFunction.Vertical = string.Empty;
                }
                
                oFunction.Remarks = oPropertiesNode.SelectSingleNode("Remarks").InnerText;

                // Only the type Id comes from this node, so the TypeBE's Description stays unset.
                TypeBE oFunctionType = new TypeBE();
                oFunctionType.Id = oPropertiesNode.SelectSingleNode("ConType").InnerText;
                oFunction.Type = oFunctionType;
            }

            if (poFunctionNode.SelectSingleNode("Package") != null)
            {
                XmlNode oFunctionPackageNode = poFunctionNode.SelectSingleNode("Package");

                PackageBE oFunctionPackage = new PackageBE();
                oFunctionPackage.PkgId = int.Parse(oFunctionPackageNode.SelectSingleNode("PkgId").InnerText);

                oFunction.Package = oFunctionPackage;
            }

            if (poFunctionNode.SelectSingleNode("Definition") != null)
            {
                XmlNode oDefinitionFunctionNode = poFunctionNode.SelectSingleNode("Definition");
                // OuterXml keeps the Definition element's own tags and all its children, not just
                // its text.
                oFunction.Definition = oDefinitionFunctionNode.OuterXml;
            }

            return oFunction;
        }

        public static TypeBE TranslateTypeXml(XmlNode poTypeNode)
        {
            TypeBE oType = new TypeBE();
            // Both elements are required and are named differently from the ConType property read
            // by TranslateXml.
            oType.Id = poTypeNode.SelectSingleNode("CnnTypeId").InnerText;
            oType.Description = poTypeNode.SelectSingleNode("CnnTypeDescription").InnerText;


            return oType;
        }


        public static PackageBE TranslatePackageXml(XmlNode poPackageNode)
        {
            PackageBE oPackage = new PackageBE();

            // Without Properties an empty PackageBE is returned; this reads Properties/Id, whereas
            // TranslateXml reads Package/PkgId.
            if (poPackageNode.SelectSingleNode("Properties") != null)
            {
                XmlNode oPropertiesNode = poPackageNode.SelectSingleNode("Properties");

                oPackage.PkgId = int.Parse(oPropertiesNode.SelectSingleNode("Id").InnerText);
                oPackage.Description = oPropertiesNode.SelectSingleNode("Description").InnerText;
            }
            return oPackage;
        }
    }
}
