/*
 * Builds inbox views of business-process instances for a user, profile and activity. GetInbox
 * settles paging, checks the parameters and filter values, and loads the process description,
 * attributes and profile when the caller did not pass them. It then hands off to GetInboxOne,
 * which combines the profile's node filters with the caller's filters. GetInboxOne reads one page
 * of rows and a total count, and fills each instance with its description, attributes, sender
 * properties and mono-instance position. GetInboxAll collects one inbox per activity, the search
 * mode choosing where those activities come from, and GetInstancesCount counts instances through a
 * COM interface.
 */
using System;
using System.Collections.Generic;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.BusinessProcess.Factories;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessEntities.BusinessProcess.ActivityInfo;
using ActivityBE = BusinessEntities.BusinessProcess.ActivityInfo.ActivityBE;
using BusinessEntities.BusinessProcess.TreeView;
using System.Data;
using System.Text.RegularExpressions;
using System.Configuration;
using BusinessLogic.BusinessProcess.WrappersNET;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;

using ResourceAccess.Common.Helpers;
using BusinessLogic.BusinessProcess.XmlTranslators;
using ResourceAccess.Common;
using ResourceAccess.BusinessProcess.Interfaces;
using System.Reflection;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// Inbox data access, set by the constructor; both the page query in GetInboxOne and the
        /// definition rows in GetInboxAll go through it.
        /// </summary>
        private IInbox m_InboxDAC;

        /// <summary>
        /// Created anew on every GetInbox call and used there only to read the user's rows-per-page
        /// setting.
        /// </summary>
        private InterfacesNET.IUsrSettings m_oUsrSettings;

        private const string szTag = "select";
        private const string szStartTag = "<select>";

        /// <summary>
        /// Takes the data-access object from the caller, so every query this class makes goes
        /// through pInboxDAC.
        /// </summary>
        public InboxBL(IInbox pInboxDAC)
        {
            m_InboxDAC = pInboxDAC;
        }

        /// <summary>With the inbox data access InboxFactory gives (for 059 PDGS, which creates classes by name).</summary>
        public InboxBL() : this(new ResourceAccess.BusinessProcess.InboxDAC())
        {
        }

        /// <summary>
        /// Hides the base property, but both accessors only read and write base.LanguageId, so both
        /// views hold the same value; the descriptions fetched below are chosen by it.
        /// </summary>
        public new string LanguageId
        {
            get
            {
                return base.LanguageId;
            }
            set
            {
                base.LanguageId = value;
            }
        }

        #region GetInbox
        /// <summary>
        /// Public entry for a single inbox: it normalises and validates input, fills in any
        /// description, attributes or profile the caller left out, then delegates the query and
        /// enrichment to GetInboxOne.
        /// </summary>
        public InboxBE GetInbox(int piPngId, int piVersionId, string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, int piSubProId, int piActId, string pszNodeKey, List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters, int piPaginateRowsByPage, int piPaginateCurrentPage, int piInsId, string pszInsWhere, int piInsOrder, bool pbLastPage, List<BusinessProcessAttributeBE> poBPAttributes, string pszBusinessProcessDescription, BPModeSearchBE pBPModeSearchBE, int pISPAState, string pszConnectionString, List<InstanceFilterBE> poAdvancedFilters = null, DateTime? pdtISPADate = null)
        {
            // These factory objects are only used when the caller did not supply a description,
            // attributes or a full profile key.
            BusinessLogic.BusinessProcess.Interfaces.IBusinessProcessBL oBusinessProcess = BusinessLogic.BusinessProcess.Factories.BusinessProcessFactory.Create();
            string pszBusinessProcessDescription_Ok = string.Empty;
            BusinessLogic.BusinessProcess.Interfaces.IBusinessProcessProfileBL oProfileBL = BusinessLogic.BusinessProcess.Factories.ProfileFactory.Create();

            List<BusinessProcessAttributeBE> oBPAttributes_Ok = new List<BusinessProcessAttributeBE>();
            ProfileBE oProfileBE = new ProfileBE();

            InboxBE oInbox = new InboxBE();
            string pszConnectionString_Ok = pszConnectionString;
            // A null or empty connection string falls back to the "BusinessProcess" entry, and
            // that same string is passed to every later lookup.
            if (string.IsNullOrEmpty(pszConnectionString_Ok))
                pszConnectionString_Ok = DatabaseHelper.GetConnectionString("BusinessProcess");

            // PerfilUsuario
            m_oUsrSettings = new UsrSettingsNET();

            // Validacion Rows.ByPage
            if (piPaginateRowsByPage <= 0)
            {
                // The user's "DGBPInstancesView" setting only applies when the caller passed zero
                // or a negative count; if it is missing or not an integer the page size becomes
                // 10.
                try
                {
                    piPaginateRowsByPage = int.Parse(m_oUsrSettings.UsrTabsGetWebSiteValue("DGBPInstancesView"));
                }
                catch (Exception) { piPaginateRowsByPage = 10; }

                //Obtener los MaxRowsByPage
                int iMaxRowsByPage = 0;
                // An absent or non-numeric "BPInstancesRowsByPageMax" leaves the maximum at 0,
                // which means no cap.
                try
                {
                    iMaxRowsByPage = int.Parse(ConfigurationManager.AppSettings["BPInstancesRowsByPageMax"]);
                }
                catch (Exception) { }
                // Caps only the value taken from the user setting or the default; for example a
                // setting of 50 with a maximum of 25 gives 25 rows per page, while a positive
                // count from the caller is never capped.
                if (iMaxRowsByPage > 0)
                {
                    if (piPaginateRowsByPage > iMaxRowsByPage)
                        piPaginateRowsByPage = iMaxRowsByPage;
                }
            }
            // Validacion Current.Page
            if (piPaginateCurrentPage <= 0)
                piPaginateCurrentPage = 0;

            // Validacio parametros de entrada
            ValidacionParametros(pszOrgId, pszUoId, pszPrfId, pszUsrId, piPngId, piVersionId, piActId, piPaginateRowsByPage, pBPModeSearchBE);

            // Validacion Filtros
            ValidaFiltros(poInstanceFilters, poAdvancedFilters);

            // GetInboxOne converts this value with Convert.ToInt32, so an empty value must become
            // "0" before that call.
            if (string.IsNullOrEmpty(pszInsWhere))
                pszInsWhere = "0";

            //Validaciones por db nulls
            if (string.IsNullOrEmpty(pszBusinessProcessDescription))
                pszBusinessProcessDescription_Ok = oBusinessProcess.GetDescription(piPngId, piVersionId, LanguageId, pszConnectionString_Ok);
            else
                pszBusinessProcessDescription_Ok = pszBusinessProcessDescription;

            // A null list means load the attributes from the process; an empty list from the
            // caller is kept as it is.
            if (poBPAttributes == null)
                oBPAttributes_Ok = oBusinessProcess.GetAttributes(piPngId, piVersionId, pszConnectionString_Ok);
            else
                oBPAttributes_Ok = poBPAttributes;
            // Profile
            if (!string.IsNullOrEmpty(pszOrgId) && !string.IsNullOrEmpty(pszUoId) && !string.IsNullOrEmpty(pszPrfId))
                oProfileBE = oProfileBL.ProfileGetOne(pszOrgId, pszUoId, pszPrfId, piPngId, piVersionId);

            // Everything passed on here is already resolved: page size, page number, description,
            // attributes and profile.
            return GetInboxOne(piPngId, piVersionId, pszOrgId, pszUoId, pszPrfId, pszUsrId, piSubProId, piActId, pszNodeKey, poInstanceFilters
                                                                                     , pbOverrideExistingFilters, piPaginateRowsByPage, piPaginateCurrentPage
                                                                                     , piInsId, pszInsWhere, piInsOrder, pbLastPage, oBPAttributes_Ok
                                                                                     , pszBusinessProcessDescription_Ok, oProfileBE, pBPModeSearchBE, pISPAState, pszConnectionString_Ok, poAdvancedFilters, pdtISPADate);
        }

        /// <summary>
        /// Returns an InstanceViewerBE whose Inboxes list gets one InboxBE per activity found, or a
        /// single combined inbox for the full-search modes; any other mode returns an empty list.
        /// </summary>
        public InstanceViewerBE GetInboxAll(int piPngId, int piVersionId, string pszOrgId, string pszUoId, string pszPrfId
                                                , string pszUsrId, List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters
                                                , int piPaginateRowsByPage, string pszInsWhere, int piInsOrder, bool pbLastPage, BPModeSearchBE pModeSearch, bool pUseHistorical
                                                , int pISPAState
                                          )
        {
            // variables auxiliares para bpmode == 2
            int intPngId = 0;
            // These hold the current definition row and the previous process/version, so
            // description and attributes are reloaded only when the process changes between rows.
            int intVersionId = 0;
            int intProId = 0;
            int intActId = 0;
            int intPngIdAux = 0;
            int intVersionIdAux = 0;
            string pszBPDescription = string.Empty;
            List<int> listIntPngIds;
            List<string> listStrBandejas;
            string pszBandeja = string.Empty;
            List<BusinessProcessAttributeBE> oBPAttributes = null;
            string pszOrgId_Aux = string.Empty;
            string pszUoId_Aux = string.Empty;
            string pszPrfId_Aux = string.Empty;
            // variables auxiliares para bpmode == 2
            InstanceViewerBE oInstanceViewer = new InstanceViewerBE();

            // Unlike GetInbox, this method always uses the configured "BusinessProcess" connection
            // and passes it down to every GetInbox call.
            string pszConnectionString = DatabaseHelper.GetConnectionString("BusinessProcess");

            oInstanceViewer.Inboxes = new List<InboxBE>();

            switch (pModeSearch)
            {
                case BPModeSearchBE.VistaFiltro:
                case BPModeSearchBE.BuscarEnPerfiles:
                case BPModeSearchBE.JalrevikParaHoy:
                    // The tree view lists the business processes and nested menu items visible to
                    // the organisation, unit, profile and user.
                    TreeViewBL oTreeView = BusinessLogic.BusinessProcess.Factories.TreeViewCOMFactory.Create(LanguageId);
                    TreeViewBE oTree;
                    // Only JalrevikParaHoy asks the tree view with 1; the other two tree modes
                    // pass 0.
                    if (pModeSearch == BPModeSearchBE.JalrevikParaHoy)
                    {
                        oTree = oTreeView.GetTreeView(pszOrgId, pszUoId, pszPrfId, pszUsrId, 1);
                    }
                    else
                    {
                        oTree = oTreeView.GetTreeView(pszOrgId, pszUoId, pszPrfId, pszUsrId, 0);
                    }
                    // With no tree the viewer is returned with an empty Inboxes list.
                    if (oTree == null)
                        break;
                    // A piPngId of 0 selects every process in the tree; otherwise only the one
                    // with the matching PngId and VersionId.
                    Predicate<BusinessProcessBE> OnBP = x => (x.PngId == piPngId && x.VersionId == piVersionId) || piPngId == 0;
                    foreach (BusinessProcessBE objBP in oTree.BusinessProcesses.FindAll(OnBP))
                    {
                        var oBP = BusinessProcessFactory.Create();
                        pszBPDescription = oBP.GetDescription(objBP.PngId, objBP.VersionId, LanguageId, pszConnectionString);
                        oBPAttributes = oBP.GetAttributes(objBP.PngId, objBP.VersionId, pszConnectionString);
                        // A fresh list for each process, so the same ActId is skipped only within
                        // one process and can still appear under another process.
                        listIntPngIds = new List<int>();
                        ProcesarMenuItems(objBP, objBP.MenuItems, oInstanceViewer.Inboxes, listIntPngIds, pszBPDescription, oBPAttributes, poInstanceFilters, pModeSearch
                            , pszOrgId, pszUoId, pszPrfId, pszUsrId, pbOverrideExistingFilters, piPaginateRowsByPage, pszInsWhere, piInsOrder, pbLastPage
                            , pISPAState, pszConnectionString);
                    }
                    break;
                case BPModeSearchBE.BuscarEnProcesoDeNegocio:
                case BPModeSearchBE.JalrevikParaHoyExtendido:
                    // Each row of the first table names an inbox as PngId, VersionId, ProId and
                    // ActId, together with the OrgId, UoId and PrfId it belongs to.
                    DataSet ds = m_InboxDAC.InboxsDefinitionGet(pszOrgId, pszUoId, pszPrfId, pszUsrId);
                    // Returns an empty list when no table or no row comes back.
                    if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                        break;
                    listStrBandejas = new List<string>();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        intPngId = int.Parse(dr["PngId"].ToString());
                        intVersionId = int.Parse(dr["VersionId"].ToString());
                        intProId = int.Parse(dr["ProId"].ToString());
                        intActId = int.Parse(dr["ActId"].ToString());
                        // When a process is given, rows of any other process or version are
                        // skipped.
                        if (piPngId > 0 && (intPngId != piPngId || intVersionId != piVersionId))
                            continue;

                        // The key joins the four ids, for example "12|1|3|40", and a key seen
                        // before is skipped, so each process, version, subprocess and activity
                        // gives one inbox even if several profile rows grant it.
                        pszBandeja = intPngId + "|" + intVersionId + "|" + intProId + "|" + intActId;
                        if (listStrBandejas.Exists(x => x == pszBandeja))
                            continue;

                        listStrBandejas.Add(pszBandeja);

                        // Caller values win; an empty organisation, unit or profile is taken from
                        // the row, so one call can span several profiles.
                        if (string.IsNullOrEmpty(pszOrgId))
                            pszOrgId_Aux = dr["OrgId"].ToString();
                        else
                            pszOrgId_Aux = pszOrgId;
                        if (string.IsNullOrEmpty(pszUoId))
                            pszUoId_Aux = dr["UoId"].ToString();
                        else
                            pszUoId_Aux = pszUoId;
                        if (string.IsNullOrEmpty(pszPrfId))
                            pszPrfId_Aux = dr["PrfId"].ToString();
                        else
                            pszPrfId_Aux = pszPrfId;

                        // The cache compares only with the previous row, so description and
                        // attributes are reloaded each time the process or version changes between
                        // rows.
                        if (intPngIdAux != intPngId || intVersionIdAux != intVersionId)
                        {
                            var oBP = BusinessProcessFactory.Create();
                            pszBPDescription = oBP.GetDescription(intPngId, intVersionId, LanguageId, pszConnectionString);
                            oBPAttributes = oBP.GetAttributes(intPngId, intVersionId, pszConnectionString);
                            intPngIdAux = intPngId;
                            intVersionIdAux = intVersionId;
                        }
                        // Each inbox starts on the first page (0) with no instance id, and the
                        // loaded description and attributes are passed so GetInbox does not fetch
                        // them again.
                        InboxBE oInbox = GetInbox(intPngId, intVersionId, pszOrgId_Aux, pszUoId_Aux, pszPrfId_Aux, pszUsrId,
                            intProId, intActId, string.Empty, poInstanceFilters, pbOverrideExistingFilters,
                            piPaginateRowsByPage, 0, 0, pszInsWhere, piInsOrder, pbLastPage, oBPAttributes, pszBPDescription, pModeSearch
                            , pISPAState, pszConnectionString);
                        oInstanceViewer.Inboxes.Add(oInbox);
                    }
                    break;

                // Both full-search modes build one inbox from the filters alone, with no
                // organisation, unit, profile, user, subprocess or activity.
                case BPModeSearchBE.FullSearch:
                case BPModeSearchBE.FullSearchOnlyHistoric:
                    // Añadimos una sola bandeja para asegurar que desde el Inbox funciona el comportamiento según la filosofía GetOne
                    InboxBE oEntity = GetInbox(piPngId, piVersionId,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        0, 0, string.Empty, poInstanceFilters, pbOverrideExistingFilters,
                        piPaginateRowsByPage, 0, 0, pszInsWhere, piInsOrder, pbLastPage, null, null, pModeSearch
                        , pISPAState, pszConnectionString);
                    // Modificación de las propiedades para mostrar los resultados de la búsqueda avanzada como una sola bandeja especial
                    // Si va a recibir instancias estructuradas, habrá que refrescarlas, debido a que solo mostrará sus atributos iniciales
                    if (oEntity != null && oEntity.Properties != null)
                    {
                        // The activity and subprocess ids are cleared so the combined result is
                        // not tied to the activity taken from its first instance.
                        oEntity.Properties.ActDescription = GetString("SearchResults");
                        oEntity.Properties.ActId = 0;
                        oEntity.Properties.SubProId = 0;
                    }
                    // Exactly one entry is added in this mode, whatever GetInbox returns.
                    oInstanceViewer.Inboxes.Add(oEntity);
                    break;
            }
            return oInstanceViewer;
        }

        #region GetInbox Internal Functions
        /// <summary>
        /// Combines filters, reads one page and a total count, translates the rows into an InboxBE
        /// and then fills the properties and each instance; callers pass a zero-based page and an
        /// already validated page size.
        /// </summary>
        private InboxBE GetInboxOne(int piPngId, int piVersionId, string pszOrgId, string pszUoId, string pszPrfId
                                             , string pszUsrId, int piSubProId, int piActId, string pszNodeKey, List<InstanceFilterBE> poInstanceFilters, bool pbOverrideExistingFilters
                                             , int piPaginateRowsByPage, int piPaginateCurrentPage, int piInsId, string pszInsWhere, int piInsOrder, bool pbLastPage
                                             , List<BusinessProcessAttributeBE> oBPAttributes, string szBusinessProcessDescription, ProfileBE oProfileBE, BPModeSearchBE pBPModeSearchBE
                                             , int pISPAState, string pszConnectionString, List<InstanceFilterBE> poAdvancedFilters, DateTime? pdtISPADate)
        {
            InboxBE _oInbox = new InboxBE();
            string pszNodeOrigen = string.Empty;
            bool _bnlInboxStandar = false;
            bool bnlExcludeAssignmentsMono = false;

            // Filled per instance when it has a mono-instance link; only the last-position InsId
            // is stored back on the instance.
            Int32 _iMonoInstPngId = 0;
            Int32 _iMonoInstVersionId = 0;
            Int32 _iMonoInstSubProId = 0;
            Int32 _iMonoInstActId = 0;
            long _iMonoInstInsIdLastPosition = 0;

            int intCurrentRow = 0;

            List<InstanceFilterBE> oProfileFilters = new List<InstanceFilterBE>();
            List<InstanceFilterBE> oFilters = new List<InstanceFilterBE>();
            List<InboxInstanceBE> oInboxesInstancesBE = new List<InboxInstanceBE>();
            List<InboxAttributeBE> _szInsAttributes = new List<InboxAttributeBE>();
            IInboxInstanceBL _InboxInstanceBL = InstanceFactory.Create();
            IActivityBL _ActivityBL = ActivityFactory.Create();
            IUserBL _UserBL = UserFactory.Create();
            IInstAttributeBL _AttributeBL = InstAttributeFactory.Create();

            string _pszOrgId = string.Empty;
            string _pszUoId = string.Empty;
            string _pszPrfId = string.Empty;
            int _PngId = 0;
            int _VersionId = 0;
            int _piActId = 0;
            int _piSubProId = 0;

            // Only FullSearchOnlyHistoric sets the exclude flag passed to the data access.
            if (pBPModeSearchBE == BPModeSearchBE.FullSearchOnlyHistoric)
                bnlExcludeAssignmentsMono = true;

            // Converts the page to a starting row offset: page 2 with 10 rows per page starts at
            // row 20, and page 0 starts at row 0.
            if (piPaginateCurrentPage > 0)
            {
                intCurrentRow = piPaginateCurrentPage * piPaginateRowsByPage;
            }

            // Profile filters are taken from the menu item matching the subprocess, activity or
            // node key, then their placeholders are replaced with this user's and process's
            // values.
            if (oProfileBE != null && oProfileBE.MenuItems != null)
            {
            FiltersGetAllByAct(ref oProfileFilters, oProfileBE.MenuItems, piSubProId, piActId, pszNodeKey);
                oProfileFilters = NodeFilterReplaceValues(pszOrgId, pszUoId, pszPrfId, pszUsrId, piPngId, piVersionId, piActId, piSubProId, oProfileFilters);
            }
            // With no caller filters the profile filters apply alone; with override on,
            // MergeFilters combines both lists; otherwise only the caller filters are used and the
            // profile filters are left out.
            if (poInstanceFilters == null || poInstanceFilters.Count == 0)
            {
                oFilters = oProfileFilters;
            }
            else
            {
                if (pbOverrideExistingFilters)
                {
                    oFilters = MergeFilters(poInstanceFilters, oProfileFilters);
                }
                else
                {
                    oFilters.AddRange(poInstanceFilters);
                }
            }

            string pszSQLFilters;
            bool pbnlFilterContainsDerivates;
            // Builds the filter text from the combined filters and the advanced filters, and
            // reports whether it involves derived attributes; the count query below needs that
            // flag.
            pszSQLFilters = SQLQueryFilterMakeFromNode(oFilters, piPngId, out pbnlFilterContainsDerivates, poAdvancedFilters);


            // The page query receives the row offset, page size, the numeric InsWhere value, the
            // order and the last-page flag, so it returns at most one page of rows.
            DataSet dataSet = m_InboxDAC.InboxGet(pszOrgId, pszUoId, pszPrfId, pszUsrId, piPngId, piVersionId, piSubProId, piActId, piInsId, pszSQLFilters,
                                                  pISPAState, piPaginateRowsByPage, Convert.ToInt32(pszInsWhere), piInsOrder, 1, intCurrentRow, bnlExcludeAssignmentsMono, pbLastPage
                                                  , pszConnectionString, pdtISPADate);
            // The total is counted with the same filter text, so the page count matches the rows
            // the page query can reach.
            double recordsCount = GetInboxCant(pszOrgId, pszUoId, pszPrfId, pszUsrId, piPngId, piVersionId, piSubProId, piActId, pszSQLFilters, pbnlFilterContainsDerivates);
            double pagesCount = 0;
            if (recordsCount > 0)
            {
                // Pages round up: 23 records at 10 per page gives 3 pages; with no records the
                // count stays 0.
                pagesCount = System.Math.Ceiling(recordsCount / (double)piPaginateRowsByPage);
            }
            _oInbox = XmlInboxTranslator.TranslateXmlInboxFromDataSet(dataSet, pBPModeSearchBE);
            _piActId = piActId;
            _piSubProId = piSubProId;

            // For each key, a non-empty or positive caller value wins over the value found in the
            // returned data.
            _pszOrgId = _oInbox.Properties.OrgId;
            if (!string.IsNullOrEmpty(pszOrgId))
                _pszOrgId = pszOrgId;

            _pszUoId = _oInbox.Properties.UoId;
            if (!string.IsNullOrEmpty(pszUoId))
                _pszUoId = pszUoId;

            _pszPrfId = _oInbox.Properties.PrfId;
            if (!string.IsNullOrEmpty(pszPrfId))
                _pszPrfId = pszPrfId;

            _PngId = _oInbox.Properties.PngId;
            if (piPngId > 0)
                _PngId = piPngId;

            _VersionId = _oInbox.Properties.VersionId;
            if (piVersionId > 0)
                _VersionId = piVersionId;

            // Si no viene la actividad y subproceso, se recoge de la instancia              
            if (_oInbox.Instances != null && _oInbox.Instances.Count > 0)
            {
                _piActId = _oInbox.Instances[0].ActId;
                if (piActId > 0)
                    _piActId = piActId;

                _piSubProId = _oInbox.Instances[0].SubProId;
                if (piSubProId > 0)
                    _piSubProId = piSubProId;
            }

            // Descripción Actividad            
            ActivityBE _ActivityBE = _ActivityBL.ActivityGetOne(_PngId, _VersionId, _piActId, pszConnectionString);


            if (pBPModeSearchBE == BPModeSearchBE.FullSearch || pBPModeSearchBE == BPModeSearchBE.FullSearchOnlyHistoric)
            {
                piActId = 0;
                piSubProId = 0;
                pszOrgId = string.Empty;
                pszUoId = string.Empty;
                pszPrfId = string.Empty;
                pszUsrId = string.Empty;
            }

            // Makes sure the properties exist before the fields below are written.
            if (_oInbox.Properties == null)
                _oInbox.Properties = new InboxPropertiesBE();

            _oInbox.Properties.ActId = _piActId;
            // Empty by default; otherwise the text for the current language, or the
            // default-language text.
            _oInbox.Properties.ActDescription = "";
            if (_ActivityBE != null && _ActivityBE.Description != null)
                _oInbox.Properties.ActDescription = GetActivityDescription(_ActivityBE.Description, LanguageId);

            if (_ActivityBE != null)
            {
                _oInbox.Properties.ActExecutionType = _ActivityBE.ExecutionType;
                _oInbox.Properties.ActType = _ActivityBE.Type;
            }
            // A blank config is the fallback when no activity was found.
            _oInbox.Properties.Config = new InboxConfigBE();
            if (_ActivityBE != null)
                _oInbox.Properties.Config = _ActivityBE.InboxConfig;
            _oInbox.Properties.OrgId = _pszOrgId;
            _oInbox.Properties.Pages = new InboxPagesInfoBE();
            // The page number goes out one-based, so an internal page 0 is shown as page 1.
            _oInbox.Properties.Pages.CurrentPage = piPaginateCurrentPage + 1;
            _oInbox.Properties.Pages.RowsByPage = piPaginateRowsByPage;
            _oInbox.Properties.Pages.ItemsCount = piPaginateRowsByPage;
            _oInbox.Properties.PngDescription = szBusinessProcessDescription;
            // Page and record counts are cast from double, dropping no digits since the counts are
            // whole numbers.
            _oInbox.Properties.Pages.PagesCount = (int)pagesCount;
            _oInbox.Properties.Pages.RecordsCount = (int)recordsCount;
            _oInbox.Properties.PngId = _PngId;
            _oInbox.Properties.PrfId = _pszPrfId;
            _oInbox.Properties.SubProId = _piSubProId;
            _oInbox.Properties.UoId = _pszUoId;
            _oInbox.Properties.VersionId = _VersionId;

            // Runs once per returned instance and changes each one in place; each instance costs
            // several extra lookups.
            _oInbox.Instances.ForEach(delegate (InboxInstanceBE _Instance)
            {
                // La actividad es null en la búsqueda avanzada            
                if (_ActivityBE == null)
                    _bnlInboxStandar = true;
                else
                {
                    // An activity that defines instance attributes gives a non-standard inbox with
                    // its own attribute columns; otherwise the inbox is standard.
                    if (_ActivityBE.InsAttributes != null && _ActivityBE.InsAttributes.Count > 0)
                    {
                        _bnlInboxStandar = false;
                        // In full search rows can belong to different activities, so the instance
                        // description is reloaded from each row's own activity into the shared
                        // activity object.
                        if (pBPModeSearchBE == BPModeSearchBE.FullSearch || pBPModeSearchBE == BPModeSearchBE.FullSearchOnlyHistoric)
                            _ActivityBE.InsDescription = _ActivityBL.ActivityGetOne(_PngId, _VersionId, _Instance.ActId, pszConnectionString).InsDescription;
                    }
                    else
                        _bnlInboxStandar = true;
                }

                // Each instance starts from no mono-instance position, so a row does not take the
                // previous row's.
                _iMonoInstInsIdLastPosition = 0;
                // The last position is looked up only for instances with a mono-instance link
                // whose ISPAState is not 1.
                if (_Instance.ISPAState != 1 && _Instance.PngInsIdMonoInst != 0)
                {
                    _InboxInstanceBL.InstanceLastPositionGetByTrace(_Instance.InsId, out _iMonoInstPngId, out _iMonoInstVersionId, out _iMonoInstSubProId, out _iMonoInstActId, pszConnectionString);
                    _iMonoInstInsIdLastPosition = _InboxInstanceBL.InstanceGetLastInsId(long.Parse(_Instance.PngInsIdMonoInst.ToString()), pszConnectionString);
                }
                // Descripción                    
                string actDescription = string.Empty;
                // The instance description is chosen like the activity description, by language
                // with a fallback to the default entry.
                if (_ActivityBE != null && _ActivityBE.InsDescription != null && _ActivityBE.InsDescription.Count > 0)
                {
                    actDescription = GetActivityDescription(_ActivityBE.InsDescription, LanguageId);
                }

                // Atributos Instancia
                _szInsAttributes = _AttributeBL.InstanceGetAttributes((long)_Instance.InsId, pszConnectionString);

                // Atributos del proceso Actividad
                if (!_bnlInboxStandar)
                {
                    // Only non-standard inboxes get the activity's attribute list filled from this
                    // instance's values.
                    _Instance.Attributes = GetInsAttribute(_ActivityBE.InsAttributes, _Instance.InsId, _szInsAttributes, pszConnectionString);
                }

                // Builds the shown description from the process attributes and the instance's own
                // attribute values, with the activity text as input.
                _Instance.Description = _InboxInstanceBL.InstanceProcessDescription(_PngId, _VersionId, _Instance.InsId, actDescription, oBPAttributes, _AttributeBL, _szInsAttributes, pszConnectionString);

                //Obtenemos las propiedades del usuario
                _Instance.From = _UserBL.GetUsrProperties(_Instance.From.UsrId, pszConnectionString);

                // The link field is overwritten with the last-position InsId, or with 0 when no
                // lookup was made.
                _Instance.PngInsIdMonoInst = int.Parse(_iMonoInstInsIdLastPosition.ToString());
            });
            // Una vez recorridos los datasets, liberamos
            dataSet.Dispose();
            // The data set is disposed before returning; the inbox and its instances are already
            // built from it.
            return _oInbox;
        }

        /// <summary>
        /// Picks one description from a list: first the entry whose LanguageId equals this object's
        /// LanguageId ignoring case, then the entry marked Default, else an empty string.
        /// </summary>
        private string GetActivityDescription(List<ActivityDescriptionBE> poActivityDescription, string pszLenguageId)
        {
            string _szDescription = string.Empty;

            ActivityDescriptionBE _actDescription = new ActivityDescriptionBE();
            // A null LanguageId on an entry or on this object would make ToLower throw, so both
            // must be set.
            _actDescription = poActivityDescription.Find(_desc => _desc.LanguageId.ToLower() == LanguageId.ToLower());

            if (_actDescription != null)
                _szDescription = _actDescription.Description;
            else
            {
                _actDescription = poActivityDescription.Find(_desc => _desc.Default == true);
                if (_actDescription != null)
                    _szDescription = _actDescription.Description;
                else
                    _szDescription = "";
            }
            return _szDescription;
        }

        #endregion
        #endregion

        #region Métodos Auxiliares sin cambios

        /// <summary>
        /// Walks a menu tree depth-first, adding one inbox per activity item to pListInboxes;
        /// nested menu items are visited with the same lists, so pListActs dedupes activities
        /// across the whole tree of one process.
        /// </summary>
        private void ProcesarMenuItems(BusinessProcessBE pBP, List<MenuItemBE> pMenuItems, List<InboxBE> pListInboxes, List<int> pListActs, string pszBPDescription, List<BusinessProcessAttributeBE> pBPAttributes, List<InstanceFilterBE> poInstanceFilters, BPModeSearchBE pModeSearch
            , string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, bool pbOverrideExistingFilters, int piPaginateRowsByPage, string pszInsWhere, int piInsOrder, bool pbLastPage, int pISPAState, string pszConnectionString)
        {
            foreach (MenuItemBE oMi in pMenuItems)
            {
                // Types other than Activity and MenuItem are ignored.
                if (oMi.Type == MenuItemType.Activity)
                {
                    // An ActId already handled, for example an activity listed under two menus, is
                    // skipped so it gives only one inbox.
                    if (pListActs.Exists(delegate (int x) { return x == oMi.BusinessProcessProperties.ActId; }))
                        continue;
                    pListActs.Add(oMi.BusinessProcessProperties.ActId);

                    // Without caller filters the inbox is built in profile mode with the menu
                    // item's key, so its node filters apply; with caller filters the caller's mode
                    // is used and the key is cleared.
                    BPModeSearchBE objBPModeSearch = BPModeSearchBE.BuscarEnPerfiles;
                    string keyAux = oMi.Key;
                    if (poInstanceFilters != null && poInstanceFilters.Count > 0)
                    {
                        objBPModeSearch = pModeSearch;
                        keyAux = string.Empty;
                    }
                    // Each activity inbox starts on the first page with no instance id, and shares
                    // the process description and attributes loaded once for the process.
                    InboxBE oInbox = GetInbox(pBP.PngId, pBP.VersionId, pszOrgId, pszUoId, pszPrfId, pszUsrId
                        , oMi.BusinessProcessProperties.SubProId, oMi.BusinessProcessProperties.ActId, keyAux, poInstanceFilters, pbOverrideExistingFilters, piPaginateRowsByPage, 0, 0, pszInsWhere, piInsOrder, pbLastPage, pBPAttributes, pszBPDescription, objBPModeSearch
                        , pISPAState, pszConnectionString);
                    pListInboxes.Add(oInbox);
                }
                else if (oMi.Type == MenuItemType.MenuItem)
                {
                    ProcesarMenuItems(pBP, oMi.MenuItems, pListInboxes, pListActs, pszBPDescription, pBPAttributes, poInstanceFilters, pModeSearch
                        , pszOrgId, pszUoId, pszPrfId, pszUsrId, pbOverrideExistingFilters, piPaginateRowsByPage, pszInsWhere, piInsOrder, pbLastPage, pISPAState, pszConnectionString);
                }
            }
        }

        /// <summary>
        /// Counts instances through the COM object instead of the data access used by GetInbox; the
        /// parameters are checked in profile mode first.
        /// </summary>
        public long GetInstancesCount(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, string pszNodeKey, List<InstanceFilterBE> poInstanceFilters, int piPaginateRowsByPage, bool pbOverrideExistingFilters)
        {
            BPModeSearchBE eModeSearch = BPModeSearchBE.BuscarEnPerfiles;
            ValidacionParametros(pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId, piActId, piPaginateRowsByPage, eModeSearch);


            InterfazCOM oInterfaz = new InterfazCOM("BPInterface.Inboxs");
            string strResultXml = "0";

            // The caller filters are translated into the COM argument form; the override flag goes
            // into this translation as well.
            object oCharacteristics = XmlInboxTranslator.TranslateUsrInstancesFilter(poInstanceFilters, pbOverrideExistingFilters);
            // Missing.Value leaves the optional COM argument unset; override on passes an explicit
            // false instead.
            object FilterMerge = Missing.Value;
            if (pbOverrideExistingFilters)
                FilterMerge = false;

            strResultXml = ((IInterfazCOM)oInterfaz).InvokeString("InboxGetCant", pszOrgId, pszUoId, pszProfId, pszUsrId, piPngId, piVersionId,
                               piSubProId, piActId, string.Empty, oCharacteristics, FilterMerge, string.Empty, pszNodeKey);

            // A non-numeric or empty result gives 0 rather than an exception.
            long lngResult = 0;
            try
            {
                lngResult = long.Parse(strResultXml);
            }
            catch (Exception) { }
            return lngResult;
        }
        #endregion

        /// <summary>
        /// Checks every caller and advanced filter value after stripping all whitespace, and throws
        /// InvalidParameterException with the "InvalidCharacterFilter" text on the first match.
        /// </summary>
        private void ValidaFiltros(List<InstanceFilterBE> poInstanceFilters, List<InstanceFilterBE> poAdvFilters)
        {
            // The first pattern matches a single quote, a double dash or a hash, plain or
            // URL-encoded; the second matches an equals sign followed later by a quote, double
            // dash or semicolon.
            string[] listaRegex = new string[] { 
                            @"(\%27)|(\')|(\-\-)|(\%23)|(#)", 
                            @"((\%3D)|(=))[^\n]*((\%27)|(\')|(\-\-)|(\%3B)|(;))" 
                            };

            if (poInstanceFilters != null && poInstanceFilters.Count > 0)
            {
                foreach (var filtro in poInstanceFilters)
                {
                    // Whitespace is removed before matching, so "- -" counts as "--";
                    // AttributeValue must not be null, since Regex.Replace needs a string.
                    string limpio = Regex.Replace(filtro.AttributeValue, @"\s+", "");
                    foreach (string regex in listaRegex)
                    {
                        // Matching ignores case, so encoded forms such as "%3d" are caught as well
                        // as "%3D".
                        if (Regex.Match(limpio, regex, RegexOptions.IgnoreCase).Success)
                        {
                            throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                        }
                    }
                }
            }

            // Advanced filters pass the same two checks as the instance filters.
            if (poAdvFilters != null && poAdvFilters.Count > 0)
            {
                foreach (var filtro in poAdvFilters)
                {
                    string limpio = Regex.Replace(filtro.AttributeValue, @"\s+", "");
                    foreach (string regex in listaRegex)
                    {
                        if (Regex.Match(limpio, regex, RegexOptions.IgnoreCase).Success)
                        {
                            throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                        }
                    }
                }
            }
        }
    }
}
