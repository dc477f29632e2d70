using System;
using System.Runtime.Serialization;

namespace BusinessLogic.Common.Exceptions
{
    /// <summary>
    /// Generic base exception type.
    /// </summary>
    [Serializable()]
    public abstract class BaseException : Exception, System.Runtime.Serialization.ISerializable
    {
        #region Private members

        private string m_Description;
        /// <summary>
        /// Null when the single-argument constructor is chosen, which the compiler picks for a call
        /// with only a description. Empty when the params overload is called with no details.
        /// </summary>
        private String[] m_Details;

        #endregion
        #region Public properties

        /// <summary>
        /// Gets a text code associated with this exception type.
        /// </summary>
        public abstract string Code { get; }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pszDescription">Description of the exception.</param>
        public BaseException(string pszDescription)
        {
            // The description is kept only in this field and not passed to the base constructor,
            // so Message stays the framework's default text rather than this description.
            m_Description = pszDescription;

        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pszDescription">Description of the exception.</param>
        /// <param name="pDetails">Details of the exception.</param>
        public BaseException(string pszDescription, params string[] pDetails) : this(pszDescription) { m_Details = pDetails; }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets an error message associated with the exception.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }
        /// <summary>
        /// Get Error Details
        /// </summary>
        public String[] Details
        {
            // Returns the stored array itself, so changes made by a caller show up in this
            // exception.
            get { return m_Details; }
            set { m_Details = value; }
        }

        #endregion

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
