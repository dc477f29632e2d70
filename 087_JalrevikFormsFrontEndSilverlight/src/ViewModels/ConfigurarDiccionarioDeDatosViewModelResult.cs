/*
 * Two-state outcome enum: NoError is 0 and Failed is 1.
 */
namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels {
    public enum ConfigurarDiccionarioDeDatosViewModelResult {
        NoError,
        Failed
    }
}
