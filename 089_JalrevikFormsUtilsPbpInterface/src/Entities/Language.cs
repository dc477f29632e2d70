/*
 * One localized text entry; Default is true when the source text was '1'.
 */
namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class Language
    {
        public string LanguageId { get; set; }
        public string Description { get; set; }
        public bool Default { get; set; }
    }
}
