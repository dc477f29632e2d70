/*
 * Carries an AtributoModelUpdateResult to event handlers: it is set once in the constructor and
 * exposed read-only.
 */
using System;

namespace Jalrevik.Forms.FrontEnd.Silverlight.Models
{
    public class AtributoModelUpdatedEventArgs : EventArgs
    {
        #region Constructors

        public AtributoModelUpdatedEventArgs(AtributoModelUpdateResult pResult)
        {
            #region Initialize Variable Members

            this._Result = pResult;

            #endregion
        }

        #endregion

        #region Properties

        public AtributoModelUpdateResult Result
        {
            get { return this._Result; }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// Assigned only in the constructor, so it stays fixed for the life of these arguments.
        /// </summary>
        private AtributoModelUpdateResult _Result;

        #endregion
    }
}
