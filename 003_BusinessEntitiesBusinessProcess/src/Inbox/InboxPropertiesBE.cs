/*
 * Header data for one inbox: PngId with VersionId and PngDescription, the SubProId, the activity's
 * id, description, type and execution type, the OrgId, UoId and PrfId strings, and nested paging
 * and display settings.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class InboxPropertiesBE
    {
        public int PngId
        {
            get; set;
        }
        public int VersionId
        {
            get; set;
        }
        public string PngDescription
        {
            get; set;
        }

        public int SubProId
        {
            get; set;
        }
        public int ActId
        {
            get; set;
        }
        public string ActDescription
        {
            get; set;
        }
        public string ActType
        {
            get; set;
        }
        public string ActExecutionType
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
        /// <summary>
        /// Pages and Config start null, so they must be assigned before their members are read.
        /// </summary>
        public InboxPagesInfoBE Pages
        {
            get; set;
        }
        public InboxConfigBE Config
        {
            get; set;
        }
    }
}
