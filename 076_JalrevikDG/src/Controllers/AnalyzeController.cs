/*
 * Serves the analysis pages of the MVC site. Inbox walks every selected profile of every
 * operational unit of every organization held in session. For each one it asks the remote analyze
 * service for a catalog tree and copies it into view models. Each tree is tagged with an encrypted
 * "Org|Uo|Prof" string. CubeShowExists and CubeShow later receive that string back with a job id,
 * and CubeGet decrypts it and asks the service for the job's file path. With that path,
 * CubeShowExists reports whether the file is present and CubeShow sends it as a download.
 */
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using Jalrevik.DG.AnalyzeService;
using MenuItem = Jalrevik.DG.AnalyzeService.MenuItem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.IO;
using Jalrevik.DG.Extensions;
using System.Threading.Tasks;
using System.Net;
using System.Web.Routing;
using System.Xml.XPath;
using JALREVIK.BPMSuite.Utils.DigitalGate;

namespace Jalrevik.DG.Controllers
{
    /// <summary>
    /// The actions read the logged user from ViewBag.LoggedUsr and go to Account/Login when it is
    /// missing.
    /// </summary>
    public class AnalyzeController : BaseController
    {

        public ActionResult Read()
        {
            return View();
        }

        public ActionResult Compose()
        {
            return View();
        }

        private List<string> SupportedFunctionsTypes = new List<string> { "ASP", "URL" };

        public ActionResult Inbox(string OrgUoProfs)
        {
            try
            {
                // When the view data has no organization/profile set, LoadOrgUoProf is run and the
                // set is then read from session, so the loops below work from that session copy.
                if (ViewBag.OrgUoProfs == null)
                {
                    LoadOrgUoProf();
                    ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
                }
                var tmpOrgUoProfs = (OrgUoProfViewModel)ViewBag.OrgUoProfs;

                AnalyzeViewModels oPresentation = new AnalyzeViewModels();

                oPresentation.TreeViews = new List<CatalogBusinessProcess>();

                // Without a logged user or organizations, the view gets a model whose TreeViews
                // list is empty rather than an error.
                if (ViewBag.LoggedUsr != null && tmpOrgUoProfs != null && tmpOrgUoProfs.Organizations != null)
                {
                    LoginViewModel oLoggedUsr = (LoginViewModel)ViewBag.LoggedUsr;

                    ViewBag.GUID = oLoggedUsr.SessionToken;
                    string SessionToken = oLoggedUsr.SessionToken;
                    string UsrId = oLoggedUsr.UsrId;
                    string LanguageId = oLoggedUsr.LanguageId;
                    string OrgId, UoId, ProfId;

                    foreach (OrganizationUoViewModel Organization in tmpOrgUoProfs.Organizations)
                    {
                        OrgId = Organization.Organization.Id;

                        foreach (OperationalUnitProfViewModel OperationalUnit in Organization.OperationalUnits)
                        {
                            UoId = OperationalUnit.OperationalUnit.Id;

                            // Only profiles flagged Selected trigger a service call, one
                            // CatalogsTreeViewGet per profile. For example, three selected
                            // profiles mean three round trips and up to three tree entries.
                            foreach (ProfViewModel Profile in OperationalUnit.Profiles.Where(p => p.Selected == true))
                            {
                                ProfId = Profile.Profile.Id;

                                CatalogsTreeViewGetRequest oCatalogsRequest = new CatalogsTreeViewGetRequest()
                                {
                                    SessionToken = SessionToken,
                                    UsrId = UsrId,
                                    LanguageId = LanguageId,
                                    OrgId = OrgId,
                                    UoId = UoId,
                                    ProfId = ProfId
                                };

                                CatalogsTreeViewGetResponse oCatalogsResponse = new CatalogsTreeViewGetResponse();
                                // Use runs the lambda against a proxy for the named endpoint
                                // binding. The result reaches the outer variable only by
                                // assignment inside the lambda, so it keeps its freshly
                                // constructed value if the lambda does not assign it.
                                new ClientProxyHelper<IAnalyzeService>().Use(serviceProxy =>
                                {
                                    oCatalogsResponse = serviceProxy.CatalogsTreeViewGet(oCatalogsRequest);

                                }, HttpContext, "WSHttpBinding_IAnalyzeService");

                                // A profile whose response holds no catalogs adds no tree entry at
                                // all.
                                if (oCatalogsResponse != null && oCatalogsResponse.Catalogs != null && oCatalogsResponse.Catalogs.Count() > 0)
                                {
                                    List<Models.Catalog> tmp = new List<Models.Catalog>();

                                    foreach (AnalyzeService.Catalog catalog in oCatalogsResponse.Catalogs)
                                    {
                                        Models.Catalog tmpcatalog = new Models.Catalog();
                                        tmpcatalog.CatId = catalog.CatId;
                                        // The profile id is appended so catalogs with the same
                                        // description under different profiles can be told apart,
                                        // e.g. "Sales" for profile P1 shows as "Sales [P1]".
                                        tmpcatalog.Description = string.Format("{0} [{1}]", catalog.Description, Profile.Profile.Id);
                                        tmpcatalog.MenuItems = ItemMenuItemsAdd(catalog.MenuItems);

                                        tmp.Add(tmpcatalog);
                                    }

                                    // Params carries the encrypted Org|Uo|Prof triple that
                                    // CubeShowExists and CubeShow later decrypt. Description holds
                                    // only the profile id.
                                    oPresentation.TreeViews.Add(new CatalogBusinessProcess() { Description = ProfId.ToString(), Catalogs = tmp, Params = setKPIParam(OrgId, UoId, ProfId) });
                                }

                            }
                        }
                    }
                }

                return View(oPresentation);
            }
            catch (Exception ex)
            {
                // A SessionException sends the user to login. Any other exception shows the shared
                // Error view and its details are dropped.
                if (ex is SessionException)
                    return RedirectToAction("Login", "Account");
                else
                    return View("Error");
            }
        }

        /// <summary>
        /// Success and failure both come back as JSON carrying a StatusCode field, so the client
        /// must inspect that field. OK carries Exists 0/1 and LastUpdate, Found carries the login
        /// URL, and InternalServerError carries the exception message.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CubeShowExists(int pId, string pParams)
        {
            try
            {
                if (ViewBag.LoggedUsr == null)
                    throw new SessionException("Usuario no válido.");

                string path = CubeGet(pId, pParams).Path;
                CubeShowExistsResponse oResponse = new CubeShowExistsResponse()
                {
                    Exists = 0
                };
                // The path is checked on this web server's file system. Exists stays 0 and
                // LastUpdate stays unset when the path is empty or no file is there.
                if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                {
                    oResponse.Exists = 1;
                    oResponse.LastUpdate = System.IO.File.GetLastWriteTime(path);
                }
                return Json(new { StatusCode = HttpStatusCode.OK, Response = oResponse }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                if (ex is SessionException)
                {
                    return Json(new
                    {
                        StatusCode = HttpStatusCode.Found,
                        Response = Url.Action("Login", "Account")
                    }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new
                    {
                        StatusCode = HttpStatusCode.InternalServerError,
                        Response = ex.Message
                    }, JsonRequestBehavior.AllowGet);
                }
            }
        }

        /// <summary>
        /// Sends the file at the service-supplied path under a fixed download name. The only check
        /// made first is that a user is logged in.
        /// </summary>
        public ActionResult CubeShow(int pId, string pParams)
        {
            if (ViewBag.LoggedUsr == null)
                return RedirectToAction("Login", "Account");
            string path = CubeGet(pId, pParams).Path;
            return File(path, "application/xls", "JalrevikExcelCube.xlsx");
        }

        /// <summary>
        /// Precondition: ViewBag.LoggedUsr is set, which both callers check first. pParams must
        /// decrypt to the Org|Uo|Prof form written by setKPIParam.
        /// </summary>
        private JobGetResponse CubeGet(int pId, string pParams)
        {
            LoginViewModel oLoggedUsr = (LoginViewModel)ViewBag.LoggedUsr;

            ViewBag.GUID = oLoggedUsr.SessionToken;
            string SessionToken = oLoggedUsr.SessionToken;
            string UsrId = oLoggedUsr.UsrId;
            string LanguageId = oLoggedUsr.LanguageId;
            // Parts 0, 1 and 2 become OrgId, UoId and ProfId. A decrypted string with fewer than
            // three parts throws on indexing, which CubeShowExists turns into an
            // InternalServerError response.
            string[] strParams = getKPIParam(pParams);

            JobGetRequest oJobRequest = new JobGetRequest()
            {
                SessionToken = SessionToken,
                UsrId = UsrId,
                LanguageId = LanguageId,
                OrgId = strParams[0],
                UoId = strParams[1],
                ProfId = strParams[2],
                JobId = pId
            };

            JobGetResponse oJobResponse = new JobGetResponse();
            new ClientProxyHelper<IAnalyzeService>().Use(serviceProxy =>
            {
                oJobResponse = serviceProxy.JobGetPath(oJobRequest);
            }, HttpContext, "WSHttpBinding_IAnalyzeService");

            return oJobResponse;
        }

        /// <summary>
        /// Joins the ids with '|' in the order getKPIParam splits them, e.g. "O1","U2","P3" gives
        /// "O1|U2|P3" before encryption. The two methods must keep the same order and separator,
        /// and ids must not contain '|' or the split yields extra parts.
        /// </summary>
        private string setKPIParam(string OrgId, string UoId, string ProfId)
        {
            return CrypthHelper.EncryptQueryString(string.Format("{0}|{1}|{2}", OrgId, UoId, ProfId));
        }

        private string[] getKPIParam(string Params)
        {
            return CrypthHelper.DecryptQueryString(Params).Split('|');
        }

        /// <summary>
        /// Recursively copies service menu items, and their child items, into view model items
        /// depth-first. A null array yields an empty list, so leaf items end with an empty
        /// MenuItems list rather than null.
        /// </summary>
        private List<CatalogMenuItem> ItemMenuItemsAdd(MenuItem[] fromMenuItems)
        {

            List<CatalogMenuItem> tmp = new List<CatalogMenuItem>();

            if (fromMenuItems != null)
            {
                foreach (MenuItem fromItemMenu in fromMenuItems)
                {
                    CatalogMenuItem tmpItemMenu = new CatalogMenuItem();
                    tmpItemMenu.Description = fromItemMenu.Description;
                    tmpItemMenu.Key = fromItemMenu.Key;
                    // The cast maps by numeric value between the service enum and
                    // CatalogMenuTypes, without validation. The two enums must keep matching
                    // numbers.
                    tmpItemMenu.MenuType = (CatalogMenuTypes)fromItemMenu.MenuType;
                    tmpItemMenu.OrgId = fromItemMenu.OrgId;
                    tmpItemMenu.PrfId = fromItemMenu.PrfId;
                    tmpItemMenu.UoId = fromItemMenu.UoId;
                    tmpItemMenu.MenuItems = ItemMenuItemsAdd(fromItemMenu.MenuItems);
                    // JobsCatalog is always a list in the output, empty when the service sent no
                    // jobs.
                    tmpItemMenu.JobsCatalog = new List<Models.JobCatalog>();
                    if (fromItemMenu.JobsCatalog != null)
                    {
                        foreach (AnalyzeService.JobCatalog fromJob in fromItemMenu.JobsCatalog)
                        {
                            Models.JobCatalog tmpJob = new Models.JobCatalog();
                            tmpJob.Description = fromJob.Description;
                            tmpJob.JobCatalogId = fromJob.JobCatalogId;
                            tmpJob.JobId = fromJob.JobId;
                            tmpItemMenu.JobsCatalog.Add(tmpJob);
                        }
                    }
                    tmp.Add(tmpItemMenu);
                }
            }

            return tmp;
        }
    }
}
