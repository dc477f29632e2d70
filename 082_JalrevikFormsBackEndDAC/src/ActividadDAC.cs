/*
 * Gives callers static create, update, delete and query calls for activity records. Every method
 * forwards its arguments unchanged to the static method of the same name on ActividadTDG and
 * returns that method's result, if it has one. The class keeps no state and catches nothing, so
 * calls can come in any order and any gateway exception reaches the caller.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for ActividadDAC.
    /// </summary>
    public class ActividadDAC : DataAccessComponent
    {
        public static void Insert(ActividadBE pActividadBE)
        {
            ActividadTDG.Insert(pActividadBE);
        }

        public static void InsertBatch(ActividadList pActividadList)
        {
            ActividadTDG.InsertBatch(pActividadList);
        }
        public static void Update(ActividadBE pActividadBE)
        {
            ActividadTDG.Update(pActividadBE);
        }

        public static void UpdateBatch(ActividadList pActividadList)
        {
            ActividadTDG.UpdateBatch(pActividadList);
        }
        public static void Delete(int pIdActividad)
        {
            ActividadTDG.Delete(pIdActividad); 
        }

        public static DataSet GetAll()
        {
            return ActividadTDG.GetAll();        
        }

        public static DataSet GetByParam(ActividadBE pActividadBE)
        {
            return ActividadTDG.GetByParam(pActividadBE);        
        }

        /// <summary>
        /// Page number and page size are not checked here, so zero or negative values go to
        /// ActividadTDG as they are.
        /// </summary>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return ActividadTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
