using System;
using System.Text;
using System.Xml;
using System.Diagnostics;
using JALREVIK.BPMSuite.Services.EvdData;

namespace JALREVIK.BPMSuite.Services.EvdGenerator
{
    /// <summary>
    /// Builds an EvtDispatcherCommandDefinition from the source, the command type, the conditions
    /// and the user, and stores it without evaluating any condition.
    /// </summary>
    public class EvdDspCmdActDue
    {
        internal static void Process(XmlDocument oDOM, String pCmdType, String pUsrId, string pCnnString)
        {
            XmlDocument objDOM = new XmlDocument();
            XmlElement objRoot = objDOM.CreateElement("EvtDispatcherCommandDefinition");
            
            objDOM.AppendChild(objRoot);
            //Añadir decodificación de la tarea
            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, oDOM.DocumentElement.SelectSingleNode("SourceData"), "SourceData"));
            //Añadir tipo de Comando
            objRoot.AppendChild(objDOM.CreateElement("CmdType"));
            // The CmdType appended just above is the only one under the root, so this lookup finds
            // it.
            objRoot.SelectSingleNode("CmdType").InnerText = pCmdType;
            //Añadir condiciones de dispatchers
            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, oDOM.DocumentElement.SelectSingleNode("DispatchersConditions"), "DispatchersConditions"));
            //Añadir Usuario que ha disparado el evento
            objRoot.AppendChild(objDOM.CreateElement("UsrId"));
            objRoot.SelectSingleNode("UsrId").InnerText = pUsrId;

            //Añadir comando a la base de datos
            Services.EvdData.DataBase.AddCommand(Encoding.Unicode.GetBytes(objDOM.OuterXml), pCnnString);

        }

        internal static void Process(string pSource, string pDispatchersConditions, String pCmdType, String pUsrId, string pCnnString)
        {
            XmlDocument objDOMSource = new XmlDocument();
            XmlDocument objDOMDispatchersConditions = new XmlDocument();

            // Malformed XML throws here, before anything is stored.
            objDOMSource.LoadXml(pSource);
            objDOMDispatchersConditions.LoadXml(pDispatchersConditions);

            XmlDocument objDOM = new XmlDocument();
            XmlElement objRoot = objDOM.CreateElement("EvtDispatcherCommandDefinition");

            objDOM.AppendChild(objRoot);
            //Añadir decodificación de la tarea
            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, objDOMSource.DocumentElement, "SourceData"));
            //Añadir tipo de Comando
            objRoot.AppendChild(objDOM.CreateElement("CmdType"));
            objRoot.SelectSingleNode("CmdType").InnerText = pCmdType;
            //Añadir condiciones de dispatchers
            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, objDOMDispatchersConditions.DocumentElement, "DispatchersConditions"));
            //Añadir Usuario que ha disparado el evento
            objRoot.AppendChild(objDOM.CreateElement("UsrId"));
            objRoot.SelectSingleNode("UsrId").InnerText = pUsrId;

            //Añadir comando a la base de datos
            Services.EvdData.DataBase.AddCommand(Encoding.Unicode.GetBytes(objDOM.OuterXml), pCnnString);

        }

    }
}
