/*
 * Wraps a single attribute id string, AtrId, as an object.
 */
namespace BusinessEntities.BusinessProcess.ActivityInfo
{
    public class InsAttributesBE
    {
        public string AtrId
        {
            get; set;
        }
    }
}
