/*
 * Two-member enum marking a data origin as a table or a view.
 */
namespace Jalrevik.Forms.BackEnd.BE
{
    public enum OrigenDeDatosTipoEnum
    {
        Tabla,
        Vista
    }
}
