/*
 * One option of an attribute's select list: a Value, its Text, and a SelfJoin string.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class BusinessProcessAtrSelectValue
    {
        public string Value
        {
            get; set;
        }
        public string Text
        {
            get; set;
        }
        public string SelfJoin
        {
            get; set;
        }
    }

}
