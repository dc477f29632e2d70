/*
 * Process settings attached to a menu item: the SubProId and ActId, plus lists of filters and
 * functions; both lists start null.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    using System.Collections.Generic;

    public class BPPropertiesBE
    {
        public int SubProId
        {
            get; set;
        }
        public int ActId
        {
            get; set;
        }
        public List<FilterBE> Filters
        {
            get; set;
        }
        public List<FunctionBE> Functions
        {
            get; set;
        }
    }
}
