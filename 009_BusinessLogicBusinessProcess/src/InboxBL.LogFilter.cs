/*
 * Builds a predicate that selects dynamic log records for the inbox by status, activity, date and
 * an optional id ceiling.
 */
using BusinessEntities.BusinessProcess;
using BusinessLogic.Common;
using BusinessLogic.BusinessProcess.Interfaces;
using ResourceAccess.BusinessProcess.Interfaces;
using System;


namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        private static Func<dynamic, bool> GetLogFilter(int piLogId, DateTime pdateTo)
        {
            // A piLogId of zero or less drops the id limit; 50 keeps only LogId below 50, and
            // LogDate equal to pdateTo still passes.
            Func<dynamic, bool> il = l => l.SttId == 0 && (piLogId <= 0 || piLogId > 0 && Convert.ToInt32(l.LogId) < piLogId) && Convert.ToInt32(l.ActId) > 0 && Convert.ToDateTime(l.LogDate) <= pdateTo;
            return il;
        }
        
    }
}
