/*
 * Holds one process attribute: its id, initial value text, and localized description and
 * documentation entries.
 */
using System.Collections.Generic;

namespace Jalrevik.Forms.Utils.PbpInterface.Entities
{
    public class JalrevikAttribute
    {
        public string AttrId { get; set; }
        public List<Language> Description { get; set; }
        public string AtrInitialValue { get; set; }
        public List<Language> Documentation { get; set; }
    }
}
