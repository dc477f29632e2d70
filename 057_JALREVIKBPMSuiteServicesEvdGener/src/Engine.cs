/*
 * Validates a dispatch request and routes it by command type. ACTINIT, ACTEND, STTADDTOKEN,
 * PROINIT, DISPDUE and RBT go to EvdDspCmdSingle, which evaluates conditions and sends dispatcher
 * commands right away. ACTDUE goes to EvdDspCmdActDue, which stores the request as an
 * EvtDispatcherCommandDefinition through EvdData. Requests arrive either as two XML strings or as
 * one document holding SourceData and DispatchersConditions.
 */
using System;
using System.Xml;
using System.Diagnostics;

using System.Reflection;

using JALREVIK.BPMSuite.Services.EvdData;

namespace JALREVIK.BPMSuite.Services.EvdGenerator
{
        public class Engine
    {
        private static readonly log4net.ILog m_log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void Process(String pSource, String pCmdType, String pDispatchersConditions, String pUsrId)
        {
            m_log.Debug("01 - inicio" + pCmdType);

            // Only this overload reads the connection string from configuration; the others take
            // it from the caller.
            string strCnnString = Common.Common.Configuration.GetCnnStringJalrevikBPM();

            Process(pSource, pCmdType, pDispatchersConditions, pUsrId, strCnnString);

        }

        public static void Process(String pSource, String pCmdType, String pDispatchersConditions, String pUsrId, string pCnnString)
        {
            m_log.Debug("02 - inicio" + pCmdType);

            // Each required argument that is null, empty or whitespace raises a plain Exception
            // before any work is done.
            if ((string.IsNullOrWhiteSpace(pSource)))
            {
                throw new Exception("El parametro 'pSource' es nulo");
            }

            if ((string.IsNullOrWhiteSpace(pDispatchersConditions)))
            {
                throw new Exception("El parametro 'pDispatchersConditions' es nulo'");
            }

            if ((string.IsNullOrWhiteSpace(pCmdType)))
            {
                throw new Exception("El parametro 'pCmdType' es nulo'");
            }


            if ((string.IsNullOrWhiteSpace(pUsrId)))
            {
                throw new Exception("El parametro 'pUsrId' es nulo'");
            }

            // Matching is case-insensitive; any command type outside these cases falls through to
            // default, and nothing is dispatched or stored.
            switch (pCmdType.ToUpper())
            {
                case "ACTINIT":
                case "ACTEND":
                case "STTADDTOKEN":
                case "PROINIT":
                case "DISPDUE":
                case "RBT":
                    Services.EvdGenerator.EvdDspCmdSingle.Process(pSource, pDispatchersConditions, pCmdType, pUsrId, pCnnString);
                    break;
                case "ACTDUE":
                    Services.EvdGenerator.EvdDspCmdActDue.Process(pSource, pDispatchersConditions, pCmdType, pUsrId, pCnnString);
                    break;
                default:
                    break;
            }

        }

        public static void Process(XmlDocument pDom, String pCmdType, String pUsrId, string pCnnString)
        {
            m_log.Debug("03 - inicio" + pCmdType);

            // A document with no child nodes is rejected the same way as null.
            if ((pDom == null || pDom.ChildNodes.Count == 0))
            {
                throw new Exception("El parametro 'pDom' es nulo");
            }

            if ((string.IsNullOrWhiteSpace(pCmdType)))
            {
                throw new Exception("El parametro 'pCmdType' es nulo'");
            }

            if ((string.IsNullOrWhiteSpace(pUsrId)))
            {
                throw new Exception("El parametro 'pUsrId' es nulo'");
            }

            switch (pCmdType.ToUpper())
            {
                case "ACTINIT":
                case "ACTEND":
                case "STTADDTOKEN":
                case "PROINIT":
                case "DISPDUE":
                case "RBT":
                    // pDom is passed by ref, and the Single path writes Executed markers into its
                    // dispatcher nodes, so the caller's document records which dispatchers were
                    // sent.
                    Services.EvdGenerator.EvdDspCmdSingle.Process(ref pDom, pCmdType, pUsrId, pCnnString);
                    break;
                case "ACTDUE":
                    Services.EvdGenerator.EvdDspCmdActDue.Process(pDom, pCmdType, pUsrId, pCnnString);
                    break;
                default:
                    break;
            }

        }
    }
}
