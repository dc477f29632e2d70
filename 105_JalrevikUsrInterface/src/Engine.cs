/*
 * Manages user accounts for a COM-registered user manager. It creates, updates and deletes user
 * rows, their UTF-16 XML definition blobs, pictures, passwords, delegate lists and links to
 * licensed verticals, with each step going through a fresh DataService. User writes carry an
 * encrypted validator made of the user id plus a trailing "1" or "0", and vertical links carry one
 * made of "verticalId|usrId|typeId"; readers decrypt these and drop rows whose text does not match
 * their own columns. Licence limits come from COM calls or from an XML file in the system folder,
 * and are checked before writes. Flat organisation, unit and profile rows are regrouped into
 * nested collections by tracking the previous row's keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Transactions;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Common.DorteRen;
using JALREVIKDataEncode;
using Jalrevik.VtlInterface;
using EntityUser = JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using EntityOrgUoPerf = JALREVIK.BPMSuite.Common.Entities.UserManagerOrgUoPerf;
using EntityVertical = JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using ShieldDataEngine = JALREVIK.BPMSuite.Common.DorteRen.Engine;
using LogEngine = JALREVIK.BPMSuite.Utils.LogManager.Engine;
using VtlEngine = Jalrevik.VtlInterface.Engine;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.Reflection;
using Jalrevik.UsrSettings;
using System.Runtime.InteropServices;

namespace Jalrevik.UsrInterface
{
    /// <summary>
    /// The class holds no fields, so nothing carries over between calls and each public method
    /// opens its own DataService. Failures are usually sent to the message queue under
    /// "UserManager" and then rethrown, either unchanged with throw or wrapped in a new Exception
    /// whose message embeds the inner exception's ToString(). Callers catching specific exception
    /// types only see them from the methods that rethrow unchanged.
    /// </summary>
    [ProgId("UsrInterface.Engine")]
    public class Engine
    {
        public Engine()
        {
        }

        /// <summary>
        /// Creates a single user from pUser[0] only; other elements of the collection are ignored,
        /// and an empty collection fails on the index before anything is written. The order is
        /// licence check, password shielding, definition build, validator, then one database write.
        /// The caller's object is modified: UsrPwd is replaced by its shielded form and
        /// UsrDefinition by the built XML bytes.
        /// </summary>
        public void UsrAdd(EntityUser.Users pUser)
        {
            DataService daoUsrInterface = null;
            XmlNode xmlUsrDefinition = null;
            DataTable dtUsrResults = null;
            // Late-bound COM object reached by ProgID. Its reply to LicenceValidateAdd is
            // converted with ToString and parsed by Boolean.Parse, so only "True" or "False" (any
            // case, surrounding spaces allowed) are accepted; any other text raises
            // FormatException, which is logged and rethrown like any other failure.
            ComApplication objAccount = new ComApplication("UsrInterfaceCOM.Engine");
            try
            {
                // The licence check runs before any change to the caller's object or the database,
                // so a refused add leaves pUser[0] and the tables exactly as they were.
                if (!Boolean.Parse(objAccount.InvokeObject("LicenceValidateAdd").ToString()))
                {
                    throw new Exception("You have exceeded the number of active users allowed by your license");
                }

                // The stored password is the trimmed ShieldData result. LogIn and
                // UpdatePasswordCheck shield and trim the typed password the same way and compare
                // strings, so changing this step without changing them would stop every later
                // login from matching.
                pUser[0].UsrPwd = ShieldDataEngine.ShieldData(pUser[0].UsrPwd).Trim();

                UsersConfig objConfigUsr = new UsersConfig();
                // DefaultDefinitionGet supplies the template node; SetUsrXmlNodeProperties in
                // AddUsr mode then fills UsrId, FirstName, LastName, Gender and EMail through the
                // rooted "/UsrProperties" path, so the template must contain each of those
                // elements or the call throws on a null node.
                xmlUsrDefinition = objConfigUsr.DefaultDefinitionGet();
                SetUsrXmlNodeProperties(ref xmlUsrDefinition, pUser, SetMode.AddUsr);
                // The validator is the encryption of the user id followed by "1". For id "abc" the
                // plaintext is "abc1", which UsrGetStateDecrypted later reads as enabled and the
                // list filters split into id "abc" and status "1".
                string stUsrValidate = UsrEncryptStatus(pUser[0].UsrId, true);
                // All six account values are written as "0" and the expire date as year 1. Because
                // that date is not later than now, SetUsrXmlNodeAccount replaces it, so a new
                // account's ExpireDate ends up 45 days after the moment of creation.
                SetUsrXmlNodeAccount(ref xmlUsrDefinition, "0", "0", "0",
                    "0", "0", "0", new DateTime(1, 1, 1, 0, 0, 0));
                // Definitions are stored as Encoding.Unicode bytes of OuterXml; every reader in
                // this class decodes with Encoding.Unicode, so the encoding must stay the same on
                // both sides.
                pUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml);
                daoUsrInterface = new DataService();

                #region New Code

                dtUsrResults = new DataTable();
                // Only the first column of the first row is read as the stored validator. If a row
                // exists and its validator does not decrypt to a trailing "1", for example one
                // written by UsrDelete with "0", the row is replaced through
                // USER_USR_DeleteAndAdd; when no row exists or the row is enabled, USER_USR_Add is
                // called instead.
                dtUsrResults.Load(daoUsrInterface.USER_USR_GetState(pUser[0].UsrId));
                if ((dtUsrResults.Rows.Count > 0) && (!UsrGetStateDecrypted(
                        dtUsrResults.Rows[0].ItemArray.GetValue(0).ToString())))
                {
                    // Both branches pass the same eight values in the same order: id, shielded
                    // password, first name, last name, e-mail, gender, definition bytes and the
                    // enabled validator.
                    daoUsrInterface.USER_USR_DeleteAndAdd(pUser[0].UsrId, pUser[0].UsrPwd,
                        pUser[0].UsrFirstName, pUser[0].UsrLastName, pUser[0].UsrEMail,
                        pUser[0].UsrGender, pUser[0].UsrDefinition, stUsrValidate);
                }
                else
                {
                   daoUsrInterface.USER_USR_Add(pUser[0].UsrId, pUser[0].UsrPwd,
                        pUser[0].UsrFirstName, pUser[0].UsrLastName, pUser[0].UsrEMail,
                        pUser[0].UsrGender, pUser[0].UsrDefinition, stUsrValidate);
                }

                #endregion ////New Code
            }
            catch (Exception e)
            {
                // The exception is logged first and then rethrown with a bare throw, so the caller
                // receives the original exception type and stack trace, not a wrapper.
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                daoUsrInterface = null;
                dtUsrResults = null;
                
                xmlUsrDefinition = null;
                // The finally block runs on success and failure alike; it drops the local
                // references and forces a full garbage collection on every call.
                GC.Collect();
            }
        }

        /// <summary>
        /// Add a user and assign to verticals
        /// </summary>
        /// <param name="pUser">Properties of a user</param>
        /// <param name="pVerticals">Verticals that the user belongs</param>
        public void UsrAdd(EntityUser.Users pUser, EntityVertical.Verticals pVerticals)
        {
            // Adds a user together with vertical links. Licence checks for every requested
            // vertical run first, before the password is shielded, so a refusal changes nothing.
            // The user row and the link table are then written inside one new TransactionScope, so
            // either both are kept or neither is.
            DataService daoUsrInterface = null;
            XmlNode xmlUsrDefinition = null;
            DataTable dtUsrResults = null;
            DataTable dtUsrToVerticals = null;
            DataRow drLink = null;

            // UsrInterface.Engine answers the per-vertical licence question;
            // UsrInterfaceCOM.Engine answers the overall user-count question. The default vertical
            // is checked against both, other verticals only against the first.
            ComApplication objUsrInterface = new ComApplication("UsrInterface.Engine");
            ComApplication objUsrInterfaceCOM = new ComApplication("UsrInterfaceCOM.Engine");

            string stVerticalId;
            string stLink = string.Empty;
            string stValidatorLink = string.Empty;
            string stVerticalName = string.Empty;
            string stUserType;
            string stUsrId = string.Empty;
            string stUserTypeName = string.Empty;

            try
            {
                // A null or empty list becomes a single default-suite vertical with user type
                // UsrMain, so every added user gets at least one link. A non-empty list is used as
                // given. An empty list passed in by the caller is modified by the Add below, while
                // a null one is replaced by a new local collection the caller never sees.
                if ((pVerticals == null) || (pVerticals.Count < 1))
                {
                    if (pVerticals == null)
                    {
                        pVerticals = new EntityVertical.Verticals();
                    }

                    EntityVertical.Vertical pVertical = new EntityVertical.Vertical();
                    pVertical.Id = "JALREVIK BPM Suite";
                    pVertical.Description = pVertical.Id;
                    pVertical.UserType = "UsrMain";
                    pVerticals.Add(pVertical);
                    pVertical = null;
                }

                foreach (EntityVertical.Vertical pVertical in pVerticals)
                {
                    // A vertical id that is blank after Trim, or equal ignoring case to either of
                    // the two suite name literals, counts as the default vertical. The same
                    // three-way test is repeated in the link loop, in IsValidNewUser and in
                    // AssignVerticalsByUser, so all of them must change together.
                    if (pVertical.Id.Trim() == "" || pVertical.Id.Trim().ToUpper() == "JALREVIK"
                        || pVertical.Id.Trim().ToUpper() == "JALREVIK BPM SUITE")
                    {
                        // The COM method receives the vertical id and user type positionally, in
                        // that order. Its reply is parsed as Boolean like the overall check, and
                        // false throws before anything is written.
                        object[] parameters = { pVertical.Id, pVertical.UserType };
                        if (!Boolean.Parse(objUsrInterface.InvokeObject(
                            "LicenceValidateAddVertical", parameters).ToString()))
                        {
                            throw new Exception("You have exceeded the number of " +
                                "active users allowed by your JALREVIK BPM Suite license");
                        }

                        // For the default vertical a second, overall check follows the
                        // per-vertical one; both must return true before the loop moves on to the
                        // next vertical.
                        if (!Boolean.Parse(objUsrInterfaceCOM.InvokeObject("LicenceValidateAdd").ToString()))
                        {
                            throw new Exception("You have exceeded the number of active " +
                                "users allowed by your license");
                        }
                    }
                    else
                    {
                        // Non-default verticals are checked only against their own per-type limit,
                        // and the error message names the user type and vertical id exactly as
                        // they came in.
                        object[] parameters = { pVertical.Id, pVertical.UserType };
                        if (!Boolean.Parse(objUsrInterface.InvokeObject(
                            "LicenceValidateAddVertical", parameters).ToString()))
                        {
                            throw new Exception("You have exceeded the number of " +
                                pVertical.UserType + " allowed by your license of "
                                + pVertical.Id);
                        }
                    }
                }

                // Shielding happens only after every licence check has passed, so a refused add
                // leaves pUser[0].UsrPwd in the caller's object as it was passed.
                pUser[0].UsrPwd = ShieldDataEngine.ShieldData(pUser[0].UsrPwd).Trim();

                UsersConfig objConfigUsr = new UsersConfig();
                xmlUsrDefinition = objConfigUsr.DefaultDefinitionGet();
                SetUsrXmlNodeProperties(ref xmlUsrDefinition, pUser, SetMode.AddUsr);
                string stUsrValidate = UsrEncryptStatus(pUser[0].UsrId, true);
                SetUsrXmlNodeAccount(ref xmlUsrDefinition, "0", "0", "0",
                    "0", "0", "0", new DateTime(1, 1, 1, 0, 0, 0));
                pUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml);
                daoUsrInterface = new DataService();
                dtUsrToVerticals = new DataTable();
                // The user's existing links are loaded into a DataTable; this provides the link
                // table's schema for NewRow and the current rows, which are all marked Deleted
                // below. The table handed to VTL_US_AssignUserToVerticals therefore carries old
                // rows in Deleted state and new rows in Added state.
                dtUsrToVerticals.Load(daoUsrInterface.VTL_US_GetAllVerticalsByUser(pUser[0].UsrId.Trim()));
                stUsrId = pUser[0].UsrId.Trim();

                // Calling Delete while enumerating Rows works here because rows loaded by Load are
                // Unchanged, and Delete on an Unchanged row only changes its RowState; the row
                // stays in the collection until AcceptChanges.
                foreach (DataRow item in dtUsrToVerticals.Rows)
                {
                    item.Delete();
                }

                foreach (EntityVertical.Vertical pVertical in pVerticals)
                {
                    stVerticalName = pVertical.Id.Trim();
                    stUserTypeName = pVertical.UserType.Trim();
                    if (stVerticalName == string.Empty || stVerticalName.ToUpper() == "JALREVIK" ||
                        stVerticalName.ToUpper() == "JALREVIK BPM SUITE")
                    {
                        // An empty user type falls back to UsrMain only for the default vertical.
                        // Other verticals keep the empty name, and GetOneUserTypeId then returns 0
                        // if no user type row matches it.
                        if (stUserTypeName == string.Empty)
                        {
                            stUserTypeName = "UsrMain";
                        }
                    }

                    // Names are turned into ids by separate database lookups per vertical; either
                    // lookup yields 0 when no row matches, and that 0 is written into the link and
                    // into its validator text.
                    stVerticalId = GetOneVerticalId(stVerticalName).ToString();
                    stUserType = GetOneUserTypeId(stUserTypeName).ToString();
                    // The link plaintext is "verticalId|usrId|typeId". For vertical 3, user "abc"
                    // and type 1 it is "3|abc|1". GetAllVerticalsByOneUser, both IsValidNewUser
                    // forms and IsDataBaseModificated rebuild this string from the row's columns
                    // and compare it with the decrypted Validate value, so the separator and field
                    // order must not change.
                    stLink = stVerticalId + "|" + stUsrId + "|" + stUserType;
                    stValidatorLink = UsrEncryptVertical(stLink);

                    // NewRow takes its columns from the table loaded above, which is why that load
                    // is needed even when the user has no links yet; the four column names must
                    // match the link table's result set.
                    drLink = dtUsrToVerticals.NewRow();
                    drLink["VerticalId"] = stVerticalId;
                    drLink["UsrId"] = stUsrId;
                    drLink["UsrType"] = stUserType;
                    drLink["Validate"] = stValidatorLink;
                    dtUsrToVerticals.Rows.Add(drLink);
                    drLink = null;
                }

                #region New Code

                dtUsrResults = new DataTable();
                dtUsrResults.Load(daoUsrInterface.USER_USR_GetState(pUser[0].UsrId));
                // Same state test as in the single-argument UsrAdd: a disabled existing row is
                // replaced, anything else is inserted.
                if ((dtUsrResults.Rows.Count > 0) && (!UsrGetStateDecrypted(
                        dtUsrResults.Rows[0].ItemArray.GetValue(0).ToString())))
                {
                    // RequiresNew starts a fresh transaction whatever the ambient one is. Complete
                    // is reached only when the user write and the link write both return; if
                    // either throws, disposing the scope without Complete rolls both back.
                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        daoUsrInterface.USER_USR_DeleteAndAdd(pUser[0].UsrId, pUser[0].UsrPwd,
                            pUser[0].UsrFirstName, pUser[0].UsrLastName, pUser[0].UsrEMail,
                            pUser[0].UsrGender, pUser[0].UsrDefinition, stUsrValidate);
                        daoUsrInterface.VTL_US_AssignUserToVerticals(dtUsrToVerticals);
                        transaction.Complete();
                    }
                }
                else
                {
                    using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        daoUsrInterface.USER_USR_Add(pUser[0].UsrId, pUser[0].UsrPwd,
                            pUser[0].UsrFirstName, pUser[0].UsrLastName, pUser[0].UsrEMail,
                            pUser[0].UsrGender, pUser[0].UsrDefinition, stUsrValidate);
                        daoUsrInterface.VTL_US_AssignUserToVerticals(dtUsrToVerticals);
                        transaction.Complete();
                    }
                }

                #endregion ////New Code
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                // The finally block runs on success and failure; it drops references to the data
                // objects and COM wrappers and forces a full collection.
                daoUsrInterface = null;
                dtUsrResults = null;
                dtUsrToVerticals = null;
                xmlUsrDefinition = null;
                objUsrInterface = null;
                objUsrInterfaceCOM = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Relaciona un Usuario con una organización.
        /// </summary>
        /// <param name="pUsrId">Id del Usuario en cuestión.</param>
        /// <param name="pOrgIdUsrLogin">Id de la organización donde pertenece el 
        /// nuevo usuario.</param>
        public void UsrSetRelacionOrg(string pUsrId, string pOrgIdUsrLogin)
        {
            try
            {
                // The data call takes the organisation id first and the user id second, the
                // reverse of this method's parameter order. Failures are rethrown unchanged and
                // nothing is logged here.
                DataService daoUsrInterface = new DataService();
                daoUsrInterface.USER_USR_SaveOrgUsr(pOrgIdUsrLogin, pUsrId);
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Delete a user in the table:
        /// - USR_US
        /// </summary>
        /// <param name="pUsrId"></param>
        public void UsrDelete(string pUsrId)
        {
            DataService daoUsrInterface = null;
            try
            {
                // The validator for deletion ends in "0"; for id "abc" the plaintext is "abc0",
                // which UsrGetStateDecrypted reads as disabled, and which UsrAdd treats as a row
                // to replace rather than a new insert.
                string stUsrValidate = UsrEncryptStatus(pUsrId, false);
                daoUsrInterface = new DataService();
                // The delegate cleanup, the user delete, the analyze-database delete (when it
                // joins) and the link delete share one new transaction that only Complete commits;
                // a throw from any of them rolls back the ones enlisted.
                using (TransactionScope transactionDelete =
                    new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // References to this user are removed from other users' delegate lists first,
                    // inside the same scope, so a later failure can roll that cleanup back with
                    // everything else.
                    UsrDeleteDelegate(pUsrId);
                    daoUsrInterface.USER_USR_Delete(pUsrId, stUsrValidate);
                    
                    #region BD Analyze
                    // When objTransaction.DTCDisponible is true, the nested scope uses Required
                    // and joins the outer transaction. Otherwise Suppress runs the analyze delete
                    // outside any transaction, so its effect is not undone if a later step fails.
                    Transactions objTransaction = new Transactions();
                    using (TransactionScope jalrevikDBAnalize =
                        new TransactionScope(objTransaction.DTCDisponible ?
                        TransactionScopeOption.Required : TransactionScopeOption.Suppress))
                    {
                        daoUsrInterface.USR_US_DeleteJalrevikAnalyze(pUsrId, false);
                        jalrevikDBAnalize.Complete();
                    }
                    #endregion BD Analyze

                    // The user id is trimmed only for the link delete; the earlier calls receive
                    // pUsrId as passed.
                    daoUsrInterface.VTL_US_DeleteUserToVertical(pUsrId.Trim());
                    transactionDelete.Complete();
                }
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                // The failure is logged, then wrapped in a plain Exception whose message contains
                // the inner ToString(); callers cannot catch the original type.
                throw new Exception("Error: problemas al intentar eliminar un Usuario. " +
                    "Controle que la conexión al servidor es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                daoUsrInterface = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Get an user with their properties in the table:
        /// - USR_US
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns>Users</returns>
        public EntityUser.Users UsrGetOneUser(string pUsrId)
        {
            EntityUser.Users Users;
            try
            {
                DataService daoUsrInterface = new DataService();
                XmlDocument xmlUsrDefinition = new XmlDocument();
                string stUsrXml;
                string stUsrPwd;
                DataSet dsTablesUsr = new DataSet();
                stUsrPwd = string.Empty;
                // USR_GetOneUsr returns a DataSet; column index 1 of the first row of the first
                // table is taken as the stored password.
                dsTablesUsr = daoUsrInterface.USR_GetOneUsr(pUsrId);
                if ((dsTablesUsr.Tables.Count > 0) && dsTablesUsr.Tables[0].Rows.Count > 0)
                {
                    // The password is removed from the table before GetXml and put back on the
                    // deserialised object afterwards, so it never passes through the XML string
                    // fed to the serializer.
                    stUsrPwd = dsTablesUsr.Tables[0].Rows[0][1].ToString();
                    dsTablesUsr.Tables[0].Rows[0][1] = string.Empty;
                }

                // The DataSet's XML is renamed to the element names the Users serializer expects:
                // every "NewDataSet" becomes "Users", and each <Table> and </Table> becomes <User>
                // and </User>. With no rows, GetXml yields an empty NewDataSet element, which
                // deserialises to an empty Users collection.
                stUsrXml = dsTablesUsr.GetXml();
                stUsrXml = stUsrXml.Replace("NewDataSet", "Users");
                stUsrXml = stUsrXml.Replace("<Table>", "<User>");
                stUsrXml = stUsrXml.Replace("</Table>", "</User>");

                //Deserialize the XML string embedded in a string variable.
                System.Xml.Serialization.XmlSerializer deserializer =
                    new System.Xml.Serialization.XmlSerializer(typeof(EntityUser.Users));

                EntityUser.Users objUser;
                StringReader MyStringReader = new System.IO.StringReader(stUsrXml);
                objUser = (EntityUser.Users)deserializer.Deserialize(MyStringReader);

                // The password is restored only when at least one user was deserialised; an empty
                // collection is returned as is, and LogIn and UpdatePasswordCheck treat that as no
                // such user.
                if (objUser != null && objUser.Count > 0)
                {
                    objUser[0].UsrPwd = stUsrPwd;
                }

                Users = objUser;
                return Users;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
        }

        /// <summary>
        /// Get the state of a user in the table:
        /// - USR_US
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns>True: Enabled, False: Disabled</returns>
        public bool UsrGetOneUserState(string pUsrId)
        {
            // Returns false both when the user has no row and when the stored validator decrypts
            // to text not ending in "1"; only a decrypted value ending in "1" gives true.
            DataTable dtUsrResults;
            DataService daoUsrInterface = new DataService();
            dtUsrResults = new DataTable();
            bool blnUsrStatus = false;

            try
            {
                // The id is trimmed before the lookup, and only the first column of the first
                // returned row is read as the validator.
                dtUsrResults.Load(daoUsrInterface.USER_USR_GetState(pUsrId.Trim()));
                if (dtUsrResults.Rows.Count > 0)
                    blnUsrStatus = UsrGetStateDecrypted(dtUsrResults.Rows[0].ItemArray.GetValue(0).ToString());

                return blnUsrStatus;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                dtUsrResults = null;
                daoUsrInterface = null;
            }
        }

        /// <summary>
        /// Update only the properties general of a user:
        /// - USR_US
        /// </summary>
        /// <param name="pUser">User properties</param>
        /// <returns></returns>
        public EntityUser.Users UsrUpdateProperties(EntityUser.Users pUser)
        {
            // Updates the general fields inside the caller's definition XML and writes them with
            // an enabled validator. pUser[0].UsrDefinition must already hold valid UTF-16 XML;
            // null or malformed bytes throw and are reported through the wrapped exception.
            string stUsrUpdateXml = string.Empty;
            XmlNode xmlUsrDefinition;
            try
            {
                DataService daoUsrInterface = new DataService();
                XmlDocument xmlDocTemp = new XmlDocument();
                xmlDocTemp.LoadXml(System.Text.Encoding.Unicode.GetString(pUser[0].UsrDefinition));
                // DocumentElement is passed on, so SetUsrXmlNodeProperties in UpdateUsr mode
                // resolves "UsrProperties" relative to the root element of the caller's
                // definition.
                xmlUsrDefinition = xmlDocTemp.DocumentElement;

                SetUsrXmlNodeProperties(ref xmlUsrDefinition, pUser, SetMode.UpdateUsr);
                // The caller's object is changed in place: UsrDefinition is replaced by the edited
                // XML, and the same instance is returned.
                pUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml);
                // The update always carries a validator with a trailing "1", whatever the user's
                // stored state was before.
                string stUsrValidate = UsrEncryptStatus(pUser[0].UsrId, true);
                daoUsrInterface.USER_USR_Update(pUser[0].UsrId, pUser[0].UsrFirstName,
                    pUser[0].UsrLastName, pUser[0].UsrEMail, pUser[0].UsrGender,
                    pUser[0].UsrDefinition, stUsrValidate);

                return pUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar actualizar un Usuario. " +
                    "Controle que la conexión al servidor es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                xmlUsrDefinition = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Update only de definition of a user in:
        /// - USR_US
        /// </summary>
        /// <param name="pUser"></param>
        /// <returns></returns>
        public EntityUser.Users UsrUpdateDefinition(EntityUser.Users pUser)
        {
            try
            {
                // Writes pUser[0] exactly as given, definition bytes included, with an enabled
                // validator. UsrUpdatePicture and UsrDetXmlDelegates send their edited definitions
                // through this method, so its failures surface inside theirs.
                DataService daoUsrInterface = new DataService();
                string stUsrValidate = String.Empty;
                stUsrValidate = UsrEncryptStatus(pUser[0].UsrId, true);
                daoUsrInterface.USER_USR_Update(pUser[0].UsrId,
                    pUser[0].UsrFirstName, pUser[0].UsrLastName, pUser[0].UsrEMail,
                    pUser[0].UsrGender, pUser[0].UsrDefinition, stUsrValidate);

                return pUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar actualizar un Usuario. " +
                    "Controle que la conexión al servidor es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Válida la imagen a insertar para que tenga la misma altura que todas las
        /// imágenes existentes.
        /// </summary>
        /// <param name="pPicture">Picture in a byte array</param>
        /// <returns>Picture in a byte array</returns>
        private byte[] ValidateImage(byte[] pPicture)
        {
            // Any image taller than 80 pixels is scaled down to height 80 with its aspect ratio
            // kept; every image, scaled or not, is re-encoded as PNG. Input bytes that are not a
            // readable image make Image.FromStream throw before the try block.
            System.IO.MemoryStream stream = new MemoryStream(pPicture);
            Image thumbNail = Image.FromStream(stream);

            Graphics gpThumbNail = Graphics.FromImage(thumbNail);
            MemoryStream mstreamToSave;
            if (thumbNail.Height > 80)
            {
                Int32 intHeight = 80;
                // The width is 8000 × width ÷ height ÷ 100 in integer arithmetic, which is width ×
                // 80 ÷ height truncated, with a floor of 1. A 400×200 image gives 8000 × 400 =
                // 3,200,000, ÷ 200 = 16000, ÷ 100 = 160, so the result is 160×80; a 1×1000 image
                // would give 0 and is raised to 1.
                Int32 intWidth = Math.Max(1, (8000 * thumbNail.Width / thumbNail.Height) / 100);

                gpThumbNail.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // GetThumbnailImage returns a new image of the computed size; it replaces
                // thumbNail and is the image saved and disposed below.
                thumbNail = thumbNail.GetThumbnailImage(intWidth, intHeight, null,
                    System.IntPtr.Zero);
            }

            try
            {
                mstreamToSave = new MemoryStream();
                // The image is saved as PNG into a fresh stream, and ToArray copies the bytes out
                // before anything is disposed.
                thumbNail.Save(mstreamToSave, ImageFormat.Png);
                return mstreamToSave.ToArray();
            }
            catch
            {
                throw;
            }
            finally
            {
                mstreamToSave = null;
                // Disposal happens in finally, after the bytes were copied, so the returned array
                // stays valid.
                thumbNail.Dispose();
                gpThumbNail.Dispose();
            }
        }

        /// <summary>
        /// Update a picture user and the definition
        /// </summary>
        /// <param name="pUser"></param>
        /// <returns>User with definition and picture</returns>
        public EntityUser.Users UsrUpdatePicture(EntityUser.Users pUser)
        {
            try
            {
                DataService daoUsrInterface = new DataService();

                XmlDocument docXml = new XmlDocument();

                // A zero-length picture clears it: the picture becomes null, SetUsrXmlNodePicture
                // then empties the Picture element, and the picture column update receives null. A
                // null UsrPicture fails on Length before any write.
                if (pUser[0].UsrPicture.Length != 0)
                {
                    pUser[0].UsrPicture = ValidateImage(pUser[0].UsrPicture);
                }
                else
                {
                    pUser[0].UsrPicture = null;
                }

                docXml.LoadXml(System.Text.Encoding.Unicode.GetString(pUser[0].UsrDefinition));
                XmlNode xmlUsrDefinition = docXml.DocumentElement;
                // The picture is kept twice: as base64 CDATA inside the definition XML and in its
                // own column written below.
                SetUsrXmlNodePicture(ref xmlUsrDefinition, pUser[0].UsrPicture);
                pUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml);
                // UsrUpdateDefinition logs and wraps its own failures, so an error there reaches
                // the catch below and is logged and wrapped a second time.
                UsrUpdateDefinition(pUser);
                // The definition write and the picture column write are separate calls with no
                // shared TransactionScope.
                daoUsrInterface.USER_USR_Update(pUser[0].UsrId, pUser[0].UsrPicture);
                return pUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar actualizar la " +
                    "imagen de un Usuario. Controle que la conexión al servidor " +
                    "es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Check the login properties of a user.
        /// </summary>
        /// <param name="pUsrId">User ID. </param>
        /// <param name="pNewPass">--> Password itself, them, to check 
        /// the LOGIN/USER).</param>
        public string UsrValidatePassword(string pUsrId, string pNewPass)
        {
            string stMessage;
            bool blnCanSetPwd;
            int intAccountValidateUser;
            // Objeto para llamado a componentes COM UsrInterface
            ComApplication objAccount = new ComApplication("UsrInterfaceCOM.Account");
            // Objeto para llamado a componentes COM UsrInterface
            ComApplication objUsrInterfaceCOM = new ComApplication("UsrInterfaceCOM.Engine");
            try
            {
                stMessage = String.Empty;
                intAccountValidateUser = 0;
                blnCanSetPwd = true;

                XmlDocument xmlNodeUsrResult = null;

                // AccountValidateUser receives the id, the new password and true; its text reply
                // is parsed as an int, and an unparsable reply counts as 0, which leads to the
                // history check below.
                object[] parameters = { pUsrId, pNewPass, true};
                if (!Int32.TryParse(objAccount.InvokeString("AccountValidateUser", parameters),
                    out intAccountValidateUser))
                {
                    intAccountValidateUser = 0;
                }

                // Code 0 runs the password-history check; codes 1 to 7 map to fixed messages; any
                // other code leaves the message empty, the same result as a password that may be
                // set.
                if (intAccountValidateUser == 0)
                {
                    xmlNodeUsrResult = new XmlDocument();
                    // UsrValidateEditPwd returns an MSXML node. Its xml property is read through
                    // reflection as text and loaded into an XmlDocument, so InnerText holds the
                    // error tag, or is empty.
                    object xmlNode = objUsrInterfaceCOM.InvokeObject("UsrValidateEditPwd",
                        pUsrId, pNewPass);
                    xmlNodeUsrResult.LoadXml(xmlNode.GetType().InvokeMember("xml",
                        System.Reflection.BindingFlags.GetProperty, null, xmlNode,
                        null, null).ToString());

                    // An empty text returns "". Non-empty text is matched by substring:
                    // ErrPwdAlreadyExists and ErrPwdEqualCurrent each set a readable message and
                    // clear blnCanSetPwd; any other tag becomes "Error". The second test runs on
                    // the already replaced message, which contains neither tag.
                    stMessage = xmlNodeUsrResult.InnerText;
                    if (stMessage != "")
                    {
                        if (stMessage.IndexOf("ErrPwdAlreadyExists") > -1)
                        {
                            stMessage = "The password can not be equal to the old passwords.";
                            blnCanSetPwd = false;
                        }

                        if (stMessage.IndexOf("ErrPwdEqualCurrent") > -1)
                        {
                            stMessage = "The password can not be equal to the current password.";
                            blnCanSetPwd = false;
                        }

                        if (blnCanSetPwd)
                        {
                            stMessage = "Error";
                        }
                    }
                }
                else
                {
                    switch (intAccountValidateUser)
                    {
                        case 1:
                            stMessage = "1- Cuenta Lockeada";
                            break;
                        case 2:
                            stMessage = "2- Must Change Password";
                            break;
                        case 3:
                            stMessage = "3- Cuenta Vencida";
                            break;
                        case 4:
                            stMessage = "4- Password Invalida";
                            break;
                        case 5:
                            stMessage = "5- No existe la Tabla de Usuarios";
                            break;
                        case 6:
                            stMessage = "6- No existe el Usuario";
                            break;
                        case 7:
                            stMessage = "7- No se pudo leer el Xml de definicion";
                            break;
                    }
                }

                return stMessage;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar validar el " +
                    "password del Usuario. Controle que la conexión al servidor " +
                    "es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                objAccount = null;
                objUsrInterfaceCOM = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Update a password of User in:
        /// - USR_US
        /// </summary>
        /// <param name="pUser">Properties of a User</param>
        /// <param name="pNewPass">new password</param>
        /// <param name="pUsrIdLogin"></param>
        /// <returns>Empty if all is fine or error message</returns>
        public string UsrUpdatePassword(EntityUser.Users pUser, string pNewPass, string pUsrIdLogin)
        {
            ComApplication objUsrInterface = new ComApplication("UsrInterfaceCOM.Engine");
            try
            {
                // The COM UpdatePassword receives the id, the trimmed new password and false, so
                // former passwords are still checked against the history. Its reply is cast to
                // string and returned unchanged.
                object[] parameters = { pUser[0].UsrId, pNewPass.Trim(), false };
                return (string)objUsrInterface.InvokeObject("UpdatePassword", parameters);
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar actualizar el password " +
                            "del Usuario.Controle que la conexión al servidor " +
                            "es correcta\n\rDetalle: " + e.ToString());
            }
            finally
            {
                objUsrInterface = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Retorna listado de organizaciones y unidades operativas.
        /// </summary>
        /// <param name="pUsrId">pUsrId</param>
        /// <returns>string=lista de xml</returns>
        public EntityOrgUoPerf.OrgUoPerf UsrGetAllOrgUoProf(string pUsrId)
        {
            // Calls the full overload with the package id null; the version id also stays null
            // through its default.
            return UsrGetAllOrgUoProf(pUsrId, null);
        }

        /// <summary>
        /// Turns the flat rows of USR_US_GetAllOrgUoProfByUser into an organisation → unit →
        /// profile tree. Rows must arrive grouped by organisation and then unit: a group is closed
        /// only when its key changes from the previous row, so an id that reappears later starts a
        /// second group.
        /// </summary>
        public EntityOrgUoPerf.OrgUoPerf UsrGetAllOrgUoProf(string pUsrId, int? piPngId = null, int? piVersionId = null)
        {
            /* Clases nivel 1*/
            EntityOrgUoPerf.OrgUoPerf objOrgUoPerfCollection;

            /* Clases nivel 2*/
            EntityOrgUoPerf.Organizations objOrganizations;

            /* Clases nivel 3*/
            EntityOrgUoPerf.OperationalUnitsCollection objOperationalUnitsCollection;
            EntityOrgUoPerf.OperationalUnits objOperationalUnits;

            /* Clases nivel 5*/
            EntityOrgUoPerf.ProfilesCollection objProfilesCollection;
            EntityOrgUoPerf.Profiles objProfiles;
            DataTable dtResults;
            try
            {

                DataService daoUsrInterface = new DataService();
                objOrgUoPerfCollection = new EntityOrgUoPerf.OrgUoPerf();

                // The package and version ids are passed through to the data call unchanged.
                dtResults = daoUsrInterface.USR_US_GetAllOrgUoProfByUser(pUsrId, piPngId, piVersionId);
                /* Inicialización de clases de nivel 1*/
                EntityOrgUoPerf.OrganizationsCollection objOrganizationsCollection;

                objOrganizationsCollection = new EntityOrgUoPerf.OrganizationsCollection();
                /* Inicialización de clases de nivel 3*/
                objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();

                /* Inicialización de clases de nivel 5*/
                objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();
                // The stOld* values hold the previous row's keys and descriptions; each group is
                // closed with these values before they are overwritten with the current row's.
                string stOldOrgId = string.Empty;
                string stOldOrgDescription = string.Empty;
                string stOldUoId = string.Empty;
                string stOldUoDescription = string.Empty;
                string stOldOrgUoDescription = string.Empty;

                // Trace for rows (O1,U1,P1), (O1,U1,P2), (O1,U2,P3), (O2,U3,P4): rows 1–2 collect
                // P1 and P2; row 3 closes unit U1 {P1,P2}; row 4 closes U2 {P3} and then
                // organisation O1 {U1,U2}, adds P4, and as the last row closes U3 {P4} and O2
                // {U3}.
                for (int iRow = 0; iRow < dtResults.Rows.Count; iRow++)
                {
                    // Same unit id under a different organisation: the previous unit is closed
                    // here so its profiles are not merged into the new organisation's unit of the
                    // same id. This test and the next exclude each other, so at most one unit
                    // close runs per row.
                    if ((dtResults.Rows[iRow]["UoId"].ToString() == stOldUoId) &&
                        (dtResults.Rows[iRow]["OrgId"].ToString() != stOldOrgId))
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.OrgUoDescription = stOldOrgUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();
                    }

                    // Unit id changed, on any row but the first: the collected profiles become a
                    // unit added to the current organisation's unit list, and a new profile list
                    // starts.
                    if ((dtResults.Rows[iRow]["UoId"].ToString() != stOldUoId) && (iRow != 0))
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.OrgUoDescription = stOldOrgUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();
                    }

                    // Organisation changed, on any row but the first: the unit list gathered so
                    // far becomes the previous organisation. This runs after the unit closes
                    // above, so the old organisation's last unit is already in its list.
                    if ((dtResults.Rows[iRow]["OrgId"].ToString() != stOldOrgId) && (iRow != 0))
                    {
                        objOrganizations = new EntityOrgUoPerf.Organizations();
                        objOrganizations.OrgId = stOldOrgId;
                        objOrganizations.OrgDescription = stOldOrgDescription;
                        objOrganizations.OperationalUnitsCollection = objOperationalUnitsCollection;
                        objOrgUoPerfCollection.Add(objOrganizations);
                        objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();
                    }

                    objProfiles = new EntityOrgUoPerf.Profiles();
                    objProfiles.ProfId = dtResults.Rows[iRow]["ProfId"].ToString();
                    objProfiles.ProfDescription = dtResults.Rows[iRow]["ProfDescription"].ToString();

                    stOldUoId = dtResults.Rows[iRow]["UoId"].ToString();
                    stOldUoDescription = dtResults.Rows[iRow]["UoDescription"].ToString();
                    stOldOrgId = dtResults.Rows[iRow]["OrgId"].ToString();
                    stOldOrgDescription = dtResults.Rows[iRow]["OrgDescription"].ToString();
                    // A DBNull OrgUoDescription is stored as an empty string.
                    stOldOrgUoDescription = dtResults.Rows[iRow]["OrgUoDescription"] != DBNull.Value ? dtResults.Rows[iRow]["OrgUoDescription"].ToString() : string.Empty;

                    objProfilesCollection.Add(objProfiles);

                    // On the last row (Count − iRow == 1) the open unit and organisation are both
                    // closed, so the final group is always emitted. With zero rows the loop never
                    // runs and an empty collection is returned.
                    if ((dtResults.Rows.Count - iRow) == 1)
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.OrgUoDescription = stOldOrgUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();

                        objOrganizations = new EntityOrgUoPerf.Organizations();
                        objOrganizations.OrgId = stOldOrgId.ToString();
                        objOrganizations.OrgDescription = stOldOrgDescription.ToString();
                        objOrganizations.OperationalUnitsCollection = objOperationalUnitsCollection;
                        objOrgUoPerfCollection.Add(objOrganizations);
                        objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();
                    }
                }

                return objOrgUoPerfCollection;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                dtResults = null;
                objOrgUoPerfCollection = null;
                objOrganizations = null;
                objOperationalUnitsCollection = null;
                objOperationalUnits = null;
                objProfilesCollection = null;
                objProfiles = null;
            }
        }

        /// <summary>
        /// Performs the same regrouping as UsrGetAllOrgUoProf, over
        /// USR_US_GetAllOrgUoProfByUserToOneUser with the login user's id passed along. Units built
        /// here carry no OrgUoDescription. The same ordering rule applies: rows must be grouped by
        /// organisation and unit.
        /// </summary>
        public EntityOrgUoPerf.OrgUoPerf UsrGetAllOrgUoProfToOneUser(string pUsrId, string pUsrIdLogin)
        {
            /* Clases nivel 1*/
            EntityOrgUoPerf.OrgUoPerf objOrgUoPerfCollection;

            /* Clases nivel 2*/
            EntityOrgUoPerf.Organizations objOrganizations;

            /* Clases nivel 3*/
            EntityOrgUoPerf.OperationalUnitsCollection objOperationalUnitsCollection;
            EntityOrgUoPerf.OperationalUnits objOperationalUnits;

            /* Clases nivel 5*/
            EntityOrgUoPerf.ProfilesCollection objProfilesCollection;
            EntityOrgUoPerf.Profiles objProfiles;
            DataTable dtResults;
            try
            {

                DataService daoUsrInterface = new DataService();
                objOrgUoPerfCollection = new EntityOrgUoPerf.OrgUoPerf();

                dtResults = daoUsrInterface.USR_US_GetAllOrgUoProfByUserToOneUser(pUsrId,
                    pUsrIdLogin);

                /* Inicialización de clases de nivel 1*/
                EntityOrgUoPerf.OrganizationsCollection objOrganizationsCollection;

                objOrganizationsCollection = new EntityOrgUoPerf.OrganizationsCollection();
                /* Inicialización de clases de nivel 3*/
                objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();

                /* Inicialización de clases de nivel 5*/
                objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();


                string stOldOrgId = string.Empty;
                string stOldOrgDescription = string.Empty;
                string stOldUoId = string.Empty;
                string stOldUoDescription = string.Empty;

                for (int iRow = 0; iRow < dtResults.Rows.Count; iRow++)
                {
                    // Same unit id under a new organisation closes the previous unit, as in
                    // UsrGetAllOrgUoProf.
                    if ((dtResults.Rows[iRow]["UoId"].ToString() == stOldUoId) &&
                        (dtResults.Rows[iRow]["OrgId"].ToString() != stOldOrgId))
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();
                    }

                    if ((dtResults.Rows[iRow]["UoId"].ToString() != stOldUoId) && (iRow != 0))
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();
                    }

                    if ((dtResults.Rows[iRow]["OrgId"].ToString() != stOldOrgId) && (iRow != 0))
                    {
                        objOrganizations = new EntityOrgUoPerf.Organizations();
                        objOrganizations.OrgId = stOldOrgId;
                        objOrganizations.OrgDescription = stOldOrgDescription;
                        objOrganizations.OperationalUnitsCollection = objOperationalUnitsCollection;
                        objOrgUoPerfCollection.Add(objOrganizations);
                        objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();
                    }

                    objProfiles = new EntityOrgUoPerf.Profiles();
                    objProfiles.ProfId = dtResults.Rows[iRow]["ProfId"].ToString();
                    objProfiles.ProfDescription = dtResults.Rows[iRow]["ProfDescription"].ToString();

                    stOldUoId = dtResults.Rows[iRow]["UoId"].ToString();
                    stOldUoDescription = dtResults.Rows[iRow]["UoDescription"].ToString();
                    stOldOrgId = dtResults.Rows[iRow]["OrgId"].ToString();
                    stOldOrgDescription = dtResults.Rows[iRow]["OrgDescription"].ToString();

                    objProfilesCollection.Add(objProfiles);

                    // The last row closes the open unit and organisation; with no rows an empty
                    // collection is returned.
                    if ((dtResults.Rows.Count - iRow) == 1)
                    {
                        objOperationalUnits = new EntityOrgUoPerf.OperationalUnits();
                        objOperationalUnits.UoId = stOldUoId;
                        objOperationalUnits.UoDescription = stOldUoDescription;
                        objOperationalUnits.ProfilesCollection = objProfilesCollection;
                        objOperationalUnitsCollection.Add(objOperationalUnits);
                        objProfilesCollection = new EntityOrgUoPerf.ProfilesCollection();

                        objOrganizations = new EntityOrgUoPerf.Organizations();
                        objOrganizations.OrgId = stOldOrgId.ToString();
                        objOrganizations.OrgDescription = stOldOrgDescription.ToString();
                        objOrganizations.OperationalUnitsCollection = objOperationalUnitsCollection;
                        objOrgUoPerfCollection.Add(objOrganizations);
                        objOperationalUnitsCollection = new EntityOrgUoPerf.OperationalUnitsCollection();
                    }
                }

                return objOrgUoPerfCollection;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                dtResults = null;
                objOrgUoPerfCollection = null;
                objOrganizations = null;
                objOperationalUnitsCollection = null;
                objOperationalUnits = null;
                objProfilesCollection = null;
                objProfiles = null;
            }
        }

        /// <summary>
        /// Obtiene la ó las configuraciones de login por defecto del usuario,
        /// para poder incluirlas en el login.
        /// </summary>
        /// <param name="pUsrId">pUsrId</param>
        /// <returns>IDataReader</returns>
        public System.Data.IDataReader UsrGetLoginDefault(string pUsrId)
        {
            try
            {
                DataService daoUsrInterface = new DataService();

                // The open reader is returned directly, so the caller owns it and must read and
                // dispose it.
                return daoUsrInterface.USR_LD_OrgUoProfGetDefaultByUsrId(pUsrId);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Guarda la configuracion por defecto de login seleccionada por el usuario.
        /// </summary>
        public void UsrSetLoginDefault(string pOrgId, string pUoId, string pProfId, string pUsrId)
        {
            try
            {
                DataService daoUsrInterface = new DataService();

                // The organisation, unit and profile ids are passed to the data call in the same
                // order as the parameters, followed by the user id.
                daoUsrInterface.USR_LD_OrgUoProfSetDefaultByUsrId(pOrgId, pUoId, pProfId, pUsrId);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Obtiene el ó los delegados del usuario pUsrId.
        /// </summary>
        /// <param name="pUsrId">Id de Usuario</param>
        public DataTable UsrGetDelegates(string pUsrId)
        {
            try
            {
                DataService daoUsrInterface = new DataService();

                // The delegate table comes straight from the data call, with no validator
                // filtering, unlike UsrGetNoDelegates.
                return daoUsrInterface.USR_DLG_GetAllDelegatesByUsr(pUsrId);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Obtiene el ó los delegados del usuario pUsrId, todos pero filtrados
        /// por algún filtro utilizado en la ventana de delegados.
        /// </summary>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <param name="pUsrIdFilter"></param>
        /// <param name="pUsrLastNameFilter"></param>
        /// <param name="pUsrFirstNameFilter"></param>
        /// <param name="pUsrGenderFilter"></param>
        /// <param name="pUsrEMailFilter"></param>
        /// <returns>DataTable</returns>
        public DataTable UsrGetDelegatesByWhere(string pUsrId, string pUsrIdFilter,
            string pUsrLastNameFilter, string pUsrFirstNameFilter, string pUsrGenderFilter,
            string pUsrEMailFilter)
        {
            try
            {
                // Each non-empty filter adds a clause of the form column LIKE '%value%', joined by
                // AND, with single quotes doubled. A last-name filter of ab'c alone gives "
                // UsrDefinition.UsrLastName LIKE '%ab''c%' ". Empty or null filters add nothing,
                // so no filters yields an empty string.
                StringBuilder sbWhere = new StringBuilder();

                AddParamLikeToWhere(ref sbWhere, "UsrDelegates.UsrIdDelegate", pUsrIdFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrLastName", pUsrLastNameFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrFirstName", pUsrFirstNameFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrGender", pUsrGenderFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrEMail", pUsrEMailFilter);

                DataService daoUsrInterface = new DataService();
                return daoUsrInterface.USR_DLG_GetAllDelegatesByUsrByWhere(pUsrId, sbWhere.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Obtiene los datos de los usuarios posibles de que sean delegados de
        /// otros Usuarios.
        /// </summary>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <returns>DataTable</returns>
        public DataTable UsrGetNoDelegates(string pUsrId)
        {
            EncodeClass encEncriptador = null;
            DataTable dtDelegados = null;

            try
            {
                DataService daoUsrInterface = new DataService();

                // Candidate rows are checked again against their encrypted UsrValidate: a row is
                // kept only when the decrypted text is the row's own UsrId followed by "1".
                dtDelegados = daoUsrInterface.USR_DLG_GetAllNoDelegatesByUsr(pUsrId);

                if (dtDelegados.Rows.Count > 0)
                {
                    encEncriptador = new EncodeClass();
                    string stUsrDlg;
                    string stValidadorDlgs;
                    string stStatus;

                    foreach (DataRow drDlg in dtDelegados.Rows)
                    {
                        stUsrDlg = drDlg["UsrId"].ToString();
                        stValidadorDlgs = drDlg["UsrValidate"].ToString();
                        stStatus = encEncriptador.Decrypt(ref stValidadorDlgs);
                        // The last character is the status and the rest is the id: "abc1" splits
                        // into "abc" and "1". Unlike the UsrGetAll filters, no "1" is appended
                        // here first, so a decryption that comes back empty makes Substring throw,
                        // and the exception is rethrown.
                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);
                        if (((stVerifyUsrId.Trim() != stUsrDlg.Trim()) ||
                            (stStatus != "1")))
                        {
                            drDlg.Delete();
                        }
                    }
                    // Deleted rows are physically removed by AcceptChanges, so the returned table
                    // holds only the kept rows.
                    dtDelegados.AcceptChanges();
                }

                return dtDelegados;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                encEncriptador = null;
                // Nulling the local in finally does not affect the caller: the return statement
                // has already taken the table reference.
                dtDelegados = null;
            }
        }

        /// <summary>
        /// Obtiene el ó los delegados posibles pUsrId, todos pero filtrados
        /// por algún filtro utilizado en la ventana de delegados.
        /// </summary>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <param name="pUsrIdFilter"></param>
        /// <param name="pUsrLastNameFilter"></param>
        /// <param name="pUsrFirstNameFilter"></param>
        /// <param name="pUsrGenderFilter"></param>
        /// <param name="pUsrEMailFilter"></param>
        /// <returns>DataTable</returns>
        public DataTable UsrGetNoDelegatesByWhere(string pUsrId, string pUsrIdFilter,
            string pUsrLastNameFilter, string pUsrFirstNameFilter, string pUsrGenderFilter,
            string pUsrEMailFilter)
        {
            EncodeClass encEncriptador = null;
            try
            {
                StringBuilder sbWhere = new StringBuilder();

                // Filters as in UsrGetDelegatesByWhere, except that the id filter targets
                // UsrOrgProfUsers.UsrId instead of the delegate column.
                AddParamLikeToWhere(ref sbWhere, "UsrOrgProfUsers.UsrId", pUsrIdFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrLastName", pUsrLastNameFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrFirstName", pUsrFirstNameFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrGender", pUsrGenderFilter);
                AddParamLikeToWhere(ref sbWhere, "UsrDefinition.UsrEMail", pUsrEMailFilter);

                DataService daoUsrInterface = new DataService();
                DataTable dtDelegados = daoUsrInterface.USR_DLG_GetAllNoDelegatesByUsrByWhere(
                    pUsrId, sbWhere.ToString());
                
                // Vuelvo a validar los status del usuario
                if (dtDelegados.Rows.Count > 0)
                {
                    encEncriptador = new EncodeClass();
                    string stUsrDlg;
                    string stValidadorDlgs;
                    string stStatus;

                    // Same validator test as UsrGetNoDelegates: the decrypted text must be the
                    // row's UsrId plus "1", and an empty decryption throws on Substring.
                    foreach (DataRow drDlg in dtDelegados.Rows)
                    {
                        stUsrDlg = drDlg["UsrId"].ToString();
                        stValidadorDlgs = drDlg["UsrValidate"].ToString();
                        stStatus = encEncriptador.Decrypt(ref stValidadorDlgs);
                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);
                        if (((stVerifyUsrId.Trim() != stUsrDlg.Trim()) ||
                            (stStatus != "1")))
                        {
                            drDlg.Delete();
                        }
                    }
                    dtDelegados.AcceptChanges();
                }

                return dtDelegados;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Guarda los delegados asignados al Usuario, tanto en el XML de
        ///  definicion del Usuario
        /// como en la tabla: 
        /// - 	USR_UsrDelegates
        /// </summary>
        /// <param name="pUser">pUser</param>
        /// <param name="pAssignedDelegates">string[]pAssign</param>
        /// <param name="pUnAssignedDelegates">string[]pUnAssign</param>
        public void UsrSetDelegates(EntityUser.Users pUser, string[] pAssignedDelegates,
            string[] pUnAssignedDelegates)
        {
            DataService daoUsrInterface;
            DataTable dtDelegados;
            bool blnAdd = true;
            bool blnUpd = false;
            try
            {
                daoUsrInterface = new DataService();

                dtDelegados = new DataTable();
                // Loads the user's current delegate rows, active or not, and merges the request
                // into them. Assigned ids are reactivated or added, unassigned ids are
                // deactivated, and no row is ever removed.
                dtDelegados.Load(daoUsrInterface.USR_US_GetAllDelegatesByUsr(pUser[0].UsrId));

                foreach (string item in pAssignedDelegates)
                {
                    blnAdd = true;
                    foreach (DataRow dr in dtDelegados.Rows)
                    {
                        // Ids are compared after Trim on both sides. Activo is cast to bool, so a
                        // NULL in that column throws InvalidCastException.
                        if ((dr["UsrIdDelegate"].ToString().Trim() == item.Trim()) &&
                            ((bool)dr["Activo"]))
                        {
                            blnAdd = false;
                        }

                        if ((dr["UsrIdDelegate"].ToString().Trim() == item.Trim()) &&
                            (!(bool)dr["Activo"]))
                        {
                            dr["Activo"] = true;
                            blnAdd = false;
                            blnUpd = true;
                        }
                    }

                    // A new row is added only when no row at all exists for the id. blnUpd records
                    // that a change was made in either list.
                    if (blnAdd)
                    {
                        DataRow drDelegados = dtDelegados.NewRow();
                        drDelegados["UsrId"] = pUser[0].UsrId;
                        drDelegados["UsrIdDelegate"] = item;
                        drDelegados["Activo"] = true;
                        dtDelegados.Rows.Add(drDelegados);
                        blnUpd = true;
                    }
                }

                // Unassignment runs after assignment, so an id that appears in both arrays ends up
                // inactive. A null array for either list throws on foreach before anything is
                // saved.
                foreach (string item in pUnAssignedDelegates)
                {
                    foreach (DataRow dr in dtDelegados.Rows)
                    {
                        if ((dr["UsrIdDelegate"].ToString().Trim() == item.Trim()) &&
                            ((bool)dr["Activo"]))
                        {
                            dr["Activo"] = false;
                            blnUpd = true;
                        }
                    }
                }

                // When nothing changed, neither the definition nor the table is written. Otherwise
                // the definition's delegate list is rebuilt from pAssignedDelegates alone, and
                // then the table is saved; the two writes are separate calls.
                if (blnUpd)
                {
                    UsrDetXmlDelegates(pUser, pAssignedDelegates);
                    daoUsrInterface.USR_DLG_SetDelegatesByUsr(dtDelegados);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                daoUsrInterface = null;
                dtDelegados = null;
            }
        }

        /// <summary>
        /// Borra un delegado tanto en la tabla de delegados como en el XML delegates.
        /// </summary>
        /// <param name="pUsrId">Id de usuario</param>
        public void UsrDeleteDelegate(string pUsrId)
        {
            DataService daoUsrInterface = null;
            try
            {
                daoUsrInterface = new DataService();
                DataTable dtUsrXml = new DataTable();
                byte[] btUsrXml;
                XmlDocument xmlDocUsrDefinition;
                // Each returned row carries the owner's id in column 0 and definition bytes in
                // column 1. Only definitions that actually name pUsrId as a delegate are edited
                // and saved back.
                foreach (DataRow drUsrXml in daoUsrInterface.USR_US_GetAllUsersByDelegate(pUsrId).Rows)
                {
                    xmlDocUsrDefinition = new XmlDocument();
                    btUsrXml = (byte[])drUsrXml[1];
                    xmlDocUsrDefinition.LoadXml(System.Text.Encoding.Unicode.GetString(btUsrXml));

                    if (xmlDocUsrDefinition.SelectSingleNode("UsrDefinition/UsrDelegates" +
                            "/UsrDelegate[UsrId='" + pUsrId + "']") != null)
                    {
                        // RemoveAll clears the first matching UsrDelegate element's children and
                        // attributes but leaves the empty element in place; any further matches
                        // are not touched.
                        xmlDocUsrDefinition.SelectSingleNode("UsrDefinition/UsrDelegates" +
                            "/UsrDelegate[UsrId='" + pUsrId + "']").RemoveAll();
                        // For an XmlDocument, InnerXml is the whole document text; it is
                        // re-encoded as UTF-16 to match how definitions are read.
                        btUsrXml = System.Text.Encoding.Unicode.GetBytes(xmlDocUsrDefinition.InnerXml);
                        daoUsrInterface.USR_US_UpdateDefinition(drUsrXml[0].ToString(), btUsrXml);
                    }
                }
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar eliminar delegados.Detalle: " +
                    e.ToString());
            }
            finally
            {
                daoUsrInterface = null;
            }
        }

        /// <summary>
        /// Get a count all users active in the tables:
        /// - USR_US
        /// </summary>
        /// <returns></returns>
        public Int32 UsrGetAllCount()
        {
            Int32 intCount = 0;
            DataService daoUsrInterface = new DataService();
            try
            {
                // The reader is disposed by using. The first row's Count column is parsed; a
                // result with no rows is treated as an error rather than as zero.
                using (IDataReader dtReader = daoUsrInterface.USER_USR_GetAllCountEx())
                {
                    if (dtReader.Read())
                    {
                        intCount = Int32.Parse(dtReader["Count"].ToString());
                    }
                    else
                    {
                        throw new Exception("El procedimiento almacenado USER_USR_GetAllCountEx no retornó ninguna fila.");
                    }
                }

                return intCount;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar devolver cantidad total " +
                    "de Usuarios Activos.\n\rDetalle: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns a count the delegates and not delegates of a User.
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns></returns>
        public Int32 UsrGetAllCountByUser(string pUsrId)
        {
            Int32 intCount = 0;
            try
            {
                // The count is the number of rows that survive UsrGetAllByUser's validator filter.
                // A failure is logged twice, once inside that method and once here, then wrapped.
                intCount = UsrGetAllByUser(pUsrId).Rows.Count;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar devolver cantidad total " +
                    "de Usuarios Activos.\n\rDetalle: " + e.ToString());
            }
            return intCount;
        }

        /// <summary>
        /// Returns all of users actives in the following tables:
        /// -USR_US
        /// </summary>
        /// <returns></returns>
        public DataTable UsrGetAll()
        {
            DataTable dtUser;
            DataService daoUsrInterface;
            EncodeClass encUsrValidate;
            try
            {
                dtUser = new DataTable();
                daoUsrInterface = new DataService();
                // Loads every user row, then keeps only rows whose decrypted validator equals the
                // row's own UsrId followed by "1".
                dtUser.Load(daoUsrInterface.USR_US_GetAll());

                if (dtUser.Rows.Count > 0)
                {
                    encUsrValidate = new EncodeClass();
                    string stOldUsrId;

                    string stValidadorUsr;
                    string stStatus;

                    foreach (DataRow drUser in dtUser.Rows)
                    {
                        stOldUsrId = string.Empty;
                        stValidadorUsr = string.Empty;
                        stStatus = string.Empty;
                        stOldUsrId = drUser["UsrId"].ToString();
                        stValidadorUsr = drUser["UsrValidate"].ToString();
                        stStatus = encUsrValidate.Decrypt(ref stValidadorUsr);

                        // A decryption ending in neither "1" nor "0" gets "1" appended, so it
                        // counts as enabled when the whole decryption equals the UsrId. "abc"
                        // becomes "abc1" and splits into "abc" and "1"; an empty decryption
                        // becomes "1" and passes only for an empty UsrId.
                        if ((!stStatus.EndsWith("1")) && (!stStatus.EndsWith("0")))
                        {
                            stStatus += "1";
                        }

                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);

                        // Rows whose id part differs from UsrId after Trim, or whose status is not
                        // "1", are marked Deleted.
                        if (((stVerifyUsrId.Trim() != stOldUsrId.Trim()) ||
                            (stStatus != "1")))
                        {
                            drUser.Delete();
                        }
                    }

                    // AcceptChanges removes the Deleted rows, so the returned table holds only the
                    // kept rows, all in Unchanged state.
                    dtUser.AcceptChanges();
                }

                return dtUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                daoUsrInterface = null;
                dtUser = null;
                encUsrValidate = null;
            }
        }

        /// <summary>
        /// Returns all of delegates and not delegates assigned
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns></returns>
        public DataTable UsrGetAllByUser(string pUsrId)
        {
            DataTable dtUser;
            DataService daoUsrInterface;
            EncodeClass encUsrValidate;
            try
            {
                dtUser = new DataTable();
                daoUsrInterface = new DataService();
                // Applies the same validator filter as UsrGetAll to the rows USR_US_GetAllByUser
                // returns for pUsrId.
                dtUser.Load(daoUsrInterface.USR_US_GetAllByUser(pUsrId));

                if (dtUser.Rows.Count > 0)
                {
                    encUsrValidate = new EncodeClass();
                    string stOldUsrId;

                    string stValidadorUsr;
                    string stStatus;

                    foreach (DataRow drUser in dtUser.Rows)
                    {
                        stOldUsrId = string.Empty;
                        stValidadorUsr = string.Empty;
                        stStatus = string.Empty;
                        stOldUsrId = drUser["UsrId"].ToString();
                        stValidadorUsr = drUser["UsrValidate"].ToString();
                        stStatus = encUsrValidate.Decrypt(ref stValidadorUsr);

                        if ((!stStatus.EndsWith("1")) && (!stStatus.EndsWith("0")))
                        {
                            stStatus += "1";
                        }

                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);

                        if (((stVerifyUsrId.Trim() != stOldUsrId.Trim()) ||
                            (stStatus != "1")))
                        {
                            drUser.Delete();
                        }
                    }

                    dtUser.AcceptChanges();
                }

                return dtUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw;
            }
            finally
            {
                daoUsrInterface = null;
                dtUser = null;
                encUsrValidate = null;
            }
        }

        /// <summary>
        /// Returns a count of all users actives in the tables: 
        /// - USR_US filtred
        /// </summary>
        /// <param name="pUsrFirstName"></param>
        /// <param name="pUsrLastName"></param>
        /// <param name="pUsrEMail"></param>
        /// <param name="pUsrGenero"></param>
        /// <returns></returns>
        public Int32 UsrGetAllCountByWhere(string pUsrId, string pUsrFirstName, string pUsrLastName,
            string pUsrEMail, string pUsrGenero)
        {
            Int32 intCount = 0;
            try
            {
                // The count is the number of rows after UsrGetAllByWhere's filter and validator
                // check. Failures there are logged and wrapped, then logged and wrapped again
                // here.
                intCount = UsrGetAllByWhere(pUsrId, pUsrFirstName,
                    pUsrLastName, pUsrEMail, pUsrGenero).Rows.Count;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar traer la cantidad " +
                    "total de Usuarios filtrados.\n\rDetalle: " + e.ToString());
            }

            return intCount;
        }

        /// <summary>
        /// Returns a count of all delegates or not delegates of User.
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <param name="pUsrFirstName"></param>
        /// <param name="pUsrLastName"></param>
        /// <param name="pUsrEMail"></param>
        /// <param name="pUsrGenero"></param>
        /// <param name="pUsrIdLogin">Actual some user.</param>
        /// <returns></returns>
        public Int32 UsrGetAllCountByWhereByUser(string pUsrId, string pUsrFirstName, string pUsrLastName,
            string pUsrEMail, string pUsrGenero, string pUsrIdLogin)
        {
            Int32 intCount = 0;
            try
            {
                // The count is the number of rows after UsrGetAllByWhereByUser's filter and
                // validator check; errors are wrapped twice in the same way.
                intCount = UsrGetAllByWhereByUser(pUsrId, pUsrFirstName,
                    pUsrLastName, pUsrEMail, pUsrGenero, pUsrIdLogin).Rows.Count;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar traer la cantidad " +
                    "total de Usuarios filtrados.\n\rDetalle: " + e.ToString());
            }

            return intCount;
        }

        /// <summary>
        /// Returns all of users actives with filter of:
        /// -USR_US filtered
        /// </summary>
        /// <param name="pUsrFirstName"></param>
        /// <param name="pUsrLastName"></param>
        /// <param name="pUsrEMail"></param>
        /// <param name="pUsrGenero"></param>
        /// <returns></returns>
        public DataTable UsrGetAllByWhere(string pUsrId, string pUsrFirstName, string pUsrLastName,
            string pUsrEMail, string pUsrGenero)
        {
            DataTable dtUser;
            DataService daoUsrInterface;
            // Column names are bracketed and carry no table prefix, unlike UsrGetAllByWhereByUser,
            // so they are matched against the result of USER_USR_GetAllByWhere.
            string stTableUsr = "[UsrId]";
            string stTableUsrFirstName = "[UsrFirstName]";
            string stTableUsrLastName = "[UsrLastName]";
            string stTableUsrEMail = "[UsrEMail]";
            string stTableUsrGenero = "[UsrGender]";

            // Single quotes are doubled before the values are put into the SQL text, so a quote
            // stays a literal character inside the LIKE pattern: a'b becomes a''b.
            if (!string.IsNullOrEmpty(pUsrId)) pUsrId = pUsrId.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrFirstName)) pUsrFirstName = pUsrFirstName.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrLastName)) pUsrLastName = pUsrLastName.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrEMail)) pUsrEMail = pUsrEMail.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrGenero)) pUsrGenero = pUsrGenero.Replace("'", "''");

            StringBuilder sbWhere = new StringBuilder();
            // The first non-empty filter starts the text; each later one is prefixed with " AND ".
            // Empty or null filters are skipped, so no filters at all passes an empty WHERE text.
            if (pUsrId != null && pUsrId != String.Empty)
            {
                sbWhere.Append(" " + stTableUsr + " LIKE '%" + pUsrId + "%' ");
            }

            if (pUsrFirstName != null && pUsrFirstName != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrFirstName + " LIKE '%" + pUsrFirstName + "%' ");
            }

            if (pUsrLastName != null && pUsrLastName != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrLastName + " LIKE '%" + pUsrLastName + "%' ");
            }

            if (pUsrEMail != null && pUsrEMail != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrEMail + " LIKE '%" + pUsrEMail + "%' ");
            }

            if (pUsrGenero != null && pUsrGenero != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                // Gender alone is upper-cased before matching.
                sbWhere.Append(" " + stTableUsrGenero + " LIKE '%" + pUsrGenero.ToUpper() + "%' ");
            }

            EncodeClass encUsrValidate;

            try
            {
                dtUser = new DataTable();
                daoUsrInterface = new DataService();
                // The filtered rows then go through the same validator check as UsrGetAll.
                dtUser.Load(daoUsrInterface.USER_USR_GetAllByWhere(sbWhere.ToString()));

                if (dtUser.Rows.Count > 0)
                {
                    encUsrValidate = new EncodeClass();
                    string stOldUsrId;

                    string stValidadorUsr;
                    string stStatus;

                    foreach (DataRow drUser in dtUser.Rows)
                    {
                        stOldUsrId = string.Empty;
                        stValidadorUsr = string.Empty;
                        stStatus = string.Empty;
                        stOldUsrId = drUser["UsrId"].ToString();
                        stValidadorUsr = drUser["UsrValidate"].ToString();
                        stStatus = encUsrValidate.Decrypt(ref stValidadorUsr);

                        if ((!stStatus.EndsWith("1")) && (!stStatus.EndsWith("0")))
                        {
                            stStatus += "1";
                        }

                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);

                        if (((stVerifyUsrId.Trim() != stOldUsrId.Trim()) ||
                            (stStatus != "1")))
                        {
                            drUser.Delete();
                        }
                    }

                    dtUser.AcceptChanges();
                }

                return dtUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los " +
                    "Usuarios filtradas.\n\rDetalle: " + e.ToString());
            }
            finally
            {
                daoUsrInterface = null;
                dtUser = null;
                sbWhere = null;
                encUsrValidate = null;

                GC.Collect();
            }
        }

        /// <summary>
        /// Retorna listado de los usuarios que no tienen asignado ningún delegado
        /// y que no son delegados ellos mismos. Y que cumplen el filtro recibido.
        /// </summary>
        /// <param name="pUsrId">string pUsrId</param>
        /// <param name="pUsrFirstName">string pUsrFirstName</param>
        /// <param name="pUsrLastName">string pUsrLastName</param>
        /// <param name="pUsrEMail">string pUsrEMail</param>
        /// <param name="pUsrGenero">string pUsrGenero</param>
        /// <returns>DataTable</returns>
        public DataTable UsrGetAllByWhereByUser(string pUsrId, string pUsrFirstName,
            string pUsrLastName, string pUsrEMail, string pUsrGenero, string pUsrIdLogin)
        {
            DataTable dtUser;
            DataService daoUsrInterface;
            // Columns are prefixed with [UsrDefinition], and pUsrIdLogin is passed to the data
            // call next to the WHERE text; the rest mirrors UsrGetAllByWhere.
            string stTableUsr = "[UsrDefinition].[UsrId]";
            string stTableUsrFirstName = "[UsrDefinition].[UsrFirstName]";
            string stTableUsrLastName = "[UsrDefinition].[UsrLastName]";
            string stTableUsrEMail = "[UsrDefinition].[UsrEMail]";
            string stTableUsrGenero = "[UsrDefinition].[UsrGender]";

            if (!string.IsNullOrEmpty(pUsrId)) pUsrId = pUsrId.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrFirstName)) pUsrFirstName = pUsrFirstName.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrLastName)) pUsrLastName = pUsrLastName.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrEMail)) pUsrEMail = pUsrEMail.Replace("'", "''");
            if (!string.IsNullOrEmpty(pUsrGenero)) pUsrGenero = pUsrGenero.Replace("'", "''");

            StringBuilder sbWhere = new StringBuilder();
            if (pUsrId != null && pUsrId != String.Empty)
            {
                sbWhere.Append(" " + stTableUsr + " LIKE '%" + pUsrId + "%' ");
            }

            if (pUsrFirstName != null && pUsrFirstName != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrFirstName + " LIKE '%" + pUsrFirstName + "%' ");
            }

            if (pUsrLastName != null && pUsrLastName != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrLastName + " LIKE '%" + pUsrLastName + "%' ");
            }

            if (pUsrEMail != null && pUsrEMail != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrEMail + " LIKE '%" + pUsrEMail + "%' ");
            }

            if (pUsrGenero != null && pUsrGenero != String.Empty)
            {
                if (sbWhere.ToString() != String.Empty)
                {
                    sbWhere.Append(" AND ");
                }

                sbWhere.Append(" " + stTableUsrGenero + " LIKE '%" + pUsrGenero.ToUpper() + "%' ");
            }

            EncodeClass encUsrValidate;

            try
            {
                dtUser = new DataTable();
                daoUsrInterface = new DataService();
                // The rows that come back pass through the same validator check as UsrGetAll.
                dtUser.Load(daoUsrInterface.USER_USR_GetAllByWhereByUser(
                    sbWhere.ToString(), pUsrIdLogin));

                if (dtUser.Rows.Count > 0)
                {
                    encUsrValidate = new EncodeClass();
                    string stOldUsrId;

                    string stValidadorUsr;
                    string stStatus;

                    foreach (DataRow drUser in dtUser.Rows)
                    {
                        stOldUsrId = string.Empty;
                        stValidadorUsr = string.Empty;
                        stStatus = string.Empty;
                        stOldUsrId = drUser["UsrId"].ToString();
                        stValidadorUsr = drUser["UsrValidate"].ToString();
                        stStatus = encUsrValidate.Decrypt(ref stValidadorUsr);

                        if ((!stStatus.EndsWith("1")) && (!stStatus.EndsWith("0")))
                        {
                            stStatus += "1";
                        }

                        string stVerifyUsrId = stStatus.Substring(0, stStatus.Length - 1);
                        stStatus = stStatus.Remove(0, stStatus.Length - 1);

                        if (((stVerifyUsrId.Trim() != stOldUsrId.Trim()) ||
                            (stStatus != "1")))
                        {
                            drUser.Delete();
                        }
                    }

                    dtUser.AcceptChanges();
                }

                return dtUser;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar traer todos los " +
                    "Usuarios filtradas.\n\rDetalle: " + e.ToString());
            }
            finally
            {
                daoUsrInterface = null;
                dtUser = null;
                sbWhere = null;
                encUsrValidate = null;

                GC.Collect();
            }
        }

        /// <summary>
        /// Get all verticals contents in the licence
        /// </summary>
        /// <returns>Xml of the verticals</returns>
        public EntityVertical.Verticals GetAllVerticals()
        {
            //Objeto para manejar el archivo físico
            XmlDocument docLicence = new XmlDocument();
            // Builds the list of verticals from the licence file: the default suite vertical first
            // when its user service is enabled, then one entry per child of Verticals.
            EntityVertical.Verticals verticals = new EntityVertical.Verticals();
            try
            {

                // The licence file is opened read-only from the Windows system folder; a missing
                // file throws and is wrapped below.
                System.IO.FileStream licenceFile = System.IO.File.Open(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.System) 
                    + "\\SRV4500.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader srLicence = new System.IO.StreamReader(licenceFile);

                string stNodoXml;
                // The root element line is the first line, or the second when the first is an XML
                // declaration. In both branches the whole file text is joined without line breaks.
                string stLicenseFile = srLicence.ReadLine();
                if (stLicenseFile.IndexOf("<?xml") == -1)
                {
                    stNodoXml = stLicenseFile;
                    stLicenseFile = stLicenseFile + srLicence.ReadToEnd();
                }
                else
                {
                    stNodoXml = srLicence.ReadLine();
                    stLicenseFile = stLicenseFile + stNodoXml + srLicence.ReadToEnd();
                }

                // The file and reader are closed before parsing, so the licence file is not held
                // open while the XML is processed.
                licenceFile.Close();
                licenceFile.Dispose();
                srLicence.Close();
                srLicence.Dispose();

                // The root line loses every '<' and gains "</" in front: "<Root>" becomes
                // "</Root>". That closing tag is then searched for to find where the XML ends.
                stNodoXml = stNodoXml.Replace("<", "");
                stNodoXml = "</" + stNodoXml;

                // The index of the closing tag plus its length is the length of the prefix to
                // keep, so any text after the root element's end is dropped before LoadXml.
                int intLenght = stLicenseFile.IndexOf(stNodoXml) + stNodoXml.Length;
                docLicence.LoadXml(stLicenseFile.Substring(0, intLenght));

                // JALREVIK BPM Suite Vertical validation
                if (docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                    "/EnabledCount") != null &&
                    (docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                    "/EnabledCount").InnerText.Trim() != "0"))
                {              
                    EntityVertical.Vertical vertical = new EntityVertical.Vertical();
                    vertical.Id = "JALREVIK BPM Suite";
                    vertical.Description = vertical.Id;
                    verticals.Add(vertical);
                    vertical = null;
                }

                if (docLicence.SelectSingleNode("//Verticals") != null)
                {
                    // Each child of the first Verticals node becomes an entry. Id and Description
                    // stay unset when those children are missing, and UserType is never set in
                    // this method.
                    foreach (XmlNode node in docLicence.SelectSingleNode("//Verticals").ChildNodes)
                    {
                        EntityVertical.Vertical vertical =
                            new EntityVertical.Vertical();
                        if (node.SelectSingleNode("Id") != null)
                        {
                            vertical.Id = node.SelectSingleNode("Id").InnerText.Trim();
                        }
                        if (node.SelectSingleNode("Description") != null)
                        {
                            vertical.Description =
                                node.SelectSingleNode("Description").InnerText.Trim();
                        }
                        verticals.Add(vertical);
                        vertical = null;
                    }
                }

                return verticals;
            }
            catch (Exception e)
            {
                // Failures here are wrapped but not sent to the log queue.
                throw new Exception("Error: problem when try to consult the " +
                    "verticals licenses.\n\rDetail: " + e.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Get all verticals assigned by one user.
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns>Verticals</returns>
        public EntityVertical.Verticals GetAllVerticalsByOneUser(string pUsrId)
        {
            EncodeClass objEncryptor;
            EntityVertical.Verticals verticals =
                new EntityVertical.Verticals();
            EntityVertical.Vertical vertical;
            IDataReader dtUserId;
            DataService daoService = new DataService();
            objEncryptor = new EncodeClass();
            string stUsrId = pUsrId.Trim();

            try
            {
                // Each link row is checked before it is returned: the row's own columns rebuild
                // "verticalId|usrId|typeId", and the row is kept only when that string equals the
                // decrypted Validate value after Trim.
                dtUserId = daoService.VTL_US_GetAllByOneUser(stUsrId);

                while (dtUserId.Read())
                {
                    string stDesencryptedValue = dtUserId["Validate"].ToString();
                    string stConcatenatedValue = dtUserId["VerticalId"].ToString() + "|" + 
                        dtUserId["UsrId"].ToString() + "|" + dtUserId["UsrTypeId"].ToString();
                    string stEncryptedValue = objEncryptor.Decrypt(ref stDesencryptedValue);

                    if (stConcatenatedValue.Trim() == stEncryptedValue.Trim())
                    {
                        vertical = new EntityVertical.Vertical();
                        // Id and Description both take VerticalName, and UserType takes
                        // UsrTypeName, so the result carries names; UsrAdd and
                        // AssignVerticalsByUser turn them back into ids.
                        vertical.Id = dtUserId["VerticalName"].ToString();
                        vertical.Description = vertical.Id;
                        vertical.UserType = dtUserId["UsrTypeName"].ToString();                        
                        verticals.Add(vertical);
                        vertical = null;
                    }
                }

                return verticals;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult the verticals " +
                    "assigned by one user.\n\rDetail: " + e.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Get one vertical ID
        /// </summary>
        /// <param name="pVerticalName">Vertical name</param>
        /// <returns>ID</returns>
        public int GetOneVerticalId(string pVerticalName)
        {
            DataService daoService = new DataService();
            IDataReader dtIdVertical;
            int intId = 0;
            try
            {
                // Every returned row is read and the last Id wins; when no row comes back, 0 is
                // returned. A non-numeric Id throws and is wrapped.
                using (dtIdVertical = daoService.VTL_US_GetOneVerticalId(pVerticalName))
                {
                    while(dtIdVertical.Read()){
                        intId = Int32.Parse(dtIdVertical["Id"].ToString());
                    }
                }

                return intId;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to return the ID of one vertical.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Get all types of users availables for the verticals
        /// </summary>
        /// <returns>String array</returns>
        public string[] GetAllUserTypes()
        {
            List<string> userTypesList = new List<string>();
            DataService daoService = new DataService();

            try
            {
                // Type names are trimmed and kept in reader order.
                using (IDataReader types = daoService.VTL_US_GetAllUserTypes())
                {
                    while(types.Read())
                    {
                        userTypesList.Add(types["Name"].ToString().Trim());
                    }
                }

                return userTypesList.ToArray();
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult all User Types " +
                    "availables for the verticals.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Get one type of user ID
        /// </summary>
        /// <param name="pUserTypeName">Type of user Name</param>
        /// <returns>ID</returns>
        public int GetOneUserTypeId(string pUserTypeName)
        {
            DataService daoService = new DataService();
            IDataReader dtIdUserType;
            int intId = 0;
            try
            {
                // The last returned Id wins, and no row gives 0, the same rule as
                // GetOneVerticalId.
                using (dtIdUserType = daoService.VTL_US_GetOneUserTypeId(pUserTypeName))
                {
                    while (dtIdUserType.Read())
                    {
                        intId = Int32.Parse(dtIdUserType["Id"].ToString());
                    }
                }

                return intId;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to return the ID of one user type.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Get all verticals associated to the profiles assigned by one user.
        /// </summary>
        /// <param name="pUsrId">User ID</param>
        /// <returns></returns>
        public DataTable GetAllProfilesVerticalsByOneUser(string pUsrId)
        {
            DataService daoService = new DataService();
            DataTable dtProfiles = new DataTable();

            try
            {
                // The user id is trimmed; the loaded table is returned without further filtering,
                // and IsPosibleChangeUserType relies on its row order.
                dtProfiles.Load(daoService.VTL_PF_UserVerticalGetAllByUser(pUsrId.Trim()));
                return dtProfiles;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult all " +
                    "verticals-profiles assigned by one user.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Validate user count with the license and data base of new count user
        /// </summary>
        /// <param name="pVerticalName">Vertical name</param>
        /// <returns>TRUE: User count in license and data base are the same. FALSE: otherwise</returns>
        public bool IsValidNewUser(string pVerticalName, string pUserTypeName)
        {
            // Checks whether one more user fits the licence limit for a vertical and user type.
            // The limit is read from the licence file, then matching links whose validators check
            // out are counted in the database.
            EncodeClass objEncryptor;
            XmlDocument docLicence = new XmlDocument();
            System.IO.StreamReader srLicence;
            DataTable dtUsers;
            DataService daoService = new DataService();
            dtUsers = new DataTable();
            string stNodoXml, stLicenseFile;
            string stDesencryptedValue;
            string stVerticalName = pVerticalName.Trim();
            string stUserType;
            // A blank user type means UsrMain. A non-blank one is used as passed inside the XPath
            // and trimmed only in the comparisons below.
            if (pUserTypeName.Trim() == string.Empty)
            {
                stUserType = "UsrMain";
            }
            else
            {
                stUserType = pUserTypeName;
            }
            string stConcatenatedValue;
            string stEncryptedValue;
            int intLenght;
            int intUsrCountLicence = 0;
            int intUsrCountDB = 0;

            try
            {
                // Licence file parsing is the same as in GetAllVerticals: the root line is found,
                // the text is cut after the closing tag, then loaded.
                System.IO.FileStream licenceFile = System.IO.File.Open(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.System)
                    + "\\SRV4500.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                srLicence = new System.IO.StreamReader(licenceFile);
                stLicenseFile = srLicence.ReadLine();
                if (stLicenseFile.IndexOf("<?xml") == -1)
                {
                    stNodoXml = stLicenseFile;
                    stLicenseFile = stLicenseFile + srLicence.ReadToEnd();
                }
                else
                {
                    stNodoXml = srLicence.ReadLine();
                    stLicenseFile = stLicenseFile + stNodoXml + srLicence.ReadToEnd();
                }

                licenceFile.Close();
                licenceFile.Dispose();
                srLicence.Close();
                srLicence.Dispose();

                stNodoXml = stNodoXml.Replace("<", "");
                stNodoXml = "</" + stNodoXml;

                intLenght = stLicenseFile.IndexOf(stNodoXml) + stNodoXml.Length;
                docLicence.LoadXml(stLicenseFile.Substring(0, intLenght));

                // The default vertical's limit is the USR service's EnabledCount; another
                // vertical's limit is the Value of the Condition whose Id is the user type. A
                // missing node leaves the limit at 0, and any database count of 0 or more then
                // returns false.
                if ((stVerticalName == string.Empty) || (stVerticalName.ToUpper() == "JALREVIK") ||
                stVerticalName.ToUpper() == "JALREVIK BPM SUITE")
                {
                    if (docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                        "/EnabledCount") != null)
                    {
                        intUsrCountLicence = Int32.Parse(docLicence.SelectSingleNode("//Service" +
                            "[SvcId='USR']/EnabledCount").InnerText.Trim());
                    }
                }
                else
                {
                    if (docLicence.SelectSingleNode("//Verticals/Vertical[Id='" + stVerticalName +
                        "']/Conditions/Condition[Id='" + stUserType + "']/Value") != null)
                    {
                        intUsrCountLicence = Int32.Parse(docLicence.SelectSingleNode("//Verticals" +
                            "/Vertical[Id='" + stVerticalName + "']/Conditions/Condition" +
                            "[Id='" + stUserType + "']/Value").InnerText.Trim());
                    }
                }
                
                // A limit of -1 returns true at once, without reading the database.
                if (intUsrCountLicence == -1)
                {
                    return true;
                }
                
                dtUsers.Load(daoService.VTL_US_GetAllUsersInVerticals());
                objEncryptor = new EncodeClass();

                // A link counts when its validator matches its columns and its vertical and type
                // names equal the requested ones, ignoring case and surrounding spaces. The
                // trimmed name is compared as passed, so a blank name matches only rows whose
                // VerticalName is blank.
                foreach (DataRow usrRow in dtUsers.Rows)
                {
                    stDesencryptedValue = usrRow["Validate"].ToString();
                    stConcatenatedValue = usrRow["VerticalId"].ToString() + "|" + 
                        usrRow["UsrId"].ToString() + "|" + usrRow["UsrTypeId"].ToString();
                    stEncryptedValue = objEncryptor.Decrypt(ref stDesencryptedValue);

                    if ((stConcatenatedValue.Trim() == stEncryptedValue.Trim()) &&
                        usrRow["VerticalName"].ToString().ToUpper().Trim() ==
                        stVerticalName.ToUpper().Trim() &&
                        usrRow["UsrTypeName"].ToString().ToUpper().Trim() ==
                        stUserType.ToUpper().Trim())
                    {
                        intUsrCountDB++;
                    }
                }

                // The user fits only while the count is below the limit: a limit of 5 with 4
                // matching links returns true, with 5 it returns false.
                if (intUsrCountDB >= intUsrCountLicence)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to validate user count " +
                    "in license and data base.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Validate user count with the license and data base of modificated count user
        /// </summary>
        /// <param name="pVerticalName">Vertical name</param>
        /// <returns>TRUE: User count in license and data base are the same. FALSE: otherwise</returns>
        public bool IsValidNewUser(string pVerticalName, string pUserTypeName, string pUsrId)
        {
            // Works like the two-argument form, except that the link that is exactly this user in
            // this vertical with this type is left out of the count, so re-saving an existing
            // assignment does not count the user against their own seat.
            EncodeClass objEncryptor;
            XmlDocument docLicence = new XmlDocument();
            System.IO.StreamReader srLicence;
            DataTable dtUsers;
            DataService daoService = new DataService();
            dtUsers = new DataTable();
            string stNodoXml, stLicenseFile;
            string stVerticalName = pVerticalName.Trim();
            string stUserType;
            if (pUserTypeName.Trim() == string.Empty)
            {
                stUserType = "UsrMain";
            }
            else
            {
                stUserType = pUserTypeName;
            }
            string stDesencryptedValue;
            string stConcatenatedValue;
            string stEncryptedValue;
            int intLenght;
            int intUsrCountLicence = 0;
            int intUsrCountDB = 0;

            string stUsrId = pUsrId.Trim();
            try
            {
                System.IO.FileStream licenceFile = System.IO.File.Open(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.System)
                    + "\\SRV4500.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                srLicence = new System.IO.StreamReader(licenceFile);
                stLicenseFile = srLicence.ReadLine();
                if (stLicenseFile.IndexOf("<?xml") == -1)
                {
                    stNodoXml = stLicenseFile;
                    stLicenseFile = stLicenseFile + srLicence.ReadToEnd();
                }
                else
                {
                    stNodoXml = srLicence.ReadLine();
                    stLicenseFile = stLicenseFile + stNodoXml + srLicence.ReadToEnd();
                }

                licenceFile.Close();
                licenceFile.Dispose();
                srLicence.Close();
                srLicence.Dispose();

                stNodoXml = stNodoXml.Replace("<", "");
                stNodoXml = "</" + stNodoXml;

                intLenght = stLicenseFile.IndexOf(stNodoXml) + stNodoXml.Length;
                docLicence.LoadXml(stLicenseFile.Substring(0, intLenght));

                // The limit is chosen the same way as in the two-argument form: EnabledCount for
                // the default vertical, the Condition Value otherwise, and 0 when the node is
                // missing.
                if ((stVerticalName == string.Empty) || (stVerticalName.ToUpper() == "JALREVIK") ||
                stVerticalName.ToUpper() == "JALREVIK BPM SUITE")
                {
                    if(docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                        "/EnabledCount") != null){
                            intUsrCountLicence =  Int32.Parse(docLicence.SelectSingleNode("//Service" +
                                "[SvcId='USR']/EnabledCount").InnerText.Trim());
                    }
                }
                else
                {
                    if (docLicence.SelectSingleNode("//Verticals/Vertical[Id='" + stVerticalName +
                        "']/Conditions/Condition[Id='" + stUserType + "']/Value") != null)
                    {
                        intUsrCountLicence = Int32.Parse(docLicence.SelectSingleNode("//Verticals" +
                            "/Vertical[Id='" + stVerticalName + "']/Conditions/Condition" +
                            "[Id='" + stUserType + "']/Value").InnerText.Trim());
                    }
                }

                if (intUsrCountLicence == -1)
                {
                    return true;
                }

                dtUsers.Load(daoService.VTL_US_GetAllUsersInVerticals());
                objEncryptor = new EncodeClass();

                foreach (DataRow usrRow in dtUsers.Rows)
                {
                    // A row is skipped only when vertical name, type name and user id all equal
                    // the requested ones ignoring case and surrounding spaces; every other row
                    // goes on to the validator and name checks.
                    if (usrRow["VerticalName"].ToString().ToUpper().Trim() !=
                        stVerticalName.ToUpper().Trim() ||
                        usrRow["UsrTypeName"].ToString().ToUpper().Trim() !=
                        stUserType.ToUpper().Trim() ||
                        usrRow["UsrId"].ToString().ToUpper().Trim() !=
                        stUsrId.ToUpper().Trim())
                    {
                        stDesencryptedValue = usrRow["Validate"].ToString();
                        stConcatenatedValue = usrRow["VerticalId"].ToString() + "|" +
                            usrRow["UsrId"].ToString() + "|" + usrRow["UsrTypeId"].ToString();
                        stEncryptedValue = objEncryptor.Decrypt(ref stDesencryptedValue);

                        if ((stConcatenatedValue.Trim() == stEncryptedValue.Trim()) &&
                            usrRow["VerticalName"].ToString().ToUpper().Trim() ==
                            stVerticalName.ToUpper().Trim() &&
                            usrRow["UsrTypeName"].ToString().ToUpper().Trim() ==
                            stUserType.ToUpper().Trim())
                        {
                            intUsrCountDB++;
                        }
                    }
                }

                // Same limit rule: the count must stay below the licence value.
                if (intUsrCountDB >= intUsrCountLicence)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to validate user count in " +
                    "license and data base.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Validate if JALREVIK BPM Suite is installed without other vertical
        /// </summary>
        /// <returns>TRUE: JALREVIK BPM Suite is only vertical installed in license.
        /// FALSE: JALREVIK BPM Suite is NOT only vertical installed in license.</returns>
        public bool IsOnlyJalrevikBPMSuiteInstalled()
        {
            // Returns false when the USR service's EnabledCount is "0" or when any child of
            // Verticals has an Id child. A missing EnabledCount element, or a missing Verticals
            // element, never leads to false.
            XmlDocument docLicence = new XmlDocument();

            try
            {
                System.IO.FileStream licenceFile = System.IO.File.Open(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.System)
                    + "\\SRV4500.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.StreamReader srLicence = new System.IO.StreamReader(licenceFile);

                string stNodoXml;
                string stLicenseFile = srLicence.ReadLine();
                if (stLicenseFile.IndexOf("<?xml") == -1)
                {
                    stNodoXml = stLicenseFile;
                    stLicenseFile = stLicenseFile + srLicence.ReadToEnd();
                }
                else
                {
                    stNodoXml = srLicence.ReadLine();
                    stLicenseFile = stLicenseFile + stNodoXml + srLicence.ReadToEnd();
                }

                licenceFile.Close();
                licenceFile.Dispose();
                srLicence.Close();
                srLicence.Dispose();

                stNodoXml = stNodoXml.Replace("<", "");
                stNodoXml = "</" + stNodoXml;

                int intLenght = stLicenseFile.IndexOf(stNodoXml) + stNodoXml.Length;
                docLicence.LoadXml(stLicenseFile.Substring(0, intLenght));

                // JALREVIK BPM Suite Vertical validation
                if (docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                    "/EnabledCount") != null &&
                    (docLicence.SelectSingleNode("//Service[SvcId='USR']" +
                    "/EnabledCount").InnerText.Trim() == "0"))
                {
                    // Only the exact trimmed text "0" counts as disabled; any other value, numeric
                    // or not, passes this test.
                    return false;
                }

                if (docLicence.SelectSingleNode("//Verticals") != null)
                {
                    foreach (XmlNode node in docLicence.SelectSingleNode("//Verticals").ChildNodes)
                    {
                        if (node.SelectSingleNode("Id") != null)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult if JALREVIK BPM Suite " +
                    "is only vertical installed.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Asign a vertical type to the user.
        /// </summary>
        /// <param name="pUsrId">User id: to which it is desired asign vertical type.</param>
        /// <param name="pVerticals">Verticals to assign to the user</param>
        public void AssignVerticalsByUser(string pUsrId, EntityVertical.Verticals pVerticals)
        {
            // Replaces a user's vertical links. Requested verticals are checked against the
            // licence, UsrSecondary entries are checked with IsPosibleChangeUserType, then the
            // existing links are marked Deleted and the new ones are added in the same table,
            // which is saved without a TransactionScope.
            DataService daoService;
            DataTable dtUsrToVerticals;
            DataRow drLink;
            
            ComApplication objUsrInterface = new ComApplication("UsrInterface.Engine");

            daoService = new DataService();
            dtUsrToVerticals = new DataTable();
            string stVerticalName;
            string stUserTypeName;
            string stVerticalId;
            string stUserType;
            string stLink;
            string stValidatorLink;
            string stUsrId = pUsrId.Trim();
            bool blnExist = false;

            try
            {
                // The current links are loaded both to detect existing assignments and to give
                // NewRow the table's columns.
                dtUsrToVerticals.Load(daoService.VTL_US_GetAllVerticalsByUser(stUsrId));
                foreach (EntityVertical.Vertical pVertical in pVerticals)
                {
                    blnExist = false;
                    foreach (DataRow drVert in dtUsrToVerticals.Rows)
                    {
                        // An existing link matches when its vertical id and type id equal the ids
                        // looked up from the requested names; both lookups run again for every
                        // existing row.
                        if (Int32.Parse(drVert["VerticalId"].ToString().Trim()) ==
                            GetOneVerticalId(pVertical.Id) &&
                            Int32.Parse(drVert["UsrType"].ToString().Trim()) ==
                            GetOneUserTypeId(pVertical.UserType))
                        {
                            blnExist = true;
                            break;
                        }
                    }

                    // break leaves the outer loop, so the licence checks stop at the first
                    // requested vertical that is already linked, and verticals later in the list
                    // reach the link rebuild without a licence check.
                    if (blnExist)
                    {
                        break;
                    }

                    if (pVertical.Id.Trim() == "" || pVertical.Id.Trim().ToUpper() == "JALREVIK"
                        || pVertical.Id.Trim().ToUpper() == "JALREVIK BPM SUITE")
                    {
                        // Unlike UsrAdd, only the per-vertical COM check runs here, for the
                        // default vertical as well; a false reply throws before anything is
                        // written.
                        object[] parameters = { pVertical.Id, pVertical.UserType };
                        if (!Boolean.Parse(objUsrInterface.InvokeObject(
                            "LicenceValidateAddVertical", parameters).ToString()))
                        {
                            throw new Exception("You have exceeded the number of " +
                                "active users allowed by your JALREVIK BPM Suite license");
                        }
                    }
                    else
                    {
                        object[] parameters = { pVertical.Id, pVertical.UserType };
                        if (!Boolean.Parse(objUsrInterface.InvokeObject(
                            "LicenceValidateAddVertical", parameters).ToString()))
                        {
                            throw new Exception("You have exceeded the number of " +
                                pVertical.UserType + " allowed by your license of "
                                + pVertical.Id);
                        }
                    }
                }

                foreach (EntityVertical.Vertical item in pVerticals)
                {
                    // Only entries whose UserType is exactly "UsrSecondary", with no Trim and
                    // matching case, go through IsPosibleChangeUserType; a refusal throws before
                    // any link is changed.
                    if (item.UserType == "UsrSecondary")
                    {
                        if (!IsPosibleChangeUserType(pUsrId.Trim(), item.Id.Trim()))
                        {
                            throw new Exception("You can not change the user type. The trimmed " +
                                "users of a vertical must be assigned in a single profile.");
                        }
                    }
                }

                // Every loaded link is marked Deleted, so the saved table carries the removal of
                // all old links along with the new ones.
                foreach (DataRow item in dtUsrToVerticals.Rows)
                {
                    item.Delete();
                }

                // An empty list receives the default vertical with type UsrMain, so the user ends
                // with at least one link; this Add changes the caller's collection.
                if ((pVerticals == null) || (pVerticals.Count < 1))
                {
                    
                    EntityVertical.Vertical pVertical = new EntityVertical.Vertical();
                    pVertical.Id = "JALREVIK BPM Suite";
                    pVertical.Description = pVertical.Id;
                    pVertical.UserType = "UsrMain";
                    pVerticals.Add(pVertical);
                    pVertical = null;
                }

                //Agregar nuevos
                foreach (EntityVertical.Vertical pVertical in pVerticals)
                {
                    stVerticalName = pVertical.Id.Trim();
                    stUserTypeName = pVertical.UserType.Trim();
                    if (stVerticalName == string.Empty || stVerticalName.ToUpper() == "JALREVIK" ||
                        stVerticalName.ToUpper() == "JALREVIK BPM SUITE")
                    {
                        if (stUserTypeName == string.Empty)
                        {
                            stUserTypeName = "UsrMain";
                        }
                    }
                    stVerticalId = GetOneVerticalId(stVerticalName).ToString();
                    stUserType = GetOneUserTypeId(stUserTypeName).ToString();
                    stLink = stVerticalId + "|" + stUsrId + "|" + stUserType;
                    // The link text and validator follow the same "verticalId|usrId|typeId" rule
                    // as UsrAdd. The extra Trim leaves the text the same, since UsrEncryptVertical
                    // already trims.
                    stValidatorLink = UsrEncryptVertical(stLink).Trim();

                    drLink = dtUsrToVerticals.NewRow();
                    drLink["VerticalId"] = stVerticalId;
                    drLink["UsrId"] = stUsrId;
                    drLink["UsrType"] = stUserType;
                    drLink["Validate"] = stValidatorLink;
                    dtUsrToVerticals.Rows.Add(drLink);
                    drLink = null;
                }

                // The single table holds the old rows in Deleted state and the new ones in Added
                // state; how they are applied is left to the data call.
                daoService.VTL_US_AssignUserToVerticals(dtUsrToVerticals);
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to assign verticals by one user.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the database has been modified.
        /// </summary>
        /// <returns>TRUE the database has been modified without using the UsrInterface
        /// methods. FALSE: otherwise.</returns>
        public bool IsDataBaseModificated()
        {
            DataService daoService;

            daoService = new DataService();
            try
            {
                // Returns true at the first link whose validator decrypts to empty, or to text
                // that differs from "verticalId|usrId|typeId" built from the trimmed columns
                // ("3|abc|1" for vertical 3, user abc, type 1). It returns false only when every
                // row matches. The reader is not wrapped in using.
                IDataReader dtVerificaDegradado = daoService.VTL_US_GetAllVerticalUsers();

                while (dtVerificaDegradado.Read())
                {
                    string stVerticalId = dtVerificaDegradado["VerticalId"].ToString().Trim();
                    string stUsrId = dtVerificaDegradado["UsrId"].ToString().Trim();
                    string stUserTypeId = dtVerificaDegradado["UsrType"].ToString().Trim();
                    string stValidate = dtVerificaDegradado["Validate"].ToString().Trim();
                    stValidate = UsrDecryptData(ref stValidate);

                    if (stValidate == string.Empty)
                    {
                        return true;
                    }

                    if ((stVerticalId + "|" +
                        stUsrId + "|" + stUserTypeId).Trim() != stValidate.Trim())
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult if data of verticals " +
                    "and users is correct.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the changing the type of vertical by one user is allowed.
        /// </summary>
        /// <param name="pUsrId">Id of the user</param>
        /// <param name="pVerticalName">Vertical name in which the type will change</param>
        /// <returns>TRUE: is allowed. FALSE: is not allowed.</returns>
        public bool IsPosibleChangeUserType(string pUsrId, string pVerticalName)
        {
            VtlEngine vertical;
            DataTable dtProfiles;
            DataTable dtVerticalProfiles = new DataTable();

            vertical = new VtlEngine();
            dtProfiles = new DataTable();

            try
            {
                // The user's profiles per vertical are compared with the vertical profiles
                // VtlEngine reports for secondary users.
                dtProfiles = GetAllProfilesVerticalsByOneUser(pUsrId);
                dtVerticalProfiles = vertical.GetAllVerticalsProfilesBySecondaryUsers();

                // A user with no profile rows may always change type.
                if (dtProfiles.Rows.Count == 0)
                {
                    return true;
                }

                for (int i = 0; i < dtProfiles.Rows.Count; i++)
                {
                    if (dtProfiles.Rows[i]["VerticalName"].ToString().Trim().ToUpper() ==
                        pVerticalName.ToUpper().Trim())
                    {
                        // Two consecutive rows for the same vertical mean the user holds more than
                        // one profile in it, and the change is refused. This relies on rows for
                        // one vertical being adjacent, and this adjacency comparison uses the raw
                        // names without Trim or case folding.
                        if((i != (dtProfiles.Rows.Count - 1)) &&
                            (dtProfiles.Rows[i]["VerticalName"].ToString() ==
                            dtProfiles.Rows[i + 1]["VerticalName"].ToString()))
                        {
                            return false;
                        }
                        // The change is also refused when a secondary-user profile of this
                        // vertical has a non-empty ProfId that differs, ignoring case, from the
                        // user's profile there.
                        foreach (DataRow drProfileVertical in dtVerticalProfiles.Rows)
                        {
                            if (drProfileVertical["VerticalName"].ToString().Trim() ==
                                dtProfiles.Rows[i]["VerticalName"].ToString().Trim() &&
                                drProfileVertical["ProfId"].ToString().Trim() != string.Empty &&
                                drProfileVertical["ProfId"].ToString().Trim().ToUpper() !=
                                dtProfiles.Rows[i]["ProfId"].ToString().Trim().ToUpper())
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult if change the type by " +
                    "one user is allowed.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the user has assigned users delegates.
        /// </summary>
        /// <param name="pUsrId">Id user</param>
        /// <returns>True: has assigned users delegates. False: no has assigned users
        /// delegates.</returns>
        public bool GetStateUsersDelegatesIsAssigned(string pUsrId)
        {
            try
            {
                DataTable dtUsers = new DataTable();
                DataService daoService = new DataService();
                // Any returned row means true; the row contents are not inspected. The id is
                // passed untrimmed here, while the two sibling checks trim it.
                dtUsers.Load(daoService.USR_UT_ValidateUsersDelegatesAssigned(pUsrId));
                if (dtUsers.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult the state of a Users " +
                    "has assigned Users Delegates.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the user has assigned user to one profile,
        /// </summary>
        /// <param name="pUsrId">Id user</param>
        /// <returns>True: has assigned profiles. False: no has assigned profiles.</returns>
        public bool GetStateUserIsAssignedToProfiles(string pUsrId)
        {
            try
            {
                DataTable dtUsers = new DataTable();
                DataService daoService = new DataService();
                // Any returned row means the user is assigned to at least one profile.
                dtUsers.Load(daoService.USR_UT_ValidateUsersIsAssignedToProfiles(pUsrId.Trim()));
                if (dtUsers.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult the state of a Users " +
                    "has assigned to Profiles.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Check if the user has assigned user to one organization operational 
        /// unit.
        /// </summary>
        /// <param name="pUsrId">Id user</param>
        /// <returns>True: has assigned organization operational unit. False: 
        /// no has assigned organization operational unit.</returns>
        public bool GetStateUserIsAssignedToUos(string pUsrId)
        {
            try
            {
                DataTable dtUsers = new DataTable();
                DataService daoService = new DataService();
                // Any returned row means the user is assigned to at least one operational unit.
                dtUsers.Load(daoService.USR_UT_ValidateUsersIsAssignedToUos(pUsrId.Trim()));
                if (dtUsers.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error: problem when try to consult the state of a Users " +
                    "has assigned to Operational Units.\n\rDetail: " + e.ToString());
            }
        }

        /// <summary>
        /// Desencripta el estado de un Usuario para mostrarlo.
        /// </summary>
        /// <param name="pUsrStateEncrypted">Estado encriptado del usuario.</param>
        private bool UsrGetStateDecrypted(string pUsrStateEncrypted)
        {
            try
            {
                // Only the last character decides the state: a decryption ending in "1" is
                // enabled, anything else is disabled, including an empty string. The id part is
                // not compared in this method.
                string stStatusDecrypted = pUsrStateEncrypted;
                EncodeClass objEncryptor = new EncodeClass();
                stStatusDecrypted = objEncryptor.Decrypt(ref stStatusDecrypted);
                if (stStatusDecrypted.EndsWith("1"))
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar desencriptar el estado " +
                    "de un Usuario.\n\rDetalle: " + e.ToString());
            }
        }

        /// <summary>
        /// Encripta el estado de un Usuario para guardarlo.
        /// </summary>
        /// <param name="pUsrId">Id de Usuario</param>
        /// <param name="pStatus">Estado en el que esta el usuario: activo o inactivo</param>
        /// <returns>Estado encriptado del usuario.</returns>
        private string UsrEncryptStatus(string pUsrId, bool pStatus)
        {
            string stStatusDesencrypted;

            // The status is appended as one digit: ("abc", true) encrypts "abc1" and ("abc",
            // false) encrypts "abc0". UsrGetStateDecrypted and the list filters read that last
            // character back.
            if (pStatus)
            {
                stStatusDesencrypted = pUsrId + "1";
            }
            else
            {
                stStatusDesencrypted = pUsrId + "0";
            }

            try
            {

                EncodeClass objEncryptor = new EncodeClass();
                // Encrypt takes the text by ref; the result is trimmed before it is stored, and
                // readers trim the decrypted text again when comparing.
                return objEncryptor.Encrypt(ref stStatusDesencrypted).Trim();
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar encriptar el estado " +
                    "de un Usuario.\n\rDetalle: " + e.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Encript the relation between a user, profile and vertical type.
        /// </summary>
        /// <param name="pVerticalRelation">Vertical Id/User Id/User Type Id</param>
        private string UsrEncryptVertical(string pVerticalRelation)
        {
            try
            {

                EncodeClass objEncryptor = new EncodeClass();
                // The plaintext is the "verticalId|usrId|typeId" string; the encrypted result is
                // trimmed before it is stored in the link's Validate column.
                return objEncryptor.Encrypt(ref pVerticalRelation).Trim();
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar encriptar datos del usuario " +
                    "con un vertical.\n\rDetalle: " + e.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Decrypt the relation between a user, profile and vertical type.
        /// </summary>
        /// <param name="pVerticalRelation">Vertical Id/User Id/User Type Id encrypted</param>
        private string UsrDecryptData(ref string pVerticalRelation)
        {
            try
            {

                EncodeClass objEncryptor = new EncodeClass();
                // The decrypted text is trimmed, so IsDataBaseModificated compares trimmed strings
                // on both sides.
                return objEncryptor.Decrypt(ref pVerticalRelation).Trim();
            }
            catch (Exception e)
            {
                LogEngine.SendToMessageQueue(LogEntityHelper.Fill(e, "UserManager"));
                throw new Exception("Error: problemas al intentar desencriptar datos del " +
                    "usuario con un vertical.\n\rDetalle: " + e.ToString());
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Actualiza las propiedades generales de un Usuario en su definicion.
        /// </summary>
        /// <param name="pXmlUsrDefinition">Estructura XML del Usuario.</param>
        /// <param name="pUser">Propiedades del Usuario</param>
        private string SetUsrXmlNodeProperties(ref XmlNode pXmlUsrDefinition, EntityUser.Users pUser,
            SetMode SetModeXml)
        {
            // AddUsr uses the rooted path "/UsrProperties", evaluated from the document root;
            // UpdateUsr uses "UsrProperties" relative to the node passed in, which
            // UsrUpdateProperties sets to the definition's root element.
            string stPathUsrDefinition = string.Empty;

            if (SetModeXml == SetMode.AddUsr)
            {
                stPathUsrDefinition = "/UsrProperties";
            }
            else
            {
                stPathUsrDefinition = "UsrProperties";
            }

            // Each field keeps its existing form: when the element's first child is CDATA, the new
            // text goes inside that CDATA; otherwise InnerText replaces all of the element's
            // content. A missing element makes SelectSingleNode return null, and the call throws.
            if ((pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition + "/UsrId").FirstChild != null) &&
                 pXmlUsrDefinition.SelectSingleNode(
                "UsrProperties/UsrId").FirstChild.NodeType == XmlNodeType.CDATA)
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                     "/UsrId").FirstChild.InnerText = pUser[0].UsrId;
            }
            else
            {
                pXmlUsrDefinition.SelectSingleNode(
                    stPathUsrDefinition + "/UsrId").InnerText = pUser[0].UsrId;
            }

            if ((pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/FirstName").FirstChild != null) && pXmlUsrDefinition.SelectSingleNode(
                    "UsrProperties/FirstName").FirstChild.NodeType == XmlNodeType.CDATA)
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/FirstName").FirstChild.InnerText = pUser[0].UsrFirstName;
            }
            else
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/FirstName").InnerText = pUser[0].UsrFirstName;
            }

            if ((pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/LastName").FirstChild != null) && pXmlUsrDefinition.SelectSingleNode(
                    "UsrProperties/LastName").FirstChild.NodeType == XmlNodeType.CDATA)
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/LastName").FirstChild.InnerText = pUser[0].UsrLastName;
            }
            else
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/LastName").InnerText = pUser[0].UsrLastName;
            }

            if ((pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/Gender").FirstChild != null) && pXmlUsrDefinition.SelectSingleNode(
                    "UsrProperties/Gender").FirstChild.NodeType == XmlNodeType.CDATA)
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/Gender").FirstChild.InnerText = pUser[0].UsrGender;
            }
            else
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/Gender").InnerText = pUser[0].UsrGender;
            }

            if ((pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/EMail").FirstChild != null) && pXmlUsrDefinition.SelectSingleNode(
                    "UsrProperties/EMail").FirstChild.NodeType == XmlNodeType.CDATA)
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/EMail").FirstChild.InnerText = pUser[0].UsrEMail;
            }
            else
            {
                pXmlUsrDefinition.SelectSingleNode(stPathUsrDefinition +
                    "/EMail").InnerText = pUser[0].UsrEMail;
            }

            // The node is edited in place through ref, and its XML text is also returned.
            return pXmlUsrDefinition.OuterXml;
        }

        /// <summary>
        /// Actulizar los datos de la cuenta del usuario en su definición.
        /// </summary>
        /// <param name="pXmlUsrDefinition">Xml de definicion del usuario</param>
        /// <param name="pChangeNextLogon">Indica si el Usuario debe cambiar
        /// la contraseña en el siguiente logeo</param>
        /// <param name="pDaysToExpire">Dias de caducidad de la contraseña</param>
        /// <param name="pInvalidsAttemps">Intentos invalidos</param>
        /// <param name="pInvalidsAttempsCount">Cantidad de intentos invalidos</param>
        /// <param name="pPwdLenght">Longitud de la contraseña</param>
        /// <param name="pLocked">Si el usuario esta lockeado</param>
        /// <param name="pExpireDate">Fecha de caducidad de la contraseña</param>
        private string SetUsrXmlNodeAccount(ref XmlNode pXmlUsrDefinition,
            string pChangeNextLogon, string pDaysToExpire, string pInvalidsAttemps,
            string pInvalidsAttempsCount, string pPwdLenght, string pLocked, DateTime pExpireDate)
        {
            try
            {
                // Paths start with /Account and are evaluated from the owning document's root,
                // wherever pXmlUsrDefinition sits in it. Each value goes inside an existing CDATA
                // child or replaces InnerText, as in SetUsrXmlNodeProperties.
                if ((pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode("/Account/ChangeNextLogon").FirstChild.NodeType
                    == XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/ChangeNextLogon").FirstChild.InnerText = pChangeNextLogon;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/ChangeNextLogon").InnerText = pChangeNextLogon;
                }

                if ((pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode(
                    "/Account/DaysToExpire").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/DaysToExpire").FirstChild.InnerText = pDaysToExpire;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode("/Account/DaysToExpire").InnerText = pDaysToExpire;
                }

                if ((pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttemps").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode(
                    "/Account/InvalidsAttemps").FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/InvalidsAttemps").FirstChild.InnerText =
                        pInvalidsAttemps;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/InvalidsAttemps").InnerText = pInvalidsAttemps;
                }

                if ((pXmlUsrDefinition.SelectSingleNode(
                    "/Account/InvalidsAttempsCount").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode("/Account/InvalidsAttempsCount").FirstChild.NodeType
                    == XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/InvalidsAttempsCount").FirstChild.InnerText =
                        pInvalidsAttempsCount;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/InvalidsAttempsCount").InnerText =
                        pInvalidsAttempsCount;
                }

                if ((pXmlUsrDefinition.SelectSingleNode(
                    "/Account/PwdLength").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").FirstChild.NodeType
                    == XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/PwdLength").FirstChild.InnerText = pPwdLenght;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode("/Account/PwdLength").InnerText = pPwdLenght;
                }

                if ((pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild.NodeType == 
                    XmlNodeType.CDATA)
                {
                    pXmlUsrDefinition.SelectSingleNode("/Account/Locked").FirstChild.InnerText = pLocked;
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode("/Account/Locked").InnerText = pLocked;
                }

                // An expire date that is not later than now is replaced by now plus 45 days;
                // UsrAdd passes year 1, so a new account expires 45 days after it is created.
                if (pExpireDate <= DateTime.Now)
                {
                    pExpireDate = DateTime.Now.AddDays(45);
                }

                if ((pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").FirstChild != null) &&
                    pXmlUsrDefinition.SelectSingleNode("/Account/ExpireDate").FirstChild.NodeType ==
                    XmlNodeType.CDATA)
                {
                    // The date is written with DateTime.ToString(), so its format follows the
                    // current culture; UpdatePassword writes dates in the same way.
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/ExpireDate").FirstChild.InnerText =
                        pExpireDate.ToString();
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/Account/ExpireDate").InnerText = pExpireDate.ToString();
                }

                return pXmlUsrDefinition.OuterXml;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problemas al intentar actualizar los" +
                    " datos de una cuenta de Usuario.\n\rDetalle: " + e.ToString());
            }
        }

        /// <summary>
        /// Actualiza los datos de la imagen del Usuario en el xml de definición.
        /// </summary>
        /// <param name="pXmlUsrDefinition">Estructura XML del Usuario.</param>
        /// <param name="pPicture">Imagen del usuario.</param>
        private string SetUsrXmlNodePicture(ref XmlNode pXmlUsrDefinition, byte[] pPicture)
        {
            try
            {
                // With a picture, ContentType is set to image/jpeg and the Picture element is
                // emptied and given one new CDATA child holding base64 of the bytes. With null,
                // only Picture is emptied and ContentType is left as it was.
                if (pPicture != null)
                {

                    if ((pXmlUsrDefinition.SelectSingleNode(
                        "/UsrDefinition/UsrPicture/ContentType").FirstChild != null) &&
                        (pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPicture/" +
                        "ContentType").FirstChild.NodeType == XmlNodeType.CDATA))
                    {
                        pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPicture/" +
                            "ContentType").FirstChild.InnerText = "image/jpeg";
                    }
                    else
                    {
                        pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPicture/" +
                            "ContentType").InnerText = "image/jpeg";
                    }

                    pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPicture" +
                        "/Picture").RemoveAll();
                    // The CDATA section is created by the node's OwnerDocument so it can be
                    // appended directly; emptying Picture first leaves a single payload.
                    pXmlUsrDefinition.SelectSingleNode(
                        "/UsrDefinition/UsrPicture/Picture").AppendChild(
                        pXmlUsrDefinition.OwnerDocument.CreateCDataSection(
                        Convert.ToBase64String(pPicture)));
                }
                else
                {
                    pXmlUsrDefinition.SelectSingleNode(
                        "/UsrDefinition/UsrPicture/Picture").RemoveAll();
                }

                return pXmlUsrDefinition.OuterXml;
            }
            catch (Exception e)
            {
                throw new Exception("Error: problemas al intentar actualizar la imagen " +
                    "de un usuario.\n\rDetalle: " + e.ToString());
            }
        }

        /// <summary>
        /// Genera el parámetro where en base a las parámetros pasados.
        /// </summary>
        /// <param name="pWhere">StringBuilder del where</param>
        /// <param name="pColumnName">Columna en donde aplicar like</param>
        /// <param name="pColumnValue">Valor de la columna en donde aplicar like</param>
        private void AddParamLikeToWhere(ref StringBuilder pWhere, string pColumnName,
            string pColumnValue)
        {
            // Null or empty values add nothing. Quotes are doubled, and the first clause has no
            // AND in front: "ab" alone on column C gives " C LIKE '%ab%' ". The appends reach the
            // caller's builder.
            if (pColumnValue != null && pColumnValue != String.Empty)
            {
                pColumnValue = pColumnValue.Replace("'", "''");

                if (pWhere.ToString() != String.Empty)
                {
                    pWhere.Append(" AND ");
                }

                pWhere.Append(" " + pColumnName + " LIKE '%" + pColumnValue + "%' ");
            }
        }

        /// <summary>
        /// Recorre el xml de definición del usuario y a la sección de delegados le agrega
        /// todos los nuevos delegados.
        /// </summary>
        /// <param name="pUser">Propiedades del Usuario</param>
        /// <param name="pNewDelegates">Nuevos delegados a agregar al XML de
        /// definición del usuario.</param>
        private void UsrDetXmlDelegates(EntityUser.Users pUser, string[] pNewDelegates)
        {
            try
            {
                // Rebuilds UsrDefinition/UsrDelegates from scratch: an existing section is
                // emptied, a missing one is created under UsrDefinition. Then one UsrDelegate per
                // id is appended; ids "a" and "b" give two UsrDelegate elements whose UsrId
                // children hold CDATA "a" and "b".
                XmlDocument xmlDocUsrDelegates = new XmlDocument();
                xmlDocUsrDelegates.LoadXml(System.Text.Encoding.Unicode.GetString(pUser[0].UsrDefinition));
                if (xmlDocUsrDelegates.SelectSingleNode("UsrDefinition/UsrDelegates") != null)
                {
                    xmlDocUsrDelegates.SelectSingleNode("UsrDefinition/UsrDelegates").RemoveAll();
                }
                else
                {
                    XmlNode xmlNode = xmlDocUsrDelegates.CreateNode(XmlNodeType.Element,
                        "UsrDelegates", null);
                    xmlDocUsrDelegates.SelectSingleNode("UsrDefinition").AppendChild(xmlNode);
                }

                foreach (string item in pNewDelegates)
                {
                    XmlNode xmlNodeDelegates = xmlDocUsrDelegates.CreateNode(
                                      XmlNodeType.Element, "UsrDelegate", null);

                    AddNodeElement(ref xmlNodeDelegates, "UsrId", item);

                    xmlDocUsrDelegates.SelectSingleNode(
                        "UsrDefinition/UsrDelegates").AppendChild(xmlNodeDelegates);
                }
                
                // The rebuilt XML replaces pUser[0].UsrDefinition on the caller's object and is
                // saved through UsrUpdateDefinition, which also writes an enabled validator.
                pUser[0].UsrDefinition = System.Text.Encoding.Unicode.GetBytes(
                    xmlDocUsrDelegates.OuterXml);

                // Actualizo el XML con los datos en la tabla
                UsrUpdateDefinition(pUser);

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Agrega un nodo de tipo Element a un XmlNode, con nombre de nodo y contenido
        /// de texto del nodo recibido y con información CDATA.
        /// </summary>
        /// <param name="pXmlNode">XmlNode al que se agrega el nodo.</param>
        /// <param name="pNameNode">Nombre del nodo a agregar.</param>
        /// <param name="pValueNode">Texto del nodo a agregar.</param>
        private void AddNodeElement(ref XmlNode pXmlNode, string pNameNode,
            string pValueNode)
        {
            // The element is created by the target's OwnerDocument, so it belongs to the same
            // document and can be appended without ImportNode; its text goes in as CDATA.
            XmlNode xmlNodeAdding = pXmlNode.OwnerDocument.CreateElement(pNameNode);
            AddNodeCDATA(ref xmlNodeAdding, pValueNode);
            pXmlNode.AppendChild(xmlNodeAdding);
        }

        /// <summary>
        /// Agrega un nodo de tipo CDATA a un XmlNode, con el contenido de texto del nodo 
        /// recibido.
        /// </summary>
        /// <param name="pXmlNode">XmlNode al que se agrega el nodo CDATA.</param>
        /// <param name="pValueNode">Texto del nodo a agregar.</param>
        private void AddNodeCDATA(ref XmlNode pXmlNode, string pValueNode)
        {
            // CDATA keeps characters such as < and & as plain text without entity escaping.
            XmlCDataSection xmlCDataAdding = pXmlNode.OwnerDocument.CreateCDataSection(pValueNode);
            pXmlNode.AppendChild(xmlCDataAdding);
        }

        #region "Login and password (the user manager's COM component, UsrInterface.Engine)"

        /// <summary>
        /// True when the user exists and the password is the stored one (shielded as UsrAdd stores
        /// it); with pbValidateDefaultLogin (the password is checked by Active Directory or the
        /// external login) when the user exists.
        /// </summary>
        public bool LogIn(string pUsrId, string pUsrPwd, object pDomain = null, object pFirstLogin = null,
            bool pbValidateDefaultLogin = false)
        {
            // UsrGetOneUser restores the stored shielded password on the returned object; no user
            // returns false. With pbValidateDefaultLogin true, any existing user passes without a
            // password comparison; otherwise the typed password is shielded and trimmed as in
            // UsrAdd and compared as a string.
            EntityUser.Users oUsers = UsrGetOneUser(pUsrId);
            if (oUsers == null || oUsers.Count == 0)
                return false;
            return pbValidateDefaultLogin || oUsers[0].UsrPwd == ShieldDataEngine.ShieldData(pUsrPwd).Trim();
        }

        /// <summary>
        /// Empty when the password is the user's current one, else the error.
        /// </summary>
        public string ValidateCurrentPassword(string pUsrId, string pUsrPwd)
        {
            // Maps LogIn's result to "" on success or the tag "ErrPwdInvalid", using the plain
            // password check.
            return LogIn(pUsrId, pUsrPwd) ? string.Empty : "ErrPwdInvalid";
        }

        /// <summary>
        /// The errors of a new password: a node holding ErrPwdEqualCurrent (the current one) or
        /// ErrPwdAlreadyExists (one of the former ones), empty when it can be set.
        /// </summary>
        public MSXML2.IXMLDOMNode UsrValidateEditPwd(string pUsrId, string pNewPwd)
        {
            // The error tag goes into the text of an empty root element: check "1" becomes
            // ErrPwdEqualCurrent and "2" ErrPwdAlreadyExists, while "0" and "3" (no such user)
            // both leave it empty. UsrValidatePassword reads this text back.
            XmlDocument xmlResult = new XmlDocument();
            xmlResult.LoadXml("<UsrValidateEditPwd/>");
            string stCheck = UpdatePasswordCheck(pUsrId, pNewPwd, false, null);
            if (stCheck == "1")
                xmlResult.DocumentElement.InnerText = "ErrPwdEqualCurrent";
            else if (stCheck == "2")
                xmlResult.DocumentElement.InnerText = "ErrPwdAlreadyExists";
            // The element is wrapped in an MSXML2 node; UsrValidatePassword reads the wrapper's
            // xml property through reflection.
            return new MSXML2.XMLDOMNode(xmlResult.DocumentElement);
        }

        /// <summary>
        /// Sets the user's password: "0" done, "1" it is the current one, "2" it was used before,
        /// "3" no such user. The former password goes to UsrDefinition/UsrPwds; the account no
        /// longer asks for a change and, with DaysToExpire, expires that many days from now.
        /// pbIgnoreHistory: former passwords may be used again.
        /// </summary>
        public string UpdatePassword(string pUsrId, string pNewPwd, bool pbIgnoreHistory)
        {
            XmlDocument xmlUsrDefinition = new XmlDocument();
            // UpdatePasswordCheck loads the user's stored definition into xmlUsrDefinition, so the
            // history entry and account edits below go into that document.
            string stResult = UpdatePasswordCheck(pUsrId, pNewPwd, pbIgnoreHistory, xmlUsrDefinition);
            if (stResult != "0")
                return stResult;

            DataService daoUsrInterface = new DataService();
            // The user is read again to obtain the current shielded password, which becomes the
            // new history entry.
            EntityUser.Users oUsers = UsrGetOneUser(pUsrId);
            XmlNode xmlPwds = xmlUsrDefinition.SelectSingleNode("/UsrDefinition/UsrPwds");
            if (xmlPwds == null)
                xmlPwds = xmlUsrDefinition.DocumentElement.AppendChild(xmlUsrDefinition.CreateElement("UsrPwds"));
            // Each history entry is a UsrPwd element with a Date set by DateTime.Now.ToString()
            // and a Password holding base64 of the old shielded value's ASCII bytes, the same
            // encoding UpdatePasswordCheck uses when comparing.
            XmlNode xmlPwd = xmlPwds.AppendChild(xmlUsrDefinition.CreateElement("UsrPwd"));
            xmlPwd.AppendChild(xmlUsrDefinition.CreateElement("Date")).InnerText = DateTime.Now.ToString();
            xmlPwd.AppendChild(xmlUsrDefinition.CreateElement("Password")).AppendChild(
                xmlUsrDefinition.CreateCDataSection(Convert.ToBase64String(Encoding.ASCII.GetBytes(oUsers[0].UsrPwd))));

            // ChangeNextLogon and InvalidsAttempsCount are reset to "0"; SetAccountValue creates
            // either element under Account when it is missing.
            SetAccountValue(xmlUsrDefinition, "ChangeNextLogon", "0");
            SetAccountValue(xmlUsrDefinition, "InvalidsAttempsCount", "0");
            XmlNode xmlDays = xmlUsrDefinition.SelectSingleNode("/UsrDefinition/Account/DaysToExpire");
            int intDays;
            // ExpireDate moves only when DaysToExpire parses as a positive int: 30 gives now plus
            // 30 days; 0, a negative value, a missing element or non-numeric text leave the date
            // unchanged.
            if (xmlDays != null && Int32.TryParse(xmlDays.InnerText, out intDays) && intDays > 0)
                SetAccountValue(xmlUsrDefinition, "ExpireDate", DateTime.Now.AddDays(intDays).ToString());

            // The shielded password and the definition are written by two separate calls with no
            // shared TransactionScope.
            daoUsrInterface.USER_USR_UpdatePassword(pUsrId, ShieldDataEngine.ShieldData(pNewPwd).Trim());
            daoUsrInterface.USR_US_UpdateDefinition(pUsrId, Encoding.Unicode.GetBytes(xmlUsrDefinition.OuterXml));
            return "0";
        }

        /// <summary>
        /// Whether the new password can be set (UpdatePassword's codes); loads the user's
        /// definition into pXmlUsrDefinition when given.
        /// </summary>
        private string UpdatePasswordCheck(string pUsrId, string pNewPwd, bool pbIgnoreHistory, XmlDocument pXmlUsrDefinition)
        {
            // Codes are decided in order: "3" for no such user, "1" when the new password shields
            // to the current value, "2" when it matches a history entry (unless history is
            // ignored), and "0" otherwise.
            EntityUser.Users oUsers = UsrGetOneUser(pUsrId);
            if (oUsers == null || oUsers.Count == 0)
                return "3";
            string stNewPwd = ShieldDataEngine.ShieldData(pNewPwd).Trim();
            if (oUsers[0].UsrPwd == stNewPwd)
                return "1";
            // A document passed in is loaded in place, so the caller sees the parsed definition.
            // The "1" and "3" cases return before this load, so for them the caller's document
            // stays empty.
            XmlDocument xmlUsrDefinition = pXmlUsrDefinition ?? new XmlDocument();
            xmlUsrDefinition.LoadXml(Encoding.Unicode.GetString(oUsers[0].UsrDefinition));
            if (!pbIgnoreHistory)
            {
                // The new shielded password is encoded the same way as the stored entries, base64
                // of ASCII bytes, so texts compare directly.
                string stNewPwdBase64 = Convert.ToBase64String(Encoding.ASCII.GetBytes(stNewPwd));
                foreach (XmlNode xmlOld in xmlUsrDefinition.SelectNodes("/UsrDefinition/UsrPwds/UsrPwd/Password"))
                {
                    if (xmlOld.InnerText == stNewPwdBase64)
                        return "2";
                }
            }
            return "0";
        }

        internal static void SetAccountValue(XmlDocument pXmlUsrDefinition, string pName, string pValue)
        {
            // /UsrDefinition/Account must exist, otherwise xmlAccount is null and the call throws
            // NullReferenceException. The value element is created under Account when missing;
            // CDATA content is replaced inside the CDATA, otherwise InnerText is set.
            XmlNode xmlAccount = pXmlUsrDefinition.SelectSingleNode("/UsrDefinition/Account");
            XmlNode xmlValue = xmlAccount.SelectSingleNode(pName) ?? xmlAccount.AppendChild(pXmlUsrDefinition.CreateElement(pName));
            if (xmlValue.FirstChild != null && xmlValue.FirstChild.NodeType == XmlNodeType.CDATA)
                xmlValue.FirstChild.InnerText = pValue;
            else
                xmlValue.InnerText = pValue;
        }

        /// <summary>
        /// The licence's count of users: the suite's licence is not held here, so no user is
        /// allowed.
        /// </summary>
        public bool LicenceValidateAdd()
        {
            return false;
        }

        /// <summary>
        /// The licence's count of users of a vertical: not held here, so none is allowed.
        /// </summary>
        public bool LicenceValidateAddVertical(string pVerticalId, string pUserType)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Chooses the path form in SetUsrXmlNodeProperties: AddUsr gives the rooted
        /// "/UsrProperties", UpdateUsr the relative "UsrProperties".
        /// </summary>
        private enum SetMode
        {
            AddUsr = 0,
            UpdateUsr = 1
        }
    }

    /// <summary>
    /// The same component under the ProgID 105 also creates it by.
    /// </summary>
    [ProgId("UsrInterfaceCOM.Engine")]
    public class EngineCOM : Engine
    {
    }
}
