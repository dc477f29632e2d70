/*
 * Event arguments that carry a ConfigurarDiccionarioDeDatosViewModelResult together with a message
 * string, both fixed when the instance is constructed.
 */
#region Using Directive
using System;
#endregion Using Directive

namespace Jalrevik.Forms.FrontEnd.Silverlight.ViewModels
{
    public class ConfigurarDiccionarioDeDatosViewModelEventArgs : EventArgs
    {
        private ConfigurarDiccionarioDeDatosViewModelResult _Result;
        private string _strMsg;

        /// <summary>
        /// Both values are stored as given, null included, and only getters are exposed, so an
        /// instance can't change after construction.
        /// </summary>
        public ConfigurarDiccionarioDeDatosViewModelEventArgs(ConfigurarDiccionarioDeDatosViewModelResult pResult, string pstrMessage)
        {
            _Result = pResult;
            _strMsg = pstrMessage;
        }

        public ConfigurarDiccionarioDeDatosViewModelResult Result
        {
            get { return _Result; }
        }
        public string Message
        {
            get { return _strMsg; }
        }
    }
}
