/*
 * A lightweight record of one instance for a viewer, with its id, description, ActivityId and
 * SubProId, the PngId and VersionId, and the OrgId, UoId and PrfId strings; the Inbox classes name
 * the same activity value ActId.
 */
namespace BusinessEntities.BusinessProcess.InstanceViewer
{
    public class InstanceViewBE
    {
        public int Id
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public int ActivityId
        {
            get; set;
        }
        public int SubProId
        {
            get; set;
        }

        public  int PngId
        {
            get; set;
        }

        public int VersionId
        {
            get; set;
        }


        public string OrgId
        {
            get; set;
        }
        public string UoId
        {
            get; set;
        }
        public string PrfId
        {
            get; set;
        }
    }
}
