/*
 * Request messages for the analyze service, both built on the shared org, unit and profile request
 * base; JobGetRequest names a job and its kind, and CatalogsTreeViewGetRequest picks which catalog
 * tree to load.
 */
using System.ServiceModel;
using ServiceInterface.Analyze.DataContracts;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.Analyze.MessageContracts
{
    [MessageContract]
    public class JobGetRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 1)]
        public int JobId { get; set; }

        [MessageBodyMember(Order = 2)]
        public JobTypes JobType { get; set; }

        /// <summary>
        /// The description text uses only the inherited ids, not JobId or JobType.
        /// </summary>
        public override string GetDescripcion() => $"OrgId: {OrgId} - UoID: {UoId} - ProfId: {ProfId}";
    }

    [MessageContract]
    public class CatalogsTreeViewGetRequest : OrgUoProfRequestBase
    {
        [MessageBodyMember(Order = 1)]
        public CatalogTypes CatalogType { get; set; }
        public override string GetDescripcion() => $"OrgId: {OrgId} - UoID: {UoId} - ProfId: {ProfId}";
    }
}
