/*
 * Defines an exception that signals an invalid activity and carries either a resource-provided
 * default message or a caller-supplied one.
 */
using System;
namespace JALREVIK.BPMSuite.Services.BPService.Components.Exceptions
{
    public class InvalidActivityException : Exception
    {
        #region Constructors

        /// <summary>
        /// The parameterless form takes its message from the IDS_INVALIDACTIVITY resource string.
        /// </summary>
        public InvalidActivityException() : base(Properties.Resources.IDS_INVALIDACTIVITY) { }
        public InvalidActivityException(string message) : base(message) { }

        #endregion
    }
}
