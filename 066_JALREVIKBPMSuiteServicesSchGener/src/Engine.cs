/*
 * Queues a command for the scheduler: the definition XML is parsed only to read an optional
 * instance id, and the unchanged text, encoded as UTF-16 bytes, is passed to DataBase.AddCommand
 * with the job details.
 */
using System;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Services.SchData;

namespace JALREVIK.BPMSuite.Services.SchGenerator
{
    /// <summary>
    /// Class that implements the scheduler generator
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Reads the InsId under the BPE source data; an absent node yields an empty string.
        /// </summary>
        private static string ReturnInsId(XmlDocument pObjDom)
        {
            if (pObjDom.SelectSingleNode("EvtDispatcherConsumerCommandDefinition/SourceData/BPE/InsId") != null)
                return pObjDom.SelectSingleNode("EvtDispatcherConsumerCommandDefinition/SourceData/BPE/InsId").InnerText;
            else
                return "";
        }
      /// <summary>
      /// Method used to add a command to the scheduler
      /// </summary>
      public static void AddCommand(string pJobDescriptions, string pCmdDefinitions, DateTime pJobNextExecution,
            string pUsrId, string pCnnString)
        {
            if (string.IsNullOrWhiteSpace(pCmdDefinitions))
                throw new Exception("El parametro 'pCmdDefinitions' es nulo o vacio");
            if (string.IsNullOrWhiteSpace(pCnnString))
                throw new Exception("El parametro 'pCnnString' es nulo o vacio");

            var vObjDom = new XmlDocument();
            // Without a resolver, LoadXml fetches no external DTDs or entities.
            vObjDom.XmlResolver = null;
            vObjDom.LoadXml(pCmdDefinitions);
            var vNumInsId = 0L;
            // A missing or non-numeric InsId leaves zero, because TryParse sets its output to zero
            // on failure.
            long.TryParse(ReturnInsId(vObjDom), out vNumInsId);

            // Encoding.Unicode uses two bytes per char, so "<a/>" becomes 8 bytes.
            var vObjBuffer = Encoding.Unicode.GetBytes(pCmdDefinitions);

            DataBase.AddCommand(pJobDescriptions, vObjBuffer, pJobNextExecution, pUsrId, 0L, pCnnString, vNumInsId);
        }
    }
}
