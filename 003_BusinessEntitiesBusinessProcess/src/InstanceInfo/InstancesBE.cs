/*
 * Wraps a list of process instances under the property Instance.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using System.Collections.Generic;

    public class InstancesBE
    {
        public List<InstanceBE> Instance
        {
            get; set;
        }
    }
}
