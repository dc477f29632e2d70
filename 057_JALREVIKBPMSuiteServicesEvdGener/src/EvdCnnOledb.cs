/*
 * Hands one dispatcher command document to the store chosen by dispatcher type (NTF, SCH or RBT),
 * each receiving the XML serialized as UTF-16 bytes. SCH commands are scheduled for the given due
 * date. They are tied to an instance id taken from the argument or, when that is 0, from the
 * document. Any exception is traced and turned into a false result, which callers use to decide
 * whether a dispatcher counts as executed.
 */
using System;
using System.Text;
using System.Xml;

using System.Diagnostics;

using JALREVIK.BPMSuite.Services.EvdData;
using System.Data.OleDb;
using System.Data;

namespace JALREVIK.BPMSuite.Services.EvdGenerator
{
    public class EvdCnnOledb
    {
        public static bool EvdCnn_Process(string pCnnString, XmlDocument pDomXml, string pstrDispatcherType, long plngTrxId, DateTime pdblDueDate, string pstrServerName, long pInsId)
        {
            try
            {
                //Averiguar que tipo de comando se ha de enviar
                switch (pstrDispatcherType.ToUpper())
                {
                    case "NTF":
                        {
                            Services.NtfData.DataBase.AddCommand(Encoding.Unicode.GetBytes(pDomXml.OuterXml), pCnnString);
                            break;
                        }
                    //SCH
                    case "SCH":
                        {
                            long lngInsId;
                            // A pInsId of 0 means the id is looked up. For example, InsId 1234
                            // under SourceData/BPE gives 1234, while a missing or non-numeric
                            // value leaves lngInsId at 0 because TryParse fails.
                            if (pInsId == 0)
                            {
                                string strInsId;
                                //Averiguar si ha venido el OriginInsId
                                if (pDomXml.SelectSingleNode("EvtDispatcherConsumerCommandDefinition/SourceData/BPE/InsId") != null)
                                {
                                    strInsId = pDomXml.SelectSingleNode("EvtDispatcherConsumerCommandDefinition/SourceData/BPE/InsId").InnerText;
                                }
                                else
                                {
                                    strInsId = "";
                                }
                                long.TryParse(strInsId, out lngInsId);
                            }
                            else
                            {
                                lngInsId = pInsId;
                            }

                            Services.SchData.DataBase.AddCommand("Activity Due Jalrevik Control", Encoding.Unicode.GetBytes(pDomXml.OuterXml), pdblDueDate, "Jalrevik Control", 0, pCnnString, lngInsId);
                            break;
                        }
                    //RBT
                    case "RBT":
                        {
                            Services.RbtData.DataBase.AddCommand(Encoding.Unicode.GetBytes(pDomXml.OuterXml), pCnnString);
                            break;
                        }
                }
                // An unrecognised dispatcher type adds nothing, yet the method still returns true.
                return true;
            }
            catch (Exception ex)
            {
                // The dispatcher type and transaction id go into the trace so the failing command
                // can be identified.
                Trace.TraceError("EvdCnn_Process (" + pstrDispatcherType + ", TrxId " + plngTrxId + "): " + ex.ToString());
                return false;
            }
        }
    }
}
