/*
 * Gives callers static create, update, delete and query calls for data-source records. Each method
 * forwards its argument unchanged to the matching static method on OrigenDeDatosTDG and returns
 * that method's result, if it has one. The class holds no state and catches nothing, so calls can
 * be made in any order and any exception from the gateway reaches the caller.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for OrigenDeDatosDAC.
    /// </summary>
    public class OrigenDeDatosDAC : DataAccessComponent
    {
        public static void Insert(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            OrigenDeDatosTDG.Insert(pOrigenDeDatosBE);
        }

        /// <summary>
        /// The whole list is handed to OrigenDeDatosTDG in one call, and how it is stored is
        /// decided there.
        /// </summary>
        public static void InsertBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            OrigenDeDatosTDG.InsertBatch(pOrigenDeDatosList);
        }
        public static void Update(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            OrigenDeDatosTDG.Update(pOrigenDeDatosBE);
        }

        public static void UpdateBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            OrigenDeDatosTDG.UpdateBatch(pOrigenDeDatosList);
        }
        public static void Delete(int pIdOrigenDeDatos)
        {
            OrigenDeDatosTDG.Delete(pIdOrigenDeDatos); 
        }

        public static DataSet GetAll()
        {
            return OrigenDeDatosTDG.GetAll();        
        }

        public static DataSet GetByParam(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            return OrigenDeDatosTDG.GetByParam(pOrigenDeDatosBE);        
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return OrigenDeDatosTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
