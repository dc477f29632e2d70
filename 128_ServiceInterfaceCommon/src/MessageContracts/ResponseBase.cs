using System.ServiceModel;

namespace ServiceInterface.Common.MessageContracts
{
    /// <summary>
    /// Clase a heredar por todos los mensajes de salida de los servicios.
    /// </summary>
    [MessageContract]
    public abstract class ResponseBase
    {
        /// <summary>
        /// Gives each response a text description of itself.
        /// </summary>
        public abstract string GetDescripcion();
    }
}
