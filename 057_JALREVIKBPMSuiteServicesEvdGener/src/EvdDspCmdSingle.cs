/*
 * Evaluates each condition of a DispatchersConditions node against the task's source data. For
 * every condition that holds, it sends each not-yet-executed dispatcher as a separate
 * EvtDispatcherConsumerCommandDefinition through EvdCnnOledb. The document and string overloads
 * only extract the SourceData and DispatchersConditions nodes and forward to the node overload. A
 * successful send marks the dispatcher with an Executed child set to 1, so a later pass over the
 * same nodes skips it. The result is false if any send failed.
 */
using System;
using System.Xml;

using JALREVIK.BPMSuite.Services.EvdData;


namespace JALREVIK.BPMSuite.Services.EvdGenerator
{
    public class EvdDspCmdSingle
    {
        public static Boolean Process(ref XmlDocument oDOM, String pCmdType, String pUsrId, string pCnnString)
        {
            XmlNode oNodeSource = oDOM.DocumentElement.SelectSingleNode("SourceData");
            XmlNode oNodeDispachers = oDOM.DocumentElement.SelectSingleNode("DispatchersConditions");

            return Process(ref oNodeSource, ref oNodeDispachers, pCmdType, pUsrId, pCnnString);
        }

        public static Boolean Process(string pSource, string pDispacher, String pCmdType, String pUsrId, string pCnnString)
        {
            XmlDocument objDOMSource = new XmlDocument();
            XmlDocument objDOMDispachers = new XmlDocument();

            objDOMSource.LoadXml(pSource);
            objDOMDispachers.LoadXml(pDispacher);

            // These nodes belong to documents created here, so Executed markers written during
            // this call are not visible to the caller.
            XmlNode oNodeSource = objDOMSource.DocumentElement;
            XmlNode oNodeDispachers = objDOMDispachers.DocumentElement;


            return Process(ref oNodeSource, ref oNodeDispachers, pCmdType, pUsrId, pCnnString);
        }

        public static Boolean Process(ref XmlNode oNodeSource, ref XmlNode oNodeDispacher, String pCmdType, String pUsrId, string pCnnString)
        {
            //Datos de la tarea
            string strPngInsId = oNodeSource.SelectSingleNode("BPE/PngInsId").InnerText;

            // Stays true when no dispatcher is sent; a single failure sets it false, but the
            // remaining dispatchers are still tried.
            Boolean blnRdo = true;

            //Para cada condición
            foreach (XmlNode objChildNode in oNodeDispacher.ChildNodes)
            {
                //Evaluar la condición
                if (Condition.EvalCondition(objChildNode, strPngInsId))
                {
                    //Recorrer los dispachers que tiene definida la condición
                    foreach (XmlNode objDispacher in objChildNode.SelectSingleNode("Dispatchers").ChildNodes)
                    {
                        //Comprobar si este dispacher ya se ha ejecutado
                        if (!GetDispatcherExecuted(objDispacher))
                        {

                            string strDispatcherType = objDispacher.SelectSingleNode("DispatcherType").InnerText;
                            XmlNode objDefinition = objDispacher.SelectSingleNode("FreeDefinition");

                            XmlDocument objDOM = new XmlDocument();
                            XmlElement objRoot = objDOM.CreateElement("EvtDispatcherConsumerCommandDefinition");

                            objDOM.AppendChild(objRoot);

                            // SourceData under this root is the path from which the SCH branch of
                            // EvdCnnOledb reads InsId.
                            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, oNodeSource, "SourceData"));
                            objRoot.AppendChild(Common.Common.XMLFunctions.CloneNode(objDOM, objDefinition, "FreeDefinition"));

                            // Transaction id 0 and instance id 0 are passed, so SCH takes its
                            // instance id from the copied SourceData, and the current time is used
                            // as the due date.
                            if (Services.EvdGenerator.EvdCnnOledb.EvdCnn_Process(pCnnString, objDOM, strDispatcherType, 0, System.DateTime.Now, string.Empty, 0))
                            {
                                XmlElement objxmlElSource = objDispacher.OwnerDocument.CreateElement("Executed");
                                objxmlElSource.InnerText = "1";
                                objDispacher.AppendChild(objxmlElSource);
                            }
                            else
                            {
                                blnRdo = false;
                            }

                        }
                    }

                }
            }

            return blnRdo;
        }

        private static Boolean GetDispatcherExecuted(XmlNode oNodeDispatcher)
        {
            XmlNode objNode = oNodeDispatcher.SelectSingleNode("Executed");
            if (objNode == null)
            {
                return false;
            }
            // Only the exact text 1 counts as executed; any other value allows a resend.
            if (objNode.InnerText == "1")
            {
                return true;
            }
            return false;
        }
    }
}
