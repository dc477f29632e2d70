using System;

using System.ServiceModel;

using ServiceInterface.TorvaTra.MessageContracts;

namespace ServiceInterface.TorvaTra.ServiceContracts
{
    /// <summary>
    /// Defines the resitricted interface for the TorvaTra Service.
    /// </summary>
    [ServiceContract]
    public interface IRestrictedTorvaTra
    {
        #region Restricted Administrative Services

        /// <summary>
        /// Ends an activity.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to end the activity.</param>
        /// <returns>Generic response object.</returns>
        [OperationContract]
        ActivityEndResponse ActivityEnd(ActivityEndTokenRequest poRequest);

        /// <summary>
        /// Deletes 1 activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to delete the activity.</param>
        [OperationContract]
        InstanceDelOneResponse InstanceDelOne(InstanceDelOneTokenRequest poRequest);

        /// <summary>
        /// Locks or unlocks a record.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to lock or unlock the record.</param>
        [OperationContract]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockTokenRequest poRequest);

        /// <summary>
        /// Changes the state of 1 one activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to changes the state of the activity.</param>
        [OperationContract]
        InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneTokenRequest poRequest);

        /// <summary>
        /// Gets the value of an Attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        [OperationContract]
        AttributeGetValueResponse AttributeGetValue(AttributeGetValueTokenRequest poRequest);

        /// <summary>
        /// Gets the content-type of a file attachment.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the content-type.</param>
        [OperationContract]
        AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeTokenRequest poRequest);

        /// <summary>
        /// Gets the value of an extended attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        [OperationContract]
        AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedTokenRequest poRequest);

        /// <summary>
        /// Cancels an activity.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to cancel the activity.</param>
        /// <returns>Generic response object.</returns>
        [OperationContract]
        ActivityCancelResponse ActivityCancel(ActivityCancelTokenRequest poRequest);
        #endregion Restricted Administrative Services
    }
}
