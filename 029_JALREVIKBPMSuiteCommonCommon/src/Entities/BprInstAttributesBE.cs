/*
 * Holds one instance attribute: its value, an optional extended byte value, and a user id.
 */
namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprInstAttributesBE
    {
        public string AtrValue;
        public byte[] AtrExtendedValue;
        public string AtrId;
        public string UsrId;
    }
}
