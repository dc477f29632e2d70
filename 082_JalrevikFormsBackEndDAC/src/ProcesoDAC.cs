/*
 * Gives callers static create, update, delete and query calls for process records, each forwarded
 * with unchanged arguments to the method of the same name on ProcesoTDG. The class holds no state
 * and catches nothing, so results and exceptions come straight from the gateway.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for ProcesoDAC.
    /// </summary>
    public class ProcesoDAC : DataAccessComponent
    {
        /// <summary>
        /// Unlike most Insert methods in these classes, this one returns a value: the ProcesoBE
        /// given back by ProcesoTDG.Insert. Whether that is the same instance as pProcesoBE is
        /// decided by the gateway.
        /// </summary>
        public static ProcesoBE Insert(ProcesoBE pProcesoBE)
        {
            return ProcesoTDG.Insert(pProcesoBE);
        }

        public static void InsertBatch(ProcesoList pProcesoList)
        {
            ProcesoTDG.InsertBatch(pProcesoList);
        }
        public static void Update(ProcesoBE pProcesoBE)
        {
            ProcesoTDG.Update(pProcesoBE);
        }

        public static void UpdateBatch(ProcesoList pProcesoList)
        {
            ProcesoTDG.UpdateBatch(pProcesoList);
        }
        public static void Delete(int pIdProceso)
        {
            ProcesoTDG.Delete(pIdProceso); 
        }

        public static DataSet GetAll()
        {
            return ProcesoTDG.GetAll();        
        }

        public static DataSet GetByParam(ProcesoBE pProcesoBE)
        {
            return ProcesoTDG.GetByParam(pProcesoBE);        
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return ProcesoTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
