using System;

namespace Jalrevik.DigitalGate.Web.UI.Util
{
    /// <summary>An error of the portal's own rules (paging limits, invalid input), shown to the user with its message.</summary>
    public class DGException : Exception
    {
        public DGException(string message) : base(message)
        {
        }
    }
}
