/*
 * Evaluates a dispatcher condition node by running its VBScript in the MSScriptControl COM engine
 * and returning the Boolean result of the script's EvalCondition function. When the script text
 * mentions DataRiver, a prelude is compiled first. The prelude fixes the instance id as a constant
 * and defines a DataRiver(AtrId) function that reads attribute values through a COM object, so
 * condition code can look up process data. Conditions in any language other than VBScript are not
 * run and yield false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace JALREVIK.BPMSuite.Services.EvdGenerator
{
    public class Condition
    {
        //Contrucción del bloque de rutinas de DataRiver VBScript
        private static string GetVBScriptDataRiverRoutines(string pPngInsId)
        {

            string oRdo = "";

            //Constantes
            oRdo += $"Const PngInsId=" + ToVBScriptLiteral(pPngInsId) + "";
            oRdo += $"{Environment.NewLine}";
            //Rutinas DataRiver
            oRdo += "Set Atr=CreateObject(\"JalrevikDataRiverMng.Attribute\")";
            oRdo += $"{Environment.NewLine}";
            oRdo += "Function DataRiver(AtrId)";
            oRdo += $"{Environment.NewLine}";
            // Errors inside the lookup are suppressed, so a failed GetValue leaves DataRiver empty
            // instead of aborting the condition.
            oRdo += "    On Error Resume Next";
            oRdo += $"{Environment.NewLine}";
            oRdo += "    DataRiver = Trim(Atr.GetValue(PngInsId,AtrId))";
            oRdo += $"{Environment.NewLine}";
            oRdo += "End Function";

            return oRdo;
        }

        //Literal VBScript: numérico si el valor es entero, cadena entre comillas en otro caso
        private static string ToVBScriptLiteral(string pValue)
        {
            long lngValue;
            if (long.TryParse(pValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out lngValue))
            {
                return lngValue.ToString(CultureInfo.InvariantCulture);
            }
            // Example: 42 stays the number 42, while ab"c becomes "ab""c" with the quote doubled;
            // line breaks are stripped so the Const stays on one line.
            return "\"" + (pValue ?? "").Replace("\"", "\"\"").Replace("\r", "").Replace("\n", "") + "\"";
        }

        public static Boolean EvalCondition(XmlNode pObjNodeCondition, string pPngInsId)
        {
            MSScriptControl.ScriptControl objEvalCode = default(MSScriptControl.ScriptControl);


            string strEvalLanguage = pObjNodeCondition.SelectSingleNode("EvalCode").Attributes.GetNamedItem("Language").InnerText;

            if (strEvalLanguage.ToLower() == "vbscript")
            {
                string strEvalCode = pObjNodeCondition.SelectSingleNode("EvalCode").InnerText;

                //Averiguar si se usa alguna función DataRiver
                bool blnUsedDataRiver;
                // This is a plain case-insensitive substring test, so any mention of datariver in
                // the code adds the prelude.
                blnUsedDataRiver = strEvalCode.ToLower().Contains("datariver");

                //Crea el objeto de Scripting
                objEvalCode = new MSScriptControl.ScriptControl();
                objEvalCode.Language = strEvalLanguage;
                objEvalCode.AllowUI = false;
                // A Timeout of -1 lets the script run without a time limit.
                objEvalCode.Timeout = -1;
                objEvalCode.State = MSScriptControl.ScriptControlStates.Connected;
                //Añáde las rutinas DataRiver si es necesario
                string strDataRiverRoutines;
                if (blnUsedDataRiver)
                {
                    strDataRiverRoutines = GetVBScriptDataRiverRoutines(pPngInsId);
                    objEvalCode.AddCode(strDataRiverRoutines);
                }

                //Añade el código de la condición en VBScript
                objEvalCode.AddCode(strEvalCode);
                //Evalua la condición
                object[] objParams = new object[0];
                // The condition code must define a parameterless function named EvalCondition; the
                // cast throws if it returns anything other than a Boolean.
                return (bool)objEvalCode.Run("EvalCondition", ref objParams);
            }

            //Lenguaje todavía no soportado
            return false;

        }
    }
}
