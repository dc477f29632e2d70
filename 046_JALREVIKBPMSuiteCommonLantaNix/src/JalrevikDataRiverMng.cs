using System;
using System.Collections.Generic;
using System.Xml;

using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Common.Common;

namespace JALREVIK.BPMSuite.Common.LantaNix
{
	/// <summary>
	/// Builds the DataRiverAttributes XML for a process. Values come from a stored instance, or
	/// from the designer's initial values when there is no instance.
	/// </summary>
	public class JalrevikDataRiverMng
	{
        /// <summary>
        /// The Data River as scripts create it by its ProgID (051 state conditions, 057 dispatcher
        /// conditions): one attribute value of a process instance.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        [System.Runtime.InteropServices.ProgId("JalrevikDataRiverMng.Attribute")]
        public class Attribute
        {
            public string GetValue(object pPngInsId, object pAtrId)
            {
                foreach (BprInstAttributesBE insAtrEntity in BprInstAttributes.BPE_AT_DataRiverGetAll(Convert.ToInt64(pPngInsId)))
                {
                    if (insAtrEntity.AtrId == Convert.ToString(pAtrId))
                        return insAtrEntity.AtrValue;
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Gets all attributes for an instance
        /// </summary>
        public static List<BprInstAttributesBE> DataRiverGetAllByInsId (Int64 pInsId)
		{
			// Returns the stored attribute rows for the instance.
			return BprInstAttributes.BPE_AT_DataRiverGetAllByInsId(pInsId);
		}

        /// <summary>
        /// Retrieves all data objects defined for a process: DataRiverObject node, namely defined in designer (Data River Object)
        /// </summary>
        public static string GetDataRiverByInsId(Int64 pPngId, Int64 pVersionId, Int64 pInsId, Boolean pGetExtendedValues, XmlDocument oDom)
		{
            // Returns the same node as the XML variant, serialised to text.
            return GetDataRiverByInsIdAsXML(pPngId, pVersionId, pInsId, pGetExtendedValues, oDom).OuterXml;			
		}
        /// <summary>
        /// Retrieves all data objects defined for a process: DataRiverObject node, namely defined in designer (Data River Object)
        /// </summary>
        public static System.Xml.XmlNode GetDataRiverByInsIdAsXML(Int64 pPngId, Int64 pVersionId, Int64 pInsId, Boolean pGetExtendedValues, XmlDocument oDom)
		{
			//Variables usadas en el bucle de forma repetitiva
			XmlElement AtrResultNode = oDom.CreateElement("DataRiverAttributes");

            // The process's attribute definitions drive the output, so attributes stored for an
            // instance but absent from the definition are left out.
            XmlElement NodeProcess = XMLFunctions.xmlMakeNode( BprBusinessProcess.BPE_BP_BusinessProcessGetAttributes(pPngId, pVersionId));

            Dictionary<string, string> dicInsAtributes = null;
            Dictionary<string, byte[]> dicInsExtendedAtributes = null;
			
			// Any positive id reads stored values. The loop below treats only exactly 0 as a new
			// instance, so a negative id takes the stored-values path with a null dictionary.
			if (pInsId > 0)  //Caso de lectura de un PROCESO ya existente: Obtener el valor de sus propiedades
			{
                List<BprInstAttributesBE> lstAtributes = DataRiverGetAllByInsId(pInsId);
                dicInsAtributes = new Dictionary<string, string>();
				
				if (pGetExtendedValues)
				{
                    dicInsExtendedAtributes = new Dictionary<string, byte[]>();
                    foreach (BprInstAttributesBE insAtrEntity in lstAtributes)
                    {
                        // Dictionary.Add throws if the same AtrId appears twice for the instance.
                        dicInsAtributes.Add(insAtrEntity.AtrId, insAtrEntity.AtrValue);
                        dicInsExtendedAtributes.Add(insAtrEntity.AtrId, insAtrEntity.AtrExtendedValue);
                    }
				}
                else
                {
                    foreach (BprInstAttributesBE insAtrEntity in lstAtributes)
                    {
                        dicInsAtributes.Add(insAtrEntity.AtrId, insAtrEntity.AtrValue);
                    }
                }
			}
		
			//Crear secuencia de nodos con Id, Initial y Value
			foreach (XmlNode nodeAttr in NodeProcess.ChildNodes)
			{
				XmlElement NewRowInstNode = oDom.CreateElement("Attribute");
                // Takes the last child's value, which is the text of the AtrId element.
                string AtrIdValue = nodeAttr.SelectSingleNode("AtrId").LastChild.Value;
			
				XmlElement NewIdNode = oDom.CreateElement("AtrId");
                NewIdNode.InnerText = AtrIdValue;
				NewRowInstNode.AppendChild(NewIdNode);
				string lstrXMLDataRiverValue = string.Empty;
				XmlElement NewValueNode = oDom.CreateElement("AtrValue");
                NewRowInstNode.AppendChild(NewValueNode);
				
				// New instance: the designer's initial value is used.
				if (pInsId == 0)
				{//Caso de nueva instancia: utilizar atributos por defaultvalue
					lstrXMLDataRiverValue = nodeAttr.SelectSingleNode("AtrInitialValue").InnerText;
				}
				else // Caso de declaracion de data river object en una instancia ya existente y ya cargada
				{
                    // An attribute with no stored value leaves the string null, and the CDATA
                    // section below is then created from null.
                    dicInsAtributes.TryGetValue(AtrIdValue, out lstrXMLDataRiverValue);
				}

                NewRowInstNode.SelectSingleNode("AtrValue").AppendChild(oDom.CreateCDataSection(lstrXMLDataRiverValue));

				if (pGetExtendedValues)
				{
					// The ContentType is always taken from the definition, even when the data
					// comes from the instance.
					NewRowInstNode.AppendChild(oDom.CreateElement("AtrExtendedValue"));
					NewRowInstNode.SelectSingleNode("AtrExtendedValue").AppendChild(oDom.CreateElement("ContentType"));
                    NewRowInstNode.SelectSingleNode("AtrExtendedValue/ContentType").InnerText = nodeAttr.SelectSingleNode("AtrInitialExtendedValue/ContentType").InnerText;
					XmlElement newData = oDom.CreateElement("Data");
                    // Marks Data as base64 binary using the Microsoft XML datatypes namespace, so
                    // readers know to decode it.
                    newData.SetAttribute("dt", "urn:schemas-microsoft-com:datatypes", "bin.base64");
					
                    if (pInsId == 0)
                    {//Caso de nueva instancia: utilizar atributos por defaultvalue
                        newData.InnerText = nodeAttr.SelectSingleNode("AtrInitialExtendedValue/Data").InnerText;
                    }
                    else// Caso de declaracion de data river object en una instancia ya existente y ya cargada
                    {
                        byte[] byInsExtendedAtributes = null;
                        dicInsExtendedAtributes.TryGetValue(AtrIdValue, out byInsExtendedAtributes);
                        if (byInsExtendedAtributes == null)
                        {
                            newData.InnerText = "";
                        }
                        else
                        {
                            // For example, the bytes {1,2,3} are written as "AQID".
                            newData.InnerText = StringFunctions.ConvertByteToBase64String(byInsExtendedAtributes);
                        }
                        
                        // An empty grid/xml attribute falls back to its initial template so a grid
                        // still has its structure. DataFilesUpload is excluded and stays empty.
                        if (string.IsNullOrEmpty(newData.InnerText) && (NewRowInstNode.SelectSingleNode("AtrExtendedValue/ContentType").InnerText == "grid/xml") && AtrIdValue != "DataFilesUpload")
                        {
                            newData.InnerText = nodeAttr.SelectSingleNode("AtrInitialExtendedValue/Data").InnerText;
                        }
                    }

                    NewRowInstNode.SelectSingleNode("AtrExtendedValue").AppendChild(newData);
				}

                AtrResultNode.AppendChild(NewRowInstNode);
			}
			
            //Devolver el nodo XML
			
            return AtrResultNode;


		}
	}
}
