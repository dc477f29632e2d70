/*
 * Static layer for Actividad records that hands every insert, update, delete and listing call
 * unchanged to ActividadDAC. Only GetByParam does its own work: it renames the returned DataSet
 * and its first table so that its XML can be read back as an ActividadList.
 */
using System.Data;
using Jalrevik.Forms.BackEnd.DAC;
using Jalrevik.Forms.BackEnd.BE;
using Elrevio.Framework.DataBase;
using Elrevio.Framework.Bases.BackEnd;

namespace Jalrevik.Forms.BackEnd.BC
{
    public class ActividadBC : BusinessComponent
    {

        public static void Insert(ActividadBE pActividadBE)
        {
            ActividadDAC.Insert(pActividadBE);
        }
        public static void InsertBatch(ActividadList pActividadList)
        {
            ActividadDAC.InsertBatch(pActividadList);
        }

        public static void Update(ActividadBE pActividadBE)
        {
            ActividadDAC.Update(pActividadBE);
        }

        public static void UpdateBatch(ActividadList pActividadList)
        {
            ActividadDAC.UpdateBatch(pActividadList);
        }

        public static void Delete(int pIdActividad)
        {
            ActividadDAC.Delete(pIdActividad);
        }

        public static DataSet GetAll()
        {
            return ActividadDAC.GetAll();
        }

        public static ActividadList GetByParam(ActividadBE pActividadBE)
        {
            DataSet ds;
            // The list starts empty, so a null dataset or one with no tables returns an empty
            // list, not null.
            ActividadList list = new ActividadList();
            ds = ActividadDAC.GetByParam(pActividadBE);
            if (ds != null && ds.Tables.Count > 0)
            {
                // These names become the XML root and row element names in GetXml, which is the
                // shape GetActividadListFromXml reads.
                ds.DataSetName = "ActividadList";
                ds.Tables[0].TableName = "ActividadBE";
                list = ActividadList.GetActividadListFromXml(ds.GetXml());
            }
            return list;
        }
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return ActividadDAC.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
