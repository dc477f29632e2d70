/*
 * Response to GetServices carrying a list of Service contracts, each with an integer id, a
 * description and a type, in the body member Servicios. The list is never created here, so it
 * stays null until assigned.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;
using System.Collections.Generic;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]

    public class GetServicesResponse : ResponseBase
    {
        #region [ -- Response Attributes -- ]

        [MessageBodyMember(Order = 0)]

        public List<Service> Servicios { get; set; }


        #endregion

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return "getdescripcion Servicio response";
        }

        #endregion
    }
}
