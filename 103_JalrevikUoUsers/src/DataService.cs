using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Reflection;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.UoUsers
{
	/// <summary>
	///	Data Access UO Users Class.
	/// </summary>
	internal class DataService
	{
		//Variables String
		private string strCnn;

		/// <summary>
		/// Class Constructor
		/// </summary>
		public DataService()
		{
			// The connection string is built once per instance, so each new DataService makes a
			// fresh COM call.
			strCnn= this.BuildCnnString();
		}

		//Propiedades

		private string StrCnn
		{
			get {return strCnn;}
			set {strCnn=value;}
		}

		//Métodos Privados
		/// <summary>
		/// Methods allows constructing the string of the connection with the Db
		/// </summary>
		/// <return>
		/// return the string of the connection with the Db
		/// </return>
		private string BuildCnnString()
		{
			object objUtils=null;
			object[] Parameters;
			string ProviderName="Provider", PathElement=";";
			int intPosInicio=0;
			int intPosFin=0;

			Parameters=new object[1];
			// The single argument passed to GetCnnString; it chooses which connection string the
			// component returns.
			Parameters[0]="DigitalGate";
			try
			{
				// Late-bound COM lookup by ProgID; the connection-manager component must be
				// registered on the machine, or the call fails.
				objUtils = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
				string cadena=((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)objUtils).InvokeString("GetCnnString", Parameters);
				intPosInicio=cadena.IndexOf(ProviderName);
				// The search starts at the Provider position, so the ';' found ends that pair and
				// not an earlier one. With no ';' after it, the length is negative and Remove
				// throws.
				intPosFin=cadena.IndexOf(PathElement,intPosInicio);
				// Drops the first "Provider=...;" pair, from "Provider" up to and including its
				// ';', because SqlDatabase and SqlClient reject a Provider keyword. Example:
				// "Provider=SQLOLEDB;Data Source=x;" becomes "Data Source=x;". If no "Provider" is
				// found, IndexOf returns -1 and the call throws, which surfaces as the wrapped
				// exception below.
				return cadena.Remove(intPosInicio,intPosFin-intPosInicio+1);
			}
			catch( Exception ex )
			{
				// Every failure, including a missing component or a malformed string, is rethrown
				// as a plain Exception whose message carries the full inner text. The inner
				// exception object itself is not kept.
				throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datos"+
					"de BAM.\n\rDetalle: " + ex.ToString());
			}
			finally
			{
				Parameters=null;
			}
		}

		//Methods Interface

		/// <summary>
		/// Methods allows Get all Users by UO
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrGetAllByUo(string pUoId)
		{
			try
			{
				// The reader is returned open to the caller, who must close it. Only errors raised
				// while executing are wrapped here; errors raised while reading are not.
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrGetAllByUo", pUoId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users assigned to an operational unit." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Assigned Users for an UO
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrAssignedGetAllByUo(string pUoId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrAssignedGetAllByUo", pUoId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users assigned to an operational unit." +
					"\n\rDetail: " + oe.ToString());
			}
		}


		/// <summary>
		/// Methods allows Get Assigned Users for an UO
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrAssignedGetAllByUoByUser(string pUoId, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrAssignedGetAllByUoByUser", pUoId, pUsrId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users assigned to an operational unit." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Assigned Users for an UO and Filters
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <param name="pWhere">Users for Filters</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrAssignedGetAllByUoWhere(string pUoId, string pWhere)
		{
			try
			{
				// pWhere is handed to the stored procedure as an ordinary parameter value. How it
				// filters the users is decided inside the procedure.
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrAssignedGetAllByUoWhere", pUoId, pWhere);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit with filters." +
					"\n\rDetail: " + oe.ToString());
			}
		}


		/// <summary>
		/// Methods allows Get Assigned Users for an UO and Filters
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <param name="pWhere">Users for Filters</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrAssignedGetAllByUoWhereByUser(string pUoId, string pWhere, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrAssignedGetAllByUoWhereByUser", pUoId, pWhere, pUsrId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit with filters." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Unassigned Users for a UO
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrUnAssignedGetAllByUo(string pUoId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrUnAssignedGetAllByUo", pUoId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Unassigned Users for a UO
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrUnAssignedGetAllByUoByUser(string pUoId, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrUnAssignedGetAllByUoByUser", pUoId, pUsrId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Unassigned Users for a UO and Filters
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <param name="pWhere">Users for Filters</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrUnAssignedGetAllByUoWhere(string pUoId, string pWhere)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrUnAssignedGetAllByUoWhere", pUoId, pWhere);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit with filters." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Get Unassigned Users for a UO and Filters
		/// </summary>
		/// <param name="pUoId">UO are searching for its users</param>
		/// <param name="pWhere">Users for Filters</param>
		/// <returns></returns>
		public IDataReader USER_UO_UsrUnAssignedGetAllByUoWhereByUser(string pUoId, string pWhere, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UO_UsrUnAssignedGetAllByUoWhereByUser", pUoId, pWhere, pUsrId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problems when trying to return all the users unassigned to an operational unit with filters." +
					"\n\rDetail: " + oe.ToString());
			}
		}

		/// <summary>
		/// Methods allows Update users for a UO
		/// </summary>
		public void USER_UO_UsrUpdateByUo(DataTable pDT)
		{
			DataSet objDS=null;
			DbCommand objDbCommandAdd=null, objDbCommandUpdate=null, objDbCommandDelete=null;

			try
			{
				SqlDatabase sqlDB = new SqlDatabase(StrCnn);

				objDbCommandAdd = sqlDB.GetStoredProcCommand("USR_UO_UsrAddByUo");
				// Each parameter is bound to the source column named in the fourth argument, so
				// pDT must have OrgId, UoId, UsrId and Activo columns.
				sqlDB.AddInParameter(objDbCommandAdd, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandAdd, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandAdd, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandAdd, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

				objDbCommandUpdate = sqlDB.GetStoredProcCommand("USR_UO_UsrUpdateByUo");
				sqlDB.AddInParameter(objDbCommandUpdate, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandUpdate, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandUpdate, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Current);
				sqlDB.AddInParameter(objDbCommandUpdate, "pActivo", SqlDbType.Bit, "Activo", DataRowVersion.Current);

				objDbCommandDelete = sqlDB.GetStoredProcCommand("USR_UO_UsrDeleteByUo");
				sqlDB.AddInParameter(objDbCommandDelete, "pOrgId", SqlDbType.VarChar, "OrgId", DataRowVersion.Original);
				sqlDB.AddInParameter(objDbCommandDelete, "pUoId", SqlDbType.VarChar, "UoId", DataRowVersion.Original);
				sqlDB.AddInParameter(objDbCommandDelete, "pUsrId", SqlDbType.VarChar, "UsrId", DataRowVersion.Original);
	
				objDS = new DataSet();
				// The table is renamed so the name passed to UpdateDataSet matches. The caller's
				// DataTable is changed in place.
				pDT.TableName = "UsrOrgUoUsers";
				// Add throws if pDT already belongs to another DataSet.
				objDS.Tables.Add(pDT);

				// Rows are sent according to their RowState. Added rows go to the add procedure
				// and Modified rows go to the update procedure, each taking the Current values of
				// the mapped columns. Deleted rows go to the delete procedure, taking the Original
				// key values.
				// Unchanged rows are skipped. With UpdateBehavior.Standard, the first failing row
				// stops the batch, and rows already sent stay written.
				sqlDB.UpdateDataSet(objDS, "UsrOrgUoUsers", objDbCommandAdd, objDbCommandUpdate, objDbCommandDelete, UpdateBehavior.Standard);
				return;
			}
			catch(Exception e)
			{
				throw new Exception("Error: problems when trying to update the users assigned to an operational unit by Organization." +
					"\n\rDetail: " + e.ToString());
			}
			finally
			{
				objDS=null;
				pDT=null;
				objDbCommandAdd=null;
				objDbCommandUpdate=null;
				objDbCommandDelete=null;
			}
		}


		/// <summary>
		/// Methods allows Get Profiles By User
		/// </summary>
		/// <param name="pUserId">User are searching Assigned Profiles</param>
		/// <returns></returns>
		public IDataReader USR_UT_ValidateProfilesAssignedByUserUoOrg(string pOrgId, string pUoId, string pUserId)
		{
			try
			{
				// The arguments are passed in the order OrgId, UoId, UserId, which must match the
				// procedure's parameter order.
				return DataHelper.SPExecuteDataReader(StrCnn,
					"USR_UT_ValidateProfilesAssignedByUserUoOrg", pOrgId, pUoId, pUserId);
			}
			catch(Exception oe)
			{
				throw new Exception("Error: problem when try to consult the state of a Profile is assigned." +
					"\n\rDetail: " + oe.ToString());
			}
		}
	}
}
