using System;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    /// <summary>
    /// This is used to indicate when the Value of a BaseItem object
    /// has an issue being set
    /// </summary>
    public class ExceptionEventArgs : EventArgs {
        /// <summary>
        /// Exception Event Arguments
        /// </summary>
        /// <param name="eventException"></param>
        public ExceptionEventArgs(Exception eventException) {
            // Stores the exception that was raised while a BaseItem value was being set.
            EventException = eventException;
        }
        /// <summary>
        /// Exception of the event
        /// </summary>
        public Exception EventException { get; set; }
    }
}
