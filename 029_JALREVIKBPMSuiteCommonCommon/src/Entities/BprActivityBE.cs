/*
 * Holds one activity row whose definition is kept as raw bytes and decoded as UTF-16 text on each
 * read of ActDefinitionAsString.
 */
using System.Text;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprActivityBE
    {
        public int PngId;
        public int ProId;
        public int ActId;
        public int VersionId;
        public string ActDescription;
        public byte[] ActDefinition;
        public string ActDefinitionAsString
        {
            get
            {
                // A null definition reads as an empty string, not null.
                if (this.ActDefinition != null)
                {
                    return Encoding.Unicode.GetString(this.ActDefinition);
                }
                return "";
            }
        }

        public int NetId;
        public int EndType;
    }

}
