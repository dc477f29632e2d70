/*
 * Holds only the integer PkgId that a function refers to.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    public class FncPackageBE
    {
        public int PkgId
        {
            get;
            set;
        }
    }
}
