/*
 * An exception that hands its message to Exception unchanged and adds a Code for matching the
 * failure without parsing text.
 */
using System;
using System.Runtime.Serialization;

namespace ResourceAccess.TorvaTra.Exceptions
{
    public class ServiceManagerNotConfiguredException : Exception, ISerializable
    {
        #region Constructor 
        public ServiceManagerNotConfiguredException(String pszDescription) : base(pszDescription)
        {
        }
        #endregion

        #region "Propiedades"
        /// <summary>
        /// Constant for every instance, whatever message was given.
        /// </summary>
        public String Code{
            get
            {
                return "ServiceManagerNotConfigured";
            }
        }
        #endregion
    }
}
