/*
 * Generic repository that runs the SQL the command factory built for T against SQL Server, opening
 * a new connection on each call. GetAll takes the select-all command and maps each row onto a new
 * T by property name. Insert takes the insert command and binds only the property names the
 * factory listed for it. A T outside the factory's entity namespace makes the command lookup throw
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using TalnoTec.Data.Interfaces;
using TalnoTec.Data.SQLServerCommands;
using System.Reflection;

namespace TalnoTec.Data.Repositories
{
    public class BaseOLEDBRepository<T> : IRepository<T>
    {
        public string ConnectionString { get; }

        public BaseOLEDBRepository(string connectionString)
        {
            ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
        }

        public IEnumerable<T> GetAll()
        {
            var command = BaseSQLServerCommandFactory.GetInstance().GetCommandsPerEntity(typeof(T)).FirstOrDefault(c => c.SQLServerCommandType == SQLServerCommandType.SelectAllCommand);
            if (command != null)
            {
                var resultado = new List<T>();
                using (var oSqlConnection = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(command.Command, oSqlConnection);
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Activator.CreateInstance needs T to have a public parameterless
                        // constructor.
                        T obj = (T)Activator.CreateInstance(typeof(T));
                        foreach (var prop in typeof(T).GetProperties())
                        {
                            // Every public property must have a matching column; DBNull values
                            // are set as null.
                            prop.SetValue(obj, reader[prop.Name] == DBNull.Value ? null : reader[prop.Name], null);
                        }
                        resultado.Add(obj);
                    }
                    reader.Close();
                    cmd.Dispose();
                }
                return resultado;
            }
            return null;
        }

        public void Insert(T entidad)
        {
            var command = BaseSQLServerCommandFactory.GetInstance().GetCommandsPerEntity(typeof(T)).FirstOrDefault(c => c.SQLServerCommandType == SQLServerCommandType.InsertCommand);
            if (command != null)
            {
                using (var oSqlConnection = new SqlConnection(ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(command.Command, oSqlConnection);
                    // Binds the properties the factory put in VALUES, so parameter count and
                    // names match the VALUES list.
                    foreach (var prop in command.Parameters.Select(name => typeof(T).GetProperty(name)))
                    {
                        // Null property values are sent as DBNull.Value, because SqlClient treats
                        // a parameter whose value is null as not supplied. For UsrAudit this binds
                        // the seven names from @UsrId to @Deleted; UsrAuditId and AuditDate get no
                        // parameter.
                        cmd.Parameters.AddWithValue($"@{prop.Name}", prop.GetValue(entidad, null) ?? DBNull.Value);
                    }
                    cmd.Connection.Open();
                    // ExecuteNonQuery returns only the affected row count, so the SELECT
                    // SCOPE_IDENTITY() result that the factory appends for identity keys is not
                    // read here.
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
        }
    }
}
