/*
 * Keeps the user's organization, operational-unit and profile selection in session state and
 * provides shared error handling and cached service calls for the controllers that derive from it.
 * Before each action, OnActionExecuting either stores a posted OrgUoProfs JSON value in session or
 * redirects to the default route when no selection is stored, and then copies the session value
 * into ViewBag. LoadOrgUoProf fills that same session slot from the GD service. The two cache
 * methods check MemoryCacher before calling the BP service and store fresh responses for twenty
 * minutes.
 */
using Newtonsoft.Json;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.GDService;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Web.Mvc;

namespace Jalrevik.DG.Controllers
{
    public class BaseController : Controller
    {

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            ViewBag.actionName = filterContext.ActionDescriptor.ActionName;
            ViewBag.controllerName = filterContext.ActionDescriptor.ControllerDescriptor.ControllerName;
            // The parameter must exist and be non-null to count. Its string form is parsed as JSON
            // into OrgUoProfViewModel, and the result replaces whatever selection the session
            // held.
            if (filterContext.ActionParameters.Keys.Contains("OrgUoProfs") && filterContext.ActionParameters["OrgUoProfs"]!=null)
            {
                var obj = JsonConvert.DeserializeObject<OrgUoProfViewModel>(filterContext.ActionParameters["OrgUoProfs"].ToString());
                Session.AddItem<OrgUoProfViewModel>(obj);
            }
            else
            {
                // This requires a route registered under the name Default as a Route instance,
                // because its Defaults supply both the comparison values and the redirect target.
                var routeValues = ((System.Web.Routing.Route)System.Web.Routing.RouteTable.Routes["Default"]).Defaults;
                // The redirect happens only when the request is not AJAX and both the controller
                // and the action differ from the defaults. For example, with defaults Home/Index
                // and an empty session, Orders/List is redirected but Home/List and Orders/Index
                // are not.
                if (!filterContext.HttpContext.Request.IsAjaxRequest() && routeValues != null &&
                    (string)routeValues["controller"] != ViewBag.controllerName &&
                    (string)routeValues["action"] != ViewBag.actionName &&
                    Session.GetItem<OrgUoProfViewModel>() == null)
                {
                    filterContext.Result = new RedirectToRouteResult(routeValues);
                }
            }
            
            // This runs on both paths, so views get the selection just stored or the one already
            // in session, which may be null. It runs even when a redirect result has been set.
            ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// The caller must set ViewBag.LoggedUsr first; otherwise a SessionException is thrown and
        /// the session is left untouched.
        /// </summary>
        protected void LoadOrgUoProf()
        {
            OrgUoProfViewModel oOrgUoProf = new OrgUoProfViewModel();
            if (ViewBag.LoggedUsr != null)
            {
                LoginViewModel oLogin = ViewBag.LoggedUsr;
                GetOrgUoProfRequest oGetOrgUoProfRequest = new GetOrgUoProfRequest()
                {
                    SessionToken = oLogin.SessionToken,
                    UsrId = oLogin.UsrId,
                    LanguageId = oLogin.LanguageId
                };
                var oGetOrgUoProfResponse = new GetOrgUoProfResponse();
                // The proxy helper runs the lambda, which overwrites the captured response
                // variable with the service reply. The string names the client endpoint
                // configuration to use.
                new ClientProxyHelper<IGDService>().Use(serviceProxy => oGetOrgUoProfResponse = serviceProxy.GetOrgUoProf(oGetOrgUoProfRequest), HttpContext, "WSHttpBinding_IGDService");
                oOrgUoProf.Organizations = new List<OrganizationUoViewModel>();
                // If ModelState is invalid or no organizations come back, an empty Organizations
                // list is still stored, which replaces any earlier selection.
                if (ModelState.IsValid && oGetOrgUoProfResponse.OrgUoProf.Organizations != null)
                {
                    foreach (var organization in oGetOrgUoProfResponse.OrgUoProf.Organizations)
                    {
                        OrganizationUoViewModel oOrganizationUo = new OrganizationUoViewModel();
                        oOrganizationUo.OperationalUnits = new List<OperationalUnitProfViewModel>();
                        oOrganizationUo.Organization = new OrganizationViewModel() { Description = organization.Organization.Description, Id = organization.Organization.Id };
                        if (organization.OperationalUnits != null)
                        {
                            foreach (var operationalUnit in organization.OperationalUnits)
                            {
                                OperationalUnitProfViewModel oOperationalUnitProf = new OperationalUnitProfViewModel();
                                oOperationalUnitProf.OrgUoDescription = operationalUnit.OrgUoDescription;
                                oOperationalUnitProf.OperationalUnit = new OperationalUnitViewModel() { Description = operationalUnit.OperationalUnit.Description, Id = operationalUnit.OperationalUnit.Id };
                                oOperationalUnitProf.Profiles = new List<ProfViewModel>();
                                if (operationalUnit.Profiles != null)
                                {
                                    foreach (var profile in operationalUnit.Profiles)
                                    {
                                        ProfViewModel oProf = new ProfViewModel();
                                        oProf.Default = profile.Default;
                                        // Selected starts equal to Default, so every profile the
                                        // service marks as default begins selected.
                                        oProf.Selected = profile.Default;
                                        oProf.Profile = new ProfileViewModel() { Id = profile.Profile.Id, Description = profile.Profile.Description };
                                        oOperationalUnitProf.Profiles.Add(oProf);
                                    }
                                }
                                oOrganizationUo.OperationalUnits.Add(oOperationalUnitProf);
                            }
                        }
                        oOrgUoProf.Organizations.Add(oOrganizationUo);
                    }

                }
            }
            else
            {
                throw new Exceptions.SessionException("Sin datos del usuario.");
            }
            // The freshly built model replaces the session item that OnActionExecuting later
            // exposes through ViewBag.
            Session.AddItem<OrgUoProfViewModel>(oOrgUoProf);
        }

        /// <summary>
        /// The status travels in the JSON body, so the client must read StatusCode. For a session
        /// failure, Message carries the login URL so the client can navigate there itself.
        /// </summary>
        protected ActionResult ManageExceptionJson(Exception ex)
        {
            if (ex is Exceptions.SessionException)
            {
                return Json(new { StatusCode = HttpStatusCode.Found, Message = Url.Action("Login", "Account") }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { StatusCode = HttpStatusCode.InternalServerError, ex.Message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A session failure redirects to login. Any FaultException, including generic
        /// FaultException&lt;T&gt; subclasses, shows ErrorFull with the exception and the given
        /// names. Everything else shows the plain Error view.
        /// </summary>
        protected ActionResult ManageException(Exception ex, string pszControllerName, string pszActionName)
        {
            if (ex is Exceptions.SessionException)
            {
                return RedirectToAction("Login", "Account");
            }
            if (ex is System.ServiceModel.FaultException)
            {
                return View("ErrorFull", new HandleErrorInfo(ex, pszControllerName, pszActionName));
            }
            return View("Error");
        }

        public Jalrevik.DG.BPService.GetTreeViewResponse GetTreeViewFromCache(string SessionToken, string UsrId, string LanguageId, string OrgId, string UoId, string ProfId)
        {
            var result = default(Jalrevik.DG.BPService.GetTreeViewResponse);
            // The key combines language, organization, unit and profile. For example, "es", "1",
            // "2", "3" gives TreeViewes_1_2_3. UsrId is passed to MemoryCacher separately, and
            // SessionToken is not part of the key.
            string cacheKey = string.Format("TreeView{0}_{1}_{2}_{3}", LanguageId, OrgId, UoId, ProfId);
            object cacheItem = MemoryCacher.GetValue(cacheKey, UsrId);
            // A stored null cannot be told apart from a miss, so it triggers a fresh service call.
            if (cacheItem!=null)
            {
                result = (Jalrevik.DG.BPService.GetTreeViewResponse)cacheItem;
            }
            else
            {
                Jalrevik.DG.BPService.GetTreeViewRequest oGetTreeViewRequest = new Jalrevik.DG.BPService.GetTreeViewRequest()
                {
                    SessionToken = SessionToken,
                    UsrId = UsrId,
                    LanguageId = LanguageId,
                    OrgId = OrgId,
                    UoId = UoId,
                    ProfId = ProfId
                };
                var oGetTreeViewResponse = new Jalrevik.DG.BPService.GetTreeViewResponse();
                new ClientProxyHelper<Jalrevik.DG.BPService.IBPService>().Use(serviceProxy => oGetTreeViewResponse = serviceProxy.GetTreeView(oGetTreeViewRequest), HttpContext, "WSHttpBinding_IBPService");
                // The expiration is absolute, twenty minutes after the service call, and is not
                // extended by later hits.
                MemoryCacher.SetValue(cacheKey, oGetTreeViewResponse, DateTime.Now.AddMinutes(20), UsrId);
                result = oGetTreeViewResponse;
            }
            return result;
        }

        public Jalrevik.DG.BPService.GetFunctionResponse GetFunctionFromCache(string SessionToken, string UsrId, string LanguageId, int FuncId)
        {
            Jalrevik.DG.BPService.GetFunctionResponse oGetFunctionResponse = null;
            // Only FuncId forms the key, so a hit returns the stored response whatever LanguageId
            // or SessionToken the caller passes.
            string cacheKey = string.Format("Function_{0}", FuncId);
            object cacheItem = MemoryCacher.GetValue(cacheKey, UsrId);
            if (cacheItem!=null)
            {
                oGetFunctionResponse = (Jalrevik.DG.BPService.GetFunctionResponse)cacheItem;
            }
            else
            {
                Jalrevik.DG.BPService.GetFunctionRequest oGetFunctionRequest = new Jalrevik.DG.BPService.GetFunctionRequest(SessionToken, UsrId, LanguageId, FuncId);
                new ClientProxyHelper<Jalrevik.DG.BPService.IBPService>().Use(serviceProxy => oGetFunctionResponse = serviceProxy.GetFunction(oGetFunctionRequest), HttpContext, "WSHttpBinding_IBPService");
                // The response is cached as returned by the service call, with the same absolute
                // twenty-minute expiration used for tree views.
                MemoryCacher.SetValue(cacheKey, oGetFunctionResponse, DateTime.Now.AddMinutes(20), UsrId);
            }
            return oGetFunctionResponse;
        }

    }
}
