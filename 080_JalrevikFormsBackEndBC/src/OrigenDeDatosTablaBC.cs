/*
 * Passes OrigenDeDatosTabla records, each holding a data-source id and a table name, between
 * callers and OrigenDeDatosTablaDAC. Every method except GetByParam forwards its arguments and
 * returns the DAC's result untouched. GetByParam copies each row's ids and table name into a new
 * OrigenDeDatosTablaBE.
 */
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;

namespace Jalrevik.Forms.BackEnd.BC
{
	public class OrigenDeDatosTablaBC : BusinessComponent
	{
		public static void Insert(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
		{
           OrigenDeDatosTablaDAC.Insert(pOrigenDeDatosTablaBE);
		}
		
		
		public static void InsertBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
		{
           OrigenDeDatosTablaDAC.InsertBatch(pOrigenDeDatosTablaList);
		}
		
		
		public static void Update(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
		{
            OrigenDeDatosTablaDAC.Update(pOrigenDeDatosTablaBE);
		}
		
		
		public static void UpdateBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
		{
           OrigenDeDatosTablaDAC.UpdateBatch(pOrigenDeDatosTablaList);
		}
		
		
		public static void Delete(int pIdOrigenDeDatosTabla)
		{
            OrigenDeDatosTablaDAC.Delete(pIdOrigenDeDatosTabla);
		}
		
		
		public static DataSet GetAll()
		{
			return OrigenDeDatosTablaDAC.GetAll();
		}
		
		
		public static OrigenDeDatosTablaList GetByParam(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
		{
			DataSet ds = OrigenDeDatosTablaDAC.GetByParam(pOrigenDeDatosTablaBE);
			// With no table in the DataSet the method returns null; with a table but no rows it
			// returns an empty list.
			if(ds.Tables.Count == 0)
				return null;
			
			OrigenDeDatosTablaBE origenDeDatosTablaTmp;
			var lstResultado = new OrigenDeDatosTablaList();
			foreach (DataRow r in ds.Tables[0].Rows)
			{
				origenDeDatosTablaTmp = new OrigenDeDatosTablaBE();
				// Both id columns must hold non-null ints, because a direct cast of a database
				// null throws; a null NombreTabla becomes an empty string.
				origenDeDatosTablaTmp.IdOrigenDeDatosTabla =(int)r["IdOrigenDeDatosTabla"];
				origenDeDatosTablaTmp.IdOrigenDeDatos =(int)r["IdOrigenDeDatos"];
				origenDeDatosTablaTmp.NombreTabla = r["NombreTabla"].ToString();
				lstResultado.Add(origenDeDatosTablaTmp);
			}
			return lstResultado;
		}
		
		
		public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
		{
			return OrigenDeDatosTablaDAC.GetAllPaginated(pPageNum, pPageSize);
		}
	}
}
