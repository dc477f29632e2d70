/*
 * Public COM-visible entry point for reading and writing profile rights and user rights, built on
 * DataService. The read path starts from ProfilesConfig's rights for a profile and overwrites item
 * values with stored values. The three write paths (an object graph, user rights, an XML
 * definition) each replace groups by delete-then-add inside a new TransactionScope.
 * ProfAdministratorSetRights instead rewrites every stored item value and sends the table through
 * a batch update. The two single-right lookups return a fallback value when nothing is found.
 */
using System;
using System.Data;
using System.Xml;
using System.Transactions;
using System.Runtime.InteropServices;

using JALREVIK.BPMSuite.Common.Entities.UserManagerProfileRights;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

using Jalrevik.UsrSettings;

namespace Jalrevik.ProfRights
{
    /// <summary>
    /// Registers the class under this ProgId, so COM clients can create it and call its public
    /// methods.
    /// </summary>
    [ProgId("ProfRights.Engine")]
    public class Engine
    {
        /// <summary>
        /// return all Groups-Items for a profile 
        /// </summary>
        /// <param name="pPrfId">String ProfileId</param>
        /// <returns>ProfileRights</returns>
        public ProfileRights RightsGetAllByPrfId(string pPrfId)
        {
            DataService objDataService;
            try
            {
                // Merge order: the rights come first from ProfilesConfig. Only groups and items
                // that exist there can receive stored values; database rows without a matching
                // entry are skipped.
                objDataService = new DataService();
                ProfilesConfig objProfilesConfig = new ProfilesConfig();
                ProfileRights objProfileRights = new ProfileRights();

                //Login por Config
                objProfileRights = objProfilesConfig.ProfRightsGetAll(pPrfId);

                //Groups
                using (IDataReader objReaderGroups = objDataService.USR_PF_RgtGroupsGetAll(pPrfId))

                //Fill
                while (objReaderGroups.Read())
                {
                    // Linear scan of the groups for each group row read, so cost grows with stored
                    // groups × config groups.
                    for (int i = 0; i < objProfileRights.GroupsCollection.Count; i++)
                    {
                        // Exact, case-sensitive string comparison. A stored group that differs
                        // only in case from a config group id does not match it.
                        if (objReaderGroups["GrpId"].ToString() == objProfileRights[i].Id)
                        {
                            //Items
                            using (IDataReader objReaderItems = objDataService.USR_PF_RgtItemsGetAllByGrpId(pPrfId, objProfileRights[i].Id))

                            while (objReaderItems.Read())
                            {
                                // For each item row of the matched group, scans that group's items
                                // for the same id.
                                for (int j = 0; j < objProfileRights[i].ItemsCollection.Count; j++)
                                {
                                    if (objProfileRights[i].ItemsCollection[j].Id == objReaderItems["ItemId"].ToString())
                                    {
                                        // ItemDefValue must parse as an int. For example "2"
                                        // becomes 2, while "" or "1.0" throws FormatException,
                                        // which ends the whole read.
                                        objProfileRights[i].ItemsCollection[j].Value = int.Parse(objReaderItems["ItemDefValue"].ToString());
                                        // Only the first item with a matching id is updated.
                                        break;
                                    }
                                } //for-j
                            } //while(objReaderItems.Read())
                        } //if(objReaderGroups["GrpId"].ToString()==objProfileRights.Groups[i].Id)
                    } //for-i
                } //while(objReaderGroups.Read())

                return objProfileRights;
            }
            catch
            {
                // Bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                objDataService = null;
            }
        }

        /// <summary>
        /// Replaces, for one profile, every group present in pJalrevikRights with that group's
        /// items. Groups of the profile that are absent from the object are not touched.
        /// </summary>
        public void ProfSetJalrevikRights(string pPrfId, string pUsrId, ProfileRights pJalrevikRights)
        {
            DataService objDataService;
            try
            {
                objDataService = new DataService();
                // RequiresNew starts a fresh transaction, even if the caller already has one. The
                // procedure calls below run in that transaction's scope.
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    foreach (Groups objGroup in pJalrevikRights.GroupsCollection)
                    {
                        // Deleting first lets the group and its items be re-added without
                        // duplicates. The delete-then-add order matters.
                        objDataService.USR_PF_RgtsDelGroupsItems(pPrfId, objGroup.Id);
                        objDataService.USR_PF_RgtGroupsAdd(pPrfId, objGroup.Id, objGroup.Description, pUsrId);
                        foreach (Items objItem in objGroup.ItemsCollection)
                        {
                            // Value and Type are sent as their ToString forms, because every
                            // procedure argument here is a string.
                            objDataService.USR_PF_RgtItemsAdd(pPrfId, objGroup.Id, objItem.Id, objItem.Description, objItem.Value.ToString(), objItem.Type.ToString(), pUsrId);
                        }
                    }

                    // Without Complete, disposing the scope rolls back every delete and add above,
                    // for example when any item insert throws.
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                objDataService = null;
            }
        }

        /// <summary>
        /// Sets every stored right item of a profile to "1", except a fixed list of USRSEC items
        /// that are set to "0". The result is written back through the batch update.
        /// </summary>
        public void ProfAdministratorSetRights(string pProfId)
        {
            DataService objDataService;
            DataTable objDTRightsItems;

            try
            {
                objDataService = new DataService();
                objDTRightsItems = new DataTable();
                // Rows loaded from the reader start as Unchanged. The assignments below make them
                // Modified, so the batch update runs its update command for them.
                objDTRightsItems.Load(objDataService.USR_PF_RgtItemsGetAll(pProfId));
                foreach (DataRow objRow in objDTRightsItems.Rows)
                {
                    // Every row is assigned, so every loaded row reaches the update command, not
                    // only the rows whose value changes.
                    objRow["ItemDefValue"] = "1";
                    // Both ids are upper-cased before comparison. For example GrpId "usrsec" with
                    // ItemId "UsrPwd" ends as "0", while GrpId "USR" with ItemId "USRPWD" stays
                    // "1".
                    if (objRow["GrpId"].ToString().ToUpper() == "USRSEC")
                    {
                        switch (objRow["ItemId"].ToString().ToUpper())
                        {
                            case "USRDELETE":
                            case "USRACCOUNT":
                            case "USRLNG":
                            case "USRDEFAULTPRF":
                            case "USRPWD":
                            case "USRIMG":
                            case "USRDELEGATES":
                            case "PRFDELETE":
                            case "PRFLNGS":
                            case "PRFORGS":
                            case "PRFRIGHTS":
                            case "PRFSVCWNDS":
                            case "PRFUSERS":
                            case "ORGDELETE":
                            case "UODELETE":
                            case "SVCWNDADD":
                            case "SVCWNDDELETE":
                                objRow["ItemDefValue"] = "0";
                                break;
                        }
                    }
                }
                // Runs without a TransactionScope, so the batch update's own Standard behavior
                // decides what stays written when a row fails.
                objDataService.USR_PF_RgtItemsUpdate(objDTRightsItems);
            }
            catch (Exception exc)
            {
                // The failure is queued to the log manager before being rethrown unchanged.
                JALREVIK.BPMSuite.Utils.LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(exc, "UserManager"));
                throw;
            }
            finally
            {
                objDataService = null;
                objDTRightsItems = null;
            }
        }

        /// <summary>
        /// Same delete-then-add replacement as ProfSetJalrevikRights, but through the USR_RGT
        /// procedures. Those take no profile id, and pUsrId is passed only to the add calls.
        /// </summary>
        public void ProfSetUserRights(string pUsrId, ProfileRights pUserRights)
        {
            DataService objDataService;
            try
            {
                objDataService = new DataService();
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    foreach (Groups objGroup in pUserRights.GroupsCollection)
                    {
                        // The delete is keyed only by group id.
                        objDataService.USR_RGT_RgtDelGroupsItems(objGroup.Id);
                        objDataService.USR_RGT_RgtGroupsAdd(objGroup.Id, objGroup.Description, pUsrId);
                        foreach (Items objItem in objGroup.ItemsCollection)
                        {
                            objDataService.USR_RGT_RgtItemsAdd(objGroup.Id, objItem.Id, objItem.Description, objItem.Value.ToString(), objItem.Type.ToString(), pUsrId);
                        }
                    }

                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                objDataService = null;
            }
        }

        /// <summary>
        /// Expects XML shaped as ProfDefinition/Rights/Groups/Group. Each Group has Id, Description
        /// and Items/Item elements, and each Item has Id, Description, Value and Type. Each listed
        /// group is replaced for the profile.
        /// </summary>
        public void ProfSetRgtFromXmlDef(string pStrXMLDefinition, string pPrfId, string pUsrId)
        {
            DataService objDataService;
            XmlDocument objXmlDoc;
            try
            {
                objDataService = new DataService();

                objXmlDoc = new XmlDocument();
                // Malformed XML throws here, before any transaction or database call starts.
                objXmlDoc.LoadXml(pStrXMLDefinition);

                string strGrpId;
                string strGrpDescription;

                string strItemId;
                string strItemDescription;
                string strItemDefValue;
                string strItemTypeValue;

                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    //Create-Groups
                    for (int i = 0; i < objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group").Count; i++)
                    {
                        // Indexes only the Group elements of Groups, so other children under
                        // Groups do not shift the positions read.
                        objDataService.USR_PF_RgtsDelGroupsItems(pPrfId, objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectSingleNode("Id").InnerText);

                        // A Group without an Id or Description child makes SelectSingleNode return
                        // null. The resulting NullReferenceException leaves the scope uncompleted,
                        // so everything written so far rolls back.
                        strGrpId = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectSingleNode("Id").InnerText;
                        strGrpDescription = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectSingleNode("Description").InnerText;
                        objDataService.USR_PF_RgtGroupsAdd(pPrfId, strGrpId, strGrpDescription, pUsrId);
                        //Create-Items
                        for (int j = 0; j < objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectNodes("Items/Item").Count; j++)
                        {
                            //Datos del item
                            strItemId = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectNodes("Items/Item")[j].SelectSingleNode("Id").InnerText;
                            // The XPath queries are re-evaluated on each access. Item j is read
                            // from a fresh node list each time, and the loop bound is re-evaluated
                            // on every iteration as well.
                            strItemDescription = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectNodes("Items/Item")[j].SelectSingleNode("Description").InnerText;
                            strItemDefValue = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectNodes("Items/Item")[j].SelectSingleNode("Value").InnerText;
                            strItemTypeValue = objXmlDoc.SelectNodes("ProfDefinition/Rights/Groups/Group")[i].SelectNodes("Items/Item")[j].SelectSingleNode("Type").InnerText;

                            //Si estamos en Personal con este ID no pueden darse permisos
                            if (pPrfId == "SuperAdmin")
                                if (strGrpId == "USR" || strGrpId == "USRSEC")
                                    strItemDefValue = "0";

                            // Example: with pPrfId "SuperAdmin", an item in group "USRSEC" whose
                            // XML Value is "1" is stored as "0". The profile and group comparisons
                            // are case-sensitive.
                            objDataService.USR_PF_RgtItemsAdd(pPrfId, strGrpId, strItemId, strItemDescription, strItemDefValue, strItemTypeValue, pUsrId);
                        }
                    }
                    // Commits all groups and items from the XML together. Any exception before
                    // this point leaves none of them written.
                    ts.Complete();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                objDataService = null;
                objXmlDoc = null;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a string. It returns "0" when there are no
        /// rows or when any step throws. A NULL in that cell comes back as an empty string, not
        /// "0".
        /// </summary>
        public string USR_RGT_RgtGetAccessByPrf(string pPrfId, string pGroupId, string pItemId)
        {
            DataTable objDT;
            DataService objDataService;

            string objResult = "0";

            try
            {
                objDT = new DataTable();
                objDataService = new DataService();
                objDT.Load(objDataService.USR_RGT_RgtGetAccessByPrf(pPrfId, pGroupId, pItemId));

                if (objDT.Rows.Count > 0)
                {
                    objResult = objDT.Rows[0].ItemArray.GetValue(0).ToString();
                }
                return objResult;
            }
            catch
            {
                // Every exception, including connection-string failures from the constructor, is
                // turned into "0" without being logged.
                return "0";
            }
            finally
            {
                objDataService = null;
                objDT = null;
            }
        }

        /// <summary>
        /// The value of a right (group, item) on the profile the user logs in with; pDefault when
        /// the profile does not hold it.
        /// </summary>
        public string RightsGetOneValueByUser(string pUsrId, string pGroupId, string pItemId, string pDefault)
        {
            // Has no try/catch, so database or connection-string errors reach the caller instead
            // of producing pDefault.
            DataTable objDT = new DataTable();
            objDT.Load(new DataService().USR_RGT_RgtGetOneValueByUser(pUsrId, pGroupId, pItemId));
            // A row whose first cell is NULL also yields pDefault. For example, with no row, or a
            // NULL value, and pDefault "1", the result is "1".
            if (objDT.Rows.Count > 0 && objDT.Rows[0][0] != DBNull.Value)
                return objDT.Rows[0][0].ToString();
            return pDefault;
        }
    }
}
