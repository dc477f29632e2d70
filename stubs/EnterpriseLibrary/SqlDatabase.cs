// Stand-in for Microsoft Enterprise Library Data's SqlDatabase
// (Microsoft.Practices.EnterpriseLibrary.Data.Sql): the Database over System.Data.SqlClient, holding only
// the members the suite calls.
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    public class SqlDatabase : Database
    {
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }

        /// <summary>SQL Server parameter names start with '@'.</summary>
        public override string BuildParameterName(string name)
        {
            if (string.IsNullOrEmpty(name) || name[0] == '@') return name;
            return "@" + name;
        }

        /// <summary>A parameter that takes its value from a source column of the rows UpdateDataSet writes.</summary>
        public void AddInParameter(DbCommand command, string name, SqlDbType dbType, string sourceColumn, DataRowVersion sourceVersion)
        {
            SqlParameter parameter = new SqlParameter(BuildParameterName(name), dbType);
            parameter.Direction = ParameterDirection.Input;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            command.Parameters.Add(parameter);
        }

        protected override void DeriveParameters(DbCommand discoveryCommand)
        {
            SqlCommandBuilder.DeriveParameters((SqlCommand)discoveryCommand);
        }
    }
}
