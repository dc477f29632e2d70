using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    /// <summary>
    /// Defines the <see cref="AddPropDefGetOneRequest" />
    /// </summary>
    [MessageContract]
    public class AddPropDefGetOneRequest : AuthenticatedRequestBase
    {
        /// <summary>
        /// Get o set del Identificador de Grupo de Propiedad Adicional.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public string GroupId { get; set; }

        /// <summary>
        /// Get o set del Identificador del Elemento de la Propiedad Adicional.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string ItemId { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}, GroupId: {1}, ItemId: {2}", UsrId, GroupId, ItemId);
        }
    }
}
