/*
 * Converts the business-entity catalog tree into the service data contracts. TranslateBE walks
 * each catalog and hands its menu items to ItemMenuItemsAdd, which copies every item, recurses
 * into its children and copies its job catalog entries. The original order is kept at each level.
 */
using System.Collections.Generic;
using BusinessEntities.Analyze.TreeView;
using ServiceInterface.Analyze.MessageContracts;
using DataContracts = ServiceInterface.Analyze.DataContracts;
using MenuItem = BusinessEntities.Analyze.TreeView.MenuItem;

namespace ServiceInterface.BAM.Translators
{
    public static class AnalyzeTranslator
    {
        /// <summary>
        /// Returns a new list even for null input, so every translated MenuItems list is non-null;
        /// for example, an item with no children gets an empty list rather than null. The recursion
        /// depth equals the depth of the menu tree.
        /// </summary>
        private static List<DataContracts.MenuItem> ItemMenuItemsAdd(List<MenuItem> fromMenuItems)
        {
            List<DataContracts.MenuItem> to = new List<DataContracts.MenuItem>();

            if (fromMenuItems != null)
            {
                foreach (MenuItem fromMenuItem in fromMenuItems)
                {
                    // MenuType is converted by an integer cast, so it maps by underlying value;
                    // the business enum's values must line up with MenuJob = 0 and MenuItem = 1.
                    DataContracts.MenuItem toMenuItem = new DataContracts.MenuItem
                    {
                        Description = fromMenuItem.Description,
                        Key = fromMenuItem.Key,
                        MenuType = (DataContracts.MenuTypes)fromMenuItem.MenuType,
                        OrgId = fromMenuItem.OrgId,
                        PrfId = fromMenuItem.PrfId,
                        UoId = fromMenuItem.UoId,
                    };

                    toMenuItem.MenuItems = ItemMenuItemsAdd(fromMenuItem.MenuItems);

                    // Created before the null check, so JobsCatalog is an empty list, not null,
                    // when the source has no job entries.
                    toMenuItem.JobsCatalog = new List<DataContracts.JobCatalog>();

                    if (fromMenuItem.JobsCatalog != null)
                    {
                        foreach (BusinessEntities.Analyze.TreeView.JobCatalog fromJobsCatalogBE in fromMenuItem.JobsCatalog)
                        {
                            DataContracts.JobCatalog toJobsCatalog = new DataContracts.JobCatalog()
                            {
                                Description = fromJobsCatalogBE.Description,
                                JobCatalogId = fromJobsCatalogBE.JobCatalogId,
                                JobId = fromJobsCatalogBE.JobId,
                            };

                            toMenuItem.JobsCatalog.Add(toJobsCatalog);
                        }
                    }

                    to.Add(toMenuItem);
                }
            }

            return to;

        }

        public static CatalogsTreeViewGetResponse TranslateBE(BusinessEntities.Analyze.TreeView.TreeViewBE from)
        {
            CatalogsTreeViewGetResponse to = new CatalogsTreeViewGetResponse
            {
                Catalogs = new List<DataContracts.Catalog>()
            };

            foreach (BusinessEntities.Analyze.TreeView.Catalog fromCatalog in from.Catalogs)
            {
                DataContracts.Catalog toCatalog = new DataContracts.Catalog
                {
                    CatId = fromCatalog.CatId,
                    Description = fromCatalog.Description,
                };

                toCatalog.MenuItems = ItemMenuItemsAdd(fromCatalog.MenuItems);

                to.Catalogs.Add(toCatalog);
            }

            return to;
        }
    }
}
