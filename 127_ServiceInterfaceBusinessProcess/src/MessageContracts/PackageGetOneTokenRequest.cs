/*
 * Request message for one package that carries a Token string as a message header and two body
 * members in Order, a nullable Guid SecureTrxID and a long TrxId.
 */
using System;
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.BusinessProcess.MessageContracts
{
    [MessageContract]
    public class PackageGetOneTokenRequest : RequestBase
    {
        #region "Messages Headers"

        /// <summary>
        ///     Token de autenticacion.
        /// </summary>
        [MessageHeader()]
        public string Token { get; set; }
        #endregion

        #region "Messages Body"

        /// <summary>
        ///     ID de transaccion segura.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }

        /// <summary>
        ///     ID de transaccion.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public long TrxId { get; set; }
        #endregion

        #region "RequestBase Members"

        /// <summary>
        /// Returns only the fixed request name and leaves out Token, SecureTrxID and TrxId, unlike
        /// the secure request, whose description includes its TrxId.
        /// </summary>
        public override string GetDescripcion()
        {
            return "PackageGetOneTokenRequest";
        }
        #endregion
    }
}
