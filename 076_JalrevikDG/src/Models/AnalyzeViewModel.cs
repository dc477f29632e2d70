using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Script.Serialization;

namespace Jalrevik.DG.Models
{
    public class AnalyzeViewModels
    {
        public List<CatalogBusinessProcess> TreeViews { get; set; }

    }

    #region Catalogs Business Process

    /// <summary>
    /// Group of analysis catalogs for one business process, with its own parameter string.
    /// </summary>
    public class CatalogBusinessProcess
    {
        public string Description { get; set; }
        public string Params { get; set; }
        public List<Catalog> Catalogs { get; set; }
    }
    /// <summary>
    /// EN: Catalog for analyze
    /// ES: Catálogo para el análisis
    /// FR: Catalogue pour l'analyse
    /// </summary>
    public class Catalog
    {
        public int CatId { get; set; }
        public string Description { get; set; }
        public List<CatalogMenuItem> MenuItems { get; set; }
    }


    /// <summary>
    /// EN: Catalog menu item for dropdowns menu
    /// ES: Item del menú de catálogo para los desplegables de menu
    /// FR: Élément de menu de catalogue pour les menus déroulants
    /// </summary>
    public class CatalogMenuItem
    {
        /// <summary>
        /// Menu entries nest through MenuItems, building a dropdown tree.
        /// </summary>
        public string Key { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Applies to users, profiles, organizations and operation units
        /// </summary>
        public string OrgId { get; set; }
        public string UoId { get; set; }
        public string PrfId { get; set; }

        public CatalogMenuTypes MenuType { get; set; }

        public List<CatalogMenuItem> MenuItems { get; set; } 
        public List<JobCatalog> JobsCatalog { get; set; }
        
        /// <summary>
        /// Returns a string like json
        /// </summary>
        public string JobsCatalgAsString
        {
            // JSON of the job list for client script; a null list serializes as "null".
            get
            {

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                return serializer.Serialize(this.JobsCatalog);
            }
        }

    }

    /// <summary>
    /// EN: Job catalog for menu
    /// ES: Catálogo de tareas para meú
    /// FR: Catalogue des tâches pour menu
    /// </summary>
    public class JobCatalog
    {
        public int JobCatalogId { get; set; }
        public string Description { get; set; }
        public int JobId { get; set; }
    }


    #endregion
}
