/*
 * Formats a TimeSpan as its day count, a resource label from General and zero-padded hh:mm:ss.
 */
using System;
using System.Web;
using Jalrevik.DG.App_GlobalResources;

namespace Jalrevik.DG.Helpers
{
    public class TraceHelper
    {
        public static string GetTimeElapsed(TimeSpan pTimeSpan)
        {
            string oResult;

            // Only more than one day picks DaysMin, so 0 or 1 day picks DayMin; 1 day, 2 hours, 3
            // minutes and 4 seconds gives "1", the DayMin text and "02:03:04".
            if (pTimeSpan.Days > 1)
            {
                oResult = string.Format("{0} {1} {2}:{3}:{4}",
                        pTimeSpan.Days, General.DaysMin, pTimeSpan.Hours.ToString("00"),
                        pTimeSpan.Minutes.ToString("00"), pTimeSpan.Seconds.ToString("00"));
            }
            else
            {
                oResult = string.Format("{0} {1} {2}:{3}:{4}",
                        pTimeSpan.Days, General.DayMin, pTimeSpan.Hours.ToString("00"),
                        pTimeSpan.Minutes.ToString("00"), pTimeSpan.Seconds.ToString("00"));

            }

            return oResult;
        }
    }
}
