/*
 * Builds a database connection string once per instance and runs three stored procedures with it,
 * returning each result as an open IDataReader. The string comes from a COM component with its
 * Provider segment cut out. Each query passes that string to DataHelper, and every failure is
 * rethrown as a plain Exception carrying the inner exception's full text.
 */
#region Using Directives

using System;
using System.Data;

using Elrevio.LorneZa.Helpers.Data;

#endregion

#region Data Services

namespace Jalrevik.WebSettings
{
	/// <summary>
	/// Summary description for WebSettingsData.
	/// </summary>
	internal class DataService
	{
		#region Data Definition

		/// <summary>
		/// Holds the connection string built in the constructor; every query method reads it
		/// through StrCnn.
		/// </summary>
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
		public DataService()
		{
			// The string is built eagerly, so creating a DataService already calls the COM
			// component and throws if that fails.
			strCnn = BuildCnnString();
		}
		#endregion

		#region Private Methods

		private string BuildCnnString()
		{
			Object oObject;
			Object[] pParameters;
			string cProvider, cFinalChar;
			int i = 0;
			int j = 0;
			cProvider = "Provider";
			cFinalChar = ";";
			pParameters = new object[1];
			pParameters[0] = "DigitalGate";
			try
			{
				Type objCnn;
				// CreateObject resolves the component by ProgID at run time, and GetCnnString is
				// then invoked late-bound through reflection with the one argument in pParameters.
				oObject = Microsoft.VisualBasic.Interaction.CreateObject("JalrevikCnnManager.Engine");
				objCnn   = oObject.GetType();				
				string cs = objCnn.InvokeMember ("GetCnnString",System.Reflection.BindingFlags.InvokeMethod,null,oObject,pParameters).ToString();
				// Cuts from the first "Provider" through the next ";" inclusive. For
				// "Provider=P;Data Source=S;", i is 0 and j is 10, so 11 characters go and "Data
				// Source=S;" is left. If "Provider" is absent, i is -1, IndexOf throws, and the
				// catch wraps it.
				i = cs.IndexOf (cProvider);
				j = cs.IndexOf (cFinalChar,i);
				return cs.Remove (i, j - i + 1) ;
			}
			catch (Exception err)
			{
				throw new Exception ("Error: problemas al intentar obtener la cadena de conexion de la base de datosde UsrManager.\n\rDetalle: "+ err.ToString());
			}
			finally
			{
				pParameters = null;
			}
		}

		#endregion

		#region Public Methods

		public IDataReader WST_EN_GetAll()
		{
			try
			{
				// The returned reader stays open, and the caller owns it.
				return DataHelper.SPExecuteDataReader(StrCnn, "WST_EN_GetAll");
			}
			catch (Exception err)
			{
				throw new Exception ("Error: problemas al intentar obtener las configuraciones del Sitio Web.\n\rDetalle: "+ err.ToString());
			}
		}

		public IDataReader USR_RGT_RgtGroupsGetAll()
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_RGT_RgtGroupsGetAllEx");
			}
			catch (Exception err)
			{
				throw new Exception ("Error: problemas al intentar obtener los grupos para los Rights.\n\rDetalle: "+ err.ToString());
			}
		}

		public IDataReader USR_RGT_RgtItemsGetAllByGrpId(string pGroupId)
		{
			try
			{
				return DataHelper.SPExecuteDataReader(StrCnn, "USR_RGT_RgtItemsGetAllByGrpIdEx", pGroupId); 
			}
			catch (Exception err)
			{
				throw new Exception ("Error: problemas al intentar obtener los items de un grupo para los Rights.\n\rDetalle: "+ err.ToString());
			}
		}

		#endregion

	}
}
#endregion
