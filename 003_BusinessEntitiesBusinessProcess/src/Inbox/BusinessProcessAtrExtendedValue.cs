/*
 * Holds binary Data with a ContentType string; unlike the Function version, it has no XML mapping
 * attributes.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class BusinessProcessAtrExtendedValue
    {
        public string ContentType
        {
            get; set;
        }
        public byte[] Data
        {
            get; set;
        }
    }
}
