/*
 * Holds one activity state row of a process instance, including its lock and due fields and their
 * byte logs.
 */
using System;
using System.Text;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class BprInstSubProActivityBE
    {
        public long InsId;
        public long PngId;
        public long ProId;
        public long ActId;
        public long VersionId;
        public long ISPAState;
        public string UsrId;
        public DateTime ISPADate;
        public long ISPALock;
        public string ISPAUsrIdLock;
        public long ISPADue;
        public byte[] LockLog;
        public byte[] DueLog;
        public string LockLogAsString
        {
            get
            {
                // Only LockLog has a text view. It decodes as UTF-16 and reads as an empty string
                // when null, while DueLog stays as raw bytes.
                if (this.LockLog != null)
                {
                    return Encoding.Unicode.GetString(this.LockLog);
                }
                return "";
            }
        }
    }
}
