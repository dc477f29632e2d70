/*
 * Converts a business-process tree view entity into its contract. The result holds a list of
 * business processes and a list of delegates, and each delegate carries its own business
 * processes. Each business process holds menu items that nest recursively. Each menu item has
 * properties with filters and functions. TranslateBE overloads are chosen by parameter type. Most
 * lists come out empty rather than null when the source is null.
 */
#region Using directives

using BusinessE = BusinessEntities.BusinessProcess.TreeView;
using ServiceC = ServiceInterface.BusinessProcess.DataContracts.TreeView;

using System.Collections.Generic;

#endregion

namespace ServiceInterface.BusinessProcess.Translators
{
    public static class BPTreeViewTranslator
    {
        /// <summary>
        /// The tree view itself must be non-null. Both output lists are always created, so a source
        /// with null lists yields empty ones.
        /// </summary>
        public static ServiceC.TreeView TranslateBE(BusinessE.TreeViewBE from)
        {
            ServiceC.TreeView to = new ServiceC.TreeView();

            to.BusinessProcesses = new List<ServiceC.BusinessProcess>();
            if (from.BusinessProcesses != null)
            {
                foreach (BusinessE.BusinessProcessBE fromBusinessProcessBE in from.BusinessProcesses)
                {
                    ServiceC.BusinessProcess toBusinessProcessBE = TranslateBE(fromBusinessProcessBE);
                    to.BusinessProcesses.Add(toBusinessProcessBE);
                }
            }

            to.Delegates = new List<ServiceC.Delegate>();
            if (from.Delegates != null)
            {
                foreach (BusinessE.DelegateBE fromDelegateBE in from.Delegates)
                {
                    ServiceC.Delegate toDelegateBE = TranslateBE(fromDelegateBE);
                    to.Delegates.Add(toDelegateBE);
                }
            }

            return to;
        }

        /// <summary>
        /// Unlike the top-level lists, a delegate's BusinessProcesses is enumerated without a null
        /// check, so it must be non-null or the loop throws NullReferenceException.
        /// </summary>
        private static ServiceC.Delegate TranslateBE(BusinessE.DelegateBE from)
        {
            ServiceC.Delegate to = new ServiceC.Delegate()
                {
                    Description = from.Description,
                    UsrId = from.UsrId,
                    FirstName = from.FirstName,
                    LastName = from.LastName,
                    Gender = from.Gender,
                    Email = from.Email,
                    BusinessProcesses = new List<ServiceC.BusinessProcess>()
                };

            foreach (BusinessE.BusinessProcessBE bp in from.BusinessProcesses)
            {
                var businessprocess = TranslateBE(bp);
                to.BusinessProcesses.Add(businessprocess);
            }

            return to;
        }

        #region Public Methods


        /// <summary>
        /// The business process must be non-null. MenuItems is always a list, and each item is
        /// converted recursively by the MenuItemBE overload.
        /// </summary>
        public static ServiceC.BusinessProcess TranslateBE(BusinessE.BusinessProcessBE oFromBP)
        {
            ServiceC.BusinessProcess oToBP = new ServiceC.BusinessProcess();

            oToBP.Description = oFromBP.Description;
            oToBP.PngId = oFromBP.PngId;
            oToBP.VersionId = oFromBP.VersionId;

            oToBP.MenuItems = new List<ServiceC.MenuItem>();
            if (oFromBP.MenuItems != null)
            {
                foreach (BusinessE.MenuItemBE oFromMenuItemBE in oFromBP.MenuItems)
                {
                    ServiceC.MenuItem oToMenuItem = TranslateBE(oFromMenuItemBE);
                    oToBP.MenuItems.Add(oToMenuItem);
                }
            }

            return oToBP;
        }

        /// <summary>
        /// Sub-items are converted by calling this same method, so the recursion depth equals the
        /// depth of the source menu tree. The source tree must therefore be free of cycles.
        /// </summary>
        public static ServiceC.MenuItem TranslateBE(BusinessE.MenuItemBE oFromMenuItem)
        {
            ServiceC.MenuItem oToMenuItem = new ServiceC.MenuItem();
            oToMenuItem.MenuItemId = oFromMenuItem.MenuItemId;
            oToMenuItem.Key = oFromMenuItem.Key;
            oToMenuItem.Description = oFromMenuItem.Description;
            oToMenuItem.BusinessProcessProperties = TranslateBE(oFromMenuItem.BusinessProcessProperties);
            oToMenuItem.OrgId = oFromMenuItem.OrgId;
            oToMenuItem.UOId = oFromMenuItem.UOId;
            oToMenuItem.PrfId = oFromMenuItem.PrfId;

            // The menu type is converted by name. If the name is missing from MenuItemType or
            // parsing fails, the exception is discarded and Type keeps whatever value the new
            // MenuItem started with. The rest of the item is still translated.
            try
            {
                oToMenuItem.Type = (ServiceC.MenuItemType)System.Enum.Parse(typeof(ServiceC.MenuItemType), oFromMenuItem.Type.ToString());
            }
            catch (System.Exception)
            {
            }
            

            oToMenuItem.MenuItems = new List<ServiceC.MenuItem>();
            if (oFromMenuItem.MenuItems != null)
            {

                foreach (BusinessE.MenuItemBE oFromSubMenuItem in oFromMenuItem.MenuItems)
                {
                    ServiceC.MenuItem oToSubMenuItem = TranslateBE(oFromSubMenuItem);
                    oToMenuItem.MenuItems.Add(oToSubMenuItem);
                }
            }

            return oToMenuItem;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// A null properties entity yields a BPProperties with ActId and SubProId at their defaults
        /// and with Filters and Functions unset. Otherwise both lists are always created, and they
        /// are empty when the source list is null.
        /// </summary>
        private static ServiceC.BPProperties TranslateBE(BusinessE.BPPropertiesBE from)
        {
            ServiceC.BPProperties to = new ServiceC.BPProperties();

            if (from != null)
            {
                to.ActId = from.ActId;
                to.SubProId = from.SubProId;

                to.Filters = new List<ServiceC.Filter>();
                if (from.Filters != null)
                {
                    foreach (var fromFilter in from.Filters)
                    {
                        ServiceC.Filter toFilter = TranslateBE(fromFilter);
                        to.Filters.Add(toFilter);
                    }
                }

                to.Functions = new List<ServiceC.Function>();
                if (from.Functions != null)
                {
                    foreach (BusinessE.FunctionBE fromFunctionBE in from.Functions)
                    {
                        ServiceC.Function toFunctionBE = TranslateBE(fromFunctionBE);
                        to.Functions.Add(toFunctionBE);
                    }
                }
            }

            return to;

        }
        
        /// <summary>
        /// Copies function fields flat, keeping the type and package only as the ids TypeId and
        /// PkgId, with no nested objects.
        /// </summary>
        private static ServiceC.Function TranslateBE(BusinessE.FunctionBE oFromFunction)
        {
            ServiceC.Function oToFunction = new ServiceC.Function();
            oToFunction.Category = oFromFunction.Category;
            oToFunction.Default = oFromFunction.Default;
            oToFunction.Description = oFromFunction.Description;
            oToFunction.Id = oFromFunction.Id;
            oToFunction.PkgId = oFromFunction.PkgId;
            oToFunction.Remarks = oFromFunction.Remarks;
            oToFunction.TypeId = oFromFunction.TypeId;
            oToFunction.Version = oFromFunction.Version;
            oToFunction.VerticalType = oFromFunction.VerticalType;
            return oToFunction;
        }

        /// <summary>
        /// EvalType is assigned directly here, whereas inbox filters convert their eval operator by
        /// name through Enum.Parse.
        /// </summary>
        private static ServiceC.Filter TranslateBE(BusinessE.FilterBE oFromFilter)
        {
            ServiceC.Filter oToFilter = new ServiceC.Filter();
            oToFilter.FilterId = oFromFilter.FilterId;
            oToFilter.AttributeId = oFromFilter.AttributeId;
            oToFilter.AttributeValue = oFromFilter.AttributeValue;
            oToFilter.EvalType = oFromFilter.EvalType;

            return oToFilter;
        }

        #endregion

    }
}
