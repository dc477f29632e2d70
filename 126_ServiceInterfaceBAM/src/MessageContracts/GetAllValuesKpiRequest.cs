/*
 * Request and response for one KPI's measured values. The request names the KPI, the graphic view,
 * a date range and CantidadMediciones, and all are passed in that order to the business component.
 * The response wraps a single KpiValues.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;

using ServiceInterface.Common.MessageContracts;
using ServiceInterface.BAM.DataContracts;


namespace ServiceInterface.BAM.MessageContracts
{
    [MessageContract]
    public class GetAllValuesKpiRequest : OrgUoProfRequestBase
    {
        /// <summary>
        /// Body orders start at 10, which places these members after any lower-ordered members in
        /// the message body.
        /// </summary>
        [MessageBodyMember(Order = 10)]
        public int KpiId {get; set;}

        [MessageBodyMember(Order = 11)]
        public KpiGraphicType GraphicType {get; set;}

        [MessageBodyMember(Order = 12)]
        public DateTime DateFrom {get; set;}

        [MessageBodyMember(Order = 13)]
        public DateTime DateTo {get; set;}

        [MessageBodyMember(Order = 14)]
        public int CantidadMediciones { get; set; }

        public override string GetDescripcion()
        {
            return "";
        }
    }

    [MessageContract]
    public class GetAllValuesKpiResponse : ResponseBase
    {
        [MessageBodyMember(Order = 0)]
        public KpiValues KpiValues { get; set; }

        public override string GetDescripcion()
        {
            return "GetAllKpiResponse";
        }
    }
}
