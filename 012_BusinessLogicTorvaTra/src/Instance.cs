/*
 * Business logic for process instances. It builds and queues activity-end messages, deletes
 * instances, locks or unlocks them while appending to an XML lock log, and records state changes
 * in an XML state log. It also duplicates package instances and returns the ids of instances that
 * match attribute filters, using a SQL text it assembles from the filters. Almost all data access
 * goes through the injected m_IntanceDAC; SetLockLog instead opens its own connection from BaseDAC
 * and calls a stored procedure through Dapper. Both logs are kept as UTF-16 byte arrays
 * (Encoding.Unicode), and they are decoded with the same encoding before new entries are appended.
 * ActivityEnd relies on InstanceDuplicate and InsOriginMake when it receives an external
 * transaction id, and failed input checks surface as InvalidParameterException with text from
 * GetString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Data.SqlClient;
using BusinessEntities.TorvaTra;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using Elrevio.LorneZa.Libraries.gMSGQ.Common;
using Dapper;
using System.Messaging;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess;
using BusinessLogic.TorvaTra.Enums;
using BusinessLogic.TorvaTra.Interfaces;
using ResourceAccess.TorvaTra.Interfaces;

namespace BusinessLogic.TorvaTra
{
    /// <summary>
    /// Business-layer IInstance built on BaseBL, which supplies GetString and LanguageId. The
    /// data-layer interface of the same name is a different type, held in m_IntanceDAC.
    /// </summary>
    public class Instance : BaseBL, BusinessLogic.TorvaTra.Interfaces.IInstance
    {

        #region VARIABLES
        /// <summary>
        /// Data-access object given to the constructor. Every data call except the one in
        /// SetLockLog goes through it, and it is not checked for null here.
        /// </summary>
        private ResourceAccess.TorvaTra.Interfaces.IInstance m_IntanceDAC = null;

        #endregion

        #region CONSTRUCTOR
        public Instance(ResourceAccess.TorvaTra.Interfaces.IInstance pIntanceDAC)
        {
            // The instance keeps this reference for its whole life, so it must be ready to use
            // before any method is called.
            m_IntanceDAC = pIntanceDAC;
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Retrieves or sets the Id of the language.
        /// </summary>
        /// <value>
        /// string
        /// </value>
        public new string LanguageId {
            // Hides the base property with new but only forwards to it, so reading or writing
            // through either type reaches the same value.
            get { return base.LanguageId; }
            set { base.LanguageId = value; }
        }
        #endregion

        #region METODOS

        /// <summary>
        /// Termina una actividad de una instancia.
        /// </summary>
        /// <param name="plTrxId"></param>
        /// <param name="plTrxIdExt"></param>
        /// <param name="poAttributes"></param>
        /// <param name="plPngId"></param>
        /// <param name="plSubProId"></param>
        /// <param name="plActId"></param>
        /// <param name="plInsId"></param>
        /// <param name="pszInsOrigin"></param>
        /// <param name="plPngInsId"></param>
        /// <param name="pszUsrId"></param>
        /// <param name="pePriority"></param>
        /// <param name="pbAttachmentsDocuments"></param>
        /// <returns>Guid queue item </returns>
        public string ActivityEnd(long plTrxId, long plTrxIdExt, List<BusinessEntities.TorvaTra.Instance.AttributeBE> poAttributes, long plPngId, long plSubProId, long plActId, long plInsId, string pszInsOrigin, long plPngInsId, string pszUsrId, MessagePriority pePriority, bool pbAttachmentsDocuments, BusinessEntities.BusinessProcess.Function.PackageBE pPackageBE)
        {
            #region Variables
            string pszGuid = string.Empty;
            JalrevikCQ oCqEntity = new JalrevikCQ();
            #endregion
            #region CqEntitySetParameters

            // Tags the message as kind "ACE". Convert.ToInt32 narrows the long ids and throws
            // OverflowException for values outside the int range.
            oCqEntity.PcqType = "ACE";
            oCqEntity.PcqDate = DateTime.Now;
            oCqEntity.TrxId = Convert.ToInt32(plTrxId);
            oCqEntity.TrxIdExt = Convert.ToInt32(plTrxIdExt);
            oCqEntity.PcqDefinition.InsIdOrigin = pszInsOrigin;
            oCqEntity.Guid = System.Guid.NewGuid().ToString();
            // The Guid set just above is replaced before the message is queued, so this first
            // value is never returned.
            oCqEntity.PcqAttachmentsDocuments = pbAttachmentsDocuments;

            #region Attributes
            // These flags record whether the caller supplied UsrId, UoId and OrgId. Any that are
            // missing are added from pPackageBE after the loop, so the message carries each of the
            // three at least once. Ids are matched with case-sensitive Equals.
            bool bContainUsrId = false;
            bool bContainUoId = false;
            bool bContainOrgId = false;
            // poAttributes must not be null, because foreach throws on null. Every attribute is
            // copied in list order, and duplicates are kept as given.
            foreach (BusinessEntities.TorvaTra.Instance.AttributeBE o in poAttributes)
            {
                bContainUoId = bContainUoId || o.Id.Equals("UoId");
                bContainUsrId = bContainUsrId || o.Id.Equals("UsrId");
                bContainOrgId = bContainOrgId || o.Id.Equals("OrgId");

                JalrevikCQ.Definition.Attribute oCQAttribute = new JalrevikCQ.Definition.Attribute();
                oCQAttribute.AtrId = o.Id;
                oCQAttribute.AtrValue = o.Value;
                // An extended value (content type and data) is copied only when the source has
                // one; otherwise the message attribute gets none.
                if (o.AtrExtValue != null)
                {
                    JalrevikCQ.Definition.Attribute.ExtendedValue oCqExtValue = new JalrevikCQ.Definition.Attribute.ExtendedValue();
                    oCqExtValue.ContentType = o.AtrExtValue.ContentType;
                    oCqExtValue.Data = o.AtrExtValue.Data;
                    oCQAttribute.AtrExtendedValue = oCqExtValue;
                }
                oCqEntity.PcqDefinition.Attributes.Add(oCQAttribute);
            }
            // pPackageBE is read only on these fallback paths. A caller that supplies all three
            // attributes and non-zero ids never touches it.
            if (!bContainUsrId)
            {
                JalrevikCQ.Definition.Attribute oCQAttribute = new JalrevikCQ.Definition.Attribute();
                oCQAttribute.AtrId = "UsrId";
                oCQAttribute.AtrValue = pPackageBE.UsrId;
                oCqEntity.PcqDefinition.Attributes.Add(oCQAttribute);
            }
            if (!bContainUoId)
            {
                JalrevikCQ.Definition.Attribute oCQAttribute = new JalrevikCQ.Definition.Attribute();
                oCQAttribute.AtrId = "UoId";
                oCQAttribute.AtrValue = pPackageBE.UoId;
                oCqEntity.PcqDefinition.Attributes.Add(oCQAttribute);
            }
            if (!bContainOrgId)
            {
                JalrevikCQ.Definition.Attribute oCQAttribute = new JalrevikCQ.Definition.Attribute();
                oCQAttribute.AtrId = "OrgId";
                oCQAttribute.AtrValue = pPackageBE.OrgId;
                oCqEntity.PcqDefinition.Attributes.Add(oCQAttribute);
            }
            #endregion

            //Valores finales por parametro 
            oCqEntity.PcqDefinition.ActId = Convert.ToInt32(plActId);
            // Each id uses the explicit parameter unless it converts to 0, in which case the
            // package value is used. For example, plActId 0 with pPackageBE.ActId 17 gives ActId
            // 17, while plActId 5 keeps 5 whatever the package holds.
            if (oCqEntity.PcqDefinition.ActId == 0)
            {
                oCqEntity.PcqDefinition.ActId = Convert.ToInt32(pPackageBE.ActId);
            }

            oCqEntity.PcqDefinition.InsId = Convert.ToInt32(plInsId);
            if (oCqEntity.PcqDefinition.InsId == 0)
            {
                oCqEntity.PcqDefinition.InsId = Convert.ToInt32(pPackageBE.InsId);
            }


            oCqEntity.PcqDefinition.PngId = Convert.ToInt32(plPngId);
            if (oCqEntity.PcqDefinition.PngId == 0)
            {
                oCqEntity.PcqDefinition.PngId = Convert.ToInt32(pPackageBE.PngId);
            }

            oCqEntity.PcqDefinition.PngInsId = Convert.ToInt32(plPngInsId);
            if (oCqEntity.PcqDefinition.PngInsId == 0)
            {
                oCqEntity.PcqDefinition.PngInsId = Convert.ToInt32(pPackageBE.PngInsId);
            }

            oCqEntity.PcqDefinition.SubProId = Convert.ToInt32(plSubProId);
            if (oCqEntity.PcqDefinition.SubProId == 0)
            {
                oCqEntity.PcqDefinition.SubProId = Convert.ToInt32(pPackageBE.SubProId);
            }

            oCqEntity.PcqDefinition.UsrId = pszUsrId;
            // The user id falls back to the package when pszUsrId is null or empty, not only when
            // it is null.
            if (string.IsNullOrEmpty(oCqEntity.PcqDefinition.UsrId))
            {
                oCqEntity.PcqDefinition.UsrId = pPackageBE.UsrId;
            }


            // Si es un paquete duplicado se cambia el InsId
            if (plTrxIdExt > 0)
            {
                // With an external transaction id, the message targets a copy of the instance.
                // InsId becomes the id returned by InstanceDuplicate and PngInsId is set to that
                // same id. InsIdOrigin is rebuilt from PngInsId, replacing the pszInsOrigin set at
                // the start. InstanceDuplicate returns 0 when the source row is missing, which
                // leaves both ids at 0. When InsId is already 0, no copy is made and the origin
                // uses the existing PngInsId.
                oCqEntity.PcqDefinition.TrxIdExt = (Int32)plTrxIdExt;

                if (oCqEntity.PcqDefinition.InsId > 0)
                {
                    oCqEntity.PcqDefinition.InsId = InstanceDuplicate(oCqEntity.PcqDefinition.InsId);
                    oCqEntity.PcqDefinition.PngInsId = oCqEntity.PcqDefinition.InsId;
                }
                oCqEntity.PcqDefinition.InsIdOrigin = InsOriginMake(oCqEntity.PcqDefinition.PngInsId);
            }
            #endregion

            // Cola
            EQueue oQEntity = new EQueue();
            // The queue name and description come from the resource strings IDS_QUEUENAME and
            // IDS_QUEUEDESC through GetString. Only the priority comes from the caller.
            oQEntity.Header.Name = base.GetString("IDS_QUEUENAME");
            oQEntity.Header.Description = base.GetString("IDS_QUEUEDESC");
            oQEntity.Header.Priority = pePriority;
            // This Guid is the one stored in the state row and returned to the caller. The state
            // row below must therefore be built after this assignment.
            oCqEntity.Guid = System.Guid.NewGuid().ToString();
            oQEntity.Body.AddData(oCqEntity);

            // PKG QE
            BpeInsState oInsState = new BpeInsState { BisGuid = oCqEntity.Guid, BisState = false };
            // A state row keyed by the message Guid, with BisState false, is written before the
            // message is sent. If the insert throws, it is attempted once more; a second failure
            // propagates out of the method and no message is sent.
            try
            {
                m_IntanceDAC.USP_BPE_InsState_Insert(oInsState);
            }
            catch
            {
                m_IntanceDAC.USP_BPE_InsState_Insert(oInsState);
            }
            oInsState.Dispose();

            // Actividad a cola
            Elrevio.LorneZa.Libraries.gMSGQ.Core oCore = new Elrevio.LorneZa.Libraries.gMSGQ.Core();
            // SendMessages hands the queue entity to the message-queue core. The value returned
            // below equals the BisGuid of the state row written above.
            oCore.SendMessages(oQEntity);

            return oCqEntity.Guid;
        }

        #region Elimina una instancia.
        /// <summary>
        /// Elimina una instancia.
        /// </summary>
        /// <param name="pInsId"></param>
        /// <returns>Result</returns>
        public bool InstanceDelOne(long pInsId)
        {
            // Ids below 1 are rejected before the database is called. The method returns true only
            // when the DAC result is positive; zero or a negative value gives false.
            ValidarMayorCero(pInsId, "InsId");
            int iResult = m_IntanceDAC.InstanceDelOne(pInsId);
            if (iResult > 0)
                return true;
            else
                return false;
        }
        #endregion

        #region Bloquea o desbloquea una instancia.
        /// <summary>
        /// Bloquea o desbloquea una instancia.
        /// </summary>
        public int InstanceLockUnLock(int pPngId, int pVersionId, int pSubProId, int pActId, int pInsId, bool pISPALock, string pISPAUsrIdLock, string pOrgId, string pUoID, string pProfId)
        {

            // ISPAUsrIdLock is the only string checked, and ValidarParametros rejects it when null
            // or empty. pSubProId is never validated, so 0 passes.
            Dictionary<string, string> lstParametros = new Dictionary<string, string>
            {
                { "ISPAUsrIdLock", pISPAUsrIdLock }
            };

            ValidarParametros(lstParametros);
            ValidarMayorCero(pPngId, "PngId");
            ValidarMayorCero(pVersionId, "VersionId");
            ValidarMayorCero(pActId, "ActId");
            ValidarMayorCero(pInsId, "InsId");

            int bLock;
            // The DAC takes the lock flag as an int, with 1 for lock and 0 for unlock.
            if (pISPALock) bLock = 1; else bLock = 0;

            // SetLockLog returns null when BPI_EN_InstanceGetOne finds no row. bstrLog then stays
            // null and the DAC receives a null log. Otherwise it receives the whole log, earlier
            // entries included, as UTF-16 bytes.
            string xmlLog = SetLockLog(pPngId, pVersionId, pSubProId, pActId, pInsId, pOrgId, pUoID, pProfId, pISPAUsrIdLock, pISPALock);
            byte[] bstrLog = null;

            if (!String.IsNullOrWhiteSpace(xmlLog)) bstrLog = Encoding.Unicode.GetBytes(xmlLog);

            int iResult = m_IntanceDAC.InstanceLockUnLock(pPngId, pVersionId, pSubProId, pActId, pInsId, bLock, pISPAUsrIdLock, bstrLog);
            // The DAC result is passed back unchanged; this method gives it no meaning.
            return iResult;
        }

        #endregion

        #region Obtiene el número de instancias mediante querry.

        /// <summary>
        /// Obtiene el número de instancias mediante querry.
        /// </summary>
        /// <param name="pAttributesFilter"></param>
        /// <param name="pDelimiter"></param>
        /// <param name="pPngId"></param>
        /// <param name="pVersionId"></param>
        /// <returns></returns>
        public string InstanceSeriesGetDelimiter(List<InstanceFilter> pAttributesFilter, string pDelimiter, long pPngId, long pVersionId)
        {
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            string result = string.Empty;
            // A null pDelimiter throws on ToString before validation. An empty one is rejected by
            // ValidarParametros, while numeric ids such as 0 pass because only emptiness is
            // checked.
            Dictionary<string, string> lstParametros = new Dictionary<string, string>
            {
                { "PngId", pPngId.ToString() },
                { "VersionId", pVersionId.ToString() },
                { "Delimiter", pDelimiter.ToString() }
            };

            ValidarParametros(lstParametros);

            // Each row of the first table adds its InsId followed by the delimiter, so the text
            // ends with a delimiter. For example, ids 4 and 9 with "," give "4,9,", and no rows
            // give an empty string.
            foreach (DataRow oPanel in InstanceSeriesGetNode(pAttributesFilter, pPngId, pVersionId).Tables[0].Rows)
            {
                oSb.Append(oPanel["InsId"].ToString() + pDelimiter);
            }
            result = oSb.ToString();
            return result;
        }
        #endregion

        #region Change the state of the instance
        /// <summary>
        /// Update state of the instance
        /// </summary>
        public void InstanceStateChange(long pInsId, long pInsState, string pOrgId, string pUoId, string pPrfId, string pUsrId)
        {
            // Appends one State entry to the instance's XML state log and saves the log with the
            // new state. The ISPA flags are adjusted first, depending on the old and new state.
            XmlDocument oDocument = new XmlDocument();
            long PreviousState = 0;
            long PosPngId = 0;
            long PosProId = 0;
            long PosActId = 0;
            long PosVersionId = 0;
            long PngInsId = 0;
            long PngId = 0;
            long ProId = 0;
            long VersionId = 0;
            long InsIdParent = 0;
            string szUsrId = string.Empty;

            ValidarMayorCero(pInsId, "InsId");

            // Reads the current state, the stored log and the package ids. An instance with no row
            // is reported as InstanceNotExists before anything else is read.
            DataSet dsResult = m_IntanceDAC.InstanceStateLogGetOne(pInsId);

            if (dsResult.Tables.Count == 0 || dsResult.Tables[0].Rows.Count == 0)
            {
                throw new InvalidParameterException(GetString("InstanceNotExists", pInsId.ToString()));
            }

            DataSet dsPosition = m_IntanceDAC.InstancePositionGetOne(pInsId, 1);

            // Obtengo log de estados
            if (dsResult.Tables.Count > 0 || dsResult.Tables[0].Rows.Count > 0)
            {

                // The log column is decoded as UTF-16, matching how it is written at the end of
                // the method. A value that is not a byte array makes the cast give null, and the
                // document then stays empty.
                if (!string.IsNullOrEmpty(dsResult.Tables[0].Rows[0]["InsStateLog"].ToString()))
                {
                    byte[] bstrStateLog = (dsResult.Tables[0].Rows[0]["InsStateLog"]) as byte[];

                    if (bstrStateLog != null)
                    {
                        string xmlLog = System.Text.Encoding.Unicode.GetString(bstrStateLog);

                        if (!string.IsNullOrEmpty(xmlLog))
                        {
                            oDocument.LoadXml(xmlLog);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(dsResult.Tables[0].Rows[0]["InsState"].ToString()))
                {
                    // An empty InsState leaves PreviousState at 0. The next four columns are
                    // parsed without such a check and must hold numbers; InsIdParent is optional
                    // and defaults to 0.
                    PreviousState = long.Parse(dsResult.Tables[0].Rows[0]["InsState"].ToString());
                }

                PngInsId = long.Parse(dsResult.Tables[0].Rows[0]["PngInsId"].ToString());
                PngId = long.Parse(dsResult.Tables[0].Rows[0]["PngId"].ToString());
                ProId = long.Parse(dsResult.Tables[0].Rows[0]["ProId"].ToString());
                VersionId = long.Parse(dsResult.Tables[0].Rows[0]["VersionId"].ToString());

                if (!string.IsNullOrEmpty(dsResult.Tables[0].Rows[0]["InsIdParent"].ToString()))
                {
                    InsIdParent = long.Parse(dsResult.Tables[0].Rows[0]["InsIdParent"].ToString());
                }

            }

            // No stored log was loaded, so a fresh States root is created. The append below needs
            // that root to exist.
            if (string.IsNullOrEmpty(oDocument.OuterXml))
            {
                XmlNode psicomNode = oDocument.CreateNode(XmlNodeType.Element, "States", "");
                oDocument.AppendChild(psicomNode);
            }

            if (dsPosition.Tables.Count > 0)
            {
                // The position fields take the values of the last row, so with several rows only
                // the final one is recorded. With no rows they stay 0, and the position UsrId
                // stays empty.
                foreach (DataRow oActPosition in dsPosition.Tables[0].Rows)
                {
                    PosPngId = long.Parse(oActPosition["PngId"].ToString());
                    PosProId = long.Parse(oActPosition["ProId"].ToString());
                    PosActId = long.Parse(oActPosition["ActId"].ToString());
                    PosVersionId = long.Parse(oActPosition["VersionId"].ToString());
                    szUsrId = pUsrId;
                }
            }

            // The numeric state is cast to the enum without a range check. Moving to Normal or
            // Cancelled clears the ISPA flag on the instance.
            TorvaTraInstancesStates eInstancesStates = (TorvaTraInstancesStates)pInsState;
            // Reset ISPA lock properties
            if (eInstancesStates == TorvaTraInstancesStates.TorvaTraInstancesStates_Normal || eInstancesStates == TorvaTraInstancesStates.TorvaTraInstancesStates_Cancelled)
            {
                m_IntanceDAC.InstanceISPAStateChange(pInsId, 0);
            }

            // Set ISPA lock properties if necessary
            if (PreviousState == 2 && pInsState != 2 && oDocument.HasChildNodes)
            {
                // The last State entry; its position values are the children of its Position node, as written below.
                XmlNode oLastAccess = oDocument.DocumentElement.LastChild;
                PosActId = long.Parse(oLastAccess.SelectSingleNode("Position/ActId").InnerText);
                PosPngId = long.Parse(oLastAccess.SelectSingleNode("Position/PngId").InnerText);
                PosVersionId = long.Parse(oLastAccess.SelectSingleNode("Position/VersionId").InnerText);
                PosProId = long.Parse(oLastAccess.SelectSingleNode("Position/ProId").InnerText);

                // When the instance leaves state 2, the position from the last logged entry
                // replaces the one read above, and the ISPA flag is set to 1 for that position.
                // The new entry then records this position.
                m_IntanceDAC.InstanceISPAStateChangeByPosition(pInsId, PosPngId, PosVersionId, PosProId, PosActId, 1);
            }

            // The new entry goes under the States root. Its child names and the Position children
            // must stay as they are, because the branch above reads Position/ActId, PngId,
            // VersionId and ProId back from the last entry on a later call.
            XmlNode oStateNode = oDocument.SelectSingleNode("States");

            // CrearNodoConValor leaves an element without text when its value is null or empty. A
            // null pOrgId, for example, yields an empty OrgId element.
            XmlNode oStateXmlNode = CrearNodoConValor(oDocument, "State", string.Empty);
            oStateNode.AppendChild(oStateXmlNode);

            XmlNode oPreviousState = CrearNodoConValor(oDocument, "PreviousState", PreviousState.ToString());
            oStateXmlNode.AppendChild(oPreviousState);

            XmlNode oNewState = CrearNodoConValor(oDocument, "NewState", pInsState.ToString());
            oStateXmlNode.AppendChild(oNewState);

            // The timestamp uses the current culture's default format, so its text depends on the
            // server settings.
            XmlNode oDateExt = CrearNodoConValor(oDocument, "DateExt", DateTime.Now.ToString());
            oStateXmlNode.AppendChild(oDateExt);

            XmlNode oUsrProperties = CrearNodoConValor(oDocument, "UsrProperties", string.Empty);
            oStateXmlNode.AppendChild(oUsrProperties);

            XmlNode oOrgId = CrearNodoConValor(oDocument, "OrgId", pOrgId);
            oStateXmlNode.AppendChild(oOrgId);

            XmlNode oUoId = CrearNodoConValor(oDocument, "UoId", pUoId);
            oStateXmlNode.AppendChild(oUoId);

            XmlNode oPrfId = CrearNodoConValor(oDocument, "PrfId", pPrfId);
            oStateXmlNode.AppendChild(oPrfId);

            XmlNode oUsrId = CrearNodoConValor(oDocument, "UsrId", pUsrId);
            oStateXmlNode.AppendChild(oUsrId);

            XmlNode oProperties = CrearNodoConValor(oDocument, "Properties", string.Empty);
            oStateXmlNode.AppendChild(oProperties);

            XmlNode oPngId = CrearNodoConValor(oDocument, "PngId", PngId.ToString());
            oStateXmlNode.AppendChild(oPngId);

            XmlNode oPngInsId = CrearNodoConValor(oDocument, "PngInsId", PngInsId.ToString());
            oStateXmlNode.AppendChild(oPngInsId);

            XmlNode oPoId = CrearNodoConValor(oDocument, "ProId", ProId.ToString());
            oStateXmlNode.AppendChild(oPoId);

            XmlNode oVersionId = CrearNodoConValor(oDocument, "VersionId", VersionId.ToString());
            oStateXmlNode.AppendChild(oVersionId);

            XmlNode oInsIdParent = CrearNodoConValor(oDocument, "InsIdParent", InsIdParent.ToString());
            oStateXmlNode.AppendChild(oInsIdParent);

            XmlNode oPositionNode = CrearNodoConValor(oDocument, "Position", string.Empty);
            oStateXmlNode.AppendChild(oPositionNode);

            XmlNode oPosPngId = CrearNodoConValor(oDocument, "PngId", PosPngId.ToString());
            oPositionNode.AppendChild(oPosPngId);

            XmlNode oPosVersionId = CrearNodoConValor(oDocument, "VersionId", PosVersionId.ToString());
            oPositionNode.AppendChild(oPosVersionId);

            XmlNode oPosPoId = CrearNodoConValor(oDocument, "ProId", PosProId.ToString());
            oPositionNode.AppendChild(oPosPoId);

            XmlNode oPosActId = CrearNodoConValor(oDocument, "ActId", PosActId.ToString());
            oPositionNode.AppendChild(oPosActId);

            XmlNode oPosUsrId = CrearNodoConValor(oDocument, "UsrId", szUsrId);
            oPositionNode.AppendChild(oPosUsrId);

            // The whole document is saved in one call, including all earlier entries, so the log
            // grows by one State entry per call.
            byte[] bstrLog = Encoding.Unicode.GetBytes(oDocument.OuterXml);

            m_IntanceDAC.InstanceStateChange(pInsId, pInsState, bstrLog);

        }
        #endregion

        #region Duplicate package instance
        /// <summary>
        /// Duplicate package instance
        /// </summary>
        public int InstanceDuplicate(long pInsId)
        {
            int iResult = 0;
            // Returns 0 when the source instance is not found. The columns are parsed with
            // int.Parse, so values outside the int range throw.
            DataSet dsParent = m_IntanceDAC.GetByInsId(pInsId);

            if (dsParent.Tables.Count > 0 && dsParent.Tables[0].Rows.Count > 0)
            {
                int PngId = int.Parse(dsParent.Tables[0].Rows[0]["PngId"].ToString());
                int VersionId = int.Parse(dsParent.Tables[0].Rows[0]["VersionId"].ToString());
                int ProId = int.Parse(dsParent.Tables[0].Rows[0]["ProId"].ToString());
                int PngInsId = int.Parse(dsParent.Tables[0].Rows[0]["PngInsId"].ToString());
                long InsId = int.Parse(dsParent.Tables[0].Rows[0]["InsId"].ToString());
                // The DAC result is cast to int, and ActivityEnd uses it as the new InsId.
                iResult = (int)m_IntanceDAC.InstanceDuplicate(PngId, VersionId, ProId, PngInsId, InsId);
            }
            return iResult;
        }
        #endregion

        #region Arma el origen de la instancia.
        /// <summary>
        /// Arma el XML de origen de la instancia.
        /// </summary>
        /// 
        public string InsOriginMake(Int32 piPngInsId)
        {
            // Wraps the id in a fixed local-origin element. For example, 42 gives
            // "<InsOrigin><Local><InsId>42</InsId></Local></InsOrigin>".
            string sInsOrigin = string.Format("<InsOrigin><Local><InsId>{0}</InsId></Local></InsOrigin>", piPngInsId.ToString());
            return sInsOrigin;
        }
        #endregion

        #region Metodos Privados
        #region Creación de nodos
        /// <summary>
        /// Creación de nodos
        /// </summary>
        /// <param name="pxmlDocPadre"></param>
        /// <param name="pNombreNodo"></param>
        /// <param name="pValorNodo"></param>
        /// <returns></returns>
        private XmlNode CrearNodoConValor(XmlDocument pxmlDocPadre, string pNombreNodo, string pValorNodo)
        {
            // The element is created without a namespace. Text is set only for non-empty values,
            // so the element is left empty in the other cases.
            XmlNode oValueNode = pxmlDocPadre.CreateNode(XmlNodeType.Element, pNombreNodo, null);
            if (!string.IsNullOrEmpty(pValorNodo))
            {
                oValueNode.InnerText = pValorNodo;
            }

            return oValueNode;
        }
        #endregion

        /// <summary>
        /// Both branches throw for a null or empty value, so in effect every entry, ISPAUsrIdLock
        /// included, must be non-empty. The content is not checked, so "abc" or "0" both pass.
        /// </summary>
        private void ValidarParametros(Dictionary<string, string> plstParametros)
        {
            int iResult = 0;
            foreach (KeyValuePair<string, string> oParametro in plstParametros)
            {
                if (oParametro.Key != "ISPAUsrIdLock" && string.IsNullOrEmpty(oParametro.Value) && !int.TryParse(oParametro.Value, out iResult))
                {
                    throw new InvalidParameterException(GetString("InvalidParameter", oParametro.Key));
                }
                else
                {
                    if (string.IsNullOrEmpty(oParametro.Value))
                    {
                        throw new InvalidParameterException(GetString("InvalidParameter", oParametro.Key));
                    }
                }
            }
        }

        private void ValidarMayorCero(long plNumber, string pszParameterType)
        {
            // Accepts 1 and above; 0 or -5 throw InvalidParameter_Greater_0 with the parameter
            // name.
            if (plNumber < 1)
            {
                throw new InvalidParameterException(GetString("InvalidParameter_Greater_0", pszParameterType));
            }
        }

        /// <summary>
        /// Builds one derived table per filter over BprInstAttributes and joins them on PngInsId
        /// with Table1. For two filters, the text is " SELECT Table1.* FROM (…) AS Table1, (…) AS
        /// Table2 WHERE Table1.PngInsId = Table2.PngInsId ". One filter yields no WHERE clause, and
        /// an empty list sends an empty string to the DAC.
        /// </summary>
        private DataSet InstanceSeriesGetNode(List<InstanceFilter> pAttributesFilter, long pPngId, long pVersionId)
        {
            string szAtrFilterEval;
            int iIdx = 0;
            string tmpAtrFilterMakeQuery = string.Empty;
            string tmpAtrFilterWhere = string.Empty;
            foreach (var oAtribute in pAttributesFilter)
            {
                iIdx++;

                // pAttributesFilter must not be null. Each value and AtrId has its quotes doubled
                // before it is placed inside the quoted SQL literal.
                szAtrFilterEval = SQLQuerySingleAttributeMakeEvalCondition(EscapeSqlLiteral(oAtribute.AtrValue), oAtribute.EvalCondition);

                string tmp = string.Format(" (SELECT * From BprInstAttributes WHERE (AtrId = '{0}') AND ({1})) AS Table{2}, ", EscapeSqlLiteral(oAtribute.AtrId), szAtrFilterEval, iIdx);
                tmpAtrFilterMakeQuery += tmp;

                if (iIdx == 2)
                {
                    tmpAtrFilterWhere += " WHERE Table1.PngInsId = Table" + iIdx + ".PngInsId AND ";
                }
                else
                {
                    if (iIdx > 2)
                    {
                        tmpAtrFilterWhere += " Table1.PngInsId = Table" + iIdx + ".PngInsId AND ";
                    }
                }
            }

            // quitar la última coma
            if (tmpAtrFilterMakeQuery.Length > 0)
            {
                // Removes the final ", " that each table fragment appends.
                tmpAtrFilterMakeQuery = tmpAtrFilterMakeQuery.Substring(0, tmpAtrFilterMakeQuery.Length - 2);
            }

            // quitar los últimos 4 caracteres
            if (tmpAtrFilterWhere.Length > 0)
            {
                // Each join fragment ends with "AND " followed by no further text, so cutting four
                // characters drops that word. The space before it remains.
                tmpAtrFilterWhere = tmpAtrFilterWhere.Substring(0, tmpAtrFilterWhere.Length - 4);
            }

            string szSQLQuerySentence = tmpAtrFilterMakeQuery + tmpAtrFilterWhere;

            if (szSQLQuerySentence != "")
            {
                szSQLQuerySentence = " SELECT Table1.* FROM " + szSQLQuerySentence;
            }
            var results = m_IntanceDAC.InstanceSeriesGet(szSQLQuerySentence, pPngId, pVersionId);
            return results;
        }

        private static string EscapeSqlLiteral(string pValue)
        {
            // Doubles each single quote, so O'Brien becomes O''Brien. A null value stays null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        private string SQLQuerySingleAttributeMakeEvalCondition(string pAtrValue, string pEval)
        {
            string szResult;
            // An unknown or null operator falls back to equality. LIKE matches the value anywhere
            // in the text, LIKER matches a leading part, and LIKEL matches a trailing part.
            switch (pEval)
            {
                case "=":
                    szResult = string.Format("AtrValue = '{0}'", pAtrValue);
                    break;
                case ">":
                    szResult = string.Format("AtrValue > '{0}'", pAtrValue);
                    break;
                case "<":
                    szResult = string.Format("AtrValue < '{0}'", pAtrValue);
                    break;
                case ">=":
                    szResult = string.Format("AtrValue >= '{0}'", pAtrValue);
                    break;
                case "<=":
                    szResult = string.Format("AtrValue <= '{0}'", pAtrValue);
                    break;
                case "<>":
                    szResult = string.Format("AtrValue <> '{0}'", pAtrValue);
                    break;
                case "LIKE":
                    szResult = string.Format("AtrValue LIKE '%{0}%'", pAtrValue);
                    break;
                case "LIKER":
                    szResult = string.Format("AtrValue LIKE '{0}%'", pAtrValue);
                    break;
                case "LIKEL":
                    szResult = string.Format("AtrValue LIKE '%{0}'", pAtrValue);
                    break;
                default:
                    szResult = string.Format("AtrValue = '{0}'", pAtrValue);
                    break;
            }
            return szResult;
        }
        #endregion

        #region Set Lock Log

        /// <summary>
        /// Returns null when the stored procedure finds no instance for the five ids. Otherwise it
        /// returns the whole LockLog XML with one new Lock entry appended.
        /// </summary>
        private String SetLockLog(Int32 piPngId, Int32 piVersionId, Int32 piSubProId, Int32 piActId, Int32 piInsId, String pszOrgId, String pszUoId, String pszPrfId, String pszUsrId, Boolean pbLock, String pszLockAdditionalData = null)
        {
            String Result = null;

            using (IDbConnection oConnection = BaseDAC.GetConnection())
            {
                var p = new
                {
                    PngId = piPngId,
                    VersionId = piVersionId,
                    SubProId = piSubProId,
                    ActId = piActId,
                    InsId = piInsId
                };

                // Dapper's dynamic row exposes the LockLog column that is read below. The
                // connection is closed when the using block ends.
                var InstanceLocked = oConnection.QueryFirstOrDefault("BPI_EN_InstanceGetOne", p, null, null, CommandType.StoredProcedure);

                if (InstanceLocked != null)
                {

                    // oLockNode is created in oLockDoc before any LoadXml. LoadXml replaces the
                    // document's content but keeps the document as the node's owner, which lets
                    // the node be appended to the loaded root.
                    var oLockDoc = new XmlDocument();

                    // Buildping Lock Node
                    var oLockNode = oLockDoc.CreateElement("Lock");
                    AddNode(oLockNode, "OrgId", pszOrgId);
                    AddNode(oLockNode, "UoId", pszUoId);
                    AddNode(oLockNode, "PrfId", pszPrfId);
                    AddNode(oLockNode, "UsrId", pszUsrId);
                    AddNode(oLockNode, "PngId", piPngId.ToString());
                    AddNode(oLockNode, "VersionId", piVersionId.ToString());
                    AddNode(oLockNode, "SubProId", piSubProId.ToString());
                    AddNode(oLockNode, "ActId", piActId.ToString());
                    AddNode(oLockNode, "InsId", piInsId.ToString());
                    AddNode(oLockNode, "ISPALock", pbLock == true ? "1" : "0");
                    // pszLockAdditionalData defaults to null, which AddNode writes as an empty
                    // FreeDef element.
                    AddNode(oLockNode, "FreeDef", pszLockAdditionalData);

                    // Buildping lock date node
                    var oDateNode = oLockNode.OwnerDocument.CreateElement("LockDate");
                    // The OLE date is a double whose integer part counts days and whose fraction
                    // is the time of day. The invariant culture makes '.' the separator. A value
                    // printed as 123.25 gives DateValue 123 and TimeValue 25, which are the raw
                    // digits after the point, not a converted time.
                    var sOADate = DateTime.Now.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                    AddNode(oDateNode, "DateValue", sOADate[0]);
                    AddNode(oDateNode, "TimeValue", sOADate[1]);

                    oLockNode.AppendChild(oDateNode);

                    XmlElement oLockLogNode;
                    // A stored log is decoded as UTF-16 and its root receives the new entry.
                    // Without one, a new LockLog root is created first.
                    if (InstanceLocked.LockLog != null)
                    {
                        oLockDoc.LoadXml(System.Text.Encoding.Unicode.GetString((byte[])InstanceLocked.LockLog));
                        oLockLogNode = oLockDoc.DocumentElement;
                    }
                    else
                    {
                        oLockLogNode = oLockDoc.CreateElement("LockLog");
                        oLockDoc.AppendChild(oLockLogNode);
                    }
                    oLockLogNode.AppendChild(oLockNode);
                    Result = oLockLogNode.OuterXml;
                }
            }
            return Result;
        }

        /// <summary>
        /// A null value becomes an empty string. The value is wrapped in CDATA, so characters such
        /// as &lt; and &amp; are kept as written instead of being escaped.
        /// </summary>
        private static void AddNode(XmlElement oRoot, String pszTagName, String pszTagValue)
        {
            var oNode = oRoot.OwnerDocument.CreateElement(pszTagName);

            if (pszTagValue == null) pszTagValue = "";

            var oCDataSection = oRoot.OwnerDocument.CreateCDataSection(pszTagValue);
            oNode.AppendChild(oCDataSection);
            oRoot.AppendChild(oNode);
        }
        #endregion

        #endregion
    }
}
