/*
 * Wraps a list of id/value pairs under AtributeDSG; the list starts null.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using System.Collections.Generic;

    public class AtributesDSGBE
    {
        public List<AtributeDSGBE> AtributeDSG
        {
            get; set;
        }
    }
}
