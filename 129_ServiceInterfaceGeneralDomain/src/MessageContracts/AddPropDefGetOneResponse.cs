using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    /// <summary>
    /// Defines the <see cref="AddPropDefGetOneResponse" />
    /// </summary>
    [MessageContract]
    public class AddPropDefGetOneResponse : ResponseBase
    {
        /// <summary>
        /// Get o set del valor por defecto de la propiedad adicional.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string DefaultAddPropValue { get; set; }
        
        /// <summary>
        /// The GetDescripcion
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string GetDescripcion()
        {
            // The description text is fixed and is the only override on this response.
            return "AddPropDefGetOne response";
        }
    }
}
