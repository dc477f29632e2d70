/*
 * Before each action, an MVC filter works out the logged-in user, stores it in ViewBag.LoggedUsr
 * and sets the culture from that user's language. For a non-anonymous Windows identity it first
 * reads the user back from the encrypted Forms Authentication cookie. If that gives nothing, it
 * impersonates the Windows user, gets a session token and the user record from the service, and
 * writes a fresh one-hour ticket cookie. Any other authenticated identity must carry the
 * serialized model in a claim. GetPicture fills ViewBag.Picture through a per-user cache, and
 * requests with no ClaimsPrincipal, or unauthenticated AJAX requests, throw.
 */
using Jalrevik.DG.Extensions;
using Jalrevik.DG.GDService;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Controllers;
using Microsoft.Owin.Security;

namespace Jalrevik.DG.ActionFilters
{
    public class SessionTokenAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Claim type holding the JSON of a LoginViewModel, read only on the non-Windows branch.
        /// </summary>
        private const string USERDATA_SESSION_KEY = "Jalrevik.DG.Models.LoginViewModel";

        /// <summary>
        /// Executed before all public methods of the class
        /// </summary>
        /// <param name="pFilterContext">System.Web.Mvc.ActionExecutingContext</param>
        public override void OnActionExecuting(ActionExecutingContext pFilterContext)
        {
            #region User was set?
            // A principal that is not a ClaimsPrincipal never reaches the action and ends in the
            // generic exception further down.
            if (pFilterContext.HttpContext.User is ClaimsPrincipal)
            {
                ClaimsPrincipal oUser = (ClaimsPrincipal)pFilterContext.HttpContext.User;
                if (oUser.Identity.IsAuthenticated)
                {
                    #region User registered in windows security?
                    // An anonymous Windows identity is not handled here and falls to the
                    // claim-based branch instead.
                    if (oUser.Identity is WindowsIdentity && !((WindowsIdentity)oUser.Identity).IsAnonymous)
                    {
                        #region Try to read user from Forms Authentication Cookie
                        var oCookieToken = pFilterContext.HttpContext.Request.Cookies[FormsAuthentication.FormsCookieName];
                        if (oCookieToken != null && oCookieToken.Value != null)
                        {
                            try
                            {
                                // A malformed cookie value makes Decrypt throw, and the empty
                                // catch swallows it. If a later step such as GetPicture fails
                                // after LoggedUsr is set, the model stays set and no new token is
                                // requested.
                                FormsAuthenticationTicket oTicket = FormsAuthentication.Decrypt(oCookieToken.Value);
                                if (oTicket != null && !oTicket.Expired && oTicket.UserData != null)
                                {
                                    // The user data is the JSON written when the ticket was
                                    // created below, so the user is rebuilt here without any
                                    // service call.
                                    pFilterContext.Controller.ViewBag.LoggedUsr = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginViewModel>(oTicket.UserData);
                                    //Se establece la cultura de la sesión
                                    LoginViewModel oModel = (LoginViewModel)pFilterContext.Controller.ViewBag.LoggedUsr;
                                    if (oModel.HasPicture)
                                    {
                                        // This path sends the picture request over the
                                        // "WSHttpBinding_IGDService1" binding; the claim branch
                                        // uses "WSHttpBinding_IGDService".
                                        pFilterContext.Controller.ViewBag.Picture = GetPicture("WSHttpBinding_IGDService1", pFilterContext, oModel);
                                    }
                                    CultureHelper.SetCulture(((LoginViewModel)pFilterContext.Controller.ViewBag.LoggedUsr).LanguageId);
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        #endregion
                        // Reached when there was no cookie, it could not be read, it had expired or
                        // it carried no user data; a new session token is requested from the service.
                        if (pFilterContext.Controller.ViewBag.LoggedUsr == null)
                        {
                            //Generacion del token de session
                            //Contexto de seguridad del usuario
                            WindowsIdentity oIdentity = (WindowsIdentity)oUser.Identity;
                            //Impersonate para poder leer GUID
                            WindowsImpersonationContext oImpersonationContext = oIdentity.Impersonate();
                            // The finally block disposes the impersonation context and reverts to
                            // the process identity even when a service call throws; the exception
                            // itself still leaves the filter.
                            try
                            {
                                //Leemos GUID del token
                                string szLogin = oIdentity.GetLogin();
                                //Determinamos el idioma preferido
                                string szLanguageId = null;
                                // Only the first, highest-priority Accept-Language entry is used;
                                // with no header, null is passed to GetJalrevikCulture.
                                if (pFilterContext.HttpContext.Request.UserLanguages != null && pFilterContext.HttpContext.Request.UserLanguages.Length > 0)
                                {
                                    // For a header such as "es-ES,es;q=0.9,en;q=0.8" this takes
                                    // "es-ES".
                                    szLanguageId = pFilterContext.HttpContext.Request.UserLanguages[0];
                                }
                                //Llamada al servicio
                                LoginRequest oReq = new LoginRequest() { LanguageId = CultureHelper.GetJalrevikCulture(szLanguageId) };
                                LoginResponse oRes = null;
                                // oRes is set only inside the lambda; if Use never runs it, oRes
                                // stays null and reading SessionToken throws.
                                new ClientProxyHelper<IGDService>().Use((serviceProxy) => { oRes = serviceProxy.LoginWindowsSecurityWithLanguage(oReq); }, pFilterContext.HttpContext, "WSHttpBinding_IGDService1");
                                String szToken = oRes.SessionToken;
                                //Obtenemos los datos del usuario
                                UsrGetOneUserRequest oReqU = new UsrGetOneUserRequest();
                                oReqU.SessionToken = szToken;
                                oReqU.UsrId = szLogin;
                                // The user record is requested in the default language returned by
                                // login, not in the browser language chosen above.
                                oReqU.LanguageId = oRes.User.DefaultLanguage.LanguageId;
                                UsrGetOneUserResponse oUserRes = null;
                                new ClientProxyHelper<IGDService>().Use((serviceProxy) => { oUserRes = serviceProxy.UsrGetOneUser(oReqU); }, pFilterContext.HttpContext, "WSHttpBinding_IGDService1");
                                LoginViewModel loggedUsr = new LoginViewModel();
                                loggedUsr.UsrId = szLogin;
                                loggedUsr.SessionToken = szToken;
                                loggedUsr.Email = oUserRes.User.UsrEMail;
                                loggedUsr.FirstName = oUserRes.User.UsrFirstName;
                                loggedUsr.LastName = oUserRes.User.UsrLastName;
                                loggedUsr.LanguageId = oRes.User.DefaultLanguage.LanguageId;
                                // The image goes to ViewBag only for this request; the cookie
                                // stores just HasPicture, so later requests fetch it through
                                // GetPicture and keep the ticket small.
                                if (oUserRes.User.UsrPicture != null && oUserRes.User.UsrPicture.Length > 0)
                                {
                                    loggedUsr.HasPicture = true;
                                    pFilterContext.Controller.ViewBag.Picture = Convert.ToBase64String(oUserRes.User.UsrPicture);
                                }
                                pFilterContext.Controller.ViewBag.LoggedUsr = loggedUsr;
                                //Se establece la cultura
                                CultureHelper.SetCulture(loggedUsr.LanguageId);


                                // Crear la cookie del ticket con la informacion del usuario y guardarlo en el navegador
                                string szUserData = Newtonsoft.Json.JsonConvert.SerializeObject(loggedUsr);
                                // Ticket version 1, named after UsrId, issued now and expiring one
                                // hour later in UTC, not persistent, with the user JSON as payload
                                // so the cookie branch can restore it.
                                string szEncTicket = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(1, loggedUsr.UsrId, DateTime.UtcNow, DateTime.UtcNow.AddHours(1), false, szUserData, FormsAuthentication.FormsCookiePath));
                                // No Expires is set, so the browser keeps the cookie only for its
                                // session, while the ticket inside expires after the hour.
                                HttpCookie cookie = new HttpCookie(System.Web.Security.FormsAuthentication.FormsCookieName, szEncTicket);
                                cookie.HttpOnly = true;
                                pFilterContext.RequestContext.HttpContext.Response.Cookies.Add(cookie);

                                //Se elimina la cache del usuario
                                MemoryCacher.Remove(loggedUsr.UsrId);
                            }
                            finally
                            {
                                // The null check only guards the Dispose call, keeping the finally
                                // block from throwing.
                                if (oImpersonationContext != null)
                                    oImpersonationContext.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // SingleOrDefault throws if the principal has more than one such claim.
                        // With none, the result is null and the request goes on without a user or
                        // culture.
                        string szLoginViewModel = oUser.Claims.Where(c => c.Type == USERDATA_SESSION_KEY).Select(c => c.Value).SingleOrDefault();
                        if (szLoginViewModel != null)
                        {

                            // Unlike the cookie branch, a deserialization error here is not caught
                            // and stops the request.
                            pFilterContext.Controller.ViewBag.LoggedUsr = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginViewModel>(szLoginViewModel);

                            //Se revisa si el usuario tiene imagen
                            LoginViewModel oModel = (LoginViewModel)pFilterContext.Controller.ViewBag.LoggedUsr;

                            if (oModel.HasPicture)
                            {
                                pFilterContext.Controller.ViewBag.Picture = GetPicture("WSHttpBinding_IGDService", pFilterContext, oModel);
                            }

                            CultureHelper.SetCulture(((LoginViewModel)pFilterContext.Controller.ViewBag.LoggedUsr).LanguageId);
                        }
                    }
                    #endregion
                } 
                else if (pFilterContext.HttpContext.Request.IsAjaxRequest())
                {
                    // An unauthenticated request that is not AJAX goes on with no LoggedUsr, and
                    // the action or view has to deal with that.
                    throw new SessionException("Sesión no válida");
                }
            }
            else
            {
                throw new Exception("No user in context");
            }
            #endregion
            // Runs only when no exception was thrown above, whether or not a user was resolved.
            base.OnActionExecuting(pFilterContext);
        }

        /// <summary>
        /// Returns the user's picture as a base64 string, or null. On a cache miss it asks the
        /// service for the full user record with the model's session token.
        /// </summary>
        private static string GetPicture(string pszBinding, ActionExecutingContext pFilterContext, LoginViewModel model)
        {
            string szPicture = null;
            //Se revisa el el usuario tiene imagen
            string szMemoryCacheKey = string.Format("Picture_{0}", model.UsrId);
            object oReturn = MemoryCacher.GetValue(szMemoryCacheKey, model.UsrId);
            // A null from GetValue counts as a miss. A user with no picture stored is therefore
            // fetched from the service again on every call.
            if (oReturn != null)
            {
                szPicture = (string)oReturn;
            }
            else
            {
                UsrGetOneUserRequest oReq = new UsrGetOneUserRequest() { SessionToken = model.SessionToken, UsrId = model.UsrId, LanguageId = model.LanguageId };
                UsrGetOneUserResponse oRes = null;
                // Like the login calls, this depends on the lambda setting oRes; a null response
                // throws on the next line.
                new ClientProxyHelper<IGDService>().Use((serviceProxy) => { oRes = serviceProxy.UsrGetOneUser(oReq); }, pFilterContext.HttpContext, pszBinding);
                if (oRes.User.UsrPicture != null && oRes.User.UsrPicture.Length > 0)
                {
                    szPicture = Convert.ToBase64String(oRes.User.UsrPicture);
                }
                // The value is cached for twenty minutes from now, measured in local time, under
                // the picture key together with the user id; null is passed in when there is no
                // picture.
                MemoryCacher.SetValue(szMemoryCacheKey, szPicture, DateTime.Now.AddMinutes(20), model.UsrId);
            }
            return szPicture;
        }
    }
}
