/*
 * An MVC controller that serves the BAM indicator pages. The POST Inbox action walks the
 * organization, operational unit and profile tree read from ViewBag. For each selected profile it
 * calls GetAllKpi through a WCF proxy and builds one summary KPI per distinct KpiId. Each KPI
 * carries an encrypted Params string. The browser later posts that string to GetKPIInfo, which
 * decrypts it and calls GetAllValuesKpi for a current value and a historical series. Session
 * failures send the user to Account/Login, as a redirect for views or as a JSON payload for
 * GetKPIInfo.
 */
using Jalrevik.DG.Exceptions;
using Jalrevik.DG.Helpers;
using Jalrevik.DG.BAMService;
using Jalrevik.DG.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Jalrevik.DG.Extensions;
using System.ServiceModel;
using Newtonsoft.Json;

namespace Jalrevik.DG.Controllers
{
    public class BAMController : BaseController
    {

        #region Initial Views

        /// <summary>
        /// Read, Compose and the GET Inbox action return their views with no model; the KPI data
        /// for Inbox only comes from the POST overload.
        /// </summary>
        public ActionResult Read()
        {
            return View();
        }

        public ActionResult Compose()
        {
            return View();
        }

        public ActionResult Inbox()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Inbox(string OrgUoProfs)
        {
            try
            {
                // When ViewBag has no organization tree, LoadOrgUoProf fills the session first,
                // and the tree is then read back from it.
                if (ViewBag.OrgUoProfs == null)
                {
                    //This means that it's the 1st time it gets this session, since the session would expire
                    LoadOrgUoProf();
                    ViewBag.OrgUoProfs = Session.GetItem<OrgUoProfViewModel>();
                }

                OrgUoProfViewModel oOrgUoProfs = ViewBag.OrgUoProfs;

                BAMViewModels vmDashboard = new BAMViewModels();

                // Only when a user is logged in, a posted OrgUoProfs string is present and
                // organizations exist does the loop run; otherwise the view gets a model whose
                // KPIList was never assigned. The posted string itself is only checked for null.
                if (ViewBag.LoggedUsr != null && OrgUoProfs != null && oOrgUoProfs.Organizations != null)
                {
                    LoginViewModel LoggedUsr = ViewBag.LoggedUsr;
                    List<KPI> aKPIs = new List<KPI>();
                    vmDashboard.KPIList = aKPIs;

                    string SessionToken = LoggedUsr.SessionToken;
                    string UsrId = LoggedUsr.UsrId;
                    string LanguageId = LoggedUsr.LanguageId;

                    foreach (OrganizationUoViewModel oOrganization in oOrgUoProfs.Organizations)
                    {
                        string OrgId = oOrganization.Organization.Id;

                        foreach (OperationalUnitProfViewModel oOpUnitProf in oOrganization.OperationalUnits)
                        {
                            string UoId = oOpUnitProf.OperationalUnit.Id;

                            // Only profiles marked Selected produce a GetAllKpi call, so an
                            // organization with no selected profile adds nothing.
                            foreach (ProfViewModel oProf in oOpUnitProf.Profiles.Where(p => p.Selected == true))
                            {
                                string ProfId = oProf.Profile.Id;

                                var oRequest = new GetAllKpiRequest {
                                    SessionToken = SessionToken,
                                    UsrId = UsrId,
                                    LanguageId = LanguageId,
                                    OrgId = OrgId,
                                    UoId = UoId,
                                    ProfId = ProfId
                                };
                                var oResponse = new GetAllKpiResponse();

                                // The proxy helper runs the lambda against an IBAMService client
                                // built from the named endpoint binding; the lambda overwrites
                                // oResponse with the service reply.
                                new ClientProxyHelper<IBAMService>().Use(serviceProxy => {
                                    oResponse = serviceProxy.GetAllKpi(oRequest);
                                }, base.HttpContext, "WSHttpBinding_IBAMService");

                                foreach (var item in oResponse.KpiList)
                                {
                                    // The first occurrence of a KpiId wins. If KPI 7 arrives under
                                    // org A/profile P1 and again under org B/profile P2, only the
                                    // A/P1 entry is kept, and its Params carry A and P1.
                                    if (aKPIs.Where(p => p.KpiId == item.KpiId).Count() == 0)
                                    {
                                        AggregateKPIBasic(aKPIs, item, OrgId, UoId, ProfId);
                                    }
                                }

                            }

                        }
                        
                    }
                }

                return View(vmDashboard);

            } catch (Exception ex) {

                // A SessionException leads back to the login page; any other failure renders the
                // Error partial.
                if (ex is SessionException)
                {
                    return RedirectToAction("Login", "Account");
                }

                return PartialView("Error");

            }
        }

        [HttpPost]
        public async Task<ActionResult> GetKPIInfo(int pKey, string pParam, string pCurrentValue, string pdtD, string pdtH, string pCant)
        {

            try
            {
                // The SessionException thrown here is caught below and turned into the same
                // Found-plus-login-URL JSON used for a bad key.
                if (ViewBag.LoggedUsr == null)
                {
                    throw new SessionException("Usuario no válido.");
                }

                DateTime dtD, dtH;
                int pCantidadKPI;

                DateTime? dtDate = null, dtDateH = null;
                int? CantidadKPI = null;

                // When parsing fails, the value is DateTime.MinValue, whose year is 1. The year
                // check therefore discards unparsable input, and it also discards any real date in
                // 1970 or earlier, leaving the bound null.
                if (!string.IsNullOrWhiteSpace(pdtD))
                {
                    DateTime.TryParse(pdtD, out dtD);
                    if (dtD.Year > 1970) { dtDate = dtD; }
                }
                if (!string.IsNullOrWhiteSpace(pdtH))
                {
                    DateTime.TryParse(pdtH, out dtH);
                    if (dtH.Year > 1970) { dtDateH = dtH; }
                }
                // A non-numeric pCant parses to 0, which the next step treats as no count.
                if (!string.IsNullOrWhiteSpace(pCant))
                {
                    int.TryParse(pCant, out pCantidadKPI);
                    CantidadKPI = pCantidadKPI;
                }

                // A count of 0 becomes null. Any other count is raised by one, so "5" is sent as
                // 6. An empty pCant leaves null, and null plus one stays null.
                if (CantidadKPI == 0)
                {
                    CantidadKPI = null;
                } else {
                    CantidadKPI = CantidadKPI + 1;
                }

                LoginViewModel LoggedUsr = ViewBag.LoggedUsr;

                // Both a positive key and a non-empty encrypted parameter string are required;
                // otherwise the client is told to go to the login page.
                if (pKey > 0 && pParam != null && pParam.Length > 0)
                {
                    var oKPI = new KPI();
                    // The decrypted fields are positional, in the order written by setKPIParam:
                    // organization, operational unit, profile, historical type number and value
                    // range text.
                    var aParams = getKPIParam(pParam);
                    oKPI = AggregateKPIValues(
                        pKey,
                        LoggedUsr.SessionToken, LoggedUsr.UsrId, LoggedUsr.LanguageId,
                        aParams[0], aParams[1], aParams[2],
                        CantidadKPI, dtDate, dtDateH,
                        !string.IsNullOrWhiteSpace(pCurrentValue) && pCurrentValue == "1"
                    );

                    int aKPIType = 0;
                    // A non-numeric type field leaves 0, which is cast to the enum as it stands.
                    int.TryParse(aParams[3], out aKPIType);
                    oKPI.HistoricalType = (KPIHistoricalType) aKPIType;
                    oKPI.ValueRangeAsString = aParams[4];

                    // The status code travels inside the JSON body; the client must read status to
                    // tell success from a redirect or an error.
                    return Json(new { status = HttpStatusCode.OK, data = oKPI}, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new { status = HttpStatusCode.Found, data = Url.Action("Login", "Account") }, JsonRequestBehavior.AllowGet);
                }
                
            } catch (Exception ex) {

                if (ex is SessionException)
                {
                    return Json(new { status = HttpStatusCode.Found, data = Url.Action("Login", "Account") }, JsonRequestBehavior.AllowGet);
                }

                // Any other exception returns its message to the client with InternalServerError
                // as the status.
                return Json(new { status = HttpStatusCode.InternalServerError, data = ex.Message }, JsonRequestBehavior.AllowGet);

            }
            
        }


        /// <summary>
        /// Packs the five values with '|' separators before encrypting. None of them may contain
        /// '|', or the split in getKPIParam would shift every later index.
        /// </summary>
        private string setKPIParam(string OrgId, string UoId, string ProfId, int historicalType, string ValueRangeAsString)
        {
            return CrypthHelper.EncryptQueryString(string.Format("{0}|{1}|{2}|{3}|{4}", OrgId, UoId, ProfId, historicalType, ValueRangeAsString));
        }

        private string[] getKPIParam(string Params)
        {
            var strParams = CrypthHelper.DecryptQueryString(Params);
            return strParams.Split('|');
        }

        private Jalrevik.DG.BAMService.GetAllValuesKpiResponse GetKPIValues(
            int kpiId, string sessionToken, string usrId, string languageId,
            string orgId, string uoId, string profId,
            int? cantidadMediciones, DateTime? dateFrom, DateTime? dateTo, KpiGraphicType? graphicType)
        {

            // The date range depends on the count. With a non-zero or null count and a date given,
            // that date is used; otherwise the window is the last 30 days. A null count is sent to
            // the service as 0.
            var oRequest = new GetAllValuesKpiRequest
            {
                SessionToken = sessionToken,
                UsrId = usrId,
                LanguageId = languageId,
                OrgId = orgId,
                UoId = uoId,
                ProfId = profId,
                KpiId = kpiId,
                CantidadMediciones = cantidadMediciones == null ? 0 : (int)cantidadMediciones,
                DateFrom = cantidadMediciones != 0 && dateFrom != null ?
                           dateFrom.Value :
                           DateTime.Now.AddDays(-30),
                DateTo = cantidadMediciones != 0 && dateTo != null ?
                         dateTo.Value.AddDays(1) :
                         DateTime.Now,
                // 126 has no "Configured" graphic type: without one the historical series is asked for.
                GraphicType = graphicType == null ? KpiGraphicType.Historical : (KpiGraphicType)graphicType
            };

            var oResponse = new GetAllValuesKpiResponse();

            new ClientProxyHelper<IBAMService>().Use(serviceProxy => {
                oResponse = serviceProxy.GetAllValuesKpi(oRequest);
            }, base.HttpContext, "WSHttpBinding_IBAMService");

            return oResponse;

        }

        /// <summary>
        /// Builds the summary KPI shown in the inbox with a default window of the last 30 days. It
        /// appends the KPI to the caller's list without checking for duplicates, which the caller
        /// does.
        /// </summary>
        private void AggregateKPIBasic(List<KPI> kPIList, KpiBasicDef item, string orgId, string uoId, string profId)
        {

            var oKPI = new KPI();

            oKPI.KpiId = item.KpiId;
            oKPI.Name = item.Name;
            oKPI.HistoricalStartDate = DateTime.Now.AddDays(-30);
            oKPI.HistoricalEndDate = DateTime.Now;

            // Maps the service's chart identifier to a local chart type. The vertical cylinder and
            // any identifier not listed both give VerticalBar.
            switch (item.SelectedGraphics.HistoricalId)
            {
                case "UC_Chart_2DLine1":
                    oKPI.HistoricalType = KPIHistoricalType.Lineal;
                    break;
                case "UC_Chart_2DLine2":
                    oKPI.HistoricalType = KPIHistoricalType.Area;
                    break;
                case "UC_Chart_3DCilinderHorizontal":
                    oKPI.HistoricalType = KPIHistoricalType.HorizonalBar;
                    break;
                case "UC_Chart_3DCilinderVertical":
                default:
                    oKPI.HistoricalType = KPIHistoricalType.VerticalBar;
                    break;
            }

            // Value ranges are copied one by one, with the service's numeric type cast to
            // ValueRangeType.
            oKPI.ValueRange = new List<KPIValueRange>();
            foreach (var dr in item.ValueRanges)
            {
                oKPI.ValueRange.Add(new KPIValueRange
                {
                    Type = (ValueRangeType)dr.Type,
                    Max = dr.Max,
                    Min = dr.Min
                });
            }

            // Params is built after HistoricalType and the ranges are set, so the encrypted string
            // carries the mapped chart type.
            oKPI.Params = setKPIParam(orgId, uoId, profId, (int)oKPI.HistoricalType, oKPI.ValueRangeAsString);

            kPIList.Add(oKPI);
        }

        /// <summary>
        /// Makes up to two GetAllValuesKpi calls. The real-time one runs only when getCurrentValue
        /// is set; the historical one runs every time. Both use the same range and count.
        /// </summary>
        private KPI AggregateKPIValues(
            int kpiId, string sessionToken, string usrId, string languageId,
            string orgId, string uoId, string profId, 
            int? cantidadMediciones, DateTime? dateFrom, DateTime? dateTo, bool getCurrentValue)
        {

            var oKPI = new KPI();

            if (getCurrentValue) {
                GetAllValuesKpiResponse oResponse = new GetAllValuesKpiResponse();

                oResponse = GetKPIValues(
                        kpiId, sessionToken, usrId, languageId,
                        orgId, uoId, profId, cantidadMediciones, dateFrom, dateTo,
                        KpiGraphicType.RealTime);

                // Only the first real-time entry is used as the current value and its date; an
                // empty array leaves both unset.
                if(oResponse != null && oResponse.KpiValues.Values.Length > 0)
                {
                    oKPI.CurrentValue = oResponse.KpiValues.Values[0].Result;
                    oKPI.CurrentValueDate = oResponse.KpiValues.Values[0].ValueDate;
                }

            }


            var oResponse2 = new GetAllValuesKpiResponse();

            oResponse2 = GetKPIValues(
                    kpiId, sessionToken, usrId, languageId,
                    orgId, uoId, profId, cantidadMediciones, dateFrom, dateTo,
                    KpiGraphicType.Historical);

            // Historical points are copied in the order the service returns them.
            if (oResponse2 != null)
            {
                oKPI.ValueList = new List<KPIValues>();
                foreach(var val in oResponse2.KpiValues.Values)
                {
                    oKPI.ValueList.Add(new KPIValues
                    {
                        Value = val.Result,
                        Date = val.ValueDate
                    });
                }
            }

            return oKPI;

        }

    #endregion

    #region Cuadro de Mando Partial Views

    /// <summary>
    /// Returns the menu partial with an empty model; exceptions are handed to ManageExceptionJson.
    /// </summary>
    public ActionResult AvailableDashboards()
        {
            try
            {
                OrgUoProfViewModel OrgUoProfs = ViewBag.OrgUoProfs;

                BAMMenuViewModel vmMenu = new BAMMenuViewModel();

                // The BAM service (126) offers no dashboards (GetAllKpi and GetAllValuesKpi only):
                // the menu lists none.
                return PartialView("MenuPartial", vmMenu);
            }
            catch (Exception ex)
            {
                return ManageExceptionJson(ex);
            }
        }

        public ActionResult Dashboard(string OrgUoProfs, string Params)
        {

            List<KPI> aKPIs = new List<KPI>();
            BAMViewModels vmDashboard = new BAMViewModels { KPIList = aKPIs};

            try
            {

                // No service offers dashboards (126 has GetAllKpi and GetAllValuesKpi only): the
                // view gets no dashboard and no indicators.
                return View(vmDashboard);

            } catch (Exception ex) {

                if (ex is SessionException)
                {
                    return RedirectToAction("Login", "Account");
                }

                // A WCF fault puts its message in ViewBag.Error and still renders the empty
                // dashboard, not the Error partial.
                if (ex is FaultException)
                {
                    ViewBag.Error = ((System.ServiceModel.FaultException)ex).Message;
                    return View(vmDashboard);
                }

                return PartialView("Error");

            }
        }

        /// <summary>
        /// When Params is given, it is parsed as JSON and its dashboardid member goes to
        /// ViewBag.DashboardId. This action has no try block, so invalid JSON is not caught here.
        /// </summary>
        public ActionResult Index(string OrgUoProfs, string Params)
        {

            if (!string.IsNullOrWhiteSpace(Params))
            {
                dynamic oParams = JsonConvert.DeserializeObject(Params);
                ViewBag.DashboardId = oParams.dashboardid;
            }

            return View();

        }
        #endregion
    }

}
