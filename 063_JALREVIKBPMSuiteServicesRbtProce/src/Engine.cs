/*
 * Polls queued robot commands from the database and runs the script that each command's XML
 * definition describes. Process raises each command's attempt count and parses its definition. It
 * then pulls out the language, the main script, the optional before, after and on-error hooks, the
 * added functions, and the display and interaction XML through the Get helpers. A BPE-tagged
 * command that gets a transaction id runs inline on the polling thread; every other command goes
 * to a thread-pool worker in AsyncExecuteScript, which retries it on its own. The static
 * runningTasks map holds at most one entry per command id, and commandTrxIds keeps a package
 * across polls until the command leaves the queue.
 */
using JALREVIK.BPMSuite.Common.CnnFncInterface;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.LantaNix;
using JALREVIK.BPMSuite.Services.RbtData;
using JALREVIK.BPMSuite.Services.RbtScriptEngine;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace JALREVIK.BPMSuite.Services.RbtProcessor
{
	public class Engine
	{
		/// <summary>
		/// Guards runningTasks, which the polling thread adds to and worker threads remove from.
		/// </summary>
		private static object locker = new object();
		/// <summary>
		/// Command ids whose worker is queued or running; only the key matters, since the value
		/// added is always 0.
		/// </summary>
		private static Dictionary<int, int> runningTasks = new Dictionary<int, int>();
		// The transaction id of the package made for each process-bound command still queued, so a
		// retry on a later poll runs on the same package.
		private static Dictionary<int, long> commandTrxIds = new Dictionary<int, long>();

		/// <summary>
		/// Runs one polling pass. A null config or an empty connection string throws before any
		/// command is read; after that, a failure in one command is logged and the loop moves on to
		/// the next command.
		/// </summary>
		public static void Process(ConfigurationRBT pConfigurationRBT, ILog pLog)
		{
			List<RbtCommand> rbtCommands = new List<RbtCommand>();

			if (pConfigurationRBT == null)
			{
				throw new Exception("El parametro 'pConfiguration' es nulo");
			}

			if (string.IsNullOrWhiteSpace(pConfigurationRBT.ConnectionString))
			{
				throw new Exception("No se ha establecido la cadena de conexión en el parametro 'pConfiguration'");
			}

			// Get commands
			rbtCommands = DataBase.GetCommands(pConfigurationRBT.ConnectionString);

			if (rbtCommands != null && rbtCommands.Any())
			{
				foreach (RbtCommand rbtCommand in rbtCommands)
				{
					long? trxId = null;

					long? pngId = null;
					long? actId = null;
					long? insId = null;

					string language = string.Empty;
					string sourceCode = string.Empty;
					string sourceCodeBefore = string.Empty;
					string sourceCodeAfter = string.Empty;
					string sourceCodeOnError = string.Empty;
					string sourceCodeAddFncs = string.Empty;
					string dspNode = string.Empty;
					string interactionNode = string.Empty;
					bool isBPMCommand = false;
					try
					{
						// A command whose stored count already exceeds the limit goes to the
						// failed list instead of running. For example, with InvalidAttemps 3 it
						// runs on polls that see counts null, 1, 2 and 3, and fails when it shows
						// 4.
						if (rbtCommand.CmdInvalidAttemps != null && rbtCommand.CmdInvalidAttemps > pConfigurationRBT.InvalidAttemps)
						{
							DataBase.AddCommandFailed(rbtCommand.CmdId, pConfigurationRBT.ConnectionString);
							// Drops the cached package of a command that is no longer queued.
							commandTrxIds.Remove(rbtCommand.CmdId);
							continue;
						}

						int attemps = rbtCommand.CmdInvalidAttemps == null ? 1 : rbtCommand.CmdInvalidAttemps.Value + 1;
						// The count is stored before anything runs, so a command that throws later
						// in this pass has still used an attempt when the next poll sees it.
						DataBase.UpdateInvalidAttemps(rbtCommand.CmdId, attemps, pConfigurationRBT.ConnectionString);

						XmlDocument xmlDocument = new XmlDocument();
						// The definition bytes are read as UTF-16 little-endian text
						// (Encoding.Unicode).
						xmlDocument.LoadXml(Encoding.Unicode.GetString(rbtCommand.CmdDefinition));
						XmlElement xmlDefinition = xmlDocument.DocumentElement;
						
						// Get source type
						XmlNode xmlNodeSourceType = xmlDefinition.SelectSingleNode("SourceData/SourceType");
						// The match is trimmed and case-insensitive, so " bpe " counts; a missing
						// SourceType text leaves the command on the non-BPE path.
						if (xmlNodeSourceType != null && xmlNodeSourceType.FirstChild != null && xmlNodeSourceType.FirstChild.Value.Trim().ToUpper() == "BPE")
						{
							isBPMCommand = true;
							trxId = GetTrxId(rbtCommand.CmdId, xmlDefinition, pConfigurationRBT, out pngId, out actId, out insId);
						}

						// A non-BPE command whose worker from an earlier poll is still alive is
						// skipped for this pass, after its attempt count has already been raised.
						if (!isBPMCommand && runningTasks.ContainsKey(rbtCommand.CmdId))
						{
							continue;
						}

						// Get Data
						XmlNode xmlNodeSourceCode = Engine.GetSourceCodeNode(xmlDefinition, pConfigurationRBT.ConnectionString);
						if (xmlNodeSourceCode != null)
						{
							language = GetScriptLanguage(xmlNodeSourceCode);
							sourceCode = GetScriptSourceCode(xmlNodeSourceCode);
							dspNode = GetDspDefXml(xmlNodeSourceCode);
						}

						XmlNode xmlNodeSourceCodeBefore = Engine.GetSourceCodeBeforeNode(xmlDefinition);
						if (xmlNodeSourceCodeBefore != null)
						{
							sourceCodeBefore = GetScriptSourceCode(xmlNodeSourceCodeBefore);
							// A hook script is kept only if it declares its entry sub, checked
							// case-insensitively; for example, a ScriptBefore without "sub
							// mainbefore" becomes empty.
							if (!string.IsNullOrWhiteSpace(sourceCodeBefore) && !sourceCodeBefore.ToLower().Contains("sub mainbefore"))
							{
								sourceCodeBefore = string.Empty;
							}
						}

						XmlNode xmlNodeSourceCodeAfter = Engine.GetSourceCodeAfterNode(xmlDefinition);
						if (xmlNodeSourceCodeAfter != null)
						{
							sourceCodeAfter = GetScriptSourceCode(xmlNodeSourceCodeAfter);
							// Same rule, with "sub mainafter" as the required entry.
							if (!string.IsNullOrWhiteSpace(sourceCodeAfter) && !sourceCodeAfter.ToLower().Contains("sub mainafter"))
							{
								sourceCodeAfter = string.Empty;
							}
						}

						XmlNode xmlNodeSourceCodeOnError = Engine.GetSourceCodeOnErrorNode(xmlDefinition);
						if (xmlNodeSourceCodeOnError != null)
						{
							sourceCodeOnError = GetScriptSourceCode(xmlNodeSourceCodeOnError);
							// Same rule, with "sub mainonerror" as the required entry.
							if (!string.IsNullOrWhiteSpace(sourceCodeOnError) && !sourceCodeOnError.ToLower().Contains("sub mainonerror"))
							{
								sourceCodeOnError = string.Empty;
							}
						}

						XmlNode xmlNodeSourceCodeAddFncs = Engine.GetSourceCodeAddFncsNode(xmlDefinition);
						if (xmlNodeSourceCodeAddFncs != null)
						{
							// Added functions get no entry-sub check.
							sourceCodeAddFncs = GetScriptSourceCode(xmlNodeSourceCodeAddFncs);
						}

						// Read from the definition root, not from the source-code node.
						interactionNode = GetInteractionXml(xmlDefinition);

                        // Executing script

                        if (!trxId.HasValue)
						{
							// With no transaction (a non-BPE command, or a BPE one without a BPE
							// node) the command takes the worker path. A trxId of 0, which comes
							// from zero process ids, still has a value and so takes the inline
							// path below.
							ExecuteScriptObject executeScriptObject = new ExecuteScriptObject()
							{
								Language = language,
								SourceCode = sourceCode,
								TrxId = trxId,
								PngId = pngId,
								ActId = actId,
								InsId = insId,
								CmdId = rbtCommand.CmdId,
								InteractionNode = interactionNode,
								SourceCodeBefore = sourceCodeBefore,
								SourceCodeAfter = sourceCodeAfter,
								SourceCodeOnError = sourceCodeOnError,
								SourceCodeAddFncs = sourceCodeAddFncs,
								DspNode = dspNode,
								CnnString = pConfigurationRBT.ConnectionString,
								Log = pLog,
								InvalidAttemps = pConfigurationRBT.InvalidAttemps,
                                CmdDefinition = rbtCommand.CmdDefinition,
								RefreshTime = pConfigurationRBT.RefreshTime
							};

							// Registered before queuing so that the next poll's ContainsKey check
							// already sees it; Add throws if the id is already present, and the
							// catch below logs that.
							lock (locker)
							{
								runningTasks.Add(rbtCommand.CmdId, 0);
							}

							// The worker removes the command from the queue and retries it there,
							// so nothing more happens here.
							ThreadPool.QueueUserWorkItem(new WaitCallback(AsyncExecuteScript), executeScriptObject);
						}
						else
						{
							// Runs on the polling thread, so later commands in this pass wait for
							// this script to finish.
							RbtScriptEngine.Engine.ExecuteScript(language, sourceCode, trxId, pngId, actId, insId, rbtCommand.CmdId, interactionNode, sourceCodeBefore, sourceCodeAfter, sourceCodeOnError, sourceCodeAddFncs, dspNode, pConfigurationRBT.ConnectionString);
							// The command is removed only after a successful run; if ExecuteScript
							// throws it stays queued with its raised attempt count and its package.
							DataBase.RemoveCommand(rbtCommand.CmdId, pConfigurationRBT.ConnectionString);
							commandTrxIds.Remove(rbtCommand.CmdId);
						}
					}
					catch(Exception ex)
					{
						// Prefixes the log entry with the ids known at the point of failure, such
						// as "PngId:5,ActId:7,InsId:9,TrxId:12," followed by the message; ids that
						// were not read yet are left out.
						StringBuilder message = new StringBuilder();
						if (pngId.HasValue)
						{
							message.Append(string.Format("PngId:{0},", pngId));
						}
						if (actId.HasValue)
						{
							message.Append(string.Format("ActId:{0},", actId));
						}
						if (insId.HasValue)
						{
							message.Append(string.Format("InsId:{0},", insId));
						}
						if (trxId.HasValue)
						{
							message.Append(string.Format("TrxId:{0},", trxId));
						}

						pLog.Error(message.ToString() + ex.Message, ex);
					}
				}
			}
		}

		/// <summary>
		/// Worker body on a thread-pool thread: it takes the command off the queue, then tries the
		/// script up to InvalidAttemps + 1 times and sleeps RefreshTime milliseconds after each
		/// failure. With InvalidAttemps 2 it tries three times; after the third failure
		/// invalidAttemps is 3, which is greater than 2, so the command and its definition go to
		/// the failed list.
		/// </summary>
		private static void AsyncExecuteScript(object pObj)
		{
			ExecuteScriptObject executeScriptObject = (ExecuteScriptObject)pObj;
			ILog pLog = executeScriptObject.Log;
			int invalidAttemps = 0;
			// Stays true while the script still needs running; a successful run sets it false,
			// which ends the loop.
			bool executed = true;

			try
			{
			// Removed up front, so polls during the retries no longer see this command; it returns
			// to storage only through AddCommandFailed.
			DataBase.RemoveCommand(executeScriptObject.CmdId, executeScriptObject.CnnString);

			while (invalidAttemps <= executeScriptObject.InvalidAttemps && executed)
			{
				try
				{
					RbtScriptEngine.Engine.ExecuteScript(executeScriptObject.Language, executeScriptObject.SourceCode, executeScriptObject.TrxId, executeScriptObject.PngId, executeScriptObject.ActId, executeScriptObject.InsId, executeScriptObject.CmdId, executeScriptObject.InteractionNode, executeScriptObject.SourceCodeBefore, executeScriptObject.SourceCodeAfter, executeScriptObject.SourceCodeOnError, executeScriptObject.SourceCodeAddFncs, executeScriptObject.DspNode, executeScriptObject.CnnString);
					executed = false;
				}
				catch (Exception ex)
				{
					invalidAttemps = invalidAttemps + 1;

					StringBuilder message = new StringBuilder();
					if (executeScriptObject.PngId.HasValue)
					{
						message.Append(string.Format("PngId:{0},", executeScriptObject.PngId));
					}
					if (executeScriptObject.ActId.HasValue)
					{
						message.Append(string.Format("ActId:{0},", executeScriptObject.ActId));
					}
					if (executeScriptObject.InsId.HasValue)
					{
						message.Append(string.Format("InsId:{0},", executeScriptObject.InsId));
					}
					if (executeScriptObject.TrxId.HasValue)
					{
						message.Append(string.Format("TrxId:{0},", executeScriptObject.TrxId));
					}

					pLog.Error(message.ToString() + ex.Message, ex);
					// The wait also follows the last failed try, before the loop ends.
					System.Threading.Thread.Sleep(executeScriptObject.RefreshTime);
				}
			}

			if (invalidAttemps > executeScriptObject.InvalidAttemps)
			{
				// Add failed command
				DataBase.AddCommandFailed(executeScriptObject.CmdId, executeScriptObject.CmdDefinition, executeScriptObject.CnnString);
			}
			}
			catch (Exception ex)
			{
				// Catches failures of the queue removal or of the failed-list write, logged
				// without process ids.
				pLog.Error(ex.Message, ex);
			}
			finally
			{
			// Runs on every exit path, so a later poll can queue this command id again.
			lock (locker)
			{
				runningTasks.Remove(executeScriptObject.CmdId);
			}
			}
		}

		/// <summary>
		/// Reads the process ids from SourceData/BPE and creates a package, once per command; returns
		/// null when there is no BPE node, which sends the command down the worker path.
		/// </summary>
		private static long? GetTrxId(int pCmdId, XmlElement pXmlDefinition, ConfigurationRBT pConfigurationRBT, out long? pOutPngId, out long? pOutActId, out long? pOutInsId)
		{
			long? trxId = null;
			pOutPngId = null;
			pOutActId = null;
			pOutInsId = null;

			// Create task
			XmlNode xmlSourceBPE = pXmlDefinition.SelectSingleNode("SourceData/BPE");
			if (xmlSourceBPE != null)
			{
				// Each value comes from long.Parse on a child's text; a missing child or
				// non-numeric text throws, and Process logs that for this command.
				long pngId = long.Parse(xmlSourceBPE.SelectSingleNode("PngId").FirstChild.Value);
				long verId = long.Parse(xmlSourceBPE.SelectSingleNode("VersionId").FirstChild.Value);
				long subId = long.Parse(xmlSourceBPE.SelectSingleNode("SubProId").FirstChild.Value);
				long actId = long.Parse(xmlSourceBPE.SelectSingleNode("ActId").FirstChild.Value);
				long insId = long.Parse(xmlSourceBPE.SelectSingleNode("InsId").FirstChild.Value);

				pOutPngId = pngId;
				pOutActId = actId;
				pOutInsId = insId;

				// A zero in PngId, VersionId, SubProId or ActId gives trxId 0 without creating a
				// package (InsId is not checked).
				if (pngId == 0 || verId == 0 || subId == 0 || actId == 0)
				{
					trxId = 0;
				}
				else if (commandTrxIds.ContainsKey(pCmdId))
				{
					// A retry of a command whose inline run failed reuses the package made on its
					// first poll.
					trxId = commandTrxIds[pCmdId];
				}
				else
				{
					JALREVIK.BPMSuite.Common.LantaNix.Engine peng = new JALREVIK.BPMSuite.Common.LantaNix.Engine();
					// Built from the configured Default* ids plus the command's process ids.
					trxId = peng.PkgCreateFromPkgId(pConfigurationRBT.DefaultOrgId, pConfigurationRBT.DefaultUoId, pConfigurationRBT.DefaultPrfId, pConfigurationRBT.DefaultUsrId, pngId, verId, subId, actId, insId, pConfigurationRBT.DefaultPkgId, 0,
						default(string), default(string), 0, 0);
					commandTrxIds.Add(pCmdId, trxId.Value);
				}
			}

			return trxId;
		}

		/// <summary>
		/// Looks for the main script in three places and the first hit wins. First is the
		/// Definition/SourceCode of the function whose id sits under a Function node anywhere in
		/// FreeDefinition, decoded as UTF-16 XML. Next is FreeDefinition/RobotScript/Script, and
		/// last is the first Script element anywhere in the document. If none exists, CloneNode is
		/// called on a null lookup and throws.
		/// </summary>
		private static XmlNode GetSourceCodeNode(XmlElement pXmlDefinition, string pCnnString)
		{
			XmlNode xmlNode = null;

			// Get SourceCode from Function
			XmlNode xmlNodeFunction = pXmlDefinition.SelectSingleNode("FreeDefinition//Function");

			if (xmlNodeFunction != null)
			{
				XmlNode xmlNodeId = xmlNodeFunction.SelectSingleNode("Properties/Id");

				if (xmlNodeId != null && xmlNodeId.FirstChild != null)
				{
					BprFunction sourceCodeFunction = JALREVIK.BPMSuite.Common.CnnFncInterface.Engine.GetOneFromCache(int.Parse(xmlNodeId.FirstChild.Value), pCnnString);
					// A function that is not found or has no definition falls through to the
					// script lookups below.
					if (sourceCodeFunction != null && sourceCodeFunction.FncDefinition != null)
					{
						// Load function
						XmlDocument xmlDocumentFunction = new XmlDocument();
						xmlDocumentFunction.LoadXml(Encoding.Unicode.GetString(sourceCodeFunction.FncDefinition));
						if (xmlDocumentFunction != null)
						{
							// Get source code from function
							XmlNode xmlNodeSourceCodeFunction = xmlDocumentFunction.DocumentElement.SelectSingleNode("Definition/SourceCode");
							if (xmlNodeSourceCodeFunction != null)
							{
								xmlNode = xmlNodeSourceCodeFunction.CloneNode(true);				
							}
						}
					}
				}
			}

			// Get SourceCode/Script from Definition
			if (xmlNode == null)
			{
				// Get SourceCode from Definition/RobotScript/Script
				XmlNode xmlSourceCodeScript = pXmlDefinition.SelectSingleNode("FreeDefinition/RobotScript/Script");

				// Get SourceCode from Definition/Script
				if (xmlSourceCodeScript == null)
				{
					xmlNode = pXmlDefinition.SelectSingleNode("//Script").CloneNode(true);
				}
				else
				{
					xmlNode = xmlSourceCodeScript.CloneNode(true);
				}
			}

			return xmlNode;
		}

		/// <summary>
		/// Falls back to VBScript when the node has no Language child.
		/// </summary>
		public static string GetScriptLanguage(XmlNode pNodeSourceCode)
		{
			string language = "VBScript";

			XmlNode xmlNodeLanguage = pNodeSourceCode.SelectSingleNode("Language");
			if (xmlNodeLanguage != null)
			{
				language = xmlNodeLanguage.FirstChild.Value;
			}

			return language;
		}

		/// <summary>
		/// Prefers an EvalCode child, base64-decoded when its dt:dt attribute is bin.base64 in any
		/// case and taken as is otherwise. Without EvalCode, only a node named SourceCode yields
		/// text, from its first child's InnerText; any other node, such as a Script or ScriptBefore
		/// without EvalCode, returns empty.
		/// </summary>
		public static string GetScriptSourceCode(XmlNode pNodeSourceCode)
		{
			string sourceCode = string.Empty;

			// Get SourceCode from Function (Definition/SourceCode/EvalCode)
			XmlNode xmlNodeEvalCode = pNodeSourceCode.SelectSingleNode("EvalCode");

			if (xmlNodeEvalCode != null)
			{
				if (xmlNodeEvalCode.Attributes != null && xmlNodeEvalCode.Attributes["dt:dt"] != null && xmlNodeEvalCode.Attributes["dt:dt"].Value != null
					&& xmlNodeEvalCode.Attributes["dt:dt"].Value.ToLower() == "bin.base64")
				{
					sourceCode = StringFunctions.ConvertBase64StringToString(xmlNodeEvalCode.FirstChild.Value);
				}
				else
				{
					sourceCode = xmlNodeEvalCode.FirstChild.Value;
				}

				// Only one "?" is cut at each end, so "?Sub Main?" becomes "Sub Main" and "??x"
				// becomes "?x".
				if (!string.IsNullOrWhiteSpace(sourceCode) && sourceCode.Substring(0, 1) == "?")
				{
					sourceCode = sourceCode.Substring(1);
				}

				if (!string.IsNullOrWhiteSpace(sourceCode) && sourceCode.Substring(sourceCode.Length - 1, 1) == "?")
				{
					sourceCode = sourceCode.Substring(0, sourceCode.Length - 1);
				}

				return sourceCode;
			}

			// Get SourceCode from Definition (Definition/SourceCode)
			if (pNodeSourceCode.Name == "SourceCode")
			{
				sourceCode = pNodeSourceCode.FirstChild.InnerText;
			}

			return sourceCode;
		}

		/// <summary>
		/// Returns DspDef's full markup, tags included, only when AddDspNode's text is exactly "1";
		/// otherwise it returns empty.
		/// </summary>
		private static string GetDspDefXml(XmlNode pNodeSourceCode)
		{
			string dspDef = string.Empty;
			XmlNode xmlNodeAddDspNode = pNodeSourceCode.SelectSingleNode("AddDspNode");

			if (xmlNodeAddDspNode != null && xmlNodeAddDspNode.FirstChild.Value == "1")
			{
				XmlNode xmlNodeDspDef = pNodeSourceCode.SelectSingleNode("DspDef");
				if (xmlNodeDspDef != null)
				{
					dspDef = xmlNodeDspDef.OuterXml;
				}
			}

			return dspDef;
		}

		/// <summary>
		/// Process passes the definition root here, so only an Interaction element directly under
		/// it is found, and OuterXml keeps that element's own tags.
		/// </summary>
		private static string GetInteractionXml(XmlNode pNodeSourceCode)
		{
			string interactionXml = string.Empty;
			XmlNode xmlNodeInteraction = pNodeSourceCode.SelectSingleNode("Interaction");
			if (xmlNodeInteraction != null)
			{
				interactionXml = xmlNodeInteraction.OuterXml;
			}
			return interactionXml;
		}

		/// <summary>
		/// The "//" path searches the whole document and takes the first ScriptBefore in document
		/// order; the clone is returned, or null when none exists.
		/// </summary>
		private static XmlNode GetSourceCodeBeforeNode(XmlElement pXmlDefinition)
		{
			XmlNode xmlNode = null;

			// Get ScriptBefore (SourceCode)
			XmlNode xmlNodeScriptBefore = pXmlDefinition.SelectSingleNode("//ScriptBefore");
			if (xmlNodeScriptBefore != null)
			{
				xmlNode = xmlNodeScriptBefore.CloneNode(true);
			}

			return xmlNode;
		}

		private static XmlNode GetSourceCodeAfterNode(XmlElement pXmlDefinition)
		{
			XmlNode xmlNode = null;

			// Get ScriptAfter (SourceCode)
			XmlNode xmlNodeScriptAfter = pXmlDefinition.SelectSingleNode("//ScriptAfter");
			if (xmlNodeScriptAfter != null)
			{
				xmlNode = xmlNodeScriptAfter.CloneNode(true);
			}

			return xmlNode;
		}

		private static XmlNode GetSourceCodeOnErrorNode(XmlElement pXmlDefinition)
		{
			XmlNode xmlNode = null;

			// Get ScriptOnError (SourceCode)
			XmlNode xmlNodeScriptOnError = pXmlDefinition.SelectSingleNode("//ScriptOnError");
			if (xmlNodeScriptOnError != null)
			{
				xmlNode = xmlNodeScriptOnError.CloneNode(true);
			}

			return xmlNode;
		}

		/// <summary>
		/// Same whole-document first match, for ScriptAddFncs; the after and on-error lookups above
		/// work the same way.
		/// </summary>
		private static XmlNode GetSourceCodeAddFncsNode(XmlElement pXmlDefinition)
		{
			XmlNode xmlNode = null;

			// Get ScriptAddFncs (SourceCode)
			XmlNode xmlNodeScriptAddFncs = pXmlDefinition.SelectSingleNode("//ScriptAddFncs");
			if (xmlNodeScriptAddFncs != null)
			{
				xmlNode = xmlNodeScriptAddFncs.CloneNode(true);
			}

			return xmlNode;
		}
	}
}
