/*
 * Enumerates the three opening modes of the process data control.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.Enums
{
    public enum UC_DatosProceso_ModoApertura
    {
        ConsultaSinDescarga,
        IngresoDatos,
        ConsultaYDescargaProceso
    }
}
