/*
 * Offers only insert and parameter search for data-source views, each forwarded unchanged to
 * OrigenDeDatosVistaTDG. There is no update, delete, listing or paging call here.
 */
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
        public static void Insert(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            OrigenDeDatosVistaTDG.Insert(pOrigenDeDatosVistaBE);
        }

        public static DataSet GetByParam(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            return OrigenDeDatosVistaTDG.GetByParam(pOrigenDeDatosVistaBE);        
        }

    }
}
