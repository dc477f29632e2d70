/*
 * An id/value attribute pair with an optional extended value that holds binary data and a content
 * type.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class DataRiverAttributeBE
    {
        public string AtrId
        {
            get; set;
        }
        public string AtrValue
        {
            get; set;
        }
        public DataRiverAtrExtendedValueBE AtrExtendedValue
        {
            get; set;
        }
    }
}
