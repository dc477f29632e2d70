/*
 * Builds a documentation tree for the logged-in user and serves activity, process and profile
 * documentation as HTML inside JSON. Index walks organizations, operational units and selected
 * profiles, fetches a cached tree view for each combination, and copies its business processes
 * into view models, with AddMenuItem copying menu items recursively. The JSON actions call the BP
 * service through ClientProxyHelper and pass the returned RTF through ConvertRtfToHtml. That
 * method runs the converter on a separate STA thread and rethrows any error on the request thread.
 * User and organization data are read from ViewBag and session.
 */
using Jalrevik.DG.BPService;
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Extensions;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using BPProperties = Jalrevik.DG.Models.BPProperties;
using BusinessProcess = Jalrevik.DG.Models.BusinessProcess;
using Filter = Jalrevik.DG.Models.Filter;
using Function = Jalrevik.DG.Models.Function;
using MenuItem = Jalrevik.DG.Models.MenuItem;
using TreeView = Jalrevik.DG.Models.TreeView;

namespace Jalrevik.DG.Controllers
{

    public class DocumentationController : BaseController
    {

        #region Actions

        public ActionResult Read()
        {
            return View();
        }

        public ActionResult Compose()
        {
            return View();
        }

        /// <summary>
        /// Returns a TreeViewModels with one TreeView for each selected profile whose cached tree
        /// view holds at least one business process.
        /// </summary>
        public ActionResult Index(string OrgUoProfs)
        {
            #region Local Declarations

            TreeViewModels treeViewModels;

            #endregion Local Declarations
            try
            {
                // When ViewBag has no organization data, LoadOrgUoProf is called first and the
                // view model is then read from session with Session.GetItem.
                if (ViewBag.OrgUoProfs == null)
                {
                    LoadOrgUoProf();

                    ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
                }

                OrgUoProfViewModel orgUoProfVM = ViewBag.OrgUoProfs;

                #region Initialize

                treeViewModels = new TreeViewModels
                {
                    TreeViews = new List<TreeView>()
                };

                #endregion Initialize

                #region Valid Session

                // Without a logged user or organization list the loops are skipped and the view
                // gets an empty TreeViews list, not an error.
                if ((ViewBag.LoggedUsr != null) &&
                    (orgUoProfVM != null) &&
                    (orgUoProfVM.Organizations != null))
                {
                    #region Load Current Login User

                    LoginViewModel oUsr = ViewBag.LoggedUsr;

                    // Exposes the user's session token to the view as GUID.
                    ViewBag.GUID = oUsr.SessionToken;
                    #endregion Load Current Login User

                    foreach (OrganizationUoViewModel oOrg in orgUoProfVM.Organizations)
                    {
                        foreach (OperationalUnitProfViewModel oUO in oOrg.OperationalUnits)
                        {
                            // Only profiles flagged Selected are fetched: a unit with three
                            // profiles, one selected, makes one cache lookup.
                            foreach (ProfViewModel oPro in oUO.Profiles.Where(p => p.Selected))
                            {
                                // One lookup per organization, unit and profile, also keyed by
                                // token, user and language.
                                var response = GetTreeViewFromCache(oUsr.SessionToken, oUsr.UsrId, oUsr.LanguageId, oOrg.Organization.Id, oUO.OperationalUnit.Id, oPro.Profile.Id);

                                #region Valid Business Processes

                                // A missing tree view or process list makes this profile
                                // contribute nothing.
                                if ((response.TreeView != null) &&
                                    (response.TreeView.BusinessProcesses != null))
                                {
                                    #region Load TreeView

                                    TreeView treeView = new TreeView
                                    {
                                        BusinessProcesses = new List<BusinessProcess>()
                                    };

                                    foreach (var bp in response.TreeView.BusinessProcesses)
                                    {
                                        #region Create Business Process Model

                                        // The profile description is appended so the same process
                                        // reached through two profiles stays distinguishable, e.g.
                                        // "Sales [Manager]".
                                        var businessProcess = new BusinessProcess
                                        {
                                            Description = String.Format("{0} [{1}]", bp.Description, oPro.Profile.Description),
                                            PngId = bp.PngId,
                                            VersionId = bp.VersionId,
                                            MenuItems = new List<MenuItem>()
                                        };

                                        // AddMenuItem may skip items, so the model can hold fewer
                                        // menu items than the source.
                                        foreach (var mi in bp.MenuItems)
                                        {
                                            AddMenuItem(mi, businessProcess.MenuItems, oUsr, bp);
                                        }

                                        treeView.BusinessProcesses.Add(businessProcess);

                                        #endregion Create Business Process Model
                                    }

                                    #region Add TreeView Model

                                    // Every source process is added above, so this only drops
                                    // profiles whose service list was empty.
                                    if (treeView.BusinessProcesses.Count > 0)
                                    {
                                        treeViewModels.TreeViews.Add(treeView);
                                    }

                                    #endregion Add TreeView Model

                                    #endregion Load TreeView
                                }

                                #endregion Valid Business Processes
                            }
                        }
                    }
                }

                #endregion Valid Session

                return View(treeViewModels);
            }
            catch (Exception ex)
            {
                // Controller and action names from route data are passed so the error handler can
                // report where the failure happened.
                return ManageException(ex, ControllerContext.RouteData.Values["controller"].ToString(), ControllerContext.RouteData.Values["action"].ToString());
            }
        }

        #region AddMenuItem

        /// <summary>
        /// Converts one service menu item and its subtree into model items and appends the result
        /// to menuitemsmodel; pUsr and pBp are passed unchanged to each recursive call.
        /// </summary>
        private void AddMenuItem(Jalrevik.DG.BPService.MenuItem mi, List<MenuItem> menuitemsmodel, LoginViewModel pUsr, Jalrevik.DG.BPService.BusinessProcess pBp)
        {
            #region Business Process with no simple Functions nor MenuItems

            // The test uses raw counts: an item whose functions are all unsupported and that has
            // no children is still added with an empty Functions list, and an item whose children
            // are all skipped is still added with an empty MenuItems list.
            if (mi.BusinessProcessProperties.Functions.Count == 0 &&
                mi.MenuItems.Count == 0)
            {
                return;
            }

            #endregion Business Process with no simple Functions nor MenuItems

            #region Base MenuItem Model

            // Description is trimmed of surrounding whitespace and trailing newline characters;
            // Filters starts empty and is not copied from the source.
            var oMi = new MenuItem
            {
                Description = mi.Description.Trim().TrimEnd(Environment.NewLine.ToCharArray()),
                Key = mi.Key,
                MenuItemId = mi.MenuItemId,
                OrgId = mi.OrgId,
                UOId = mi.UOId,
                PrfId = mi.PrfId,
                Type = Helpers.InboxHelper.GetMenuItemType(mi.Type),
                BusinessProcessProperties = new BPProperties
                {
                    ActId = mi.BusinessProcessProperties.ActId,
                    SubProId = mi.BusinessProcessProperties.SubProId,
                    Filters = new List<Filter>(),
                    Functions = new List<Function>()
                },
                MenuItems = new List<MenuItem>()
            };

            #endregion Base MenuItem Model

            #region Function Model

            foreach (var fn in mi.BusinessProcessProperties.Functions)
            {
                #region Supported Functions

                // Matching is case-insensitive because TypeId is upper-cased against the
                // upper-case list: "aspform" and "Url" both pass, any other type is dropped.
                if (SupportedFunctionsTypes.Contains(fn.TypeId.ToUpper()))
                {
                    var function = new Function
                    {
                        Category = fn.Category,
                        Default = fn.Default,
                        Description = fn.Description,
                        Id = fn.Id,
                        PkgId = fn.PkgId,
                        Remarks = fn.Remarks,
                        TypeId = fn.TypeId,
                        Version = fn.Version,
                        VerticalType = fn.VerticalType
                    };

                    oMi.BusinessProcessProperties.Functions.Add(function);
                }

                #endregion Supported Functions
            }

            #endregion Function Model

            #region Recursive MenuItems

            // Children are built depth-first before the parent is appended, so siblings keep their
            // source order.
            foreach (var child in mi.MenuItems)
            {
                AddMenuItem(child, oMi.MenuItems, pUsr, pBp);
            }

            #endregion Recursive MenuItems

            #region Add MenuItem

            menuitemsmodel.Add(oMi);

            #endregion Add MenuItem
        }
        #endregion //AddMenuItem

        /// <summary>
        /// Returns JSON with an OK status and the activity's documentation converted to HTML; GET
        /// requests are allowed.
        /// </summary>
        public ActionResult GetActivityDocumentation(int pngId, int versionId, int actId)
        {
            try
            {
                #region Valid Session

                // Thrown inside the try so ManageExceptionJson turns it into the JSON error
                // response.
                if (ViewBag.LoggedUsr == null)
                {
                    throw new SessionException("Sesión no válida");
                }

                #endregion

                #region Load Current Login User

                LoginViewModel oUsr = ViewBag.LoggedUsr;

                #endregion

                GetActivityDocumentationRequest oGetActDocRequest = new GetActivityDocumentationRequest
                {
                    SessionToken = oUsr.SessionToken,
                    UsrId = oUsr.UsrId,
                    LanguageId = oUsr.LanguageId,
                    PngId = pngId,
                    VersionId = versionId,
                    ActId = actId
                };

                GetActivityDocumentationResponse oGetActDocResponse = null;
                // The response is captured through the closure variable, which is read as soon as
                // Use returns.
                new ClientProxyHelper<IBPService>().Use(
                    serviceProxy =>
                    {
                        oGetActDocResponse = serviceProxy.GetActivityDocumentation(oGetActDocRequest);
                    }, HttpContext, "WSHttpBinding_IBPService");

                // The RTF conversion blocks until the STA worker thread ends.
                var text = ConvertRtfToHtml(oGetActDocResponse.Description);

                return Json(new { Status = System.Net.HttpStatusCode.OK, Text = text }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return ManageExceptionJson(ex);
            }
        }

        #region GetProcessProfileDocumentation
        /// <summary>
        /// Fetches process-level documentation for a process and version and returns it as HTML.
        /// </summary>
        private string GetProcessDocumentationHTML(LoginViewModel oUsr, int pngId, int versionId)
        {
            GetProcessDocumentationRequest oGetProcessDocRequest = new GetProcessDocumentationRequest
            {
                SessionToken = oUsr.SessionToken,
                UsrId = oUsr.UsrId,
                LanguageId = oUsr.LanguageId,
                PngId = pngId,
                VersionId = versionId
            };

            GetProcessDocumentationResponse oGetProcessDocResponse = null;
            new ClientProxyHelper<IBPService>().Use(
                serviceProxy =>
                {
                    oGetProcessDocResponse = serviceProxy.GetProcessDocumentation(oGetProcessDocRequest);
                }, HttpContext, "WSHttpBinding_IBPService");
            return ConvertRtfToHtml(oGetProcessDocResponse.Description);
        }

        /// <summary>
        /// Fetches documentation for one profile of a process and version; prfid is sent as pPrfId.
        /// </summary>
        private string GetProfileDocumentationHTML(LoginViewModel oUsr, int pngId, int versionId, string prfid)
        {
            GetProfileDocumentationRequest oGetProfileDocRequest = new GetProfileDocumentationRequest()
            {
                SessionToken = oUsr.SessionToken,
                UsrId = oUsr.UsrId,
                LanguageId = oUsr.LanguageId,
                PngId = pngId,
                VersionId = versionId,
                pPrfId = prfid
            };

            GetProfileDocumentationResponse oGetProfileDocResponse = null;
            new ClientProxyHelper<IBPService>().Use(
                serviceProxy =>
                {
                    oGetProfileDocResponse = serviceProxy.GetProfileDocumentation(oGetProfileDocRequest);
                }, HttpContext, "WSHttpBinding_IBPService");
            return ConvertRtfToHtml(oGetProfileDocResponse.Description);
        }

        /// <summary>
        /// Returns process documentation followed by profile documentation as one HTML string in
        /// JSON.
        /// </summary>
        public ActionResult GetProcessProfileDocumentation(int pngId, int versionId, string prfid)
        {
            try
            {
                #region Valid Session

                if (ViewBag.LoggedUsr == null)
                {
                    throw new SessionException("Sesión no válida");
                }

                #endregion

                #region Load Current Login User

                LoginViewModel oUsr = ViewBag.LoggedUsr;

                #endregion

                // The two service calls run one after the other, and this order decides which part
                // appears first.
                string processDocHTML = GetProcessDocumentationHTML(oUsr, pngId, versionId);
                string profileDocHTML = GetProfileDocumentationHTML(oUsr, pngId, versionId, prfid);

                string documentationHTML = string.Empty;

                // The rule line appears only when both parts have content: "<p>A</p>" and "" yield
                // "<p>A</p>", while both filled yield "<p>A</p><HR></HR><p>B</p>".
                if (String.IsNullOrWhiteSpace(processDocHTML) || String.IsNullOrWhiteSpace(profileDocHTML))
                {
                    documentationHTML = String.Format("{0}{1}", processDocHTML, profileDocHTML);
                }
                else
                {
                    documentationHTML = String.Format("{0}<HR></HR>{1}", processDocHTML, profileDocHTML);
                }
                return Json(new { Status = System.Net.HttpStatusCode.OK, Text = documentationHTML }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return ManageExceptionJson(ex);
            }
        }
        #endregion

        #region ConvertRtfToHTML
        /// <summary>
        /// Converts RTF content to HTML content. 
        /// </summary>
        /// <param name="rtfText">RTF content</param>
        /// <returns>HTML Content</returns>
        private string ConvertRtfToHtml(string rtfText)
        {
            // The conversion runs on a new single-threaded apartment thread; the shared data
            // object carries input, output and any exception between the threads.
            ConvertRtfThreadData threadData = new ConvertRtfThreadData { RtfText = rtfText };

            Thread staThread = new Thread(new ParameterizedThreadStart(ConvertRtfInSTAThread));
            staThread.SetApartmentState(ApartmentState.STA);
            staThread.Start(threadData);
            // Join blocks the request thread until conversion finishes, so HtmlText and Error are
            // set before they are read.
            staThread.Join();

            if (threadData.Error != null)
            {
                // Exceptions cannot cross threads by themselves, so the worker's error is rethrown
                // here, where the callers' catch blocks can handle it.
                throw threadData.Error;
            }

            return threadData.HtmlText;
        }

        /// <summary>
        /// Worker thread entry; catching every exception keeps it from going unhandled on this
        /// thread, which in .NET would end the process.
        /// </summary>
        private void ConvertRtfInSTAThread(object rtf)
        {
            ConvertRtfThreadData threadData = rtf as ConvertRtfThreadData;
            try
            {
                threadData.HtmlText = markupConverter.ConvertRtfToHtml(threadData.RtfText);
            }
            catch (Exception ex)
            {
                threadData.Error = ex;
            }
        }

        /// <summary>
        /// Function types kept by AddMenuItem, in upper case to match the upper-cased TypeId.
        /// </summary>
        private List<string> SupportedFunctionsTypes = new List<string>() { "ASPFORM", "ASP", "URL" };

        /// <summary>
        /// One converter instance per controller instance, used by every conversion this controller
        /// runs.
        /// </summary>
        private MarkupConverter.MarkupConverter markupConverter = new MarkupConverter.MarkupConverter();

        /// <summary>
        /// Holds data passed between the request thread and the STA worker; the worker fills
        /// HtmlText or Error, never both.
        /// </summary>
        class ConvertRtfThreadData
        {
            public string RtfText { get; set; }
            public string HtmlText { get; set; }
            public Exception Error { get; set; }
        }
        #endregion
        #endregion Actions
    }
}
