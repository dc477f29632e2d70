// Stand-in for the ADO connection COM object (ProgID "ADODB.Connection", Microsoft's msado),
// which does not exist here. It holds only what its callers use, late-bound: the connection string
// the Data Link dialog (stubs/DataLinks) edits (014, 025), and, in the business-rule robot scripts
// 051 writes, Open/Execute/Close on a SQL Server connection string (System.Data.SqlClient).
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ProgId("ADODB.Connection")]
    public class Connection
    {
        public string ConnectionString { get; set; }
        public int CursorLocation { get; set; }
        internal SqlConnection Cnn;

        /// <summary>An OLE DB connection string: its Provider (SQLOLEDB, SQL Server) picks SqlClient, the rest is SqlClient's.</summary>
        public void Open(string pszConnectionString)
        {
            ConnectionString = pszConnectionString;
            var oBuilder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = pszConnectionString };
            oBuilder.Remove("Provider");
            Cnn = new SqlConnection(oBuilder.ConnectionString);
            Cnn.Open();
        }

        /// <summary>Runs the SQL text; a statement without rows gives a closed Recordset, as ADO does.</summary>
        public Recordset Execute(string pszCommandText)
        {
            using (var oCmd = new SqlCommand(pszCommandText, Cnn))
                oCmd.ExecuteNonQuery();
            return new Recordset();
        }

        public void Close()
        {
            Cnn.Close();
        }
    }

    /// <summary>Stand-in for ADODB.Recordset: what Execute gives back (the scripts only release it).</summary>
    public class Recordset
    {
    }
}
