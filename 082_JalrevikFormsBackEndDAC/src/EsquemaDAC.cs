/*
 * Returns the IDataReader produced by EsquemaTDG.GetBasesDeDatos for the given connection string,
 * and this class never reads or disposes it.
 */
using System.Data;

using Jalrevik.Forms.BackEnd.TDG;

namespace Jalrevik.Forms.BackEnd.DAC
{
	/// <summary>
	/// Descripción breve de EsquemaDAC.
	/// </summary>
	public class EsquemaDAC
	{
		#region Public Methods
		public static IDataReader GetBasesDeDatos(string pszConnectionString)
		{
			return EsquemaTDG.GetBasesDeDatos(pszConnectionString);
		}
		#endregion
	}
}
