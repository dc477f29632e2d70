/*
 * Gives callers static create, update, delete and query calls for attribute records, each one
 * forwarded unchanged to the method of the same name on AtributoTDG. Results and exceptions from
 * the gateway pass straight through, because nothing here is cached, validated or caught.
 */
using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for AtributoDAC.
    /// </summary>
    public class AtributoDAC : DataAccessComponent
    {
        public static void Insert(AtributoBE pAtributoBE)
        {
            AtributoTDG.Insert(pAtributoBE);
        }

        public static void InsertBatch(AtributoList pAtributoList)
        {
            AtributoTDG.InsertBatch(pAtributoList);
        }
        public static void Update(AtributoBE pAtributoBE)
        {
            AtributoTDG.Update(pAtributoBE);
        }

        public static void UpdateBatch(AtributoList pAtributoList)
        {
            AtributoTDG.UpdateBatch(pAtributoList);
        }
        public static void Delete(int pIdAtributo)
        {
            AtributoTDG.Delete(pIdAtributo); 
        }

        public static DataSet GetAll()
        {
            return AtributoTDG.GetAll();        
        }

        public static DataSet GetByParam(AtributoBE pAtributoBE)
        {
            return AtributoTDG.GetByParam(pAtributoBE);        
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return AtributoTDG.GetAllPaginated(pPageNum, pPageSize);
        }
        /// <summary>
        /// Unlike Delete, this takes the id of a data-source table rather than an attribute id.
        /// AtributoTDG.DeleteByIdTabla decides which attribute rows that id selects.
        /// </summary>
        public static void DeleteByIdTabla(int idOrigenDeDatosTabla)
        {
            AtributoTDG.DeleteByIdTabla(idOrigenDeDatosTabla);
        }
    }
}
