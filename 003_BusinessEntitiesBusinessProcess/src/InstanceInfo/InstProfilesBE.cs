/*
 * Wraps a list of instance profiles under the property Profile.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using System.Collections.Generic;

    public class InstProfilesBE
    {
        public List<InstProfileBE> Profile
        {
            get; set;
        }
    }
}
