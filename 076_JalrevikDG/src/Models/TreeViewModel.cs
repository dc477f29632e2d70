/*
 * Builds the business-process menu tree. TreeViewModels holds tree views, each tree view holds
 * business processes identified by PngId and VersionId, and each process holds a recursive list of
 * menu items. A menu item carries a key, a type, a selected flag, optional org, unit and profile
 * ids, an instance count and inbox instances. Task items also carry BPProperties with the
 * sub-process, activity, filters and functions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class TreeViewModels
    {
        public TreeViewModels()
        {

            TreeViews = new List<TreeView>();

        }
        public List<TreeView> TreeViews { get; set; }
    }
    /// <summary>
    /// Create a new tree view
    /// </summary>
    public class TreeView
    {
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns it.
        /// </summary>
        public List<BusinessProcess> BusinessProcesses { get; set; }
    }

    #region BusinessProcess
    public class BusinessProcess
    {
        public BusinessProcess()
        {
            // Only the top menu list is created; nested MenuItem.MenuItems stay null until set.
            MenuItems = new List<MenuItem>();
        }
        public int PngId { get; set; }
        public int VersionId { get; set; }
        public string Description { get; set; }

        public List<MenuItem>  MenuItems { get; set; }

      


    }
    #endregion

    #region MenuItems
    public class MenuItem
    {
        public bool Selected { get; set; }
        public int MenuItemId { get; set; }
        public string Key { get; set; }
        public string Description { get; set; }

        //Para los usuarios, roles y unidades org
        public string OrgId { get; set; }
        public string UOId { get; set; }
        public string PrfId { get; set; }

        //Type
        public MenuItemType Type { get; set; }
        
        //Solo si es una tarea, functions
        public BPProperties BusinessProcessProperties { get; set; }

        public List<MenuItem> MenuItems { get; set; }
        /// <summary>
        /// Stored separately from Instances, so it need not equal that list's count.
        /// </summary>
        public long InstanceCount { get; set; }
        public List<InboxInstance> Instances { get; set; }

        
    }

    public class BPProperties
    {
        public int SubProId { get; set; }
        public int ActId { get; set; }
        public List<Filter> Filters { get; set; }
        public List<Function> Functions { get; set; }
    }
    #endregion
    #region Filter
    public class Filter
    {
        public int FilterId { get; set; }
        public string AttributeId { get; set; }
        public string AttributeValue { get; set; }
        /// <summary>
        /// Kept as a string here, while InstanceFilter uses the InstanceEvalOperatorType enum.
        /// </summary>
        public string EvalType { get; set; }
    }
    #endregion

}
