/*
 * Runs VBScript held as text inside an MSScriptControl instance. It checks the language and
 * connection string, then joins the main, before, after, on-error and extra-function sources into
 * one script and adds shared helper subs and global declarations. The whole text is loaded with a
 * single AddCode call, after which MainBefore, Main and MainAfter are called for each source that
 * was supplied. On any exception it records the assembled script, the exception details and a
 * context message through DataBase.AddScriptFailed, runs MainOnError if an error source was given,
 * and rethrows.
 */
using JALREVIK.BPMSuite.Services.RbtData;
using System;
using System.Linq;
using System.Text;

namespace JALREVIK.BPMSuite.Services.RbtScriptEngine
{
    public class Engine
    {
        /// <summary>
        /// Each non-blank source is later invoked by a fixed procedure name, so pSourceCodeBefore
        /// must define MainBefore, pSourceCode Main, pSourceCodeAfter MainAfter and
        /// pSourceCodeOnError MainOnError, or the matching Run call fails.
        /// </summary>
        public static void ExecuteScript(string pLanguage, string pSourceCode, long? pTrxId, long? pPngId, long? pActId, long? pInsId, int pCmdId, string pInteractionNode, string pSourceCodeBefore,
                                              string pSourceCodeAfter, string pSourceCodeOnError, string pSourceCodeAddFncs, string pDspNode, string pCnnString)
        {
            MSScriptControl.ScriptControlClass scriptControl = null;
            StringBuilder sbScriptSource = new StringBuilder();
            // Holds a description of the step in progress; it is set before each tagged step and
            // cleared after it, so a non-empty value in the catch block names the step that threw.
            string errorEntered = string.Empty;

            // These checks sit outside the try block, so their exceptions reach the caller without
            // being logged through AddScriptFailed.
            if (string.IsNullOrWhiteSpace(pLanguage))
            {
                throw new Exception("No se ha especificado un lenguaje de script en el parametro 'pLanguage'.");
            }

            // The comparison trims and upper-cases first, so " vbscript " passes, but the
            // untrimmed value is what gets assigned to Language below.
            if (pLanguage.Trim().ToUpper() != "VBSCRIPT")
            {
                throw new Exception(string.Format("No es soportado el lenguaje especificado '{0}'.", pLanguage));
            }

            if (string.IsNullOrWhiteSpace(pCnnString))
            {
                throw new Exception("No se ha especificado una cadena de conexion en el parametro 'pCnnString'.");
            }

            object[] runParameters;

            try
            {
                errorEntered = "Error when init object \"MSScriptControl.ScriptControlClass\" and properties";
                scriptControl = new MSScriptControl.ScriptControlClass();
                scriptControl.Language = pLanguage;
                scriptControl.State = MSScriptControl.ScriptControlStates.Connected;
                // Prevents the script from showing user-interface elements, since it runs without
                // an interactive user.
                scriptControl.AllowUI = false;
                // In MSScriptControl, -1 disables the execution timeout, so a long-running or
                // endless script is never cut off.
                scriptControl.Timeout = -1;
                errorEntered = string.Empty;

                #region "build script"

                // All sources go into one text in this order, but execution order is set later by
                // the Run calls, not by their position here.
                if (!string.IsNullOrWhiteSpace(pSourceCode))
                {
                    sbScriptSource.AppendLine(pSourceCode);
                }

                if (!string.IsNullOrWhiteSpace(pSourceCodeBefore))
                {
                    sbScriptSource.AppendLine(pSourceCodeBefore);
                }

                if (!string.IsNullOrWhiteSpace(pSourceCodeAfter))
                {
                    sbScriptSource.AppendLine(pSourceCodeAfter);
                }

                if (!string.IsNullOrWhiteSpace(pSourceCodeOnError))
                {
                    sbScriptSource.AppendLine(pSourceCodeOnError);
                }

                if (!string.IsNullOrWhiteSpace(pSourceCodeAddFncs))
                {
                    // Appended without a trailing newline; the common routines that follow start
                    // with two newlines, which keeps the next Sub on its own line.
                    sbScriptSource.Append(pSourceCodeAddFncs);
                }

                errorEntered = "Error when get VBScript Common Routines";
                sbScriptSource.Append(GetVBScriptCommonRoutines());
                errorEntered = string.Empty;

                // INTERACCIONES

                sbScriptSource.Append("Dim strInteractionNode" + Environment.NewLine);
                
                // The Dim above is always emitted, so scripts can refer to strInteractionNode even
                // when no value is passed; it then stays Empty.
                if (!string.IsNullOrWhiteSpace(pInteractionNode))
                {
                    // Escaping turns the text into a valid literal, e.g. He said "hi" becomes
                    // strInteractionNode = "He said ""hi""".
                    sbScriptSource.Append(string.Format("strInteractionNode = \"{0}\"", EscapeVBScriptString(pInteractionNode)) + Environment.NewLine);
                }
                sbScriptSource.Append(Environment.NewLine);

                // The TorvaTra object is created only for a positive id, while the TrxId variable
                // below is declared for any non-null id, including zero or negative ones.
                if (pTrxId != null && pTrxId > 0)
                {
                    sbScriptSource.Append("Dim objTorvaTra" + Environment.NewLine);
                    sbScriptSource.Append("Set objTorvaTra = CreateObject(\"TorvaTra.Engine\")" + Environment.NewLine + Environment.NewLine);
                }

                // CARGAMOS VARIABLES GLOBALES Y OBJETOS

                sbScriptSource.Append("Dim oFnc" + Environment.NewLine);
                sbScriptSource.Append("Dim oXml" + Environment.NewLine);
                // Top-level statements run while AddCode loads the text, so error suppression
                // keeps a missing component from failing the load; oFnc or oXml then stay Empty.
                sbScriptSource.Append("On Error Resume Next" + Environment.NewLine);
                sbScriptSource.Append("Set oFnc = CreateObject(\"JalrevikCommon.Functions\")" + Environment.NewLine);
                sbScriptSource.Append("Set oXml = CreateObject(\"JalrevikCommon.XmlFunctions\")" + Environment.NewLine);
                // Restores normal error handling so that errors inside the user procedures are
                // raised to the host.
                sbScriptSource.Append("On Error GoTo 0" + Environment.NewLine + Environment.NewLine);



                if (pTrxId != null)
                {
                    sbScriptSource.Append("Dim TrxId" + Environment.NewLine);
                    // A value of 42 produces the line TrxId = 42.
                    sbScriptSource.Append(string.Format("TrxId = {0}", pTrxId) + Environment.NewLine + Environment.NewLine);
                }



                if (!string.IsNullOrWhiteSpace(pDspNode))
                {
                    sbScriptSource.Append("Dim oDomDspDef" + Environment.NewLine);
                    sbScriptSource.Append("Dim oNodeDspDef" + Environment.NewLine + Environment.NewLine);

                    sbScriptSource.Append("Set oDomDspDef = CreateObject(\"MSXML2.DOMDocument\")" + Environment.NewLine);
                    // If the XML fails to parse, loadXML returns False and oNodeDspDef stays Empty
                    // instead of raising an error.
                    sbScriptSource.Append(string.Format("If oDomDspDef.loadXML(\"{0}\") Then", EscapeVBScriptString(pDspNode)) + Environment.NewLine);
                    sbScriptSource.Append("   Set oNodeDspDef = oDomDspDef.documentElement" + Environment.NewLine);
                    sbScriptSource.Append("End If" + Environment.NewLine + Environment.NewLine);

                }

                #endregion

                #region "evaluating code"

                errorEntered = "Error when evaluating code";
                // A syntax error in any of the joined sources makes this single load fail as a
                // whole, and the failure is tagged as an evaluation error.
                scriptControl.AddCode(sbScriptSource.ToString());
                errorEntered = string.Empty;

                // Ejecucion de metodo que simula el comportamiento "antes de actividad"
                if (!string.IsNullOrWhiteSpace(pSourceCodeBefore))
                {
                    errorEntered = "Error when run 'MainBefore' method";
                    // Run takes the arguments as a ref array; an empty array calls the procedure
                    // with no arguments.
                    runParameters = new object[0];
                    scriptControl.Run("MainBefore", ref runParameters);
                    errorEntered = string.Empty;
                }

                // Ejecucion de metodo a traves del cual se simula el comportamiento de una actividad
                if (!string.IsNullOrWhiteSpace(pSourceCode))
                {
                    errorEntered = "Error when run 'Main' method";
                    runParameters = new object[0];
                    scriptControl.Run("Main", ref runParameters);
                    errorEntered = string.Empty;
                }

                // Ejecucion de metodo que simula el comportamiento "despues de actividad"
                if (!string.IsNullOrWhiteSpace(pSourceCodeAfter))
                {
                    errorEntered = "Error when run 'MainAfter' method";
                    runParameters = new object[0];
                    scriptControl.Run("MainAfter", ref runParameters);
                    errorEntered = string.Empty;
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Builds context such as "PngId:5,ActId:7," with a trailing comma after each id
                // that is present.
                StringBuilder sbError = new StringBuilder();

                if (pPngId != null)
                {
                    sbError.Append(string.Format("PngId:{0},", pPngId));
                }

                if (pActId != null)
                {
                    sbError.Append(string.Format("ActId:{0},", pActId));
                }

                if (pInsId != null)
                {
                    sbError.Append(string.Format("InsId:{0},", pInsId));
                }

                if (pTrxId != null)
                {
                    sbError.Append(string.Format("TrxId:{0},", pTrxId));
                }

                // Context is attached only when a tagged step failed, e.g. "Error when run 'Main'
                // method. PngId:5,"; errors thrown while the text is being appended leave
                // errorEntered empty.
                if (!string.IsNullOrWhiteSpace(errorEntered) && !string.IsNullOrWhiteSpace(sbError.ToString()))
                {
                    errorEntered = string.Format("{0}. {1}", errorEntered, sbError.ToString());
                }

                // The logged script is whatever had been assembled when the exception occurred,
                // which may be only part of the full text.
                DataBase.AddScriptFailed(pCmdId, sbScriptSource.ToString(), string.Format("MESSAGE: {0}.\n\r SOURCE: {1}.\n\r TRACE: {2}", ex.Message, ex.Source, ex.StackTrace),
                                    pLanguage, errorEntered, pCnnString);

                // scriptControl is null only when its constructor failed, in which case there is
                // no engine to run MainOnError on.
                if (scriptControl != null)
                {
                    if (!string.IsNullOrWhiteSpace(pSourceCodeOnError))
                    {
                        runParameters = new object[0];
                        // If MainOnError throws, that exception propagates in place of the
                        // original one and the rethrow below is not reached.
                        scriptControl.Run("MainOnError", ref runParameters);
                    }
                }
                
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }

        }

        /// <summary>
        /// Quotes are doubled first; doing it after the line-break replacements would also double
        /// the quotes those replacements insert. For example, a CR LF pair becomes " &amp; vbCr
        /// &amp; "" &amp; vbLf &amp; ", which splices the break into the surrounding literal.
        /// </summary>
        private static string EscapeVBScriptString(string value)
        {
            return value.Replace("\"", "\"\"")
                        .Replace("\r", "\" & vbCr & \"")
                        .Replace("\n", "\" & vbLf & \"");
        }

        /// <summary>
        /// Returns fixed VBScript source for SendMail and WriteLog, which is appended to every
        /// script so user code can call them; the leading blank lines separate it from the text
        /// before it.
        /// </summary>
        private static string GetVBScriptCommonRoutines()
        {
            // SendMail builds a CDO message with an HTML body and sets its importance through the
            // httpmail schema field, which needs Fields.Update before Send.
            string scriptSource = Environment.NewLine + Environment.NewLine + 
                                  "Sub SendMail(pFrom, pTo, pCc, pBcc, pSubject, pBody, pImportance)" + Environment.NewLine +
                                  "  Dim objNewMail " + Environment.NewLine +
                                  "  Set objNewMail = CreateObject(\"CDO.Message\")" + Environment.NewLine +
                                  "  objNewMail.Subject = pSubject" + Environment.NewLine +
                                  "  objNewMail.Bcc = pBcc" + Environment.NewLine +
                                  "  objNewMail.HTMLBody = pBody" + Environment.NewLine +
                                  "  objNewMail.Cc = pCc" + Environment.NewLine +
                                  "  objNewMail.From = pFrom" + Environment.NewLine + 
                                  "  objNewMail.To = pTo" + Environment.NewLine +
                                  "  objNewMail.Fields.Item(\"urn:schemas:httpmail:importance\") = pImportance" + Environment.NewLine +
                                  "  objNewMail.Fields.Update" + Environment.NewLine +
                                  "  objNewMail.Send" + Environment.NewLine +
                                  "  Set objNewMail = Nothing" + Environment.NewLine +
                                  "End Sub" + Environment.NewLine + Environment.NewLine;

             // WriteLog opens the file in append mode (8) with create set to True, so a missing
             // file is created and each call adds one line.
             scriptSource = scriptSource +
                           "Sub WriteLog(pPath, pLine)" + Environment.NewLine +
                           "  Const ForAppending = 8 " + Environment.NewLine +
                           "  Dim oFSO " + Environment.NewLine +
                           "  Dim oTS " + Environment.NewLine +
                           "  Set oFSO = CreateObject(\"Scripting.FileSystemObject\") " + Environment.NewLine +
                           "  Set oTS = oFSO.OpenTextFile(pPath, ForAppending, True) " + Environment.NewLine +
                           "  oTS.WriteLine pLine " + Environment.NewLine +
                           "  Set oFSO = Nothing " + Environment.NewLine +
                           "  Set oTS = Nothing" + Environment.NewLine +
                           "End Sub" + Environment.NewLine + Environment.NewLine;

            return scriptSource;
        }

    }
    
}
