/*
 * Gives callers static create, update, delete and query calls for project records, plus a state
 * update. Every call goes to the ProyectoTDG method of the same name with the same arguments, and
 * its result or exception returns to the caller unchanged.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for ProyectoDAC.
    /// </summary>
    public class ProyectoDAC : DataAccessComponent
    {
        /// <summary>
        /// Returns the ProyectoBE given back by ProyectoTDG.Insert, not void, so callers can take
        /// the result from the return value.
        /// </summary>
        public static ProyectoBE Insert(ProyectoBE pProyectoBE)
        {
            return ProyectoTDG.Insert(pProyectoBE);
        }

        public static void InsertBatch(ProyectoList pProyectoList)
        {
            ProyectoTDG.InsertBatch(pProyectoList);
        }
        public static void Update(ProyectoBE pProyectoBE)
        {
            ProyectoTDG.Update(pProyectoBE);
        }
        /// <summary>
        /// This is a separate entry point from Update and goes to ProyectoTDG.UpdateEstado. What
        /// each of the two writes is set in the gateway.
        /// </summary>
        public static void UpdateEstado(ProyectoBE pProyectoBE)
        {
            ProyectoTDG.UpdateEstado(pProyectoBE);
        }
        public static void UpdateBatch(ProyectoList pProyectoList)
        {
            ProyectoTDG.UpdateBatch(pProyectoList);
        }
        public static void Delete(int pIdProyecto)
        {
            ProyectoTDG.Delete(pIdProyecto); 
        }

        public static DataSet GetAll()
        {
            return ProyectoTDG.GetAll();        
        }

        public static DataSet GetByParam(ProyectoBE pProyectoBE)
        {
            return ProyectoTDG.GetByParam(pProyectoBE);        
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return ProyectoTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
