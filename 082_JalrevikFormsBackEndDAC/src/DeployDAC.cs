/*
 * Passes a target-database connection string and a SQL query to DeployTDG and returns the
 * class-definition string it builds.
 */
using Jalrevik.Forms.BackEnd.TDG;

namespace Jalrevik.Forms.BackEnd.DAC
{
	/// <summary>
	/// Descripción breve de DeployDAC.
	/// </summary>
	public class DeployDAC
	{
		public static string GetBEClassDefinition(string pConnectionStringTargetDB, string pSqlQuery)
		{
			return DeployTDG.GetBEClassDefinition(pConnectionStringTargetDB, pSqlQuery);
		}
	}
}
