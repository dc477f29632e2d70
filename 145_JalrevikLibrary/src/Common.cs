using System.Web.UI;

[assembly: WebResource("Jalrevik.Library.Scripts.CollapsablePanels.js", "text/javascript")]
[assembly: WebResource("Jalrevik.Library.Scripts.DateFunctions.js", "text/javascript")]
[assembly: WebResource("Jalrevik.Library.Scripts.Web20.js", "text/javascript")]

namespace Jalrevik.Library
{
    /// <summary>
    /// Holds the client scripts that pages include with GetWebResourceUrl(typeof(Common), ...)
    /// (131 Tracer): PerformClick and ValidateInputAndClick (Web20.js), validDate (DateFunctions.js)
    /// and the panel toggle (CollapsablePanels.js).
    /// </summary>
    public class Common
    {
    }
}
