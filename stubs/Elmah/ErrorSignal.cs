// Stand-in for ELMAH (error logging modules and handlers for ASP.NET): the ErrorSignal that the DG
// site (076) raises its service errors through. The error goes to the trace (System.Diagnostics)
// with the request's URL; there is no error log page.
using System;
using System.Diagnostics;
using System.Web;

namespace Elmah
{
    public sealed class ErrorSignal
    {
        private readonly HttpContext context;

        private ErrorSignal(HttpContext context) { this.context = context; }

        public static ErrorSignal FromCurrentContext() => new ErrorSignal(HttpContext.Current);

        public void Raise(Exception e)
        {
            string url = null;
            try { url = context?.Request.RawUrl; } catch (HttpException) { }
            Trace.TraceError("{0}{1}", url == null ? "" : url + ": ", e);
        }
    }
}
