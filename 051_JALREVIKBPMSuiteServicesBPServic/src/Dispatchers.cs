/*
 * For each event of the activity whose type matches the requested kind, rewrites any "rul"
 * dispatchers into robot scripts using BusinessRules.FormatBusinessRulesInScript. For the due kind
 * it also stamps the due start time. It then serializes the event's dispatcher conditions and
 * passes them, with a source node, to the EvdGenerator engine. The activity passed in is changed
 * in place. DispatchEnd, DispatchInit and DispatchDue only choose the lowercase event kind and the
 * command type.
 */
using System;
using Elrevio.LorneZa.Libraries.gMSGQ;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Services.EvdGenerator;
using JALREVIK.BPMSuite.Services.BPService.Data;
using System.Xml;
using Jalrevik = JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JalrevikCQ = JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ;


namespace JALREVIK.BPMSuite.Services.BPService.Components
{	
	public class Dispatchers
	{
		private static void DispatchOne(JalrevikCQ.Definition poDef, Jalrevik.Activity poAct, int piVersionId, int piInsId, string pszType, string pszCommandType)
		{
			
			for (int i = 0; i < poAct.Events.Length; i++) 
			{					
				// The event type is lowercased, so pszType must already be lowercase, as the three
				// public wrappers pass it.
				if (poAct.Events[i].Type.ToLower().Equals(pszType))
				{
					// Events with no dispatcher conditions send nothing to the engine.
					if (poAct.Events[i].DispatchersConditions.Length != 0)
					{
						for (int j = 0; j < poAct.Events[i].DispatchersConditions.Length; j++)
						{
							if (poAct.Events[i].DispatchersConditions[j].Dispatchers.Dispatcher.DispatcherType.ToLower() == "rul")
							{
								XmlDocument xmlDoc = new XmlDocument();
								// If the rule XML fails to load or format, the exception is
								// dropped, so that dispatcher stays "rul" and the loop goes on.
								try
								{
									xmlDoc.LoadXml(poAct.Events[i].DispatchersConditions[j].Dispatchers.Dispatcher.FreeDefinition.RobotScript.Script.EvalCode);
									poAct.Events[i].DispatchersConditions[j].Dispatchers.Dispatcher.FreeDefinition.RobotScript.Script.EvalCode = BusinessRules.FormatBusinessRulesInScript(xmlDoc, poDef.PngId.ToString(), poAct.ActId.ToString(), poDef.PngInsId.ToString(), poDef.UsrId.ToString());
									// Once its EvalCode holds the generated script, the dispatcher
									// is retyped as a robot dispatcher.
									poAct.Events[i].DispatchersConditions[j].Dispatchers.Dispatcher.DispatcherType = "RBT";
								}								
								catch (Exception )
								{
									
								}

							}
						}
						
						string szActDue = string.Empty;
						if (!string.IsNullOrEmpty(pszCommandType) && pszCommandType.Trim().ToLower().Equals("actdue"))
						{

							DateTime lDT = DateTime.Now;

							//Seteamos el vencimiento
							poAct.Due.StartTime.DateValue = lDT.Date.ToOADate();
							// This keeps the time of day as the digits after "0." in the OLE
							// date's fraction, for example 18:00 gives 0.75, then "0.75", then
							// "75".
							string strDateDecimalPart = (lDT.ToOADate() - Math.Truncate(lDT.ToOADate())).ToString();
							poAct.Due.StartTime.TimeValue = strDateDecimalPart.Substring(2, strDateDecimalPart.Length - 2);

							// The serialized root is renamed from ActivityDue to Due.
							szActDue = MessagesHelper.GetXmlFromEntity(poAct.Due).Replace("<ActivityDue", "<Due").Replace("</ActivityDue", "</Due");
						}

						var loSource = MessagesHelper.GenerateSourceNode(poDef, poAct.ActId, piVersionId, piInsId, szActDue);

						// This renames the array root to DispatchersConditions and strips the
						// "ActivityEvent" prefix from the other element names.
						var szDispacher = MessagesHelper.GetXmlFromEntity(poAct.Events[i].DispatchersConditions).Replace("<ArrayOfActivityEventDispatcherCondition", "<DispatchersConditions").Replace("<ActivityEvent", "<").Replace("</ActivityEvent", "</").Replace("</ArrayOfActivityEventDispatcherCondition", "</DispatchersConditions");
						JALREVIK.BPMSuite.Services.EvdGenerator.Engine.Process(loSource, pszCommandType, szDispacher, poDef.UsrId);
					}
					
				}						
			}
		}
		
		public static void DispatchEnd(JalrevikCQ.Definition poDef, Jalrevik.Activity poAct, int piVersionId, int piInsId)
		{
			DispatchOne(poDef, poAct, piVersionId, piInsId, "end", "ActEnd");
		}
		
		public static void DispatchInit(JalrevikCQ.Definition poDef, Jalrevik.Activity poAct, int piVersionId, int piInsId)
		{
			DispatchOne(poDef, poAct, piVersionId, piInsId, "init", "ActInit");
		}

		public static void DispatchDue(JalrevikCQ.Definition poDef, Jalrevik.Activity poAct, int piVersionId, int piInsId)
		{
			DispatchOne(poDef, poAct, piVersionId, piInsId, "due", "ActDue");
		}	
	}
}
