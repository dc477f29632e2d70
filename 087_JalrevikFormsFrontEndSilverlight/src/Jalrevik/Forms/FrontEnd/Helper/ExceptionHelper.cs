using System.ServiceModel;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;

namespace Jalrevik.Forms.FrontEnd.Helper
{
    /// <summary>
    /// Reports an error to the service log without ever throwing back to the caller, since it runs
    /// from the unhandled-exception path.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Maneja una excepción llamando a la función que publica la excepción
        /// en la Bitácora del Servicio.
        /// </summary>
        /// <param name="pEx">Exception</param>
        /// <param name="pszSource">Source</param>
        public static void ReportException(System.Exception pEx, string pszSource)
        {
            try
            {
                SingleServiceClient loClient = new SingleServiceClient(true);
                ReportExceptionRequest loExceptionRequest = new ReportExceptionRequest();

                loExceptionRequest.Message = pEx.Message;
                loExceptionRequest.StackTrace = pEx.StackTrace;
                loExceptionRequest.Source = pszSource;

                // The call is asynchronous and nothing waits for its result; any failure while
                // building the request is swallowed by the empty catch.
                loClient.ReportExceptionAsync(loExceptionRequest);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
