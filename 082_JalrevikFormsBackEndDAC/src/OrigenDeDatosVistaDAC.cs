using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for OrigenDeDatosVistaDAC.
    /// </summary>
    public class OrigenDeDatosVistaDAC : DataAccessComponent
    {
        /// <summary>
        /// Forwards to the gateway unchanged. No null or content checks happen here.
        /// </summary>
        public static void Insert(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            OrigenDeDatosVistaTDG.Insert(pOrigenDeDatosVistaBE);
        }

        /// <summary>
        /// The whole list goes in one call. Empty lists and duplicates are not filtered here.
        /// </summary>
        public static void InsertBatch(OrigenDeDatosVistaList pOrigenDeDatosVistaList)
        {
            OrigenDeDatosVistaTDG.InsertBatch(pOrigenDeDatosVistaList);
        }
        public static void Update(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            OrigenDeDatosVistaTDG.Update(pOrigenDeDatosVistaBE);
        }

        public static void UpdateBatch(OrigenDeDatosVistaList pOrigenDeDatosVistaList)
        {
            OrigenDeDatosVistaTDG.UpdateBatch(pOrigenDeDatosVistaList);
        }
        /// <summary>
        /// Takes only the identifier. Nothing here checks that the view row exists.
        /// </summary>
        public static void Delete(int pIdOrigenDeDatosVista)
        {
            OrigenDeDatosVistaTDG.Delete(pIdOrigenDeDatosVista); 
        }

        public static DataSet GetAll()
        {
            return OrigenDeDatosVistaTDG.GetAll();        
        }

        public static DataSet GetByParam(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            return OrigenDeDatosVistaTDG.GetByParam(pOrigenDeDatosVistaBE);        
        }

        /// <summary>
        /// Page number and page size are forwarded as given. No range checks are made in this
        /// class.
        /// </summary>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            return OrigenDeDatosVistaTDG.GetAllPaginated(pPageNum, pPageSize);
        }
    }
}
