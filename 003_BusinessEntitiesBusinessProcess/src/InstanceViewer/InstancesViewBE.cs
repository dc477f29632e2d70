/*
 * Wraps a list of instance view records under the property Instance.
 */
namespace BusinessEntities.BusinessProcess.InstanceViewer
{
    using System.Collections.Generic;

    public class InstancesViewBE
    {
        public List<InstanceViewBE> Instance
        {
            get; set;
        }
    }
}
