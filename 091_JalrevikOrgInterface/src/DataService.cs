/*
 * Runs the organization stored procedures against one connection string, which the constructor
 * obtains from a COM component and strips of its Provider segment. Write methods run non-query
 * procedures. Read methods return open IDataReader objects that Engine loads into DataTables, so
 * whoever calls them owns each reader. USR_PF_OrgsUosUpdateByProf sends a whole DataTable of
 * profile, organization and unit rows back through insert, update and delete procedures. Every
 * method turns a failure into a new Exception whose message embeds the inner exception's full
 * text.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.OrgInterface
{
   /// <summary>
   /// Engine creates a new instance in each of its methods, so the COM lookup in the constructor
   /// runs once per call.
   /// </summary>
   internal class DataService
	{
		/// <summary>
		/// Holds the result of BuildCnnString. Every method uses it except USR_PF_UoGetAllByProf
		/// and USR_UT_ValidateUosAssignedByOrg, which pass EService.ConectionString instead.
		/// </summary>
		private string strCnn;

		#region Properties

		private string StrCnn
		{
			get { return this.strCnn; }
			set { this.strCnn = value; }
		}

		#endregion

		#region Constructors

		public DataService()
		{
			// A failure in BuildCnnString escapes the constructor, so no instance exists without a
			// connection string.
			this.strCnn = BuildCnnString();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Asks the COM engine for a connection string and removes the first segment from
		/// "Provider" through its closing ';'. For example, "Provider=X;Data Source=Y;" gives Start
		/// 0 and End 10. Remove(0, 11) then leaves "Data Source=Y;".
		/// </summary>
		private string BuildCnnString()
		{
			object obj;
			object[] Parameters;
			string strToFind;
			string strEndTag;
			int Start = 0;
			int End = 0;

			strToFind = "Provider";
			strEndTag = ";";

			Parameters = new object[1];
			// The single argument passed to GetCnnString.
			Parameters[0] = "DigitalGate";

			try
			{
				obj = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");

				string CnnString = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)obj).InvokeString("GetCnnString", Parameters);
				// The search is case-sensitive. If "Provider" is absent, Start is -1 and the next
				// IndexOf throws ArgumentOutOfRangeException, which the catch below wraps.
				Start = CnnString.IndexOf(strToFind);
				// If no ';' follows the keyword, End is -1 and the count End - Start + 1 becomes
				// -Start. Remove rejects that negative count unless the keyword is at position 0.
				End = CnnString.IndexOf(strEndTag, Start);

				// The count is End - Start + 1 so that the terminating semicolon is removed along
				// with the segment.
				return CnnString.Remove(Start, End - Start + 1);
			}
			catch (Exception e)
			{
				// e.ToString() keeps the inner exception's type and stack trace inside the new
				// message.
				throw new Exception("Error: problemas al intentar obtener la " +
					"cadena de conexion de la base de datosde BAM." +
					"\n\rDetalle: " + e.ToString());
			}
			finally
			{
				Parameters = null;
			}
		}

		#endregion

		/// <summary>
		/// The definition is sent as UTF-16 bytes (Encoding.Unicode), not as a string parameter.
		/// </summary>
		public void USER_ORG_Add(string pOrgId, string pOrgDescription, string pOrgDefinition, bool pActivo)
		{
			try
			{
				DataHelper.SPExecuteNonQuery(StrCnn, "USR_OR_Add",
					pOrgId, pOrgDescription, Encoding.Unicode.GetBytes(pOrgDefinition), pActivo);
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				// 2627 is SQL Server's error number for a primary key or unique constraint
				// violation. Here it means an organization with this id already exists. Any other
				// SqlException gets the generic message.
				if (e.Number == 2627)
				{
					throw new Exception("Actualmente existe una organización con el mismo id, ingrese uno distinto");
				}
				else
				{
					throw new Exception("Error: problemas al intentar insertar una organizacion." + "\n\rDetalle: " + e.ToString());
				}
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar insertar una organizacion." + "\n\rDetalle: " + e.ToString());
			}
		}

		public void USER_ORG_Update(string pOrgId, string pOrgDescription, string pOrgDefinition, bool pActivo)
		{
			try
			{
				DataHelper.SPExecuteNonQuery(StrCnn, "USR_OR_Update",
					pOrgId, pOrgDescription, Encoding.Unicode.GetBytes(pOrgDefinition), pActivo);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar actualizar una organizacion." + "\n\rDetalle: " + e.ToString());
			}
		}

		/// <summary>
		/// Engine.OrgDelete passes false for pActivo.
		/// </summary>
		public void USER_ORG_Delete(string pOrgId, bool pActivo)
		{
			try
			{
				DataHelper.SPExecuteNonQuery(StrCnn, "USR_OR_Delete", pOrgId, pActivo);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar eliminar una organizacion." + "\n\rDetalle: " + e.ToString());
			}
		}

		/// <summary>
		/// The reader is returned open. Engine consumes it with DataTable.Load, and a new caller
		/// must do the same or close it.
		/// </summary>
		public IDataReader USER_ORG_GetAllCount()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAllCount");
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total de organizaciones." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetAllCountByUser(string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAllCountByUser", pUsrId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total de organizaciones." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetAll()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAll");
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar traer todas las organizaciones." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetAllByUser(string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAllByUser", pUsrId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problems when try to return all organization by one User." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetAllByWhere(string pWhere)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAllByWhere", pWhere);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar traer todas las organizaciones filtradas de la base." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetAllByWhereByUser(string pWhere, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetAllByWhereByUser", pWhere, pUsrId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar traer todas las organizaciones filtradas de la base." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		public IDataReader USER_ORG_GetState(string pOrgId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_OR_GetState", pOrgId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problemas al intentar consultar el estado de una organizacion." +
					"\n\rDetalle: " + e.ToString());
			}
		}

		/// <summary>
		/// Reads from EService.ConectionString, not from the string built by the constructor.
		/// </summary>
		public IDataReader USR_PF_UoGetAllByProf(string pProfId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(EService.ConectionString, "USR_PF_UoGetAllByProf", pProfId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problems when trying to return all the Organizations-OperationalUnits relation by one Profile." +
					"\n\rDetail: " + e.ToString());
			}
		}

		/// <summary>
		/// Saves a profile's organization and unit rows by RowState. Added rows go to the add
		/// procedure and Modified rows to the update procedure, each reading its parameters from
		/// the table's columns.
		/// </summary>
		public void USR_PF_OrgsUosUpdateByProf(DataTable pDT)
		{
			DataSet objDS;
			DbCommand insertCommand;
			DbCommand updateCommand;
			DbCommand deleteCommand;

			try
			{
				SqlDatabase objDatabase = new SqlDatabase(StrCnn);

				insertCommand = objDatabase.GetStoredProcCommand("USR_PF_OrgsUosAddByProf");
				// Each parameter is bound to a source column (OrgId, UoId, ProfId, OrgDefault,
				// Activo) and takes that column's Current row version. The column names must match
				// the table that Engine loads from USR_PF_UoGetAllByProf.
				objDatabase.AddInParameter(insertCommand, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
				objDatabase.AddInParameter(insertCommand, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
				objDatabase.AddInParameter(insertCommand, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
				objDatabase.AddInParameter(insertCommand, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
				objDatabase.AddInParameter(insertCommand, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

				updateCommand = objDatabase.GetStoredProcCommand("USR_PF_OrgsUosUpdateByProf");
				objDatabase.AddInParameter(updateCommand, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
				objDatabase.AddInParameter(updateCommand, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
				objDatabase.AddInParameter(updateCommand, "pProfId", SqlDbType.VarChar, "ProfId", DataRowVersion.Current);
				objDatabase.AddInParameter(updateCommand, "pOrgDefault", SqlDbType.Int, "OrgDefault", DataRowVersion.Current);
				objDatabase.AddInParameter(updateCommand, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

				// This command gets no parameters. Engine.UoOrgAddToProf never deletes rows; it
				// only sets Activo to false.
				deleteCommand = objDatabase.GetStoredProcCommand("USR_PF_OrgsUosDeleteByProf");

				objDS = new DataSet();

				// The table is renamed so UpdateDataSet can find it by name. DataSet.Tables.Add
				// throws if the table already belongs to another DataSet; Engine passes a table it
				// has just built.
				pDT.TableName = "UsrOrgUoProf";
				objDS.Tables.Add(pDT);

				// With UpdateBehavior.Standard, updating stops at the first row that fails, and
				// the failure surfaces through the catch below.
				objDatabase.UpdateDataSet(objDS, "UsrOrgUoProf", insertCommand, updateCommand, deleteCommand, UpdateBehavior.Standard);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problems when trying to update the Operatinal Units assigned to an Profile." +
					"\n\rDetail: " + e.ToString());
			}
			finally
			{
				objDS = null;
				pDT = null;
				insertCommand = null;
				updateCommand = null;
				deleteCommand = null;
			}
		}

		public IDataReader USR_UT_ValidateUosAssignedByOrg(string pOrgId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(EService.ConectionString, "USR_UT_ValidateUosAssignedByOrg", pOrgId);
			}
			catch (Exception e)
			{
				throw new Exception("Error: problem when try to consult the state of a Organization has assigned Operational Units actives." +
					"\n\rDetail: " + e.ToString());
			}
		}

    }
}
