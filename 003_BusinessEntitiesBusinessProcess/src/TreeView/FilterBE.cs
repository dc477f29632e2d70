/*
 * A stored filter row with its own FilterId; EvalType is a string here, not the
 * InstanceEvalOperatorType enum that InstanceFilterBE uses.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    public class FilterBE
    {
        public int FilterId
        {
            get; set;
        }
        public string AttributeId
        {
            get; set;
        }
        public string AttributeValue
        {
            get; set;
        }
        public string EvalType
        {
            get; set;
        }
    }
}
