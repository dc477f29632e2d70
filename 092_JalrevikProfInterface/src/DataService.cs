using System;
using System.Collections.Generic;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.ProfInterface
{
    /// <summary>
    /// Thin wrapper over the profile stored procedures. Every public method rethrows failures as a
    /// plain Exception whose message embeds the inner ToString(), so callers can only catch
    /// Exception and the original exception type is lost.
    /// </summary>
    internal class DataService
    {
        #region propiedades
        private string strCnn;
        private string StrCnn
        {
            get
            {
                return strCnn;
            }
            set
            {
                strCnn = value;
            }
        }
        #endregion

        #region Constructor

         /// <summary>
         /// The connection string is resolved once per instance. Any failure to reach the COM
         /// component surfaces here, so constructing this class can throw.
         /// </summary>
         public DataService()
        {
            strCnn=BuildCnnString();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Read the connection string data base
        /// </summary>
        /// <returns>String with connection string to Database</returns>
        private string BuildCnnString()
        {
            object oDB;
            object[] args;
            const string _Provider = "Provider";
            const string _Semicolon = ";";
            int iPosicionProvider = 0;
            int iPosicionStrPuntoYComa = 0;

            args = new object[1];
            args[0] = "DigitalGate";
            try
            {
                // Needs the COM component registered as "JalrevikCnnManager.Engine" on the
                // machine; any failure creating or calling it lands in the catch below.
                oDB = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");

                //Obtains connection string
                string MiCnnString = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)oDB).InvokeString("GetCnnString", args);

                //deletes provider 
                iPosicionProvider = MiCnnString.IndexOf(_Provider);
                // No Provider keyword means the string is already usable by SqlClient and is
                // returned unchanged. The search is case-sensitive, so a lowercase "provider" is
                // not stripped.
                if (iPosicionProvider < 0)
                {
                    return MiCnnString;
                }
                // The search starts at the keyword, so only the semicolon that ends the Provider
                // entry is found, never an earlier one.
                iPosicionStrPuntoYComa = MiCnnString.IndexOf(_Semicolon, iPosicionProvider);
                if (iPosicionStrPuntoYComa < 0)
                {
                    // Provider is the last entry with no trailing semicolon, so everything from
                    // the keyword to the end is cut. For example, "Data
                    // Source=x;Provider=SQLOLEDB" becomes "Data Source=x;".
                    return MiCnnString.Remove(iPosicionProvider);
                }
                // The Provider entry and its semicolon are removed because SqlConnection rejects
                // the Provider keyword. For "Provider=SQLOLEDB;Data Source=x", the keyword is at 0
                // and the semicolon at 16, so 17 characters go and "Data Source=x" is left.
                return MiCnnString.Remove(iPosicionProvider, (iPosicionStrPuntoYComa - iPosicionProvider) + 1); 
            }
            catch (Exception ex)
            {
                // The inner exception is only kept as text in the message. It is not attached as
                // InnerException.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datos.\n\rDetalle: " + ex.ToString());
            }
            finally
            {
                args = null;
            }
        }
        
        #endregion
        #region SP's public methods

        /// <summary>
        /// Insert data of a new Profile
        /// </summary>
        /// <param name="pProfId">Id of Profile </param>
        /// <param name="pProfDescription">Description of Profile</param>
        /// <param name="pProfDefinition">Free definition of Pofile</param>
        /// <param name="pProfParent">Profile parent of the new Profile</param>
        /// <param name="pProfIsPosition">Define if the profile is a position</param>
        /// <param name="pActivo">State actived</param>
        public void USR_PF_Add(string pProfId, string pProfDescription, byte[] pProfDefinition,
                                        string pProfParent, int pProfIsPosition, bool pActivo)
        {
            try
            {
                // No parameter names are given, so the order of this array is what ties each value
                // to a procedure parameter. Keep it in step with the procedure.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_Add",
                                              new object[] { pProfId, pProfDescription, pProfDefinition,
                                                                pProfParent, pProfIsPosition, pActivo});
            }
            catch (SqlException errsql)
            {
                // 2627 is the SQL Server error number for a primary key or unique constraint
                // violation. Here it means a profile with this id already exists.
                if (errsql.Number == 2627)
                {
                    // User-facing message with no technical detail, unlike the other branches.
                    throw new Exception("Actualmente existe un Perfil con el mismo id, ingrese uno distinto");
                }
                else
                {
                    throw new Exception("Error: problem when try to insert a new Profile.\n\rDetail: " + errsql.ToString());
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the SqlException handler above are not caught here,
                // because a catch block is never re-entered by a sibling catch. Only non-SQL
                // failures reach this one.
                throw new Exception("Error: problem when try to insert a new Profile.\n\rDetail: " + ex.ToString());
            }
        }
        /// <summary>
        /// Update data of a Profile
        /// </summary>
        /// <param name="pProfId">Id of Profile </param>
        /// <param name="pProfDescription">Description of Profile</param>
        /// <param name="pProfDefinition">Free definition of Pofile</param>
        /// <param name="pProfParent">Profile parent of the new Profile</param>
        /// <param name="pProfIsPosition">Define if the profile is a position</param>
        /// <param name="pActivo">State actived</param>
        public void USR_PF_Update(string pProfId, string pProfDescription, byte[] pProfDefinition,
                                        string pProfParent, int pProfIsPosition, bool pActivo)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_Update",
                                              new object[] { pProfId, pProfDescription, pProfDefinition,
                                                                pProfParent, pProfIsPosition, pActivo});
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to update a Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// update the free definition of one Profile
        /// </summary>
        /// <param name="pProfId">Id of the Profile</param>
        /// <param name="pProfDefinition">Free Definition</param>
        public void USR_PF_UpdateDefinition(string pProfId, byte[] pProfDefinition)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_UpdateDefinition",
                                              new object[] { pProfId, pProfDefinition});
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to update the free definition of one Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Delete  to one Profile
        /// </summary>
        /// <param name="pProfId">Id of Profile </param>
        /// <param name="pActivo">State actived</param>
        public void USR_PF_Delete(string pProfId, bool pActivo)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_PF_Delete",
                                              new object[] { pProfId, pActivo});
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to delete a Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Get a data of one Profile
        /// </summary>
        /// <param name="pPrfId">Id of the Profile.</param>
        /// <returns>Row of the table.</returns>
        public DataSet USR_PF_GetOne(string pPrfId)
        {
            try
            {
                // Returns a disconnected DataSet, unlike the other read methods, which hand back
                // readers.
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_PF_GetOne",
                                                     new object[] { pPrfId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return one profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all row with the attribute activo = true
        /// </summary>
        /// <returns>Actives profiles.</returns>
        public IDataReader USR_PF_GetAll()
        {
            try
            {
                // The returned reader is owned by the caller, who should close it when done.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAll");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all actives profiles.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all row with the attribute activo = true
        /// </summary>
        /// <returns>Actives profiles.</returns>
        public IDataReader USR_PF_GetAllRes()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllRes");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all actives profiles (res).\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all row with the attribute activo = true, assigned of one user
        /// </summary>
        /// <returns>Actives profiles.</returns>
        public IDataReader USR_PF_GetAllByUser(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllByUser",
                                                        new object[] { pUsrId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all actives profiles.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all count row of actived Profiles
        /// </summary>
        /// <returns>Actives Profiles.</returns>
        public IDataReader USR_PF_GetAllCount()
        {
            try
            {
                // The count comes back as a reader, not a scalar. The caller reads it from the
                // result set.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllCount");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems to try return count of actives Profiles from data base.\n\rDetail: " + ex.ToString());
            }
        }
        /// <summary>
        /// Select all count row of actived Profiles assigned to one user
        /// </summary>
        /// <returns>Actives Profiles.</returns>
        public IDataReader USR_PF_GetAllCountByUser(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllCountByUser",
                                                        new object[] { pUsrId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems to try return count of actives Profiles from data base.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all row that comply the filter condition
        /// </summary>
        /// <param name="pWhere">Condition sql where. without "where" word.</param>
        /// <returns>Profiles filter.</returns>
        public IDataReader USR_PF_GetAllByWhere(string pWhere)
        {

            try
            {
                // The filter text is passed as a procedure argument, without the "where" word.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllByWhere",
                                                             new object[] { pWhere });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all Profiles by filter.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all row that comply the filter condition
        /// </summary>
        /// <param name="pWhere">Condition sql where. without "where" word.</param>
        /// <param name="pUsrId"> Usr Id. </param>
        /// <returns>Profiles filter.</returns>
        public IDataReader USR_PF_GetAllByWhereByUser(string pWhere, string pUsrId)
        {

            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllByWhereByUser",
                                                             new object[] { pWhere, pUsrId});
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all Profiles by filter.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select the total count of the  filter
        /// </summary>
        /// <param name="pWhere">Condition sql where. without word "where".</param>
        /// <returns>Total count profiles.</returns>
        public IDataReader USR_PF_GetAllCountByWhere(string pWhere)
        {

            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllCountByWhere",
                                                             new object[] { pWhere });
            }
            catch (Exception ex)
            {

                throw new Exception("Error: problems when try to return total count of Profiles by filter.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select the total count of the  filter, for one User
        /// </summary>
        /// <param name="pWhere">Condition sql where. without word "where".</param>
        /// <param name="pUsrId">Define the user to consult the profiles.</param>
        /// <returns>Total count profiles.</returns>
        public IDataReader USR_PF_GetAllCountByWhereByUser(string pWhere, string pUsrId)
        {

            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllCountByWhereByUser",
                                                             new object[] { pWhere, pUsrId });
            }
            catch (Exception ex)
            {

                throw new Exception("Error: problems when try to return total count of Profiles by filter.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Select all the free Profiles to position.
        /// </summary>
        /// <returns>Free Profiles availability to assigned as position</returns>
        public IDataReader USR_PF_GetAllPosition()
        {
            try
            {
                // Runs USR_PF_GetAllEx, so the procedure name differs from the method name.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetAllEx");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when try to return all actives profiles with position.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the state of determine Profile
        /// </summary>
        /// <param name="pProfId">Id of the Profile</param>
        /// <returns>State active</returns>
        public IDataReader USR_PF_GetState(string pProfId)
        {

            try
            {
                // The state comes back as a reader, so the caller reads the value from the result
                // set.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_GetState",
                                                             new object[] { pProfId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the state of a Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns whether one Profile is assigned
        /// </summary>
        /// <param name="pProfId">Id of the Profile</param>
        /// <returns>Is assigned</returns>
        public IDataReader USR_UT_ValidateProfileAssigned(string pProfId)
        {
            try
            {
                // The assignment check comes back as a reader, so the caller reads the result from
                // the result set.
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateProfileAssigned",
                                                             new object[] { pProfId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the state of a Profile is assigned.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return the list of Users assigned by one Default Profile
        /// </summary>
        /// <param name="pProfId">Id of the profile.</param>
        /// <returns>List of Users.</returns>
        public IDataReader USR_PF_UserGetAllByProfDefault(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_UserGetAllByProfDefault",
                                                       new object[] { pProfId});
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problem when try to consult the users assigned by one default profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Return the list of Organizations, OU and the flag with or without of one profile.
        /// </summary>
        /// <param name="pProfId">Profile.</param>
        /// <returns>Organizations and OU and flag.</returns>
        public IDataReader USR_PF_OrgsUosGetAllByProf(string pProfId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_PF_OrgsUosGetAllByProf",
                                                        new object[] { pProfId });
            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation by Profile.\n\rDetail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Update by Profile the Organizations and Operational Units activo/inactivo
        /// </summary>
        /// <param name="pDT">Table with the data of the Organizations-Operational Units locked, etc.</param>
        public void USR_PF_OrgsUosUpdateByProf(DataTable pDT)
        {
            SqlDatabase DBVar;
            DataSet DSVar;
            DbCommand DBCommandAdd, DBCommandUpdate, DBCommandDelete;

            try
            {
                // A new SqlDatabase is built on each call from the already stripped connection
                // string.
                DBVar = new SqlDatabase(StrCnn);

                DBCommandAdd = DBVar.GetStoredProcCommand("USR_PF_OrgsUosAddByProf");
                // Source column names must exist in the caller's table: OrgId, UoId, ProfId,
                // OrgDefault, Activo. DataRowVersion.Current sends the edited values rather than
                // the originals.
                DBVar.AddInParameter(DBCommandAdd, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandAdd, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandAdd, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandAdd, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandAdd, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                // Same column mapping as the add command, so rows marked Modified send the same
                // five values.
                DBCommandUpdate = DBVar.GetStoredProcCommand("USR_PF_OrgsUosUpdateByProf");
                DBVar.AddInParameter(DBCommandUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandUpdate, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandUpdate, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
                DBVar.AddInParameter(DBCommandUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

                DBCommandDelete = DBVar.GetStoredProcCommand("USR_PF_OrgsUosDeleteByProf");

                DSVar = new DataSet();

                // Renames the caller's table. The name must equal the one passed to UpdateDataSet
                // below, or the table is not found.
                pDT.TableName = "UsrOrgUoProf";
                // A DataTable can belong to only one DataSet, so this throws if the caller's table
                // is already in one. After the call the table remains attached to this DataSet.
                DSVar.Tables.Add(pDT);

                // Only rows whose RowState is Added, Modified or Deleted are sent, each to its
                // matching command. A table whose changes were already accepted sends nothing.
                // With UpdateBehavior.Standard, the first failing row stops the update and rows
                // already sent stay applied.
                DBVar.UpdateDataSet(DSVar, "UsrOrgUoProf", DBCommandAdd, DBCommandUpdate, DBCommandDelete, UpdateBehavior.Standard);

            }
            catch (Exception ex)
            {
                throw new Exception("Error: problems when trying to update the Operatinal Units assigned to an Profile.\n\rDetail: " + ex.ToString());
            }
            finally
            {
                DSVar = null;
                pDT = null;
                DBCommandAdd = null;
                DBCommandUpdate = null;
                DBCommandDelete = null;
            }
        }
        #endregion
    }
}
