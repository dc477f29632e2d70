/*
 * A profile description with its functions, held under the lower-case property functions.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class InstProfileBE
    {
        public string Description
        {
            get; set;
        }

        public InstFunctionsBE functions
        {
            get; set;
        }
    }
}
