using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    /// <summary>
    /// Defines the <see cref="AddPropPrfGetOneRequest" />
    /// </summary>
    [MessageContract]
    public class AddPropPrfGetOneRequest : AuthenticatedRequestBase
    {
        /// <summary>
        /// Get o set del Identificador del Perfil.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string PrfId { get; set; }

        /// <summary>
        /// Get o set del Identificador del Grupo de Propiedad Adicional.
        /// </summary>
        [MessageBodyMember(Order = 1)]  
        public string GrpId { get; set; }

        /// <summary>
        /// Get o set del Identificador del Ítem de la Propiedad Adicional.
        /// </summary>
        [MessageBodyMember(Order = 2)] 
        public string ItemId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}, PrfId: {1}, GrpId: {2}, ItemId: {3}", UsrId, PrfId, GrpId, ItemId);
        }
    }
}
