// Stand-in for the ADO command COM object (ProgID "ADODB.Command", Microsoft's msado): what the
// business-rule robot scripts 051 writes use, late-bound: a stored procedure (CommandType 4) on an open
// Connection, its parameters set by name (cmd.Parameters("@p") = value), Execute.
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ADODB
{
    [ProgId("ADODB.Command")]
    public class Command
    {
        public Connection ActiveConnection { get; set; }
        public int CommandType { get; set; }
        public string CommandText { get; set; }
        public Parameters Parameters { get; } = new Parameters();

        public void Execute()
        {
            using (var oCmd = new SqlCommand(CommandText, ActiveConnection.Cnn))
            {
                oCmd.CommandType = CommandType == 4 ? System.Data.CommandType.StoredProcedure : System.Data.CommandType.Text;
                foreach (Parameter oParameter in Parameters.Items.Values)
                    oCmd.Parameters.AddWithValue(oParameter.Name, oParameter.Value ?? System.DBNull.Value);
                oCmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>A command's parameters by name (ADO derives them from the procedure; here each named one is kept).
    /// The indexer is the default member Item.</summary>
    public class Parameters
    {
        internal readonly Dictionary<string, Parameter> Items = new Dictionary<string, Parameter>(System.StringComparer.OrdinalIgnoreCase);

        public Parameter this[string pszName]
        {
            get
            {
                Parameter oParameter;
                if (!Items.TryGetValue(pszName, out oParameter))
                    Items[pszName] = oParameter = new Parameter { Name = pszName };
                return oParameter;
            }
        }
    }

    [DefaultMember("Value")]
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
