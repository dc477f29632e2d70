/*
 * Wraps a list of id/value attributes; the list starts null.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    using System.Collections.Generic;

    public class DataRiverAttributesBE
    {
        public List<DataRiverAttributeBE> DataRiverAttributes
        {
            get; set;
        }
    }
}
