using System;
using System.Text;
using System.Xml;

using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Common.BPInterface;
using JALREVIK.BPMSuite.Common.Common.Entities;

namespace JALREVIK.BPMSuite.Common.LantaNix.Packages
{
	/// <summary>
	/// Procesado frecuente de los paquetes
	/// 
    /// ExtendedValues si en el atributo hubiera algún valor extendido que necesitara ser ejecutado
	/// </summary>
	public class PackageCOM
	{
	
		/// <summary>
		/// Método básico de la funcionalidad de procesado de la iteraccion con COM (COM_PM_STACK)
		/// Este metodo nos permite añadir un nuevo paquete a la cola con todos los parámetros qu nos hagan falta
		/// 
		///  - Crea un paquete a partir de una definicion y a partir de una instancia de proceso
		/// </summary>
        public static void Package_PkgAdd(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
                                        Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId,
                                        Int64 plngPkgId, Int64 plngFncId, Int64 plngTrxId, Int64 plngPngInsId,
                                        Boolean pblnGetExtendedValues, BprPackagesBE pNodePkgDefinition, string pstrLanguageId, string pstrQueryString)
        {
            // Generates a fresh Guid for callers that do not supply one.
            Guid guid = Guid.NewGuid();
            Package_PkgAdd(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId, plngActId,
                                            plngInsId, plngPkgId, plngFncId, plngTrxId, plngPngInsId,
                                            pblnGetExtendedValues, pNodePkgDefinition, pstrLanguageId, pstrQueryString, guid);
        }
        /// <summary>
        /// Serialises the package attributes and stores them under the transaction id together with
        /// the user and the Guid.
        /// </summary>
        public static void Package_PkgAdd(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
												Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId,  Int64 plngInsId, 
												Int64 plngPkgId, Int64 plngFncId, Int64 plngTrxId, Int64 plngPngInsId, 
												Boolean pblnGetExtendedValues,  BprPackagesBE pNodePkgDefinition, string pstrLanguageId, string pstrQueryString, Guid pGuid)
		{
			System.Xml.XmlNode AtrDefinition = AttributesMakeNode(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId, plngPkgId, plngFncId, plngTrxId, plngPngInsId, pblnGetExtendedValues, pstrLanguageId, pstrQueryString);
            // The payload is encoded as UTF-16 (Encoding.Unicode), so whatever reads it must
            // decode it the same way.
            byte[] byAttributesMakeNode = Encoding.Unicode.GetBytes(AtrDefinition.OuterXml);
            BprPackageRepository.COM_PM_PkgAdd_Complete(plngTrxId, byAttributesMakeNode, pstrUsrId, pGuid);
            		
		}

		/// <summary>
        /// Crea la definicion del nodo Attribute
		/// </summary>
		/// <returns></returns>
		private static System.Xml.XmlNode AttributesMakeNode(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
														Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId,  Int64 plngInsId, 
														Int64 plngPkgId, Int64 plngFncId, Int64 plngTrxId, Int64 plngPngInsId, 
                                                        bool pGetExtendedValue,  
                                                        string pstrLanguageId, string pstrQueryString)
		{
			//Crear nodo raiz y añadirlo al propio nodo raíz (aunque no pertenece todavía a un documento)
			XmlDocument oDom = new XmlDocument();
			// The root holds two children, in this order: the instance data-river attributes, then
			// JalrevikAttributes.
			XmlElement oRoot = oDom.CreateElement("Attributes");
			oDom.AppendChild(oRoot);

			//Primer Childs dentro del atributo: Aqui se definen los atributos del proceso mismo que se ejecuta en un principo
            XmlNode AtrInstance = AttributesMakeInstanceNode(plngInsId, plngPngId, plngVersionId, pGetExtendedValue, oDom);
			//Segundo Childs dentro del atributo: nodo de atributos de jalrevik
            XmlNode AtrJalrevik = AttributesMakeJalrevikNode(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, plngPngId, plngVersionId, plngSubProId, plngActId, plngInsId, plngPkgId, plngFncId, plngTrxId, plngPngInsId, true, pstrLanguageId, pstrQueryString, oDom);
		
            //Añadir estos dos nodos al padre atributo
            oRoot.AppendChild(AtrInstance);
			// The session context comes after the instance attributes in the stored XML.
			oRoot.AppendChild(AtrJalrevik);

            //Devolver el nodo del documento
            return oRoot.CloneNode(true);
		
		}

		
		/// <summary>
		/// Produces
		/// &lt;Attribute&gt;&lt;AtrId&gt;name&lt;/AtrId&gt;&lt;AtrValue&gt;&lt;![CDATA[value]]&gt;&lt;/AtrValue&gt;&lt;/Attribute&gt;.
		/// The CDATA wrapper keeps markup in the value as literal text.
		/// </summary>
		private static XmlElement CreateElementAttributeIdValue(XmlDocument oDom, string Nombre, string Valor)
		{
			XmlElement oNodeAttr = oDom.CreateElement("Attribute");
			
            XmlElement oNodeId = oDom.CreateElement("AtrId");
			XmlElement oNodeValue = oDom.CreateElement("AtrValue");
			
            oNodeId.InnerText = Nombre;
			oNodeValue.AppendChild(oDom.CreateCDataSection(Valor));
			
            oNodeAttr.AppendChild(oNodeId);
			oNodeAttr.AppendChild(oNodeValue);
			
            return oNodeAttr;
        }
		
		/// <summary>
        /// Creación del nodo de Atributos
		/// </summary>
		/// <param name="pstrOrgId"></param>
		/// <param name="pstrUoId"></param>
		/// <param name="pstrPrfId"></param>
		/// <param name="pstrUsrId"></param>
		/// <param name="plngPngId"></param>
		/// <param name="plngVersionId"></param>
		/// <param name="plngSubProId"></param>
		/// <param name="plngActId"></param>
		/// <param name="plngInsId"></param>
		/// <param name="plngPkgId"></param>
		/// <param name="plngFncId"></param>
		/// <param name="plngTrxId"></param>
		/// <param name="plngPngInsId"></param>
		/// <param name="pDescDataAdd"></param>
		/// <param name="pstrLanguageId"></param>
		/// <param name="pstrQueryString"></param>
		/// <param name="oDom"></param>
		/// <returns></returns>
		private static XmlNode AttributesMakeJalrevikNode(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId,
														Int64 plngPngId, Int64 plngVersionId, Int64 plngSubProId, Int64 plngActId, Int64 plngInsId, 
														Int64 plngPkgId, Int64 plngFncId, Int64 plngTrxId, Int64 plngPngInsId, 
														bool pDescDataAdd, string pstrLanguageId, string pstrQueryString, XmlDocument oDom)
		{
			// These stay empty when pDescDataAdd is false. The only caller shown always passes
			// true.
			string strDescriptionAct = string.Empty;
			string strDescription = string.Empty;

			//Añadir las descripciones
			if (pDescDataAdd) 
			{
				// Descriptions are looked up in the caller's language.
				XmlNode NodeActivity = BPInterface.Engine.ActivityGetOneNode(plngPngId, plngVersionId, plngActId, null);
				strDescription = BPInterface.Engine.BusinessProcessGetDescription(plngPngId, plngVersionId, pstrLanguageId, null);
				strDescriptionAct = BPInterface.Engine.ActivityGetDescription(NodeActivity, pstrLanguageId);
			}

			//Añadir mas atributos
			XmlElement InstanceNode = oDom.CreateElement("JalrevikAttributes");
			
            XmlElement newAttr = null;
			// The elements follow a fixed order: OrgId, UoId, PrfId, LoguedUsrId, UsrId, PngId,
			// VersionId, PngDescription, SubProId, ActId, ActDescription, InsId, PngInsId, FncId,
			// PkgId, TrxId, LanguageId, QueryString, Version.
			newAttr = CreateElementAttributeIdValue(oDom, "OrgId", pstrOrgId);
			InstanceNode.AppendChild(newAttr);		
			newAttr = CreateElementAttributeIdValue(oDom, "UoId", pstrUoId);
			InstanceNode.AppendChild(newAttr);		
			newAttr = CreateElementAttributeIdValue(oDom, "PrfId", pstrPrfId);
			InstanceNode.AppendChild(newAttr);		
			// Both LoguedUsrId and UsrId receive the same caller id.
			newAttr = CreateElementAttributeIdValue(oDom, "LoguedUsrId", pstrUsrId);
			InstanceNode.AppendChild(newAttr);		
			newAttr = CreateElementAttributeIdValue(oDom, "UsrId", pstrUsrId);
			InstanceNode.AppendChild(newAttr);		
			newAttr = CreateElementAttributeIdValue(oDom, "PngId", plngPngId.ToString());
			InstanceNode.AppendChild(newAttr);
            newAttr = CreateElementAttributeIdValue(oDom, "VersionId", plngVersionId.ToString());
            InstanceNode.AppendChild(newAttr);			
			newAttr = CreateElementAttributeIdValue(oDom, "PngDescription", strDescription);
			InstanceNode.AppendChild(newAttr);			
            newAttr = CreateElementAttributeIdValue(oDom, "SubProId", plngSubProId.ToString());
            InstanceNode.AppendChild(newAttr);			
			newAttr = CreateElementAttributeIdValue(oDom, "ActId", plngActId.ToString());
			InstanceNode.AppendChild(newAttr);			
			newAttr = CreateElementAttributeIdValue(oDom, "ActDescription", strDescriptionAct);
			InstanceNode.AppendChild(newAttr);
            newAttr = CreateElementAttributeIdValue(oDom, "InsId", plngInsId.ToString());
            InstanceNode.AppendChild(newAttr);
			newAttr = CreateElementAttributeIdValue(oDom, "PngInsId", plngPngInsId.ToString());
			InstanceNode.AppendChild(newAttr);
            newAttr = CreateElementAttributeIdValue(oDom, "FncId", plngFncId.ToString());
			InstanceNode.AppendChild(newAttr);
			newAttr = CreateElementAttributeIdValue(oDom, "PkgId", plngPkgId.ToString());
			InstanceNode.AppendChild(newAttr);
            // Records the transaction id the package is stored under, so the payload can identify
            // its own queue entry.
            newAttr = CreateElementAttributeIdValue(oDom, "TrxId", plngTrxId.ToString());
			InstanceNode.AppendChild(newAttr);
			newAttr = CreateElementAttributeIdValue(oDom, "LanguageId", pstrLanguageId);
			InstanceNode.AppendChild(newAttr);		
			newAttr = CreateElementAttributeIdValue(oDom, "QueryString", pstrQueryString);
			InstanceNode.AppendChild(newAttr);			
			// The component version is a fixed string.
			newAttr = CreateElementAttributeIdValue(oDom, "Version", ComponentVersionGet());
			InstanceNode.AppendChild(newAttr);
	
			return InstanceNode;
		}
		
		/// <summary>
		/// Crea el nodo del atributo instancia
		/// </summary>
		/// <param name="plngInsId"></param>
		/// <param name="plngPngId"></param>
		/// <param name="plngVersionId"></param>
		/// <param name="pGetExtendedValue"></param>
		/// <param name="oDom"></param>
		/// <returns></returns>
        private static XmlNode AttributesMakeInstanceNode(Int64 plngInsId, Int64 plngPngId, Int64 plngVersionId, Boolean pGetExtendedValue, XmlDocument oDom)
		{
            // An instance id of 0 yields the process's initial values rather than stored ones.
            return JalrevikDataRiverMng.GetDataRiverByInsIdAsXML(plngPngId, plngVersionId, plngInsId, pGetExtendedValue, oDom);
		}

        	
	
		/// <summary>
		/// Retorna la versión del componente
		/// </summary>
		/// <returns></returns>
		private static string ComponentVersionGet()
		{
			// Constant value, written into every package as the Version attribute.
			return "0.0.0";
		}
   
	}
}
