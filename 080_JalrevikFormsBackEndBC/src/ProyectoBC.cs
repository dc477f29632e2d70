/*
 * Maps project rows from ProyectoDAC.GetByParam onto ProyectoBE objects and forwards inserts,
 * updates, state changes and deletes to ProyectoDAC. AddNew, GetByIdProyecto and GetByParam are
 * instance methods, while UpdateEstado, Update and Delete are static, so callers need an instance
 * only for the first three.
 */
namespace Jalrevik.Forms.BackEnd.BC
{
    using Jalrevik.Forms.BackEnd.BE;
    using Jalrevik.Forms.BackEnd.DAC;
    using System.Collections.Generic;
    using System.Data;

    public class ProyectoBC : BaseBC
    {
        /// <summary>
        /// Método para dar de alta un Proyecto
        /// </summary>
        public ProyectoBE AddNew(ProyectoBE pProyectoBE)
        {
            // Returns the ProyectoBE that the DAC insert gives back rather than the pProyectoBE
            // argument.
            return ProyectoDAC.Insert( pProyectoBE);
        }

        /// <summary>
        /// Método para obtener un Proyecto por su identificador
        /// </summary>
        public ProyectoBE GetByIdProyecto(int pIdProyecto)
        {
            ProyectoBE oProyectoBE = new ProyectoBE();
            oProyectoBE.IdProyecto = pIdProyecto;
            // The filter object is also the result. Each row overwrites its fields, so the last
            // row wins, and with an empty table it comes back holding only IdProyecto.
            DataSet oDataSet = ProyectoDAC.GetByParam(oProyectoBE);

            // Returns null only when the DAC gives back no tables.
            if (oDataSet.Tables.Count == 0)
                return null;

            foreach (DataRow oDataRow in oDataSet.Tables[0].Rows)
            {
                // Estado and Nombre are read without null checks, so a DBNull value becomes an
                // empty string through ToString.
                oProyectoBE.Estado = oDataRow["Estado"].ToString();

                if (!oDataRow.IsNull("FechaFin"))
                    oProyectoBE.FechaFin = System.DateTime.Parse(oDataRow["FechaFin"].ToString());

                if (!oDataRow.IsNull("FechaFinEstimada"))
                    oProyectoBE.FechaFinEstimada = System.DateTime.Parse(oDataRow["FechaFinEstimada"].ToString());

                if (!oDataRow.IsNull("FechaInicio"))
                    oProyectoBE.FechaInicio = System.DateTime.Parse(oDataRow["FechaInicio"].ToString());

                oProyectoBE.Nombre = oDataRow["Nombre"].ToString();

                if (!oDataRow.IsNull("Responsable"))
                    oProyectoBE.Responsable = oDataRow["Responsable"].ToString();

                // A null EsApp counts as false; a column value that is not boolean makes the cast
                // throw InvalidCastException.
                oProyectoBE.EsApp = oDataRow.IsNull("EsApp") ? false : (bool)oDataRow["EsApp"];
            }

            return oProyectoBE;
        }

        /// <summary>
        /// Método que recupera una lista de proyectos
        /// </summary>
        public List<ProyectoBE> GetByParam(ProyectoBE poProyecto)
        {
            DataSet oDataSet = ProyectoDAC.GetByParam(poProyecto);

            // Returns null when there are no tables, but an empty list when the first table has no
            // rows.
            if (oDataSet.Tables.Count == 0)
                return null;

            List<ProyectoBE> oProyectoBEList = new List<ProyectoBE>();

            foreach (DataRow oDataRow in oDataSet.Tables[0].Rows)
            {
                ProyectoBE oProyectoBE = new ProyectoBE();

                // IdProyecto is parsed without a null check, so a null value (an empty string
                // after ToString) throws FormatException.
                oProyectoBE.IdProyecto = int.Parse(oDataRow["IdProyecto"].ToString());

                oProyectoBE.Estado = oDataRow["Estado"].ToString();

                if (!oDataRow.IsNull("FechaFin"))
                    oProyectoBE.FechaFin = System.DateTime.Parse(oDataRow["FechaFin"].ToString());

                if (!oDataRow.IsNull("FechaFinEstimada"))
                    oProyectoBE.FechaFinEstimada = System.DateTime.Parse(oDataRow["FechaFinEstimada"].ToString());

                if (!oDataRow.IsNull("FechaInicio"))
                    oProyectoBE.FechaInicio = System.DateTime.Parse(oDataRow["FechaInicio"].ToString());

                oProyectoBE.Nombre = oDataRow["Nombre"].ToString();

                if (!oDataRow.IsNull("Responsable"))
                    oProyectoBE.Responsable = oDataRow["Responsable"].ToString();

                oProyectoBE.EsApp = oDataRow.IsNull("EsApp") ? false : (bool)oDataRow["EsApp"];

                oProyectoBEList.Add(oProyectoBE);
            }

            return oProyectoBEList;
        }

        /// <summary>
        /// Always overwrites the caller's Estado with "DeployGenerado" before saving, so the
        /// passed-in value is ignored and the object is changed.
        /// </summary>
        public static void UpdateEstado(ProyectoBE pProyectoBE)
        {
            pProyectoBE.Estado = "DeployGenerado";
            ProyectoDAC.UpdateEstado(pProyectoBE);
        }

        public static void Update(ProyectoBE pProyectoBE)
        {
            ProyectoDAC.Update(pProyectoBE);
        }

        public static void Delete(int pIdProyecto)
        {
            ProyectoDAC.Delete(pIdProyecto);
        }
    }
}
