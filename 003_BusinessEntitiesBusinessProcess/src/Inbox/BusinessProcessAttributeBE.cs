/*
 * Defines an attribute of a business process: its id, a description and an integer DataType code,
 * a string initial value with an optional binary one, whether it shows as an inbox filter, and its
 * list of select options.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class BusinessProcessAttributeBE
    {
        public string AtrId
        {
            get; set;
        }
        public string AtrInitialValue
        {
            get; set;
        }
        public BusinessProcessAtrExtendedValue AtrInitialExtendedValue
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public int DataType
        {
            get; set;
        }
        public bool VisibleFilterInbox
        {
            get; set;
        }

        public System.Collections.Generic.List<BusinessProcessAtrSelectValue> AtrSelectValues
        {
            get; set;
        }
    }
}
