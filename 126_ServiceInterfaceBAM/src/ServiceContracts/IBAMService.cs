/*
 * Service contract with two operations: list KPI definitions, and fetch one KPI's values. Each
 * operation takes and returns a message contract.
 */
using System.ServiceModel;

using ServiceInterface.BAM.MessageContracts;

namespace ServiceInterface.BAM.ServiceContracts
{
    [ServiceContract]
    public interface IBAMService
    {
        [OperationContract]
        GetAllKpiResponse GetAllKpi(GetAllKpiRequest request);

        [OperationContract]
        GetAllValuesKpiResponse GetAllValuesKpi(GetAllValuesKpiRequest request);
    }
}
