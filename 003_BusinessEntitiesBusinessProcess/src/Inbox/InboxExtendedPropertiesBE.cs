/*
 * Groups integer inbox settings, namely ISPAState, InsId, InsWhere and the order and direction
 * values, with a flag for using historical data; all start at 0 or false.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class InboxExtendedPropertiesBE

    {
        public int ISPAState
        {
            get; set;
        }
        public int InsId
        {
            get; set;
        }
        public int InsWhere
        {
            get; set;
        }
        public int pInsOrder
        {
            get; set;
        }
        public int pInsDirection
        {
            get; set;
        }
        public bool pUseHistorical
        {
            get;
            set;
        }

    }
}
