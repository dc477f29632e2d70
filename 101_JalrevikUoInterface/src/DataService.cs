/*
 * Calls the operational-unit stored procedures through DataHelper, passing each one a connection
 * string and a positional parameter array. The constructor builds the connection string once per
 * instance through a COM component and strips its provider clause. Every method then reads that
 * string through StrCnn. Write methods return nothing, one read returns a DataSet, and the others
 * return an open IDataReader that the caller loads. Each failure reaches the caller as a plain
 * Exception whose message holds the original exception's text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;



using Elrevio.LorneZa.Helpers.Data;


namespace Jalrevik.UoInterface
{
	/// <summary>
	/// Each instance makes its own COM lookup when it is constructed, and Engine creates a new
	/// instance for every operation, so each operation pays that lookup once.
	/// </summary>
	internal class DataService
	{

		#region Private Members
		/// <summary>
		/// Holds the connection string with the provider clause already removed; in the code shown
		/// it is assigned only in the constructor.
		/// </summary>
		private string strCnn;
		private string StrCnn
		{
			get {return this.strCnn;}
			set {this.strCnn = value;}
		}

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor of DataInterface
		/// </summary>
		public DataService()
		{
      // Building the string here means a missing COM registration or a malformed string fails at
      // construction, before any stored procedure is called.
      this.strCnn = BuildCnnString();
		}

		#endregion


		#region Public Methods

    /// <summary>
    /// Builds the connection string for the DigitalGate BAM database
    /// </summary>
    private string BuildCnnString()
    {
      object cnnManagerInstanceObject;

      object[] parameters = { "DigitalGate" };
      string providerPart = "Provider";
      string semiColon = ";";
      int intPosIni = 0;
      int intPosFin = 0;

      try
      {
        // Late-bound COM lookup by ProgID; if the ProgID is not registered, the call
        // fails and the wrapped exception below is thrown.
        cnnManagerInstanceObject = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
        // InvokeString calls GetCnnString on the COM object by name, with the one-element argument
        // array, and returns its string result.
        string strCnn = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)cnnManagerInstanceObject).InvokeString("GetCnnString", parameters);

        //Quitamos el provider
        intPosIni = strCnn.IndexOf(providerPart);
        // Finds the first semicolon after "Provider". If "Provider" is absent, intPosIni is -1 and
        // this IndexOf call throws ArgumentOutOfRangeException, which the catch wraps.
        intPosFin = strCnn.IndexOf(semiColon, intPosIni);
        // Removes everything from "Provider" through its semicolon. Example: for "Provider=P;Data
        // Source=S;" the positions are 0 and 10, so 11 characters are removed and "Data Source=S;"
        // remains. If no semicolon follows, the count works out to -intPosIni: a value of zero
        // leaves the string unchanged, and any other value makes Remove throw.
        return strCnn.Remove(intPosIni, (intPosFin - intPosIni) + 1);
      }
      catch (Exception Error)
      {
        // The original exception is not attached as InnerException, only its text, so callers
        // cannot catch by the original exception type.
        throw new Exception("Error: problemas al intentar obtener la cadena de conexion de la base de datosde BAM.\n\rDetalle: " + Error.ToString());
      }
      finally
      {
        parameters = null;
      }
    }

		//Operational Unit methods
		#region Operational Unit methods
		public void USER_UO_Add(string pUoId, string pUoDescription, string pUoDefinition, bool pActivo)
		{
			try
			{
				// Parameters are positional and must follow the procedure's order. The definition
				// is sent as UTF-16 bytes from Encoding.Unicode, and a null pUoDefinition throws
				// ArgumentNullException, which the general catch wraps.
				DataHelper.SPExecuteNonQuery(this.StrCnn, "USR_UO_Add", new object[] {pUoId, pUoDescription, System.Text.Encoding.Unicode.GetBytes(pUoDefinition), pActivo});	
			}
			catch (System.Data.SqlClient.SqlException Error)
			{
				// 2627 is the SQL Server number for a unique or primary key violation, which here
				// means the id already exists. An exception thrown inside this catch is not caught
				// by the sibling catch below, so the duplicate-id message reaches the caller
				// unchanged.
				if (Error.Number == 2627)
				{
					throw new Exception("Actualmente existe una Unidad Operacional con el mismo id, ingrese uno distinto");			
				}
				else
				{
					throw new Exception("Error: problemas al intentar insertar una Unidad Operacional.\n\rDetalle: " + Error.ToString());		
				}
			}
			catch (Exception Error)
			{
				throw new Exception("Error: problemas al intentar insertar una Unidad Operacional.\n\rDetalle: " + Error.ToString());
			}
		}

		public void USER_UO_Update(string pUoId, string pUoDescription, string pUoDefinition, bool pActivo)
		{
			try
			{
				// Uses the same parameter order and UTF-16 encoding as USER_UO_Add, so both paths
				// store the definition in one encoding.
				DataHelper.SPExecuteNonQuery(this.StrCnn, "USR_UO_Update", new object[] {pUoId, pUoDescription, System.Text.Encoding.Unicode.GetBytes(pUoDefinition), pActivo});	
			}
			catch (Exception Error)
			{
				throw new Exception("Error: problemas al intentar actualizar una Unidad Operacional.\n\rDetalle: " + Error.ToString());
			}
		}

		public void USER_UO_Delete(string pUoId, bool pActivo)
		{
			try
			{
				// Sends only the id and the flag; no description or definition is passed.
				DataHelper.SPExecuteNonQuery(this.StrCnn, "USR_UO_Delete", new object[] {pUoId, pActivo});	
			}
			catch (Exception Error)
			{
				throw new Exception("Error: problemas al intentar eliminar una Unidad Operacional.\n\rDetalle: " + Error.ToString());
			}
		}

		public DataSet USR_UO_GetOne(string pUoId)
		{
	
			// Produces the same one-element array that the other methods write inline.
			List<Object> list = new List<Object>();
			list.Add(pUoId);

			try
			{
				return DataHelper.SPExecuteDataSet(this.StrCnn, "USR_UO_GetOne", list.ToArray());
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total de Unidades Operacionales.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetAllCount()
		{
			try
			{
				// The reader is returned still open; Engine drains each one with DataTable.Load.
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllCount");
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total de Unidades Operacionales.\n\rDetalle: " + Error.ToString());
			}

		}

		public IDataReader USER_UO_GetAllCountByUser(string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllCountByUser",new object[]{pUsrId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total de Unidades Operacionales.\n\rDetalle: " + Error.ToString());
			}

		}

		public IDataReader USER_UO_GetAllCountByWhere(string pWhere)
		{
			try
			{
				// pWhere is sent as an ordinary string parameter. Engine builds it as a LIKE
				// condition with quotes doubled, and sends an empty string when neither filter is
				// set.
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllCountByWhere", new object[] {pWhere});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer la cantidad total de Unidades Operacionales filtradas de la base.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetAllCountByWhereByUser(string pWhere, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllCountByWhereByUser", new object[] {pWhere,pUsrId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer la cantidad total de Unidades Operacionales filtradas de la base.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetAll()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAll");
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer todas las unidades operacionales.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetAllByUser(string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllByUser",new object[]{pUsrId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer todas las unidades operacionales.\n\rDetalle: " + Error.ToString());
			}
		}
		
		public IDataReader USER_UO_GetAllByWhere(string pWhere)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllByWhere", new object[] {pWhere});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer todas las Unidades Operacionales filtradas de la base.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetAllByWhereByUser(string pWhere, string pUsrId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetAllByWhereByUser", new object[] {pWhere,pUsrId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar traer todas las Unidades Operacionales filtradas de la base.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USER_UO_GetState(string pUoId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UO_GetState", new object[] {pUoId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problemas al intentar consultar el estado de una Unidad Operacional.\n\rDetalle: " + Error.ToString());
			}
		}

		public IDataReader USR_UT_ValidateOrgsAssigned(string pUoId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(this.StrCnn, "USR_UT_ValidateOrgsAssigned", new object[] {pUoId});
			}
			catch(Exception Error)
			{
				throw new Exception("Error: problem when try to consult the state of a Operational Unit is assigned by Organization.\n\rDetail: " + Error.ToString());
			}
		}
		#endregion
		#endregion

	}
}
