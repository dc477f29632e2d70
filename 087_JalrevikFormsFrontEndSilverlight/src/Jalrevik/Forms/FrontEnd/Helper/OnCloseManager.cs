using System.Windows;
using System.Windows.Browser;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using Jalrevik.Forms.FrontEnd.Silverlight.Views;

namespace Jalrevik.Forms.FrontEnd.Helper
{
    /// <summary>
    /// Scriptable so the host page's script can call Close through the object registered at
    /// startup.
    /// </summary>
    [ScriptableType()]
    public class OnCloseManager
    {
        #region Methods

        /// <summary>
        /// Returns the warning text the page shows before closing, or null to let the page close
        /// without asking.
        /// </summary>
        [ScriptableMember()]
        public string Close()
        {
            string value = null;

            try {
                // Se recupera la vista actual
                IView loCurrentView = (IView)Application.Current.RootVisual;

                // Si la vista es una vista válida, verificar si tiene cambios su
                // View Model (Cambios Pendientes) antes de cerrar, sino mostrar una
                // alerta informando que quedán Cambios Pendientes sin guardar.
                if (loCurrentView != null)
                {
                    // Matches on the runtime type name, so renaming a view class silently moves it
                    // to the default branch.
                    switch (loCurrentView.GetType().Name)
                    {
                        case "RegenerarBackEndView":
                            //En esta vista no aplica el cambio.
                            value = null;
                            break;
                        // Here pending changes still produce a warning, but with its own text.
                        case "RegenerarFrontEndView":
                            //En esta vista la lógica de cambios es la inversa respecto a las otras
                            //vistas, por eso está aparte.
                            if (loCurrentView.CambiosPendientes)
                            {
                                value = StringLibraryHelper.GetString("glCloseManager|advertenciaCerradoRegenerar");
                            }
                            break;

                        // Any other view warns only when it reports pending changes; a root visual
                        // that is not an IView ends in the catch and returns null.
                        default:
                            if (loCurrentView.CambiosPendientes)
                            {
                                value = StringLibraryHelper.GetString("glCloseManager|advertenciaCerrado");
                            }
                            break;
                    }    
                }
            }
            catch
            {
                // No se hace nada.
            }

            return value;
        }

        #endregion
    }
}
