using System;
using System.Web.Mvc;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.Models;

namespace Jalrevik.DG.Controllers
{
    public class HomeController : BaseController
    {
        /// <summary>
        /// The landing page (route "Default"): loads the user's organizations, units and profiles
        /// into the session, where the other pages read them.
        /// </summary>
        public ActionResult Dashboard()
        {
            try
            {
                if (ViewBag.LoggedUsr == null)
                    return RedirectToAction("Login", "Account");
                LoginViewModel oLoggedUsr = ViewBag.LoggedUsr;
                ViewBag.GUID = oLoggedUsr.SessionToken;
                if (ViewBag.OrgUoProfs == null)
                {
                    LoadOrgUoProf();
                    ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
                }
                return View();
            }
            catch (Exception ex)
            {
                return ManageException(ex, "Home", nameof(Dashboard));
            }
        }
    }
}
