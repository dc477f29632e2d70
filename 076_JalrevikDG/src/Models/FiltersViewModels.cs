/*
 * Holds instance filters, each pairing an attribute id and value with data, evaluation and
 * conversion types from BPService. Select attributes also carry their option tree. The constructor
 * starts the filter list empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Jalrevik.DG.BPService;

namespace Jalrevik.DG.Models
{
    public class FiltersViewModels
    {
        public FiltersViewModels()
        {
            Filters = new List<InstanceFilter>();
        }
        public List<InstanceFilter> Filters { get; set; }
    }
    public class InstanceFilter
    {
        public string AttributeId { get; set; }
        public string AttributeValue { get; set; }
        public string Description { get; set; }
        public InstanceDataType DataType { get; set; }
        public InstanceEvalOperatorType EvalType { get; set; }
        public InstanceConvertType ConvertType { get; set; }
        
        //Para los atributos select, para cargar childs
        public List<AtrSelectValue> AtrSelectValues { get; set; } 
        /// <summary>
        /// Nothing here computes this count from AtrSelectValues, so whoever fills the options must
        /// set it too.
        /// </summary>
        public int AtrSelectValuesLevels { get; set; } 
    }
}
