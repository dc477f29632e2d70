/*
 * Reads the catalogs granted to an organization, unit and profile, or to a user, and turns each
 * catalog's stored profile definition XML into a tree of menu entries with their jobs, in one
 * language. CatalogsTreeViewGet picks the data source and builds the entity tree through the
 * recursive ItemMenuItemsAdd. CatalogsTreeViewGetDomNode then writes that tree back out as XML
 * through the recursive MenuItemsAddNode. CatalogsJobsGetAllByKey reads the jobs of a single menu
 * key straight from the stored definitions. The remaining methods each forward one id and language
 * to a data access call and return its text, once wrapped in an XmlDocument; every method creates
 * its own data access object.
 */
using System;

using System.Collections.Generic;



using System.Xml;



namespace BusinessLogic.Analyze

{
    /// <summary>
    /// Business component over the catalog data access layer; it declares no fields, so its public
    /// methods can be called independently and in any order.
    /// </summary>
    public class CatalogBC : BusinessLogic.Common.BaseBL

    {

        /// <summary>
        ///     The catalog tree as the portal reads it (141 Helper.FillSSRTree): Catalogs/Catalog (CatId,
        ///     Description, Properties with the organization, unit and profile asked for, MenuItems/MenuItem with Key, Description and nested MenuItems).
        /// </summary>
        public XmlDocument CatalogsTreeViewGetDomNode(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, string pstrCatType, string pstrLanguageId)
        {
            // Each call builds a new document; every Catalog gets the same Properties values,
            // copied from the arguments rather than read from the catalog.
            XmlDocument oDom = new XmlDocument();
            XmlNode oCatalogs = oDom.AppendChild(oDom.CreateElement("Catalogs"));
            // CatalogsTreeViewGet always returns a Catalogs list, possibly empty, so no null check
            // is needed here; an empty list yields a lone empty Catalogs element.
            foreach (BusinessEntities.Analyze.TreeView.Catalog objCatalog in CatalogsTreeViewGet(pstrOrgId, pstrUoId, pstrPrfId, pstrUsrId, pstrCatType, pstrLanguageId).Catalogs)
            {
                XmlNode oCatalog = oCatalogs.AppendChild(oDom.CreateElement("Catalog"));
                oCatalog.AppendChild(oDom.CreateElement("CatId")).InnerText = objCatalog.CatId.ToString();
                oCatalog.AppendChild(oDom.CreateElement("Description")).InnerText = objCatalog.Description;
                XmlNode oProperties = oCatalog.AppendChild(oDom.CreateElement("Properties"));
                oProperties.AppendChild(oDom.CreateElement("OrgId")).InnerText = pstrOrgId;
                oProperties.AppendChild(oDom.CreateElement("UoId")).InnerText = pstrUoId;
                oProperties.AppendChild(oDom.CreateElement("PrfId")).InnerText = pstrPrfId;
                // Only Key and Description of each menu entry are written, so job lists gathered
                // by ItemMenuItemsAdd do not reach this XML; CatalogsJobsGetAllByKey returns them
                // separately by menu key.
                MenuItemsAddNode(oCatalog.AppendChild(oDom.CreateElement("MenuItems")), objCatalog.MenuItems);
            }
            return oDom;
        }

        /// <summary>
        /// Writes one MenuItem element per entry under poMenuItems and recurses into its children;
        /// a null list counts as empty, which ends the recursion. Every entry gets a MenuItems
        /// element, left empty for a leaf: an entry with two leaf children yields
        /// MenuItem/MenuItems holding two MenuItem elements, each with its own empty MenuItems.
        /// </summary>
        private static void MenuItemsAddNode(XmlNode poMenuItems, List<BusinessEntities.Analyze.TreeView.MenuItem> plstMenuItems)
        {
            foreach (BusinessEntities.Analyze.TreeView.MenuItem objMenuItem in plstMenuItems ?? new List<BusinessEntities.Analyze.TreeView.MenuItem>())
            {
                // Elements are created from the target node's OwnerDocument, so no document
                // argument is needed and each new node belongs to the document it is appended to.
                XmlNode oMenuItem = poMenuItems.AppendChild(poMenuItems.OwnerDocument.CreateElement("MenuItem"));
                oMenuItem.AppendChild(poMenuItems.OwnerDocument.CreateElement("Key")).InnerText = objMenuItem.Key;
                oMenuItem.AppendChild(poMenuItems.OwnerDocument.CreateElement("Description")).InnerText = objMenuItem.Description;
                MenuItemsAddNode(oMenuItem.AppendChild(poMenuItems.OwnerDocument.CreateElement("MenuItems")), objMenuItem.MenuItems);
            }
        }

        /// <summary>
        ///     The jobs (JobsCatalog/Job: JobId, Description/Languages) of the menu node NodeKey of the catalog the
        ///     profile holds (the cube, sensor and job inbox parts); the catalog of any type.
        /// </summary>
        public XmlDocument CatalogsJobsGetAllByKey(string pstrOrgId, string pstrUoId, string pstrPrfId, object pvCatId, string pstrNodeKey)
        {
            XmlDocument oDom = new XmlDocument();
            XmlNode oJobs = oDom.AppendChild(oDom.CreateElement("JobsCatalog"));
            ResourceAccess.Analyze.CatalogoDAC objDAC = new ResourceAccess.Analyze.CatalogoDAC();
            // The three catalog types are searched in turn because the type is not passed in; a
            // catalog listed under more than one type, or more than once, contributes its jobs
            // once per listing. A null list from the data layer counts as empty.
            foreach (string strCatType in new[] { "ANALYZE", "SENSOR", "GENERICJOB" })
                foreach (ResourceAccess.Analyze.CatalogoDAC.Catalogos objCatalog in objDAC.CatalogGetAllByOrgProfile(pstrOrgId, pstrUoId, pstrPrfId, strCatType) ?? new List<ResourceAccess.Analyze.CatalogoDAC.Catalogos>())
                    if (objCatalog.CatId == Convert.ToInt32(pvCatId))
                        foreach (XmlNode nodeJob in objCatalog.oDomPrfDefinition.SelectNodes(string.Format("//MenuItem[Key='{0}']/JobsCatalog/Job", pstrNodeKey)))
                            oJobs.AppendChild(oDom.ImportNode(nodeJob, true));
            // With no matching catalog or key the result is an empty JobsCatalog element.
            return oDom;
        }

        /// <summary>
        ///     The catalog's description in the language (the cube, sensor and job inbox parts).
        /// </summary>
        public string CatalogDescriptionGet(long plngCatId, string pstrLanguageId)
        {
            // The long id is cast to int because the data layer takes an int.
            return new ResourceAccess.Analyze.CatalogoDAC().CatalogDescriptionNodeGet((int)plngCatId, pstrLanguageId);
        }

        /// <summary>
        ///     The job's type (SENSOR, ANALYZE, DEEPVIEW), by which the job inbox part shows it.
        /// </summary>
        public string JobGetOneType(object pvJobId)
        {
            // Convert.ToInt32 turns a null id into 0 before the lookup.
            return new ResourceAccess.Analyze.JobDAC().JobGetType(Convert.ToInt32(pvJobId));
        }

        /// <summary>
        ///     The catalog's documentation in the language (the job documentation part shows the text).
        /// </summary>
        public string CatalogDocumentationGetRtf(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, object pvCatId, string pstrLanguageId)
        {
            return new ResourceAccess.Analyze.CatalogoDAC().CatalogDocumentationGet(Convert.ToInt32(pvCatId), pstrLanguageId);
        }

        /// <summary>
        ///     The job's documentation in the language, as the cube documentation part reads it: a root string element.
        /// </summary>
        public XmlDocument JobDocumentationGetRtf(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, object pvJobId, string pstrLanguageId)
        {
            XmlDocument oDom = new XmlDocument();
            // The text is set through InnerText, so any markup in it is escaped rather than
            // parsed; the root element is literally named string.
            oDom.AppendChild(oDom.CreateElement("string")).InnerText = new ResourceAccess.Analyze.JobDAC().JobGetDocumentation(Convert.ToInt32(pvJobId), pstrLanguageId);
            return oDom;
        }

        /// <summary>

        ///     This function recover all catalogs associated to an user in order to create Treeview control

        /// </summary>

        /// <param name="pstrOrgId">Organization ID</param>

        /// <param name="pstrUoId">Organization Unit ID</param>

        /// <param name="pstrPrfId">Profile ID</param>

        /// <param name="pstrUsrId">Usr ID</param>

        /// <param name="pstrCatType">Catalog type</param>

        /// <param name="pstrLanguageId">Language ID</param>

        /// <returns>Object of type TreeViewBE with all circles and catalogs that belongs to users</returns>

        public BusinessEntities.Analyze.TreeView.TreeViewBE CatalogsTreeViewGet(string pstrOrgId, string pstrUoId, string pstrPrfId, string pstrUsrId, string pstrCatType, string pstrLanguageId)

        {

            BusinessEntities.Analyze.TreeView.TreeViewBE objTreeViewBE;

            BusinessEntities.Analyze.TreeView.Catalog objCatalog;

            List<ResourceAccess.Analyze.CatalogoDAC.Catalogos> objCatalogos;

            ResourceAccess.Analyze.CatalogoDAC objDAC;

            string strDescription;

            int ? intCatId;



            // The result always carries a Catalogs list, empty when nothing is found, so callers
            // can iterate it without a null check.
            objTreeViewBE = new BusinessEntities.Analyze.TreeView.TreeViewBE();

            objTreeViewBE.Catalogs = new List<BusinessEntities.Analyze.TreeView.Catalog>();



            //recover catalogs associated to the user

            objDAC = new ResourceAccess.Analyze.CatalogoDAC();

            // intCatId is set once and not changed afterward, so the comparison below skips only a
            // catalog whose CatId is -1.
            intCatId = -1;



            // All three of organization, unit and profile must be non-empty to look catalogs up by
            // profile; if any is null or empty the lookup uses the user id alone, still filtered
            // by pstrCatType.
            if (!string.IsNullOrEmpty(pstrOrgId) &&

                !string.IsNullOrEmpty(pstrUoId) &&

                !string.IsNullOrEmpty(pstrPrfId))

                objCatalogos = objDAC.CatalogGetAllByOrgProfile(pstrOrgId, pstrUoId, pstrPrfId, pstrCatType);

            else

                objCatalogos = objDAC.CatalogGetAllByUsrId(pstrUsrId, pstrCatType);



            // A null or empty list leaves the result with no catalogs.
            if (objCatalogos != null && objCatalogos.Count > 0)

                foreach (ResourceAccess.Analyze.CatalogoDAC.Catalogos objCatalog1 in objCatalogos)

                    if (intCatId != objCatalog1.CatId)

                    {

                        // The description is fetched per catalog in the requested language, one
                        // data access call each.
                        strDescription = objDAC.CatalogDescriptionNodeGet(objCatalog1.CatId, pstrLanguageId);

                        objCatalog = new BusinessEntities.Analyze.TreeView.Catalog

                        {

                            CatId = objCatalog1.CatId,

                            Description = strDescription,

                            MenuItems = new List<BusinessEntities.Analyze.TreeView.MenuItem>()

                        };



                        // The path is relative to the stored definition document, so its root
                        // element must be Profile; without Profile/MenuItems the catalog is still
                        // added, with an empty menu list.
                        XmlNode fromMenuItems = objCatalog1.oDomPrfDefinition.SelectSingleNode("Profile/MenuItems");

                        if (fromMenuItems != null)

                            objCatalog.MenuItems = ItemMenuItemsAdd(fromMenuItems, pstrLanguageId);



                        objTreeViewBE.Catalogs.Add(objCatalog);



                    }



            return objTreeViewBE;

        }



        /// <summary>

        ///     Es recursive function to get only the specific menuitems for the language

        /// </summary>

        /// <param name="fromMenuItems">Node with the menus</param>

        /// <param name="pstrLanguageId">Language ID</param>

        /// <returns>

        ///     Object with menus for specific language

        /// </returns>

                private static List<BusinessEntities.Analyze.TreeView.MenuItem> ItemMenuItemsAdd(XmlNode fromMenuItems, string pstrLanguageId)

                {

            // Children are handled in document order, and each must have Type, Key and
            // Description/Languages elements, since their results are dereferenced without a null
            // check and a missing one throws.
            List<BusinessEntities.Analyze.TreeView.MenuItem> objMenuItems;

            BusinessEntities.Analyze.TreeView.MenuItem objMenuItemParent;

            string strMenuItem;

            

            objMenuItems = new List<BusinessEntities.Analyze.TreeView.MenuItem>();       

            // This placeholder is never added to the list; it only receives the jobs and sub-menus
            // of a leading child whose Type is neither MenuItem nor MenuJob.
            objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem();



            if (fromMenuItems != null)

            {

                foreach (XmlNode nodeMenuItem in fromMenuItems.ChildNodes)

                {

                    #region Menu Item

                    // Only the Type values MenuItem and MenuJob create an entry; for any other
                    // Type objMenuItemParent still points at the previous entry, so that node's
                    // jobs and children attach to it.
                    if (nodeMenuItem.SelectSingleNode("Type").InnerText == "MenuItem")

                    {

                        // LanguageGetOne receives the Languages element as serialized XML text and
                        // returns the description for pstrLanguageId.
                        strMenuItem = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(nodeMenuItem.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                        objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem

                        {

                            Description = strMenuItem,

                            MenuType = BusinessEntities.Analyze.TreeView.MenuTypes.MenuItem,

                            Key= nodeMenuItem.SelectSingleNode("Key").InnerText

                        };



                        objMenuItems.Add(objMenuItemParent);

                    }

                    #endregion



                    #region Menu Job

                    else if (nodeMenuItem.SelectSingleNode("Type").InnerText == "MenuJob")

                    {

                        strMenuItem = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(nodeMenuItem.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                        objMenuItemParent = new BusinessEntities.Analyze.TreeView.MenuItem

                        {

                            Description = strMenuItem,

                            MenuType = BusinessEntities.Analyze.TreeView.MenuTypes.MenuJob,

                            Key= nodeMenuItem.SelectSingleNode("Key").InnerText

                        };

                        objMenuItems.Add(objMenuItemParent);

                    }

                    #endregion



                    #region Jobs

                    // Jobs are read for every child whatever its Type; a missing or empty
                    // JobsCatalog leaves the entry's job list untouched.
                    if (nodeMenuItem.SelectSingleNode("JobsCatalog")!= null &&

                        nodeMenuItem.SelectSingleNode("JobsCatalog").ChildNodes.Count > 0)

                    {

                        objMenuItemParent.JobsCatalog = new List<BusinessEntities.Analyze.TreeView.JobCatalog>();

                        foreach (XmlNode objNodeJob in nodeMenuItem.SelectSingleNode("JobsCatalog").ChildNodes)

                        {

                            string strJobDescription;

                            BusinessEntities.Analyze.TreeView.JobCatalog objJobCatalog;



                            strJobDescription = ResourceAccess.Analyze.CatalogoDAC.LanguageGetOne(objNodeJob.SelectSingleNode("Description/Languages").OuterXml, pstrLanguageId);

                            // int.Parse requires integer text in both JobId and JobCatalogId of
                            // every Job, or it throws.
                            objJobCatalog = new BusinessEntities.Analyze.TreeView.JobCatalog

                            {

                                JobId = int.Parse(objNodeJob.SelectSingleNode("JobId").InnerText),

                                Description = strJobDescription,

                                JobCatalogId = int.Parse(objNodeJob.SelectSingleNode("JobCatalogId").InnerText)

                            };

                            

                            objMenuItemParent.JobsCatalog.Add(objJobCatalog);



                        }

                    }

                    #endregion



                    // Nested MenuItems are built by this same method, one recursion level per menu
                    // depth; a node without MenuItems gets no list assigned here.
                    if (nodeMenuItem.SelectSingleNode("MenuItems")!= null)

                    {

                        objMenuItemParent.MenuItems = ItemMenuItemsAdd(nodeMenuItem.SelectSingleNode("MenuItems"), pstrLanguageId);



                    }



                }

            }



            // Only entries of this level are returned; deeper ones hang from their parents.
            return objMenuItems;

        }

    }

}
