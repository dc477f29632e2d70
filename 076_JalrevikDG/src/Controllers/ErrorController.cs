using Microsoft.AspNet.Identity.Owin;
using Jalrevik.DG.App_GlobalResources;
using System;
using System.Web;
using System.Web.Mvc;

namespace Jalrevik.DG.Controllers
{
    public class ErrorController : Controller
    {
        /// <summary>
        ///     Redirects to the generic error action with an HTTP 403 (Forbidden) error
        /// </summary>
        public ActionResult Index()
        {
            // The route values come from this object's public properties, so only simple values
            // such as the controller and action names reach GenericError; the response is a
            // redirect, not a 403.
            return RedirectToAction("GenericError", new HandleErrorInfo(new HttpException(403, "Acción no permitida"), "ErrorController", nameof(Index)));
        }

        /// <summary>
        ///     Shows the full error view with the generic internal error message
        /// </summary>
        public ViewResult GenericError(string controllerName, string actionName)
        {
            ViewBag.Title = General.InternalError;
            // The view shows only the localized message, with the controller and action names
            // the request carries; a missing name throws here.
            var exception = new HandleErrorInfo(new Exception(General.InternalError), controllerName, actionName);
            return View("ErrorFull", exception);
        }

        /// <summary>
        ///     Shows the full error view with the file not found message
        /// </summary>
        public ViewResult NotFound(string controllerName, string actionName)
        {
            ViewBag.Title = General.FileNotFound;
            // Same as GenericError, with the not-found message.
            var exception = new HandleErrorInfo(new Exception(General.FileNotFound), controllerName, actionName);
            return View("ErrorFull", exception);
        }
    }
}
