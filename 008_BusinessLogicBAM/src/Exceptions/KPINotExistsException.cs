using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BAM.Exceptions
{
    /// <summary>
    /// KPI no existe
    /// </summary>
    public class KPINotExistsException : BaseException
    {
        /// <parm name="pszDescription">General description that summarizes the nature of the Exception raised, even though its not customized this attribute shall be set and calls the description of the corresponding string dictionary key </parm>
        public KPINotExistsException(string pszDescription)
            : base(pszDescription)
        { }

        /// <summary>
        /// Returns an unique identifier for each type of exception
        /// </summary>
        public override string Code
        {
            // Fixed code identifying this exception type, shared by every instance whatever its
            // description.
            get
            {
                // Matches the resource key used for this exception's message in GetOneKPI.
                return "KPINotExists";
            }
        }
    }
}
