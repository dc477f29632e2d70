using System;
using System.Globalization;

namespace BusinessLogic.Common.Helpers
{
    public static class Conversor
    {
        /// <summary>
        /// Joins the two halves of an OLE Automation date as the definitions store them
        /// (DateValue = whole days, TimeValue = the digits after the point) into a DateTime.
        /// </summary>
        public static DateTime MergeDateTime(string pszDate, string pszTime)
        {
            string szOADate = string.IsNullOrEmpty(pszTime) ? pszDate : pszDate + "." + pszTime;
            return DateTime.FromOADate(double.Parse(szOADate, CultureInfo.InvariantCulture));
        }
    }
}
