/*
 * Wraps a list of instance attributes under the property Atribute.
 */
namespace BusinessEntities.BusinessProcess.InstanceInfo
{
    using System.Collections.Generic;

    public class AtributesBE
    {
        public List<AtributeBE> Atribute
        {
            get; set;
        }
    }
}
