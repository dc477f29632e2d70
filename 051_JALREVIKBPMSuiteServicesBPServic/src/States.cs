/*
 * Evaluates the script conditions of a process state and moves tokens through it. AddToken loads
 * the state definition and runs each condition's EvalCondition script in order. The first
 * condition that returns true sets the state token through UpdateToken. The state is then either
 * linked to a matching mono-instance, with its token removed again, or the condition's target
 * activity is started. When no condition is true, a log message is sent. Every token change is
 * written both to the instance-state row and to the activity log.
 */
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using Elrevio.LorneZa.Helpers.Data;
using System;
using System.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
    public class States
    {
        /// <summary>
        /// Calls the single-state overload for each entry, in array order. An exception stops the
        /// remaining states.
        /// </summary>
        public static void AddToken(ActivityState1[] poStates, JalrevikCQ.Definition poDef, int piVersionId, int piInsId, string pszGuid)
        {
            foreach (ActivityState1 current in poStates)
            {
                States.AddToken(poDef, current.SttId, piVersionId, piInsId, pszGuid);
            }
        }

        /// <summary>
        /// Stops at the first condition that evaluates true; later conditions are never run.
        /// </summary>
        public static void AddToken(JalrevikCQ.Definition poDef, int piStateId, int piVersionId, int piInsId, string pszGuid)
        {
            BprState s = DataRepository.BprStateProvider.GetByPngIdProIdSttIdVersionId(poDef.PngId, poDef.SubProId, piStateId, piVersionId);
            State state = MessagesHelper.GetStateDef(s.SttDefinition);
            bool anyConditionTrue = false;
            try
            {
                StateCondition[] conditions = state.Conditions;
                foreach (StateCondition stateCondition in conditions)
                {
                    int conditionId = stateCondition.ConditionId;
                    // A new script engine is created for each condition, so code and constants
                    // from one condition do not reach the next. AllowUI false keeps scripts from
                    // showing dialogs.
                    MSScriptControl.ScriptControlClass scriptControlClass = new MSScriptControl.ScriptControlClass();
                    scriptControlClass.AllowUI = false;
                    string language = stateCondition.EvalCode.Language;
                    // The rewritten code is stored back on the deserialized State object, then
                    // added below after the language-specific prelude.
                    stateCondition.EvalCode.Value = BusinessRules.FormatBusinessRulesInCondition(stateCondition.EvalCode.Value);
                    scriptControlClass.Language = language;
                    object obj = Microsoft.VisualBasic.Interaction.CreateObject("JalrevikDataRiverMng.Attribute");
                    // The third argument adds the COM object's members as globals, so the script
                    // can call them without the oAtr prefix.
                    scriptControlClass.AddObject("oAtr", obj, true);
                    // VBScript and JScript/JavaScript get a PngInsId constant and a matching
                    // helper script. Any other language gets neither, and only the condition code
                    // is loaded.
                    if (language.ToLower().Trim().Equals("vbscript"))
                    {
                        scriptControlClass.AddCode("Const PngInsId = " + poDef.PngInsId.ToString());
                        scriptControlClass.AddCode(Properties.Resources.SCR_DATARIVER_VB);
                    }
                    else
                    {
                        if (language.ToLower().Trim().Equals("jscript") || language.ToLower().Trim().Equals("javascript"))
                        {
                            scriptControlClass.AddCode("var PngInsId = " + poDef.PngInsId.ToString() + ";");
                            scriptControlClass.AddCode(Properties.Resources.SCR_DATARIVER_JS);
                        }
                    }
                    scriptControlClass.AddCode(stateCondition.EvalCode.Value);
                    object[] array = new object[0];
                    // The script must define EvalCondition with no parameters. A non-boolean
                    // return makes the cast throw.
                    bool conditionResult = (bool)scriptControlClass.Run("EvalCondition", ref array);
                    scriptControlClass = null;
                    if (conditionResult)
                    {
                        anyConditionTrue = true;
                        // The token is set before the mono-instance check, so a matched
                        // mono-instance below resets it to 0.
                        States.UpdateToken(poDef, piStateId, conditionId, piVersionId, piInsId, 1);
                        int monoInstPngInsId = 0;
                        // A condition with mono-instance attributes first looks for an active
                        // instance of the target activity whose attribute values all equal those
                        // of this PngInsId.
                        if (stateCondition.MonoInstance.Attributes.Length > 0)
                        {
                            bool noMatch = true;
                            IDataReader dataReader = DataHelper.SPExecuteDataReader(EService.JALREVIK, "BPE_ST_InstancesGetAllActives", new object[]
                            {
                                poDef.PngId,
                                poDef.SubProId,
                                stateCondition.NotifyEntity.ActId,
                                piVersionId
                            });
                            if (dataReader != null)
                            {
                                // Stops at the first active instance where every attribute
                                // matches; monoInstPngInsId then holds that instance's PngInsId.
                                while (dataReader.Read() && noMatch)
                                {
                                    bool allMatch = true;
                                    // Read runs once more before the noMatch test ends the loop.
                                    // monoInstPngInsId is assigned only here, though, so it keeps
                                    // the id of the matched row. For example, with rows 12 and 15,
                                    // where only 15 matches every attribute, it ends as 15.
                                    monoInstPngInsId = (int)dataReader["PngInsId"];
                                    StateConditionMonoInstanceAttribute[] attributes = stateCondition.MonoInstance.Attributes;
                                    foreach (StateConditionMonoInstanceAttribute stateConditionMonoInstanceAttribute in attributes)
                                    {
                                        if (DataRepository.BprInstAttributesProvider.GetQttyInInstancesByAttribute(null, int.Parse(dataReader["PngInsId"].ToString()), stateConditionMonoInstanceAttribute.AtrId, Attributes.GetAtrValue(poDef.PngInsId, stateConditionMonoInstanceAttribute.AtrId)) <= 0)
                                        {
                                            allMatch = false;
                                            break;
                                        }
                                    }
                                    noMatch = !allMatch;
                                }
                                dataReader.Close();
                            }
                            // On a match, the current instance records the matched PngInsId and
                            // gives its token back. The target activity is not started.
                            if (!noMatch)
                            {
                                BprInstances bprInstances = DataRepository.BprInstancesProvider.GetByInsId(piInsId);
                                bprInstances.PngInsIdMonoInst = new int?(monoInstPngInsId);
                                DataRepository.BprInstancesProvider.Update(bprInstances);
                                States.RemoveToken(poDef, piStateId, conditionId, piVersionId, piInsId);
                                return;
                            }
                        }
                        Activity.InitActivity(poDef, stateCondition.NotifyEntity.ActId, piVersionId, piInsId, false, pszGuid, 0, false);
                        return;
                    }
                }
            }
            finally
            {
                // This runs on every exit, including the returns above. An exception thrown before
                // any condition succeeds is logged here and still propagates. The message uses
                // SttId from the deserialized state, not piStateId.
                if (!anyConditionTrue)
                {
                    string[] array2 = new string[9];
                    array2[0] = "Ninguna condición es verdadera. PngId: ";
                    array2[1] = poDef.PngId.ToString();
                    array2[2] = ", SubProId: ";
                    array2[3] = poDef.SubProId.ToString();
                    array2[4] = ",  SttId: ";
                    array2[5] = state.SttId.ToString();
                    array2[6] = ", VersionId: ";
                    array2[7] = piVersionId.ToString();
                    array2[8] = ".";
                    JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper.Fill(new Exception(string.Concat(array2)), "JALREVIK Engine Service"));
                }
            }
        }

        /// <summary>
        /// Clears the token by writing state 0 through UpdateToken.
        /// </summary>
        public static void RemoveToken(JalrevikCQ.Definition poDef, int piStateId, int piConditionId, int piVersionId, int piInsId)
        {
            States.UpdateToken(poDef, piStateId, piConditionId, piVersionId, piInsId, 0);
        }

        /// <summary>
        /// Looks up the instance-state row by six keys and sets its token to piNewState. It then
        /// inserts a log row whose LogAction equals that value, which is 1 from AddToken and 0 from
        /// RemoveToken.
        /// </summary>
        public static void UpdateToken(JalrevikCQ.Definition poDef, int piStateId, int piConditionId, int piVersionId, int piInsId, int piNewState)
        {
            BprInstSubProState bprInstSubProState = DataRepository.BprInstSubProStateProvider.GetByInsIdPngIdProIdSttIdSttConditionVersionId(piInsId, poDef.PngId, poDef.SubProId, piStateId, piConditionId, piVersionId);
            bprInstSubProState.SttToken = piNewState;
            DataRepository.BprInstSubProStateProvider.Update(bprInstSubProState);
            BprLogsActivity bprLogsActivity = new BprLogsActivity();
            bprLogsActivity.UsrId = poDef.UsrId;
            bprLogsActivity.PngId = poDef.PngId;
            bprLogsActivity.ProId = poDef.SubProId;
            bprLogsActivity.SttId = new int?(piStateId);
            bprLogsActivity.VersionId = piVersionId;
            bprLogsActivity.InsId = piInsId;
            bprLogsActivity.PngInsId = poDef.PngInsId;
            bprLogsActivity.LogAction = piNewState;
            bprLogsActivity.LogDate = DateTime.Now;
            DataRepository.BprLogsActivityProvider.Insert(bprLogsActivity);
        }
    }
}
