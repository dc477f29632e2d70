/*
 * Request and response for listing the KPI definitions of an organization, unit and profile. The
 * request adds no fields to OrgUoProfRequestBase. Its description is built from the inherited ids,
 * for example "OrgId: 5 - UoID: 2 - ProfId: 7".
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

using ServiceInterface.Common.MessageContracts;
using ServiceInterface.BAM.DataContracts;


namespace ServiceInterface.BAM.MessageContracts
{
    [MessageContract]
    public class GetAllKpiRequest : OrgUoProfRequestBase 
    {
        public override string GetDescripcion()
        {
            return String.Format("OrgId: {0} - UoID: {1} - ProfId: {2}", OrgId, UoId, ProfId);
        }
    }

    [MessageContract]
    public class GetAllKpiResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public List<KpiBasicDef> KpiList { get; set; }

        public override string GetDescripcion()
        {
            return "GetAllKpiResponse";
        }
    }
}
