using System;
using System.Windows.Controls;
using Jalrevik.Forms.FrontEnd.Service;

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    /// <summary>
    /// Only adds a message constructor. The message text is the only data this exception carries.
    /// </summary>
    public class FunctionalException : System.Exception
    {

        /// <summary>
        /// permite mostrar un mensaje de error en la capa visual.
        /// </summary>
        /// <param name="pMessage">mensaje que se quiere mostrar al usuario por herror funcional</param>		
        public FunctionalException(String pMessage) :
            base(pMessage)
        { }

    }
}
