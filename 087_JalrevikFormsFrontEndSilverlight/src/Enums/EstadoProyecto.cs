/*
 * Lists project states; ProyectoModel sends their names as text.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.Enums
{
    public enum EstadoProyecto
    {
        Iniciado,
        DeployGenerado,
        Finalizado
    }
}
