/*
 * Contract for the inbox queries that InboxDAC implements: the paged inbox listing, the inbox
 * definitions for an organization, unit, profile and user, and a per-activity instance count.
 */
using System;
using System.Data;

namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IInbox
	{
        //*******************************
        //inboxgetMethods
        DataSet InboxGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int plngPngId, int plngVersionId,
            int plngSubProId, int plngActId, int plngInsId, string pSqlFilter, int plngISPAState, int plngInsTop,
            int plngInsWhere, int plngInsOrder, int plngInsDirection, int pStartRowIndex, bool pUseHistorical,
            bool pLastPage, string pszConnectionString, DateTime? pdtISPADate);

        /// <summary>
        /// Unlike the other two methods, this one takes no connection string; InboxDAC runs it
        /// against EService.Engine.
        /// </summary>
        DataSet InboxsDefinitionGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId);

        DataSet ActivityInboxGetCount(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, int plngPngId, int plngVersionId,
            int plngSubProId, int plngActId, string pSqlFilter, string pszConnectionString);
    }
}
