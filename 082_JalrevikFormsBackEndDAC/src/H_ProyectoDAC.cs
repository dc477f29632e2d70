/*
 * Forwards project backup and version calls to H_ProyectoTDG. GenerarBackUp and GetVersiones take
 * a project id, while RestaurarBackUp and CrearNuevaVersion take H_IdProyecto, and
 * CrearNuevaVersion also takes a Responsable string. Nothing is checked or held between calls.
 */
using Jalrevik.Forms.BackEnd.TDG;
using Elrevio.Framework.Bases.BackEnd;
using System.Data;

namespace Jalrevik.Forms.BackEnd.DAC
{
    /// <summary>
    /// Summary description for H_ProyectoDAC.
    /// </summary>
    public class H_ProyectoDAC : DataAccessComponent
    {
        public static void GenerarBackUp(int IdProyecto)
        {
            H_ProyectoTDG.GenerarBackUp(IdProyecto);
        }

        public static void RestaurarBackUp(int H_IdProyecto)
        {
            H_ProyectoTDG.RestaurarBackUp(H_IdProyecto);
        }

        public static DataSet GetVersiones(int IdProyecto)
        {
            return H_ProyectoTDG.GetVersiones(IdProyecto);
        }

        public static void CrearNuevaVersion(int H_IdProyecto, string Responsable)
        {
            H_ProyectoTDG.CrearNuevaVersion(H_IdProyecto, Responsable);
        }

    }//FIN DE LA CLASE
}//FIN DEL NAMESPACE.NET
