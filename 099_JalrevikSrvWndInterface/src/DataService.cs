/*
 * Wraps the stored procedures that read and update service window definitions, each run through
 * DataHelper against one connection string. The constructor fetches that string from a COM
 * component and strips its Provider segment, and every data method reuses the stored value through
 * StrCnn. Each public method, like the connection lookup, catches any failure and throws a new
 * Exception whose message carries the original ex.ToString().
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using JALREVIK.BPMSuite.Common.Entities.UserManagerSvcWnd;
using Elrevio.LorneZa.Helpers.Data;

namespace Jalrevik.SrvWndInterface
{
	internal class DataService
	{

		#region Properties
		/// <summary>
		/// Set only by the constructor and read through StrCnn by every data method.
		/// </summary>
		private string strCnn;
        private string StrCnn
		{
			get { return strCnn;	}
			set { strCnn = value; }
		}
		#endregion

		#region Contructores
		public DataService()
		{
			// The COM lookup runs on every construction, so each new DataService repeats it.
			strCnn = BuildCnnString();
		}
		#endregion

		#region metodos


		/// <summary>
		/// Construyo la cadena de conexion para identificar la fuente de datos,
		/// quitandole el valor del Provider.
		/// </summary>
		/// <returns>Cadena de conexion de la base de datos</returns>
		private string BuildCnnString()
		{
			//La idea es no utilizar el archivo de configuracion del CLR
			object obj;
			object [] paramArray;
		    string cad1, cad2;
			int posIni = 0;
			int posFin = 0;

			cad1 = "Provider";
			cad2 = ";";
			// The single argument passed to GetCnnString on the COM object.
			paramArray = new object[]{"DigitalGate"};

		    try
			{
				// The connection string comes from the COM component registered under this ProgID,
				// not from the CLR config file. If the ProgID is not registered, the call
				// fails and the catch below wraps the error.
				obj = new JALREVIK.BPMSuite.Utils.Reflection.ComApplication("JalrevikCnnManager.Engine");
				
				string cnn = ((JALREVIK.BPMSuite.Utils.Reflection.ComApplication)obj).InvokeString("GetCnnString", paramArray);
				// For "Provider=X;Data Source=Y", posIni is 0 and posFin is 10, so Remove(0, 11)
				// drops "Provider=X;" and leaves "Data Source=Y". If "Provider" is absent, posIni
				// is -1 and IndexOf with a start of -1 throws, which the catch below wraps.
				posIni = cnn.IndexOf(cad1);
				posFin = cnn.IndexOf(cad2, posIni);

			    return cnn.Remove(posIni, (posFin - posIni) + 1);

			}
			catch (Exception ex)
			{
			    throw new Exception("Error: problemas al intentar obtener la cadena " +
				    "de conexion de la base de datos.\n\rDetalle: " + ex.ToString());
			}
		    finally
			{
				paramArray = null;
			}
		}

		public IDataReader USER_SRVWND_GetAllCount()
		{
			try 
			{
				// The reader is handed to the caller to consume; Engine loads it straight into a
				// DataTable.
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_SW_GetAllCount");
			}
			catch(Exception ex)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total " +
					"de Servicios.\n\rDetalle: " + ex.ToString());
			}
		}

		public IDataReader USER_SRVWND_GetAll()
		{
			try 
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_SW_GetAll");
			}
			catch(Exception ex)
			{
				throw new Exception("Error: problemas al intentar traer todas los Servicios.\n\rDetalle: " + ex.ToString());
			}
		}

		public IDataReader USER_SRVWND_GetAllByWhere(string pWhere)
		{
			try 
			{
				// pWhere goes to the procedure as an argument; Engine builds it as a fragment of
				// LIKE conditions, or passes an empty string when no filter is set.
				return DataHelper.SPExecuteDataReader(StrCnn, "USER_SW_GetAllByWhere", new object[] { pWhere });
			}
			catch(Exception ex)
			{  
				throw new Exception("Error: problemas al intentar traer todas los servicios filtradas de la base.\n\rDetalle: " + ex.ToString());
			}
		}

		public NewDataSet USER_SRVWND_GetOneSvcWnd(int pSvcWndId)
		{
			try 
			{
                System.Collections.Generic.List<object> lstParams = new System.Collections.Generic.List<object>();
                lstParams.Add(pSvcWndId);

			    // The returned DataSet is turned into XML so XmlSerializer can map it onto
			    // NewDataSet. This mapping depends on the procedure's table and column names
			    // matching the element names that type expects.
			    string dataStr = DataHelper.SPExecuteDataSet(StrCnn, "USR_SW_GetOneEX", lstParams.ToArray()).GetXml();

                XmlSerializer mySerializer = new XmlSerializer(typeof(NewDataSet));
                StringReader stringReader = new StringReader(dataStr);

                return (NewDataSet)mySerializer.Deserialize(stringReader);		
			}
			catch(Exception ex)
			{
				throw new Exception("Error: problemas al intentar traer todas los datos de un Servicio.\n\rDetalle: " + ex.ToString());
			}
		}

		public void USER_SRVWND_ModifyData(string pSvcWndId, string pSvcWndDescription, string pSvcWndtype, string pSvcWndDefinition)
		{
			try 
			{
				// The id arrives as a string and is parsed back to int here, so a non-numeric id
				// throws FormatException before the procedure runs. The definition text is stored
				// as UTF-16 bytes through Encoding.Unicode.
				DataHelper.SPExecuteNonQuery(StrCnn, "USER_SW_Modify",
					new object[] { int.Parse(pSvcWndId), pSvcWndDescription, pSvcWndtype, System.Text.Encoding.Unicode.GetBytes(pSvcWndDefinition) });
			}
			catch(Exception ex)
			{
				throw new Exception("Error: problemas al intentar traer cantidad total " +
                    "de Servicios.\n\rDetalle: " + ex.ToString());
			}
		}

		#endregion
	}
}
