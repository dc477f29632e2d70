using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    /// <summary>
    /// Defines the <see cref="AddPropPrfGetOneResponse" />
    /// </summary>
    [MessageContract]
    public class AddPropPrfGetOneResponse : ResponseBase
    {
        /// <summary>
        /// Get o set del vaor de la propiedad adicional.
        /// </summary>
        [MessageBodyMember(Order = 0)]  
        public string AddPropValue { get; set; }

        /// <summary>
        /// The GetDescripcion
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string GetDescripcion()
        {
            // The text names GetAddPropPrf, the same name used for the service state check of this
            // operation.
            return "GetAddPropPrf response";
        }
    }
}
