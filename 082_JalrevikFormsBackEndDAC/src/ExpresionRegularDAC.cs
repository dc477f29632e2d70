/*
 * Gives callers static create, update, delete and query calls for regular-expression records, each
 * forwarded with unchanged arguments to the method of the same name on ExpresionRegularTDG. The
 * class holds no state and catches no exceptions, so validation and failures belong entirely to
 * the gateway and reach the caller as raised.
 */
using Jalrevik.Forms.BackEnd.BE;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for ExpresionRegularDAC.
    /// </summary>
    public class ExpresionRegularDAC : DataAccessComponent
    {
        public static void Insert(ExpresionRegularBE pExpresionRegularBE)
        {
            ExpresionRegularTDG.Insert(pExpresionRegularBE);
        }

        public static void InsertBatch(ExpresionRegularList pExpresionRegularList)
        {
            ExpresionRegularTDG.InsertBatch(pExpresionRegularList);
        }
        public static void Update(ExpresionRegularBE pExpresionRegularBE)
        {
            ExpresionRegularTDG.Update(pExpresionRegularBE);
        }

        public static void UpdateBatch(ExpresionRegularList pExpresionRegularList)
        {
            ExpresionRegularTDG.UpdateBatch(pExpresionRegularList);
        }
        public static void Delete(int pIdExpresionRegular)
        {
            ExpresionRegularTDG.Delete(pIdExpresionRegular); 
        }

        public static DataSet GetAll()
        {
            return ExpresionRegularTDG.GetAll();        
        }

        public static DataSet GetByParam(ExpresionRegularBE pExpresionRegularBE)
        {
            return ExpresionRegularTDG.GetByParam(pExpresionRegularBE);        
        }

        /// <summary>
        /// The paging values pass through unchecked. ExpresionRegularTDG decides how a page number
        /// beyond the last page, or a size of zero, is treated.
        /// </summary>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return ExpresionRegularTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
