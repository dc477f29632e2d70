using System;

namespace Jalrevik.DG.Exceptions
{ 
    /// <summary>
    /// This Execption is use when the session has expired in how we process one 
    /// http request
    /// </summary>
    [Serializable]
    public class SessionException : Exception
    {
        /// <summary>
        /// Only a message is accepted, so no inner exception can be attached.
        /// </summary>
        public SessionException(string message) : base(message)
        {
        }
    }
}
