/*
 * Response to RightDefGetOne carrying one string, RightDefaultValue, as body member 0.
 * GetDescripcion returns a fixed label, not the value.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class RightDefGetOneResponse : ResponseBase
    {

        [MessageBodyMember(Order = 0)]
        public string RightDefaultValue { get; set; }

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return "RightDefGetOne response";
        }

        #endregion

    }
}
