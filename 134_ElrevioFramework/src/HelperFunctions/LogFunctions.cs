using System;
using System.Diagnostics;

namespace Elrevio.Framework.HelperFunctions
{
    /// <summary>
    /// Writes error entries to the event log under a source name (080 DeployBC, 083 SingleService).
    /// </summary>
    public static class LogFunctions
    {
        public enum LogMode
        {
            /// <summary>Writes only when the event source is already registered.</summary>
            Normal,
            /// <summary>Registers the event source when missing, then writes.</summary>
            Force
        }

        public static void WriteLog(string pszMessage, string pszSource, string pszDetail, LogMode pMode, EventLogEntryType pType)
        {
            try
            {
                string source = string.IsNullOrEmpty(pszSource) ? "Elrevio.Framework" : pszSource;
                if (!EventLog.SourceExists(source))
                {
                    if (pMode != LogMode.Force)
                        return;
                    EventLog.CreateEventSource(source, "Application");
                }
                EventLog.WriteEntry(source, pszMessage + Environment.NewLine + pszDetail, pType);
            }
            catch (Exception)
            {
                // The log is the last resort of the callers' error paths: it never throws into them.
            }
        }
    }
}
