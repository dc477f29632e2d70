/*
 * Passes regular-expression records between callers and ExpresionRegularDAC. Every method except
 * GetAll forwards its arguments and returns the DAC's result unchanged.
 */
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.DAC;

namespace Jalrevik.Forms.BackEnd.BC
{
	public class ExpresionRegularBC : BusinessComponent
	{
		public static void Insert(ExpresionRegularBE pExpresionRegularBE)
		{
           ExpresionRegularDAC.Insert(pExpresionRegularBE);
		}
		
		
		public static void InsertBatch(ExpresionRegularList pExpresionRegularList)
		{
           ExpresionRegularDAC.InsertBatch(pExpresionRegularList);
		}
		
		
		public static void Update(ExpresionRegularBE pExpresionRegularBE)
		{
            ExpresionRegularDAC.Update(pExpresionRegularBE);
		}
		
		
		public static void UpdateBatch(ExpresionRegularList pExpresionRegularList)
		{
           ExpresionRegularDAC.UpdateBatch( pExpresionRegularList);
		}
		
		
		public static void Delete(int pIdExpresionRegular)
		{
            ExpresionRegularDAC.Delete(pIdExpresionRegular);
		}
		
		
		public static ExpresionRegularList GetAll()
        {			
			ExpresionRegularBE expresionRegularBE = new ExpresionRegularBE();
			DataSet ds;

						
			var resultado = new ExpresionRegularList();
						
			ds = ExpresionRegularDAC.GetAll();
			// When the DAC returns no DataSet, or one with no tables, the new empty list is
			// returned instead of null.
			if(ds != null && ds.Tables.Count > 0)
			{
                // Renaming the DataSet and its first table makes GetXml emit a root named
                // ExpresionRegularList with one ExpresionRegularBE element per row, which is the
                // XML handed to GetExpresionRegularListFromXml.
                ds.DataSetName = "ExpresionRegularList";
                ds.Tables[0].TableName = "ExpresionRegularBE";

                resultado = ExpresionRegularList.GetExpresionRegularListFromXml(ds.GetXml());
			}

			return resultado;
		}
		
		
		public static DataSet GetByParam(ExpresionRegularBE pExpresionRegularBE)
        {			
			return ExpresionRegularDAC.GetByParam(pExpresionRegularBE);
		}
		
		
		public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
			return ExpresionRegularDAC.GetAllPaginated(pPageNum, pPageSize);
		}
	}
}
