namespace BusinessEntities.Common
{
    /// <summary>
    /// Plain holder with no checks; more than one language may be marked Default.
    /// </summary>
    public class LanguageBE
    {
        /// <summary>
        /// Gets or sets the Language Id
        /// </summary>
        public string LanguageId { get; set; }

        /// <summary>
        /// Gets or sets wether the language is the Default one.
        /// </summary>
        public bool Default { get; set; }
    }

}
