/*
 * Request message that asks for one package by a Guid transaction id sent in the message body; it
 * extends RequestBase.
 */
using System;
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.BusinessProcess.MessageContracts
{
    [MessageContract]
    public class PackageGetOneSecureRequest : RequestBase
    {
        #region "Messages Body"

        /// <summary>
        ///     ID de transaccion.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public Guid TrxId { get; set; }

        #endregion

        /// <summary>
        /// Builds the description by putting the Guid, in its default hyphenated text form, after
        /// the fixed request name.
        /// </summary>
        public override string GetDescripcion()
        {
            return string.Format("PackageGetOneSecureRequest - TrxId: {0}", TrxId);
        }
    }
}
