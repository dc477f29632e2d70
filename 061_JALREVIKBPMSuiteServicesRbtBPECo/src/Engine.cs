/*
 * Handles a due-control command for a process activity: the XML command is passed to the event
 * generator under "DISPDUE", then the activity's due date is set from five ids. The second
 * overload reads those ids from the command and calls the first.
 */
using System.Xml;
using JALREVIK.BPMSuite.Common.DAC;
using System.Xml.XPath;


namespace JALREVIK.BPMSuite.Services.RbtBPEControlDue {
    public class Engine {
        /// <summary>
        /// Processing comes first, so an exception from Process leaves the due date unset.
        /// </summary>
        public static void BPEControlDue(XmlDocument pXmlEvdCommnad, long pInsId, long pPngId, long pSubProId, long pActId, long pVersionId, string pConnectionString) {
            //Dispatch the Command
            EvdGenerator.Engine.Process(pXmlEvdCommnad, "DISPDUE", "Jalrevik", pConnectionString);

            //Perform the Due Date Calculation
            BprInstSubProActivity.EVD_CP_ActivitySetDue(pInsId, pPngId, pSubProId, pActId, pVersionId, pConnectionString);
        }

        public static void BPEControlDue(XmlDocument pXmlEvdCommnad, string pConnectionString) {
            // Each path is relative to the root element; a missing node throws
            // NullReferenceException, non-numeric text throws FormatException.
            long varPngId = long.Parse(pXmlEvdCommnad.DocumentElement.SelectSingleNode("SourceData/BPE/PngId").InnerText);
            long varVersionId = long.Parse(pXmlEvdCommnad.DocumentElement.SelectSingleNode("SourceData/BPE/VersionId").InnerText);
            long varSubProId = long.Parse(pXmlEvdCommnad.DocumentElement.SelectSingleNode("SourceData/BPE/SubProId").InnerText);
            long varActId = long.Parse(pXmlEvdCommnad.DocumentElement.SelectSingleNode("SourceData/BPE/ActId").InnerText);
            long varInsId = long.Parse(pXmlEvdCommnad.DocumentElement.SelectSingleNode("SourceData/BPE/InsId").InnerText);
            BPEControlDue(pXmlEvdCommnad, varInsId, varPngId, varSubProId, varActId, varVersionId, pConnectionString);
        }
    }
}
