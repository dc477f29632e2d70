/*
 * Defines control kinds with implicit values, TextBox 0 through FileUpload 9.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls
{
    /// <summary>
    /// This enum differs from ServiceDispatcher.TipoControl, where Label is 1, not 4.
    /// </summary>
    public enum TipoControl
    {
        TextBox,
        Calendar,
        Combo,
        Grid,
        Label,
        Search,
        Column,
        Section,
        Formulario,
        FileUpload,
    }
}
