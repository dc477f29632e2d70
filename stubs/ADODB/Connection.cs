// Stand-in for the ADO connection COM object (ProgID "ADODB.Connection", Microsoft's msado),
// which does not exist here. It holds only what 014 and 025 call on it, late-bound: the
// connection string the Data Link dialog (stubs/DataLinks) edits.
using System.Runtime.InteropServices;

namespace ADODB
{
    [ProgId("ADODB.Connection")]
    public class Connection
    {
        public string ConnectionString { get; set; }
    }
}
