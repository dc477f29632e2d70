/*
 * Response to AddPropUsrGetOne carrying one string, AddPropValue, as body member 0. GetDescripcion
 * returns a fixed label, not the value.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class AddPropUsrGetOneResponse : ResponseBase
    {

        [MessageBodyMember(Order = 0)]
        public string AddPropValue { get; set; }

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return "AddPropUsrGetOne response";
        }

        #endregion

    }
}
