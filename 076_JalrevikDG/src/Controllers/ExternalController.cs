/*
 * Builds the pages that show an external link or a sensor value for one job, and the JSON menu of
 * such links. Each menu link carries an encrypted "Org|Uo|Prof|JobId|Description" string built by
 * setKPIParam. Inbox decrypts that string with getKPIParam and checks that the job is among the
 * user's links from GetExternalLink. It then asks the analyze service for the job's path.
 * GetExternalLink walks the service's catalog tree through ItemMenuItemsAdd and caches the flat
 * list per language, organization, UO, profile and user for ten minutes, which both Inbox and
 * GetMenu reuse.
 */
using Jalrevik.DG.AnalyzeService;
using MenuItem = Jalrevik.DG.AnalyzeService.MenuItem;
using Catalog = Jalrevik.DG.AnalyzeService.Catalog;
using JobCatalog = Jalrevik.DG.AnalyzeService.JobCatalog;
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace Jalrevik.DG.Controllers
{
    public class ExternalController : BaseController
    {
        #region List
        List<string> SupportedFunctionsTypes = new List<string>() { "ASP", "URL" };
        #endregion | List

        #region Ontrols
        /// <summary>
        /// Read and Compose only render their default views with no model or ViewBag setup.
        /// </summary>
        public ActionResult Read()
        {
            return View();
        }

        public ActionResult Compose()
        {
            return View();
        }
        #endregion | Contorls

        #region Public Methods
        /// <summary>
        /// Params is the encrypted query value made by setKPIParam, and the OrgUoProfs argument is
        /// not read. Any failure, including a bad decrypt, too few parts or a non-numeric job id,
        /// ends in the catch below.
        /// </summary>
        public ActionResult Inbox(string OrgUoProfs, string Params)
        {
            try
            {
                // The organization, UO and profile list is loaded into the session once, then
                // exposed to the view when ViewBag does not already hold it.
                if (ViewBag.OrgUoProfs == null)
                {
                    LoadOrgUoProf();
                    ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
                }

                // All three panels start hidden and every display value starts empty, so the view
                // shows only what a later branch switches on.
                ViewBag.ExternalStyle = "display:none;";
                ViewBag.ChartStyle = "display:none;";
                ViewBag.NoIframeStyle = "display:none;";
                ViewBag.Message = "";
                ViewBag.URLExternal = "";
                ViewBag.Color = "";
                ViewBag.Value = "";
                ViewBag.Icon = "";
                ViewBag.Text = "";
                ViewBag.LastUpdate = "";

                var lLoginInf = (LoginViewModel)ViewBag.LoggedUsr;

                string Sessiontoken = lLoginInf.SessionToken;
                string UsrId = lLoginInf.UsrId;
                string LanguageId = lLoginInf.LanguageId;

                ViewBag.GUID = lLoginInf.SessionToken;

                // Indexes 0 to 4 are organization, UO, profile, job id and description. For
                // example, a decrypted "O1|U2|P3|42|Sales" gives ViewBag.Id "42" and the title
                // "Sales".
                string[] parameters = getKPIParam(Params);
                ViewBag.Id = parameters[3];

                List<ExternalLink> itemMenus = GetExternalLink(lLoginInf.SessionToken, lLoginInf.UsrId, lLoginInf.LanguageId, parameters[0], parameters[1], parameters[2]);

                // Opening a job id that is not among the links built for this user's organization,
                // UO and profile goes back to the dashboard.
                if (itemMenus.Where(p => p.Id == Int32.Parse(parameters[3])).Count() == 0)
                {
                    return RedirectToAction("Dashboard", "Home");
                }

                #region GetJobRequest
                JobGetRequest lJobGetRequest = new JobGetRequest()
                {
                    SessionToken = Sessiontoken,
                    UsrId = UsrId,
                    LanguageId = LanguageId,
                    OrgId = parameters[0],
                    UoId = parameters[1],
                    ProfId = parameters[2],
                    JobId = Int32.Parse(parameters[3]),
                    JobType = JobTypes.SENSOR
                };

                JobGetResponse oJobGetResponse = new JobGetResponse();

                // The response is set inside the proxy callback. The null check below only matters
                // if the service itself returns null.
                new ClientProxyHelper<IAnalyzeService>().Use(serviceProxy =>
                {
                    oJobGetResponse = serviceProxy.JobGetPath(lJobGetRequest);
                }, HttpContext, "WSHttpBinding_IAnalyzeService");

                if (oJobGetResponse != null)
                {
                    if (!String.IsNullOrWhiteSpace(oJobGetResponse.Path))
                    {
                        #region External Link

                        // A "[DOWNLOAD]" marker anywhere in the path flags the link as a file
                        // download, and the marker is removed before the URL check.
                        bool DownlLoad = false;
                        if (!String.IsNullOrEmpty(oJobGetResponse.Path) && oJobGetResponse.Path.Contains("[DOWNLOAD]"))
                        {
                            DownlLoad = true;
                            oJobGetResponse.Path = oJobGetResponse.Path.Replace("[DOWNLOAD]", "");
                        }
                        // An http or https path is shown as an external page. Any other non-blank
                        // path is treated as the job's current value in the else branch.
                        if (EsURLValida(oJobGetResponse.Path))
                        {
                            if (DownlLoad)
                            {
                                // Downloads show the no-iframe panel with a message naming the
                                // file. For example, a path ending in "/files/report.xlsx" gives
                                // the filename "report.xlsx".
                                ViewBag.NoIframeStyle = "";
                                Uri myUri = new Uri(oJobGetResponse.Path);
                                string filename = Path.GetFileName(myUri.AbsolutePath);

                                ViewBag.Message = string.Format(Jalrevik.DG.App_GlobalResources.General.msgDownloadExternalFile, filename);
                            }
                            else
                            { ViewBag.ExternalStyle = ""; }
                            // The placeholders are filled with the caller's organization, UO and
                            // profile from the decrypted parameters before the URL goes to the
                            // view.
                            oJobGetResponse.Path = oJobGetResponse.Path.Replace("[ORGID]", parameters[0]);
                            oJobGetResponse.Path = oJobGetResponse.Path.Replace("[UOID]", parameters[1]);
                            oJobGetResponse.Path = oJobGetResponse.Path.Replace("[PRFID]", parameters[2]);
                            
                            ViewBag.URLExternal = oJobGetResponse.Path;
                            
                        }
                        else
                        {
                            #region Serivce Catalogs

                            // The job state picks the info-box color and icon. Any state other
                            // than WARNING or ERROR, including unknown values, renders green with
                            // a check.
                            switch ((JobStates)oJobGetResponse.State)
                            {
                                case JobStates.ACTIVE:
                                    {
                                        ViewBag.Color = "info-box-icon bg-green";
                                        ViewBag.Icon = "fa fa-check";
                                        break;
                                    }
                                case JobStates.WARNING:
                                    {
                                        ViewBag.Color = "info-box-icon bg-yellow";
                                        ViewBag.Icon = "fa fa-warning";
                                        break;
                                    }
                                case JobStates.ERROR:
                                    {
                                        ViewBag.Color = "info-box-icon bg-red";
                                        ViewBag.Icon = "fa fa-close";
                                        break;
                                    }
                                default:
                                    {
                                        ViewBag.Color = "info-box-icon bg-green";
                                        ViewBag.Icon = "fa fa-check";
                                        break;
                                    }
                            }
                            ViewBag.ChartStyle = "";
                            ViewBag.Text = Jalrevik.DG.App_GlobalResources.General.ValorActual;
                            // In this branch the path text is itself the value shown in the chart
                            // panel.
                            ViewBag.Value = oJobGetResponse.Path;
                            // LastUpdated is converted to the server's local time and formatted
                            // with the current culture.
                            ViewBag.LastUpdate = oJobGetResponse.LastUpdated.ToLocalTime().ToString();
                            #endregion
                        }

                        #endregion
                    }
                }
                #endregion

                ViewBag.Title = parameters[4];
                return View();
            }
            catch (Exception lEx)
            {
                // A SessionException sends the user back to login. Every other exception silently
                // returns to the dashboard.
                if (lEx is SessionException)
                    return RedirectToAction("Login", "Account");
                else
                    return RedirectToAction("Dashboard", "Home");
            }
        }
        #endregion | Public Methods

        #region Private Methods
        /// <summary>
        /// Only absolute URLs with an http or https scheme pass. A relative path, an ftp URL or
        /// plain text returns false.
        /// </summary>
        private bool EsURLValida(string url)
        {
            Uri uriResult;
            return Uri.TryCreate(url, UriKind.Absolute, out uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Obtiene los submenus del menú dependiendo de la visibilidad.
        /// </summary>
        private List<ExternalLink> GetExternalLink(string SessionToken, string UsrId, string LanguageId, string pOrgId, string pUoId, string pProfId)
        {
            List<ExternalLink> itemsLinks = new List<ExternalLink>();

            // The key covers language, organization, UO and profile. The user id is passed
            // separately to the cacher, so two users with the same key values are looked up with
            // different user ids.
            string keycache = string.Format("External_Link_{0}_{1}_{2}_{3}", LanguageId, pOrgId, pUoId, pProfId);
            object cache = MemoryCacher.GetValue(keycache, UsrId);
            // On a cache hit the stored list instance is returned without calling the service.
            if (cache != null)
            {
                return (List<ExternalLink>)cache;
            }
            
            #region GetCatalogsTreeViewGet
            CatalogsTreeViewGetRequest lCatalogsTreeViewGetRequest = new CatalogsTreeViewGetRequest()
            {
                SessionToken = SessionToken,
                UsrId = UsrId,
                LanguageId = LanguageId,
                OrgId = pOrgId,
                UoId = pUoId,
                ProfId = pProfId,
                CatalogType = CatalogTypes.SENSOR
            };

            CatalogsTreeViewGetResponse oCatalogsTreeViewGetResponse = new CatalogsTreeViewGetResponse();

            new ClientProxyHelper<IAnalyzeService>().Use(serviceProxy =>
            {
                oCatalogsTreeViewGetResponse = serviceProxy.CatalogsTreeViewGet(lCatalogsTreeViewGetRequest);
            }, HttpContext, "WSHttpBinding_IAnalyzeService");


            // A null response, null catalogs or zero catalogs leaves the list empty. That empty
            // list is still cached below.
            if (oCatalogsTreeViewGetResponse != null && oCatalogsTreeViewGetResponse.Catalogs != null)
            {
                if (oCatalogsTreeViewGetResponse.Catalogs.Count() > 0)
                {
                    // Links from every catalog are appended in catalog order. No duplicate check
                    // is made across catalogs here.
                    foreach (Catalog itemMaster in oCatalogsTreeViewGetResponse.Catalogs)
                    {
                        foreach (ExternalLink itemLinks in ItemMenuItemsAdd(itemMaster.MenuItems, pOrgId, pUoId, pProfId))
                        {
                            itemsLinks.Add(itemLinks);
                        }
                    }
                }
            }
            // The entry expires ten minutes after it is stored, so catalog changes can take up to
            // that long to appear in the menu or in Inbox's access check.
            MemoryCacher.SetValue(keycache, itemsLinks, DateTime.Now.AddMinutes(10), UsrId);
            return itemsLinks;

            #endregion
        }

        /// <summary>
        /// Returns the same cached link list used by Inbox, wrapped as JSON with an OK code.
        /// Failures are turned into a JSON error by ManageExceptionJson.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> GetMenu(string pOrgId, string pUoId, string pProfId)
        {
            try
            {
                var lLoginInf = (LoginViewModel)ViewBag.LoggedUsr;

                string Sessiontoken = lLoginInf.SessionToken;
                string UsrId = lLoginInf.UsrId;
                string LanguageId = lLoginInf.LanguageId;

                ExternalLinkResponse lExternaLinksResponse = new ExternalLinkResponse();
                lExternaLinksResponse.ExternalLinks = GetExternalLink(lLoginInf.SessionToken, lLoginInf.UsrId, lLoginInf.LanguageId, pOrgId, pUoId, pProfId);

                return Json(new
                {
                    code = HttpStatusCode.OK,
                    data = lExternaLinksResponse
                },
                JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return ManageExceptionJson(ex);
            }
        }

        private string setKPIParam(string OrgId, string UoId, string ProfId, string Id, string description)
        {
            // Joins the five values with "|" and encrypts the result. For example,
            // ("O1","U2","P3","42","Sales") becomes the encrypted form of "O1|U2|P3|42|Sales",
            // which getKPIParam splits back into five parts.
            return CrypthHelper.EncryptQueryString(String.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", OrgId, "|", UoId, "|", ProfId, "|", Id, "|", description));
        }


        private string[] getKPIParam(string Params)
        {
            // Splitting on "|" returns as many parts as there are separators plus one, so the
            // caller depends on the order set by setKPIParam.
            string param = CrypthHelper.DecryptQueryString(Params);
            return param.Split('|'); ;
        }

        /// <summary>
        /// Obtiene los submenus del menú dependiendo de la visibilidad.
        /// </summary>
        private List<ExternalLink> ItemMenuItemsAdd(MenuItem[] fromMenuItems, string pOrgId, string pUoId, string pProfId)
        {
            List<ExternalLink> itemsLinks = new List<ExternalLink>();

            if (fromMenuItems != null)
            {
                foreach (MenuItem itemMenu in fromMenuItems)
                {
                    foreach (ExternalLink itemLinks in ItemMenuItemsAdd(itemMenu.MenuItems, pOrgId, pUoId, pProfId))
                    {
                        // A nested link is copied only if its Id is not already in this level's
                        // list. For example, with Id 5 already present and children returning 5
                        // and 7, only 7 is added.
                        if (itemsLinks.Where(p => p.Id == itemLinks.Id).Count() == 0)
                        {
                            itemsLinks.Add(new ExternalLink()
                            {
                                Id = itemLinks.Id,
                                Description = itemLinks.Description,
                                URLParam = itemLinks.URLParam
                            });
                        }
                    }

                    if (itemMenu.JobsCatalog != null)
                    {
                        foreach (JobCatalog jobCatalog in itemMenu.JobsCatalog)
                        {
                            // Each job gets its own encrypted parameter string, carrying the
                            // caller's organization, UO and profile along with the job id and
                            // description that Inbox later decodes.
                            string ecryptedKPIParams = setKPIParam(pOrgId, pUoId, pProfId, jobCatalog.JobId.ToString(), jobCatalog.Description);

                            // Jobs at this level are added without the Id check used for nested
                            // links, so the same job id can appear twice in one list.
                            itemsLinks.Add(new ExternalLink()
                            {
                                Id = jobCatalog.JobId,
                                Description = jobCatalog.Description,
                                URLParam = ecryptedKPIParams
                            });
                        }
                    }
                }
            }
            return itemsLinks;
        }
        #endregion | Private Methods
    }

    
}
