/*
 * Serves the calendar page: its one action returns the default view without a model, so the page
 * content comes from the view.
 */
using Jalrevik.DG.Models;
using Jalrevik.DG.Helpers;
using System;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Jalrevik.DG.Controllers
{
    public class CalendarController : Controller
    {
        // GET: Calendar
        public ActionResult Index()
        {
            return View();
        }
    }
}
