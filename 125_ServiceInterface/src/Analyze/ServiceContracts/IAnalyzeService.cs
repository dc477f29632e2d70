/*
 * WCF contract for the analyze service: two job lookups that share one request and response shape,
 * and a catalog tree query.
 */
using System.ServiceModel;
using ServiceInterface.Analyze.MessageContracts;

namespace ServiceInterface.Analyze.ServiceContracts
{
    [ServiceContract]
    public interface IAnalyzeService
    {
        [OperationContract]
        JobGetResponse JobGet(JobGetRequest request);

        [OperationContract]
        JobGetResponse JobGetPath(JobGetRequest request);

        [OperationContract]
        CatalogsTreeViewGetResponse CatalogsTreeViewGet(CatalogsTreeViewGetRequest request);
    }
}
