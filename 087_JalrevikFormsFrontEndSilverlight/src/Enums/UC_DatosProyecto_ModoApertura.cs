/*
 * Enumerates five opening modes for project data: consultation and data-entry variants.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.Enums
{
    public enum UC_DatosProyecto_ModoApertura
    {
        Consulta,
        IngresoDatos,
        IngresoFechaFin,
        ConsultaSinDatos,
        ConsultaFinalizadosSinDatos
    }
}
