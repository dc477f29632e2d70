/*
 * Passes project backup, restore and new-version requests to H_ProyectoDAC, and turns the versions
 * DataSet into a list of H_ProyectoBE objects.
 */
namespace Jalrevik.Forms.BackEnd.BC
{
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.DAC;
    using System.Collections.Generic;
    using System.Data;

    public class H_ProyectoBC : BaseBC
    {
        public static void GenerarBackUp(int IdProyecto)
        {
            H_ProyectoDAC.GenerarBackUp(IdProyecto);
        }

        public static void RestaurarBackUp(int H_IdProyecto)
        {
            H_ProyectoDAC.RestaurarBackUp(H_IdProyecto);
        }

        public static List<H_ProyectoBE> GetVersiones(int IdProyecto)
        {
            DataSet oDataSet = H_ProyectoDAC.GetVersiones(IdProyecto);

            // Returns null only when the DAC gives back no tables at all; a first table with no
            // rows yields an empty list.
            if (oDataSet.Tables.Count == 0)
                return null;

            List<H_ProyectoBE> oProyectoBEList = new List<H_ProyectoBE>();

            foreach (DataRow oDataRow in oDataSet.Tables[0].Rows)
            {
                H_ProyectoBE oProyectoBE = new H_ProyectoBE();
                // IdProyecto and H_IdProyecto are parsed without null checks, so a null or
                // non-numeric value throws, while FechaBack and Version keep their defaults when
                // the column is null.
                oProyectoBE.IdProyecto = int.Parse(oDataRow["IdProyecto"].ToString());
                oProyectoBE.H_IdProyecto = int.Parse(oDataRow["H_IdProyecto"].ToString());
                oProyectoBE.Nombre = oDataRow["Nombre"].ToString();

                if (!oDataRow.IsNull("FechaBack"))
                    oProyectoBE.FechaBack = System.DateTime.Parse(oDataRow["FechaBack"].ToString());

                if (!oDataRow.IsNull("Version"))
                    oProyectoBE.Version = int.Parse(oDataRow["Version"].ToString());

                oProyectoBEList.Add(oProyectoBE);
            }

            return oProyectoBEList;
        }

        public static void CrearNuevaVersion(int H_IdProyecto, string Responsable)
        {
            H_ProyectoDAC.CrearNuevaVersion(H_IdProyecto, Responsable);
        }
    }
}
