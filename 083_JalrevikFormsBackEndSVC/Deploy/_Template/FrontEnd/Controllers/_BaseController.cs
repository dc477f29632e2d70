using System.Web.Mvc;

namespace [NAMESPACE].Controllers
{
    /// <summary>The base of the forms' controllers.</summary>
    public class _BaseController : Controller
    {
    }
}
