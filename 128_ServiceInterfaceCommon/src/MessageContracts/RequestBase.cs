using System.ServiceModel;

namespace ServiceInterface.Common.MessageContracts
{
    /// <summary>
    /// Login and logout messages are excluded because they carry no session yet.
    /// </summary>
    [MessageContract]
    /// <summary>
    /// Clase a heredar por todos los mensajes de entrada de los servicios, excepto
    /// los de login y logout. En ella se recogen los atributos comunes a todos
    /// los mensajes de entrada.
    /// </summary>
    public abstract class RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string UsrId
        { get; set; }

        [MessageBodyMember(Order = 1)]
        public string LanguageId
        { get; set; }

        /// <summary>
        /// Gives each request a text description of itself.
        /// </summary>
        public abstract string GetDescripcion();
    }
}
