/*
 * Pairs a numeric BpId with a BpName string; when unset they are 0 and null.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    public class ActivityBpPropertiesBE
    {
        public int BpId
        {
            get; set;
        }
        public string BpName
        {
            get; set;
        }
    }
}
