/*
 * Wraps the function list of one instance profile.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using System.Collections.Generic;

    public class InstFunctionsBE
    {
        public List<InstFunctionBE> Functions
        {
            get; set;
        }
    }
}
