/*
 * Inserts OrigenDeDatosVista records, each holding a data-source id and a view name, through
 * OrigenDeDatosVistaDAC. GetByParam reads them back by mapping each returned row into a new
 * OrigenDeDatosVistaBE.
 */
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;

namespace Jalrevik.Forms.BackEnd.BC
{
	public class OrigenDeDatosVistaBC : BusinessComponent
	{
		public static void Insert(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
		{
           OrigenDeDatosVistaDAC.Insert(pOrigenDeDatosVistaBE);
		}
		
		
		public static OrigenDeDatosVistaList GetByParam(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
		{
			DataSet ds = OrigenDeDatosVistaDAC.GetByParam(pOrigenDeDatosVistaBE);
			// No table yields null and an empty table yields an empty list; a null id in any row
			// makes its int cast throw.
			if(ds.Tables.Count == 0)
				return null;
			
			OrigenDeDatosVistaBE origenDeDatosVistaTmp;
			var lstResultado = new OrigenDeDatosVistaList();
			foreach (DataRow r in ds.Tables[0].Rows)
			{
				origenDeDatosVistaTmp = new OrigenDeDatosVistaBE();
				origenDeDatosVistaTmp.IdOrigenDeDatosVista =(int)r["IdOrigenDeDatosVista"];
				origenDeDatosVistaTmp.IdOrigenDeDatos =(int)r["IdOrigenDeDatos"];
				origenDeDatosVistaTmp.NombreVista = r["NombreVista"].ToString();
				lstResultado.Add(origenDeDatosVistaTmp);
			}
			return lstResultado;
		}
		
		
	}
}
