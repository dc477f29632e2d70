/*
 * Contract for inbox queries: fetching paged inbox contents, counting instances, reading activity
 * filters, traces and documentation texts, and listing inbox instance filters. Most methods
 * identify the inbox by organisation, unit, profile and user ids together with process id,
 * version, subprocess and activity ids. Many parameters share a type and are positional, so
 * callers must keep the exact order. For example, swapping piVersionId and piSubProId still
 * compiles. LanguageId is settable state on the implementing object rather than a per-call
 * argument.
 */
using System;
using BusinessEntities.BusinessProcess.Inbox;
using System.Collections.Generic;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IInboxBL
    {
        #region Public Properties

        string LanguageId { get; set; }

        #endregion Public Properties

        #region Public Methods


        /// <summary>
        /// Only the last two parameters, poAdvancedFilters and pdtISPADate, are optional and
        /// default to null. Any new optional parameter must go after them. Paging is controlled by
        /// piPaginateRowsByPage, piPaginateCurrentPage and pbLastPage together.
        /// </summary>
        InboxBE GetInbox(int piPngId, int piVersionId, string pszOrgId, string pszUoId, string pszPrfId,
                                      string pszUsrId, int piSubProId, int piActId, string pszNodeKey,
                                      List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters,
                                      int piPaginateRowsByPage, int piPaginateCurrentPage, int piInsId,
                                      string pszInsWhere, int piInsOrder, bool pbLastPage,
                                      List<BusinessProcessAttributeBE> poBPAttributes,
                                      string pszBusinessProcessDescription, BPModeSearchBE pBPModeSearchBE,
                                      int pISPAState, string pszConnectionString, List<InstanceFilterBE> poAdvancedFilters = null,
                                      DateTime? pdtISPADate = null);

        InstanceViewerBE GetInboxAll(int piPngId, int piVersionId, string pszOrgId, string pszUoId, string pszPrfId,
                                      string pszUsrId, List<InstanceFilterBE> poInstanceFilters,
                                      bool pbOverrideExistingFilters,
                                      int piPaginateRowsByPage, string pszInsWhere, int piInsOrder,
                                      bool pbLastPage, BPModeSearchBE pModeSearch, bool pUseHistorical,
                                      int pISPAState);

        /// <summary>
        /// Returns a long, while both GetInboxCant overloads return int.
        /// </summary>
        long GetInstancesCount(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId,
                                  int piVersionId, int piSubProId, int piActId, string pszNodeKey,
                                  List<InstanceFilterBE> poInstanceFilters, int piPaginateRowsByPage,
                                  bool pbOverrideExistingFilters);

        List<BusinessProcessAttributeBE> GetActivityFilters(int piPngId, int piVersionId, int piActId);

        /// <summary>
        /// bShowAll is optional and defaults to false. pdateTo is a non-nullable DateTime, so
        /// callers must always supply it.
        /// </summary>
        InstanceTraceBE TraceTextGetByInsId(int piPngId, int piVersionId, int piSubProId, int piActId, int piInsId,
                                                 bool pbApplyOrder, int piLogId, DateTime pdateTo, string pstrLanguageId, bool bShowAll = false);

        string GetProfileDocumentation(int piPngId, int piVersionId, string pPrfId, string pszLanguageId);
        string GetActivityDocumentation(int piPngId, int piVersionId, int piActId, string pszLanguageId);
        string GetProcessDocumentation(int piPngId, int piVersionId, string pszLanguageId);

        /// <summary>
        /// The two GetInboxCant overloads differ from the ninth argument on. This one takes the
        /// filter list there, plus optional nullable ISPA due and date values. The other takes a
        /// node key, the filter list and an override flag, all required.
        /// </summary>
        int GetInboxCant(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId,
                                  int piVersionId, int piSubProId, int piActId,
                                  List<InstanceFilterBE> pLstInstanceFilters, int? piISPADue = null,
                                  DateTime? pdtISPADate = null);

        int GetInboxCant(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId,
                                      int piVersionId, int piSubProId, int piActId, string pszNodeKey,
                                      List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters);

        /// <summary>
        /// Only nodeKey is optional here. All other ids are required and positional, in the same
        /// order as the other inbox queries.
        /// </summary>
        List<InstanceFilterBE> GetInboxInstanceFilters(string orgId, string uoId, string prfId, string usrId, int pngId, int versionId, int subProId, int actId,
           string nodeKey = "");
        #endregion Public Methods


    }
}
