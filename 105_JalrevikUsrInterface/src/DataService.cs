using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Elrevio.LorneZa.Helpers.Data;
using System.Collections.Generic;

namespace Jalrevik.UsrInterface
{
	internal class DataService {
        private string strCnn;
        private string StrCnn { 
            set { strCnn = value; }
            get { return strCnn; }
        }

		public DataService() {
			strCnn = this.BuildCnnString();
		}

		/// <summary>
		/// Runs once per DataService instance from the constructor. Every StrCnn-based call
		/// afterwards uses this string, so a failure here makes the object impossible to construct.
		/// </summary>
		private string BuildCnnString() {
            #region "codigo original el cual trae la cadena de conexion desde el archivo de Jalrevik.UsrSettings"
            object oCnnManager;
            object[] myParameters;
            string StrProvider = "Provider", StrPuntoComa = ";";
            int IPosProvider = 0, IPuntoComa = 0;
            myParameters = new object[1];
            myParameters[0] = "DigitalGate";
            try
            {
                // Se crea el objeto y se llama al metodo
                // The call fails when the ProgID is not registered. The catch below turns that into the
                // connection-string error.
                oCnnManager = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
                // The COM method takes one argument, the name given in myParameters[0]. ToString
                // throws if the result is null, and that error is also wrapped.
                string strCnn = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)oCnnManager).InvokeString("GetCnnString", myParameters);
                // The match is ordinal and case-sensitive, so "provider=" in lower case is not
                // found.
                IPosProvider = strCnn.IndexOf(StrProvider);
                // The search for ";" starts at the provider position, so the segment removed is
                // the one right after the "Provider" keyword and not an earlier one.
                IPuntoComa = strCnn.IndexOf(StrPuntoComa, IPosProvider);
                // Strips the first "Provider=...;" segment, which SqlClient does not accept.
                // Example: "Provider=SQLOLEDB;Data Source=x;" becomes "Data Source=x;". If
                // "Provider" is absent, IndexOf returns -1 and the IndexOf call on the line above
                // throws ArgumentOutOfRangeException. If the provider is the last segment with no
                // trailing ";", IPuntoComa is -1 and Remove throws. Either way the catch wraps the
                // error.
                return strCnn.Remove(IPosProvider, IPuntoComa - IPosProvider + 1);
            }
            catch (Exception Exp)
            {
                // The whole inner exception text is embedded in the message and is not kept as
                // InnerException, so callers can only match on the message.
                throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde UsrManager.\n\rDetalle: " + Exp.ToString());
            }
            finally
            {
                myParameters = null;
            }
            #endregion
        }

        #region "Insert, Update Y Delete"

        public void USER_USR_Add(string pUsrId, string pUsrPwd, 
						string pUsrFirstName, string pUsrLastName, string pUsrEMail, 
                        string pUsrGender, byte[] pUsrDefinition,
                        string strUsrStateEncripted) 
		{
			
			try
			{
               // The argument order is Gender then EMail, which differs from the method's own
               // parameter order. The values are bound by position, so this order must match the
               // stored procedure and not the signature.
               DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_AddEx",	
                                        pUsrId, pUsrPwd, 
										pUsrFirstName, pUsrLastName, pUsrGender,
										pUsrEMail, pUsrDefinition,
                                        strUsrStateEncripted);
			}
			catch(SqlException SQLexp)
			{
                // 2627 is the SQL Server error number for a primary key or unique constraint
                // violation. Only that case gets the friendly duplicate-id message. Every other
                // SqlException keeps its full details.
                if (SQLexp.Number == 2627)
                {
                    throw new Exception("Actualmente existe un Usuario con el mismo id, ingrese uno distinto");
                }
                else
                {
                    string strError = "Error: problemas al intentar insertar un Usuario.\n\r";
                    strError += "Detalle: " + SQLexp.ToString();

                    throw new Exception(strError);
                }
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar insertar un Usuario.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

		/// <summary>
		/// Se asigna un usuario a multiples organizaciones
		/// </summary>
		/// <param name="pOrgId">Organización</param>
		/// <param name="pUsrId">Id de usuario</param>
        public void USER_USR_SaveOrgUsr(string pOrgId, string pUsrId)
		{
			try
			{
				DataHelper.SPExecuteNonQuery(StrCnn,
					"USR_MSV_SaveOrgUsr", 
					pOrgId, pUsrId
					);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar guardar un nuevo usuario" + Exp.ToString();

				throw new Exception(strError);
			}
		}

		public void USER_USR_Delete(string pUsrId, string pUsrStateEncripted)
		{
            try
			{
				DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_DeleteUsr", pUsrId,  pUsrStateEncripted);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar eliminar un Usuario logicamente.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

        #region "Inclusion logica en Jalrevik.Analyze"

        public void USR_US_DeleteJalrevikAnalyze(string pUsrId, bool pActive)
        {
            try
            {
                // This call targets the EService.JalrevikAnalyze connection and not StrCnn, so it
                // runs outside the database that holds the user row.
                DataHelper.SPExecuteNonQuery(EService.JalrevikAnalyze, "USR_US_DeleteOneUser", pUsrId, pActive);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problems when try to delete a User in JalrevikAnalyze.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #endregion
       
        /// <summary>
        /// Se trae todos los datos de un usuario solo para eliminar logica de Usuarios
        /// </summary>
        public DataSet USR_GetOneUsr(string pUsrId)
        {
            DataSet ds = new DataSet();
            string strError;
            try
            {
                List<Object> parameters = new List<Object>();
                parameters.Add(pUsrId);
                
                // An empty result still returns a DataSet. Whether it contains tables depends on
                // the procedure.
                ds = DataHelper.SPExecuteDataSet(StrCnn, "USR_US_GetOneUsr", parameters.ToArray());

            }
            catch (Exception Exp)
            {
                strError = "Error: problemas al intentar traer todas los datos de un usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();
                throw new Exception(strError);
            }
            return ds;
        }

		/// <summary>
		/// Se actualiza la información del usuario.
		/// </summary>
		/// <param name="pUsrId">Id del usuario a modificar</param>
		/// <param name="pUsrFirstName">Nombre del usuario</param>
		/// <param name="pUsrLastName">Apellido del usuario</param>
		/// <param name="pUsrEMail">e-mail del usuario</param>
		/// <param name="pUsrGender">Género del usuario</param>
		/// <param name="pUsrDefinition">Información del usuario con formato de XML</param>
        /// <param name="pUsrStateEncripted">Estado encryptado</param>
        public void USER_USR_Update(string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrEMail, string pUsrGender,
                                    byte[] pUsrDefinition, string pUsrStateEncripted)
		{
			try
			{
                // Same positional Gender-before-EMail order as in the insert. Keep it aligned with
                // USR_US_UpdateEx.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_UpdateEx", pUsrId,
                                    pUsrFirstName,  pUsrLastName, pUsrGender,
                                    pUsrEMail, pUsrDefinition, pUsrStateEncripted);
			
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar actualizar un Usuario en la base de datos.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

        /// <summary>
        /// Se actualiza la información del campo Definition del usuario.
        /// Definición traida de Acces([LoginConfiguration]).
        /// </summary>
        /// <param name="pUsrId">Id del usuario a modificar</param>
        /// <param name="pUsrDefinition">Información del usuario con formato de XML</param>
        public void USR_US_UpdateDefinition(string pUsrId, byte[] pUsrDefinition)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_UpdateDefinition", pUsrId, 
                                                                pUsrDefinition);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar actualizar el campo Definition de un Usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

		/// <summary>
		/// Se actualiza la imagen del usuario
		/// </summary>
		/// <param name="pUsrId">Id del usuario a modificar</param>
		/// <param name="pUsrPicture">Imagen del usuario</param>
		public void USER_USR_Update(string pUsrId, byte[] pUsrPicture )
		{
			try
			{
				DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_UpdatePicture", pUsrId, pUsrPicture);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar actualizar la imagen del Usuario en la base de datos.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

        /// <summary>
        /// Actualiza la contraseña
        /// </summary>
        /// <param name="pUsrId">Id del usuario a modificar</param>
        /// <param name="pUsrPassword">Contraseña encriptada</param>
        public void USER_USR_UpdatePassword(string pUsrId, string pUsrPassword)
        {
            try
            {
                DataHelper.SPExecuteNonQuery(StrCnn, "USER_USR_UpdatePassword", pUsrId, pUsrPassword);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar actualizar la contraseña de un Usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Cambia lógicamente el Id de un usuario
        /// </summary>
        /// <param name="pUsrId">Id del usuario a modificar</param>
        /// <param name="pUsrPwd">Password</param>
        /// <param name="pUsrFirstName">Nombre del usuario</param>
        /// <param name="pUsrLastName">Apellido del usuario</param>
        /// <param name="pUsrEMail">e-mail del usuario</param>
        /// <param name="pUsrGender">Género del usuario</param>
        /// <param name="pUsrDefinition">Información del usuario con formato de XML</param>
        public void USER_USR_DeleteAndAdd(string pUsrId, string pUsrPwd,
                        string pUsrFirstName, string pUsrLastName, string pUsrEMail,
                        string pUsrGender, byte[] pUsrDefinition, string strUsrStateEncripted)
        {

            try
            {
                // The values are bound positionally in the same Gender-before-EMail order used by
                // USR_US_AddEx.
                DataHelper.SPExecuteNonQuery(StrCnn, "USR_US_DeleteAndAdd", pUsrId, pUsrPwd,
                                        pUsrFirstName, pUsrLastName, pUsrGender,
                                        pUsrEMail, pUsrDefinition, strUsrStateEncripted);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar eliminar un Usuario logicamente.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #endregion

		/// <summary>
		/// Se trae la información de un usuario
		/// </summary>
		/// <param name="pUsrId">Id del usuario. La clave</param>
		/// <returns>Información del usuario</returns>
        public IDataReader USER_USR_GetOneDefinition(string pUsrId)
		{
			try
			{
				// The returned reader keeps its connection open until the caller disposes it.
				// Errors raised while reading happen outside this try block.
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_USR_GetOneDefinition", pUsrId);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer la definicion de un Usuario.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

		///<summary>
		/// Trae todos los OrgUo.Prof_Id asignados a un usuario.
		///</summary>
		/// <param name="pUsrId">Id del usuario. La clave</param>
		/// <param name="piPngId">Id del proceso seleccionado en la lista de procesos</param>
		/// <returns>Información de los procesos asignados a un usuario</returns>
        public DataTable USR_US_GetAllOrgUoProfByUser(string pUsrId, int? piPngId, int? piVersionId)
		{
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                // Null values for the png and version ids are passed through as parameters. How a
                // null is sent depends on DataHelper.
                parameterList.Add(piPngId);
                parameterList.Add(piVersionId);

                return DataHelper.SPExecuteDataSet(
                    StrCnn,
                    "USR_US_GetAllOrgUoProfByUserPngId",
                    parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar traer los datos de Organizacion-UO-Perfi para un usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
		}

        public DataTable USR_US_GetAllOrgUoProfByUserToOneUser(string pUsrId, string pUsrIdLogin )
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                parameterList.Add(pUsrIdLogin);

                return DataHelper.SPExecuteDataSet(
                    StrCnn,
                    "USR_US_GetAllOrgUoProfByUserToOneUser",
                    parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar traer los datos de Organizacion-UO-Perfi para un usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        public void USR_LD_OrgUoProfSetDefaultByUsrId(string pOrgId, string pUoId, string pProfId,
                           string pUsrId)
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pOrgId);
                parameterList.Add(pUoId);
                parameterList.Add(pProfId);
                parameterList.Add(pUsrId);

                DataHelper.SPExecuteNonQuery(StrCnn, "USR_LD_OrgUoProfSetDefaultByUsrId", parameterList.ToArray());
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar setear el login por defecto(Organizacion-UO-Perfil) para un usuario.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }
        public IDataReader USR_LD_OrgUoProfGetDefaultByUsrId(string pUsrId)
		{
			try
			{
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_LD_OrgUoProfGetDefaultByUsrId", parameterList.ToArray());
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener el login por defecto(Organizacion-UO-Perfil) para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }
		}

        public IDataReader USR_US_GetAllDelegatesByUsr(string pUsrId)
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                // This call reads from the EService.Jalrevik connection, while
                // USR_DLG_GetAllDelegatesByUsr below uses StrCnn.
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "USR_US_GetAllDelegatesByUsr", parameterList.ToArray());
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener delegados para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Metodo con el cual se trae todos los usuarios asginados a un usuario delegado.
        /// </summary>
        /// <param name="pUsrIdDelegate">Id del usuario delegado a consultar</param>
        /// <returns>Retorna los usuario asginados a un usuario delegado</returns>
        public DataTable USR_US_GetAllUsersByDelegate(string pUsrIdDelegate) 
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrIdDelegate);
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_US_GetAllUsersByDelegate", parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener los usuario  para un delegado.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }
        }

		/// <summary>
		/// Se traen todos los Usuarios delegados de un usuario
		/// </summary>
		public DataTable USR_DLG_GetAllDelegatesByUsr(string pUsrId)
		{
			try
			{
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_DLG_GetAllDelegatesByUsr", parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener delegados para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }

		}

        public DataTable USR_DLG_GetAllDelegatesByUsrByWhere(string pUsrId,string pWhere)
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                parameterList.Add(pWhere);
                // pWhere is passed to the procedure as a parameter value, so this code does not
                // build any SQL from it.
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_DLG_GetAllDelegatesByUsrByWhere", parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener delegados para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }

        }


		/// <summary>
		/// Se traen todos los Usuarios no delegados de un usuario
		/// </summary>
		public DataTable USR_DLG_GetAllNoDelegatesByUsr(string pUsrId)
		{
			try
			{
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_DLG_GetAllNoDelegatesByUsr", parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener usuarios no delegados para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }

		}

        public DataTable USR_DLG_GetAllNoDelegatesByUsrByWhere(string pUsrId, string pWhere)
        {
            try
            {
                List<Object> parameterList = new List<Object>();
                parameterList.Add(pUsrId);
                parameterList.Add(pWhere);
                return DataHelper.SPExecuteDataSet(StrCnn, "USR_DLG_GetAllNoDelegatesByUsrByWhere", parameterList.ToArray()).Tables[0];
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener usuarios no delegados para un usuario.\n\rDetalle: " + Exp.ToString();
                throw new Exception(strError);
            }

        }

		/// <summary>
		/// Metodo para actualizar la tabla de delegados con los que elija cada usuario.
		/// </summary>
		public void USR_DLG_SetDelegatesByUsr(DataTable pDT)
		{
			DataSet		ds;
			DbCommand	dbCommandIns, dbCommandUpd, dbCommandDel;
            try
            {
                // Se crea el DataBase para poder guardar el DataSet
                SqlDatabase sqlDatabase = new SqlDatabase(StrCnn);


                //Metodo de Inserción
                dbCommandIns = sqlDatabase.GetStoredProcCommand("USR_US_AddDelegateByUsr");
                // Source-column mapping with DataRowVersion.Current: the table must have UsrId,
                // UsrIdDelegate and Activo columns, or the adapter fails for each row.
                sqlDatabase.AddInParameter(dbCommandIns, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandIns, "pUsrIdDelegate", SqlDbType.VarChar, "UsrIdDelegate", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandIns, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);


                //Metodo de Actualización
                dbCommandUpd = sqlDatabase.GetStoredProcCommand("USR_US_UpdateDelegateByUsr");
                sqlDatabase.AddInParameter(dbCommandUpd, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandUpd, "pUsrIdDelegate", SqlDbType.VarChar, "UsrIdDelegate", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandUpd, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);
                

                //Metodo de eliminación
                dbCommandDel = sqlDatabase.GetStoredProcCommand("USR_US_DeleteDelegateByUsr");
                sqlDatabase.AddInParameter(dbCommandDel, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Original);
                sqlDatabase.AddInParameter(dbCommandDel, "pUsrIdDelegate", SqlDbType.VarChar, "UsrIdDelegate", DataRowVersion.Original);
				


                //DataSet y grabado de la info del DataTable
                ds = new DataSet();
                // The caller's table is renamed, and it now belongs to ds. Adding a table that is
                // already in another DataSet throws ArgumentException.
                pDT.TableName = "UsrDelegates";
                ds.Tables.Add(pDT);

                // With UpdateBehavior.Standard, a failure on a row stops the update there. Rows
                // already sent stay committed, because no transaction is opened.
                sqlDatabase.UpdateDataSet(ds, pDT.TableName, dbCommandIns, dbCommandUpd, dbCommandDel, UpdateBehavior.Standard);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problems when trying to update the delegates assigned to an user.\n\rDetail: " + Exp.ToString();
                throw new Exception(strError);
            }
            finally
            {
                ds = null;
                // Setting the parameter to null only clears the local reference. The caller's
                // table keeps its new name and stays attached to ds.
                pDT = null;
                dbCommandIns = null;
                dbCommandUpd = null;
                dbCommandDel = null;
            }
		}

		/// <summary>
		/// Se trae el total de todos Usuarios
		/// </summary>
		public IDataReader USER_USR_GetAllCount()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_USR_GetAllCount");
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer cantidad total de Usuarios.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}


		/// <summary>
		/// Se trae el total de todos Usuarios
		/// </summary>
		public IDataReader USER_USR_GetAllCountEx()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_USR_GetAllCountEx");
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer cantidad total de Usuarios.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

		///<summary>
		/// Se trae el total de Usuarios acorde a where
		///</summary>
		/// <param name="pWhere">Where de tipo string</param>
		/// <returns>Cantidad de registros</returns>
		public IDataReader USER_USR_GetAllCountByWhere(string pWhere)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_USR_GetAllCountByWhere", pWhere);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer la cantidad total de Usuarios filtradas de la base.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}


		///<summary>
		/// Trae todos los registros de todos los Usuarios
		///</summary>
		/// <returns>Registros de tipo IdataReader</returns>
		public IDataReader USR_US_GetAll() 
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_US_GetAllEx");
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer todos los Usuarios.\n\r";
				strError += "Detalle: " + Exp.ToString();

				throw new Exception(strError);
			}
		}

        /// <summary>
        /// Metodo con el cual se trae todos los usuarios conforme al usuario seleccionado.
        /// </summary>
        public IDataReader USR_US_GetAllByUser(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_US_GetAllExByUser", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar traer todos los Usuarios.\n\r";
                strError += "Detalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }


		///<summary>
		/// Trae todos los registros de todos los Usuarios con el where dado	
		///</summary>
		/// <param name="pWhere">Where de tipo string</param>
		/// <returns>Registros de tipo IDataReader</returns>
		public IDataReader USER_USR_GetAllByWhere(string pWhere)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_US_GetAllByWhereEx", pWhere);
			}
			catch(Exception Exp)
			{
				string strError = "Error: problemas al intentar traer todas los Usuarios filtrados de la base.\n\rDetalle: " + Exp.ToString();

				throw new Exception(strError);
			}
        }

        /// <summary>
        /// Trae todos los registros de todos los Usuarios con el where dado ( considerando las verticales habilitadas para el usuario)
        /// </summary>
        /// <param name="pWhere">Where de tipo string</param>
        /// <returns>Registros de tipo IDataReader</returns>
        public IDataReader USER_USR_GetAllByWhereByUser(string pWhere, string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_US_GetAllByWhereExByUser", pWhere,pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar traer todas los Usuarios filtrados de la base.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Se traen el estado del usuario asignado
        /// </summary>
        public IDataReader USER_USR_GetState(string pUsrId) 
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_US_GetState", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar consultar el estado de un Usuario.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Se traen todos los verticales correspondientes a un usuario
        /// </summary>
        public IDataReader VTL_US_GetAllVerticalsByUser(string pUsrId)
        {
            try
            {
                // Vertical data is read through EService.Jalrevik, while the assignment writes in
                // VTL_US_AssignUserToVerticals go through StrCnn.
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetAllVerticalsByUser", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener verticales para un usuario.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Se traen todos los usuarios que se encuentran asignados a verticales.
        /// </summary>
        public IDataReader VTL_US_GetAllVerticalUsers()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetAllVerticalUsers");
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener todos los usuarios asignados a verticales.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }
        /// <summary>
        /// Metodo para traer todos los usuarios asignados a verticales.
        /// </summary>
        public IDataReader VTL_US_GetAllUsersInVerticals()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetAll");
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener todos los usuarios asignados a verticales.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Metodo para traer todos los verticales asignados a un usuario.
        /// </summary>
        public IDataReader VTL_US_GetAllByOneUser(string pUsrId)
        {
            try
            {
                // Trim throws NullReferenceException on a null id, and that error is wrapped as a
                // lookup failure.
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetAllByOneUser", pUsrId.Trim());
            }
            catch (Exception Exp)
            {
                string strError = "Error: problemas al intentar obtener todos verticales asignados a un usuario.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        public IDataReader VTL_US_GetOneVerticalId(string pVerticalName)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetOneVerticalId", pVerticalName);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to return the ID of one vertical.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Uses the same row-state dispatch as USR_DLG_SetDelegatesByUsr, against the vertical-user
        /// procedures.
        /// </summary>
        public void VTL_US_AssignUserToVerticals(DataTable pDT)
        {
            DataSet ds;
            DbCommand dbCommandIns, dbCommandUpd, dbCommandDel;
            try
            {
                SqlDatabase sqlDatabase = new SqlDatabase(StrCnn);

                //Metodo de Inserción
                dbCommandIns = sqlDatabase.GetStoredProcCommand("VTL_US_AddUserToVertical");
                // The table must have VerticalId, UsrId, UsrType and Validate columns. All four
                // are sent as VarChar.
                sqlDatabase.AddInParameter(dbCommandIns, "pVerticalId", SqlDbType.VarChar, "VerticalId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandIns, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandIns, "pUsrType", SqlDbType.VarChar, "UsrType", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandIns, "pValidate", SqlDbType.VarChar, "Validate", DataRowVersion.Current);
               
                               
                //Metodo de Actualización
                dbCommandUpd = sqlDatabase.GetStoredProcCommand("VTL_US_UpdateUserToVertical");
                sqlDatabase.AddInParameter(dbCommandUpd, "pVerticalId", SqlDbType.VarChar, "VerticalId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandUpd, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandUpd, "pUsrType", SqlDbType.VarChar, "UsrType", DataRowVersion.Current);
                sqlDatabase.AddInParameter(dbCommandUpd, "pValidate", SqlDbType.VarChar, "Validate", DataRowVersion.Current);                
               
                //Metodo de eliminación
                dbCommandDel = sqlDatabase.GetStoredProcCommand("VTL_US_DeleteUserToVertical");
                // Deleted rows send only UsrId. The Current version is used even for these rows.
                sqlDatabase.AddInParameter(dbCommandDel, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);

                //DataSet y grabado de la info del DataTable
                ds = new DataSet();
                pDT.TableName = "VtlVerticalUsers";
                ds.Tables.Add(pDT);

                // The table name used here is a literal and must stay equal to the name set on pDT
                // two lines above.
                sqlDatabase.UpdateDataSet(ds, "VtlVerticalUsers", dbCommandIns, dbCommandUpd, dbCommandDel, UpdateBehavior.Standard);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problems when trying to update the users assigned to a vertical.\n\rDetail: " + Exp.ToString();

                throw new Exception(strError);
            }
            finally
            {
                ds = null;
                pDT = null;
                dbCommandIns = null;
                dbCommandUpd = null;
                dbCommandDel = null;

                //Recolección de basura.
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Metodo para eliminar datos de verticales de un usuario dado.
        /// </summary>
        /// <param name="pUsrId">Id del usuario seleccionado</param>
        public void VTL_US_DeleteUserToVertical(string pUsrId)
        {
            try
            {
                // The two deletes run as separate calls with no transaction. If the second call
                // fails, the first has already taken effect.
                DataHelper.SPExecuteNonQuery(EService.Jalrevik, "VTL_US_DeleteUserToVertical", pUsrId.Trim());
                DataHelper.SPExecuteNonQuery(EService.Jalrevik, "VTL_PF_UserVerticalDeleteByUser", pUsrId.Trim());                
            }
            catch (Exception Exp)
            {
                string strError = "Error: problems when trying to delete verticals asigned by one user.\n\rDetail: " + Exp.ToString()  ;

                throw new Exception(strError);
            }
        }

        public IDataReader VTL_US_GetAllUserTypes()
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetAllUserTypes");
            }
            catch (Exception Exp)
            {
                string strError = "Error: problems when try to return all availables User Types for the verticals.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        public IDataReader VTL_US_GetOneUserTypeId(string pUserType)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_US_GetOneUserTypeId", pUserType);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to return the ID of one user type.\n\rDetalle: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        /// <summary>
        /// Metodo para traer todos los verticales-perfiles asignados por un usuario
        /// </summary>
        /// <param name="pUsrId">Id del usuario</param>
        /// <returns>datos de las verticales y perfiles</returns>
        public IDataReader VTL_PF_UserVerticalGetAllByUser(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(EService.Jalrevik, "VTL_PF_UserVerticalGetAllByUser", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to return all Verticals-Profiles assigned by one user.\n\rDetail: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #region "Inclusión 20071204"

        #region "Delegados"

        /// <summary>
        /// Método para consultar si, un usuario tiene asigando usuarios delegados.
        /// </summary>
        /// <param name="pUsrId">Id del usuario</param>
        public IDataReader USR_UT_ValidateUsersDelegatesAssigned(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateUsersDelegatesAssigned", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to consult the state of a Users has assigned Users Delegates.\n\rDetail: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #endregion

        #region "Perfiles"

        /// <summary>
        /// Método para consultar si un usuario tiene asigando Perfiles
        /// </summary>
        /// <param name="pUsrId">Id del usuario</param>
        public IDataReader USR_UT_ValidateUsersIsAssignedToProfiles(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateUsersIsAssignedToProfiles", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to consult the state of a Users has assigned Profiles actives.\n\rDetail: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #endregion

        #region "Unidades Operacionales"

        /// <summary>
        /// Método para consultar si un usuario tiene asigando unidades operacionales.
        /// </summary>
        /// <param name="pUsrId">Id del usuario</param>
        public IDataReader USR_UT_ValidateUsersIsAssignedToUos(string pUsrId)
        {
            try
            {
                return DataHelper.SPExecuteDataReader(StrCnn, "USR_UT_ValidateUsersIsAssignedToUos", pUsrId);
            }
            catch (Exception Exp)
            {
                string strError = "Error: problem when try to consult the state of a Users has assigned Operational Units actives.\n\rDetail: " + Exp.ToString();

                throw new Exception(strError);
            }
        }

        #endregion

        #endregion

    }
}
