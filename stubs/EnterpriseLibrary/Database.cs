// Stand-in for Microsoft Enterprise Library Data's Database, GenericDatabase and UpdateBehavior
// (Microsoft.Practices.EnterpriseLibrary.Data): a small replacement over ADO.NET (System.Data.Common),
// holding only the members the suite calls.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>How UpdateDataSet goes on after a row fails.</summary>
    public enum UpdateBehavior
    {
        /// <summary>Stop at the first failing row.</summary>
        Standard,
        /// <summary>Go on with the other rows.</summary>
        Continue,
        /// <summary>All rows in one transaction.</summary>
        Transactional
    }

    /// <summary>
    /// A database reached through one connection string and a provider factory. Each Execute call
    /// opens its own connection (a reader closes it when it is closed), unless a transaction is given.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            if (string.IsNullOrEmpty(connectionString)) throw new ArgumentException("connectionString");
            if (dbProviderFactory == null) throw new ArgumentNullException("dbProviderFactory");
            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public string ConnectionString { get { return connectionString; } }

        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        #region Commands and parameters

        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CommandOf(CommandType.StoredProcedure, storedProcedureName);
        }

        /// <summary>
        /// A stored procedure command whose parameters are discovered from the database and given the
        /// values in their order (the return value parameter is skipped); the counts must agree.
        /// </summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName, params object[] parameterValues)
        {
            // There is no parameter cache: each call with values opens a connection and discovers
            // the procedure's parameters again, while Enterprise Library keeps the discovered
            // parameters in a cache and reuses them.
            DbCommand command = GetStoredProcCommand(storedProcedureName);
            if (parameterValues == null || parameterValues.Length == 0) return command;
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                DeriveParameters(command);
                command.Connection = null;
            }
            int i = 0;
            foreach (DbParameter parameter in command.Parameters)
            {
                if (parameter.Direction == ParameterDirection.ReturnValue) continue;
                if (i++ < parameterValues.Length) parameter.Value = parameterValues[i - 1] ?? DBNull.Value;
            }
            if (i != parameterValues.Length)
                throw new InvalidOperationException("The number of parameters does not match number of values for stored procedure " + storedProcedureName + ".");
            return command;
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CommandOf(CommandType.Text, query);
        }

        /// <summary>Fills the command's parameters from the stored procedure's definition.</summary>
        protected abstract void DeriveParameters(DbCommand discoveryCommand);

        /// <summary>The parameter name as the provider writes it (SqlDatabase: with '@').</summary>
        public virtual string BuildParameterName(string name)
        {
            return name;
        }

        public virtual void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction,
            bool nullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = dbProviderFactory.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.IsNullable = nullable;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? DBNull.Value;
            if (precision != 0 || scale != 0)
            {
                IDbDataParameter p = parameter;
                p.Precision = precision;
                p.Scale = scale;
            }
            command.Parameters.Add(parameter);
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            AddParameter(command, name, dbType, 0, direction, false, 0, 0, sourceColumn, sourceVersion, value);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, string.Empty, DataRowVersion.Default, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, true, 0, 0, string.Empty, DataRowVersion.Default, DBNull.Value);
        }

        public void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            command.Parameters[BuildParameterName(parameterName)].Value = value ?? DBNull.Value;
        }

        public object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[BuildParameterName(name)].Value;
        }

        #endregion

        #region Execute

        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = CreateConnection();
            try
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public virtual IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            Enlist(command, transaction);
            return command.ExecuteReader();
        }

        public IDataReader ExecuteReader(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteReader(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public IDataReader ExecuteReader(CommandType commandType, string commandText)
        {
            return ExecuteReader(CommandOf(commandType, commandText));
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteNonQuery();
            }
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            Enlist(command, transaction);
            return command.ExecuteNonQuery();
        }

        public int ExecuteNonQuery(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteNonQuery(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return command.ExecuteScalar();
            }
        }

        public virtual object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            Enlist(command, transaction);
            return command.ExecuteScalar();
        }

        public object ExecuteScalar(CommandType commandType, string commandText)
        {
            return ExecuteScalar(CommandOf(commandType, commandText));
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                command.Connection = connection;
                return Fill(command);
            }
        }

        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            return ExecuteDataSet(GetStoredProcCommand(storedProcedureName, parameterValues));
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            return ExecuteDataSet(CommandOf(commandType, commandText));
        }

        /// <summary>
        /// Writes the added, changed and deleted rows of one table of the data set through the three
        /// commands, whose parameters take their values from the rows' source columns. Returns the
        /// number of rows written.
        /// </summary>
        public int UpdateDataSet(DataSet dataSet, string tableName, DbCommand insertCommand, DbCommand updateCommand,
            DbCommand deleteCommand, UpdateBehavior updateBehavior)
        {
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                DbTransaction transaction = updateBehavior == UpdateBehavior.Transactional ? connection.BeginTransaction() : null;
                try
                {
                    using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
                    {
                        foreach (DbCommand command in new[] { insertCommand, updateCommand, deleteCommand })
                        {
                            if (command == null) continue;
                            command.Connection = connection;
                            command.Transaction = transaction;
                        }
                        adapter.InsertCommand = insertCommand;
                        adapter.UpdateCommand = updateCommand;
                        adapter.DeleteCommand = deleteCommand;
                        adapter.ContinueUpdateOnError = updateBehavior == UpdateBehavior.Continue;
                        int rows = adapter.Update(dataSet.Tables[tableName]);
                        if (transaction != null) transaction.Commit();
                        return rows;
                    }
                }
                catch
                {
                    if (transaction != null) transaction.Rollback();
                    throw;
                }
            }
        }

        #endregion

        private DbCommand CommandOf(CommandType commandType, string commandText)
        {
            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }

        private static void Enlist(DbCommand command, DbTransaction transaction)
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
        }

        private DataSet Fill(DbCommand command)
        {
            DataSet dataSet = new DataSet();
            using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
            {
                adapter.SelectCommand = command;
                adapter.Fill(dataSet);
            }
            return dataSet;
        }
    }

    /// <summary>A database of any ADO.NET provider, given by its factory.</summary>
    public class GenericDatabase : Database
    {
        public GenericDatabase(string connectionString, DbProviderFactory dbProviderFactory)
            : base(connectionString, dbProviderFactory)
        {
        }

        /// <summary>The suite gives a GenericDatabase's procedures their parameters by name only.</summary>
        protected override void DeriveParameters(DbCommand discoveryCommand)
        {
            throw new NotSupportedException("The provider cannot discover parameters.");
        }
    }
}
