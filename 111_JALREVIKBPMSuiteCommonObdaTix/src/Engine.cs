/*
 * Reads a named service's connection settings from the local machine registry and returns one
 * connection string, preferring a stored full string over one assembled from parts.
 */
using JALREVIK.BPMSuite.Common.DorteRen;

namespace JALREVIK.BPMSuite.Common.ObdaTix
{
	static public class Engine
	{
		static public string GetCnnString(string pszService)
		{
			var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
				"SOFTWARE\\Jalrevik Technology\\Suite\\DataService\\" + pszService);
			var pszCnnString = (string)key.GetValue("CnnString");
			string pszFinalString = string.Empty;

			// Only a missing or empty CnnString falls through to the parts, and there Provider and
			// ConnectionString go in without ShieldData.
			if (!string.IsNullOrEmpty(pszCnnString))
				pszFinalString = Common.DorteRen.Engine.ShieldData(pszCnnString);
			else
			{
				string pszProvider = (string)key.GetValue("Provider");
				string pszConnectionString = (string)key.GetValue("ConnectionString");
				string pszUid = Common.DorteRen.Engine.ShieldData((string)key.GetValue("UId"));
				string pszPwd = Common.DorteRen.Engine.ShieldData((string)key.GetValue("Pwd"));

				// For example, Provider "P" and ConnectionString "Data Source=X" give
				// "PROVIDER=P;Data Source=X;User Id=...;Password=...".
				pszFinalString = 
					"PROVIDER=" + pszProvider + ";" + pszConnectionString +
					";User Id=" + pszUid + ";Password=" + pszPwd;
			}

			return (pszFinalString);
		}
	}
}
