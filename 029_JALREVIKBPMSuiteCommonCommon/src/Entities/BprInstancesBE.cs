/*
 * Holds one process instance row with its parent and state fields; InsOrigin and InsStateLog are
 * kept as raw bytes with no decoding helper.
 */
using System;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprInstancesBE
    {
        public int InsId;
        public int PngInsId;
        public int PngId;
        public int ProId;
        public int VersionId;
        public DateTime InsDate;
        public byte[] InsOrigin;
        public int PngInsIdMonoInst;
        public int InsIdParent;
        public int InsState;
        public byte[] InsStateLog;
    }
}
