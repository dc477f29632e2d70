/*
 * Locks or unlocks one business-process instance and adds the change to an XML history stored with
 * that instance. InstanceLockUnLock first checks the profile's Lock or UnLock right, then loads
 * the instance and rejects it if it is inactive or already in the requested state. It builds a
 * Lock element through AddNode, appends it to the existing LockLog or a new one, and writes the
 * flag, lock user and whole log in one transaction.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml;
using System.Globalization;
using Dapper;
using ResourceAccess.Common;
using BusinessLogic.Common;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.Common.Exceptions;

using System.Text;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace BusinessLogic.BusinessProcess
{
	public class InstancesBL : BaseBL
	{
		public InstancesBL(string pszLanguageId)
			: base(pszLanguageId)
		{
		}

		public void InstanceLockUnLock(bool pbLock, string pszUsrLock, string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, int piInsId, string pszLockAdditionalData)
		{
			using (IDbConnection oDb = BaseDAC.GetConnection())
			{
				dynamic oResult = oDb.Query("USR_PF_GetRightAccessByProf", new
				                                                           {
					                                                           PrfId = pszPrfId,
					                                                           ObjectType = "BPW",
					                                                           ObjectName = (pbLock ? "Lock" : "UnLock")
				                                                           },
				                            commandType: CommandType.StoredProcedure).FirstOrDefault();
				// A missing right row or a null value lets the call through; only a value other
				// than "1" after trimming denies it.
				if (oResult != null && oResult.ItemDefValue != null && ((string)oResult.ItemDefValue).Trim() != "1")
				{
					if (pbLock)
						throw new InvalidParameterException(GetString("PermissionDenied_LockInstances"));
					throw new InvalidParameterException(GetString("PermissionDenied_UnLockInstances"));
				}

				dynamic oInstance = oDb.Query("BPI_EN_InstanceGetOne", new { PngId = piPngId, VersionId = piVersionId, SubProId = piSubProId, ActId = piActId, InsId = piInsId }, commandType: CommandType.StoredProcedure).FirstOrDefault();
				if (oInstance != null)
				{
					if (!Convert.ToBoolean(oInstance.ISPAState))
						throw new InvalidParameterException(GetString("InstanceInactive", piInsId.ToString()));

					// Locking an already locked instance, or unlocking an unlocked one, is
					// refused.
					if (pbLock && Convert.ToBoolean(oInstance.ISPALock))
						throw new InstanceLockedException(GetString("InstanceLocked"));
					if (!pbLock && !Convert.ToBoolean(oInstance.ISPALock))
						throw new InstanceLockedException(GetString("InstanceUnLocked"));
				}
				else
					throw new InvalidParameterException(GetString("InstanceNotExists", piInsId.ToString()));


				XmlDocument oXmlDoc = new XmlDocument();
				XmlElement oLockXML = oXmlDoc.CreateElement("Lock");
				AddNode(oLockXML, "OrgId", pszOrgId);
				AddNode(oLockXML, "UoId", pszUoId);
				AddNode(oLockXML, "PrfId", pszPrfId);
				AddNode(oLockXML, "UsrId", pszUsrId);
				AddNode(oLockXML, "PngId", piPngId.ToString());
				AddNode(oLockXML, "VersionId", piVersionId.ToString());
				AddNode(oLockXML, "SubProId", piSubProId.ToString());
				AddNode(oLockXML, "ActId", piActId.ToString());
				AddNode(oLockXML, "InsId", piInsId.ToString());
				AddNode(oLockXML, "ISPALock", (pbLock ? "1" : "0"));
				AddNode(oLockXML, "FreeDef", pszLockAdditionalData);

				//las fechas no se instancian en el mismo servidor, por lo tanto no es confiable
				XmlElement oLockDate = oLockXML.OwnerDocument.CreateElement("LockDate");
				// The invariant culture makes '.' the separator, so the OLE Automation value
				// splits into its whole-day count and its fraction digits, e.g. 12345.75 gives
				// DateValue "12345" and TimeValue "75".
				var pszLockDate = DateTime.Now.ToOADate().ToString(CultureInfo.InvariantCulture).Split('.');
				AddNode(oLockDate, "DateValue", pszLockDate[0]);
				AddNode(oLockDate, "TimeValue", pszLockDate[1]);
				oLockXML.AppendChild(oLockDate);

				XmlElement oRoot;
				if (oInstance.LockLog != null)
				{
					// The stored log is UTF-16 bytes. LoadXml replaces the document's content, but
					// oLockXML was created by this same document, so it can still be appended to
					// the loaded root.
					oXmlDoc.LoadXml(Encoding.Unicode.GetString((byte[])oInstance.LockLog));
					oRoot = oXmlDoc.DocumentElement;
				}
				else
				{
					oRoot = oXmlDoc.CreateElement("LockLog");
					oXmlDoc.AppendChild(oRoot);
				}
				oRoot.AppendChild(oLockXML);
				using (var trn = oDb.BeginTransaction())
				{
					try
					{
						// The full log, with the new entry last, is re-encoded as UTF-16 and saved
						// together with the flag and lock user.
						oDb.Execute("BPI_EN_InstanceLockUnLock", new { PngId = piPngId, VersionId = piVersionId, SubProId = piSubProId, ActId = piActId, InsId = piInsId, ISPALock = pbLock ? 1 : 0, LockUsr = pszUsrLock, LockLog = Encoding.Unicode.GetBytes(oRoot.OuterXml) }, trn, commandType: CommandType.StoredProcedure);
						trn.Commit();
					}
					catch
					{
						// The write is undone before the original exception is rethrown to the
						// caller.
						trn.Rollback();
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Wraps the value in a CDATA section so markup characters stay plain text; oRoot must
		/// belong to a document.
		/// </summary>
		static void AddNode(XmlElement oRoot, string pszTagName, string pszTagValue)
		{
			XmlElement oNode = oRoot.OwnerDocument.CreateElement(pszTagName);
			XmlCDataSection oCDATANode = oRoot.OwnerDocument.CreateCDataSection(pszTagValue);
			oNode.AppendChild(oCDATANode);
			oRoot.AppendChild(oNode);
		}
	}
}
