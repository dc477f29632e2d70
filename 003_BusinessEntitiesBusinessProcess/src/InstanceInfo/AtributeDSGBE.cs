/*
 * A plain id/value string pair kept apart from the main attribute list.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class AtributeDSGBE
    {
        public string Id
        {
            get; set;
        }
        public string Value
        {
            get; set;
        }
    }
}
