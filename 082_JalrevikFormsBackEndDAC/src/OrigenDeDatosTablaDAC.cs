/*
 * Gives callers static create, update, delete and query calls for data-source table records, each
 * forwarded with unchanged arguments to the method of the same name on OrigenDeDatosTablaTDG. No
 * state is kept and no exceptions are caught, so gateway failures reach the caller as raised.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for OrigenDeDatosTablaDAC.
    /// </summary>
    public class OrigenDeDatosTablaDAC : DataAccessComponent
    {
        public static void Insert(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            OrigenDeDatosTablaTDG.Insert(pOrigenDeDatosTablaBE);
        }

        public static void InsertBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
        {
            OrigenDeDatosTablaTDG.InsertBatch(pOrigenDeDatosTablaList);
        }
        public static void Update(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            OrigenDeDatosTablaTDG.Update(pOrigenDeDatosTablaBE);
        }

        public static void UpdateBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
        {
            OrigenDeDatosTablaTDG.UpdateBatch(pOrigenDeDatosTablaList);
        }
        /// <summary>
        /// Only the table id is passed to OrigenDeDatosTablaTDG. AtributoDAC.DeleteByIdTabla is a
        /// separate call keyed on the same kind of id, and nothing here invokes it.
        /// </summary>
        public static void Delete(int pIdOrigenDeDatosTabla)
        {
            OrigenDeDatosTablaTDG.Delete(pIdOrigenDeDatosTabla); 
        }

        public static DataSet GetAll()
        {
            return OrigenDeDatosTablaTDG.GetAll();        
        }

        public static DataSet GetByParam(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            return OrigenDeDatosTablaTDG.GetByParam(pOrigenDeDatosTablaBE);        
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return OrigenDeDatosTablaTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
