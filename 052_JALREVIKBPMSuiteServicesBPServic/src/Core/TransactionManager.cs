/*
 * Lets several provider commands share one database transaction. A TransactionManager wraps an
 * Enterprise Library Database. Between BeginTransaction and Commit or Rollback, it owns an open
 * connection and its transaction. The Utility methods check IsOpen and either enlist a command in
 * that transaction or run it on the database alone. Disposing a manager that is still open rolls
 * it back.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data
{
    /// <summary>
    /// A database transaction that several provider calls share.
    /// </summary>
    public class TransactionManager : IDisposable
    {
        private readonly Database _database;
        private DbConnection _connection;
        private DbTransaction _transaction;

        public TransactionManager(Database database)
        {
            // A null database is refused here, so the Database property is never null afterwards.
            if (database == null)
                throw new ArgumentNullException("database");
            _database = database;
        }

        public TransactionManager(string connectionString)
            : this(new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(connectionString)) { }

        public Database Database { get { return _database; } }

        /// <summary> Whether a transaction was begun and not yet committed or rolled back. </summary>
        public bool IsOpen { get { return _transaction != null; } }

        public DbTransaction TransactionObject { get { return _transaction; } }

        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            if (IsOpen)
                throw new InvalidOperationException("Transaction already open.");
            // Each begin opens a fresh connection; only one transaction may be open per manager at
            // a time.
            _connection = _database.CreateConnection();
            _connection.Open();
            _transaction = _connection.BeginTransaction(isolationLevel);
        }

        public void Commit()
        {
            if (!IsOpen)
                throw new InvalidOperationException("Transaction not open.");
            _transaction.Commit();
            // Commit and Rollback both release and clear the transaction and connection, so the
            // same manager can begin again afterwards.
            Close();
        }

        public void Rollback()
        {
            if (!IsOpen)
                throw new InvalidOperationException("Transaction not open.");
            _transaction.Rollback();
            Close();
        }

        /// <summary>
        /// Called only after IsOpen was checked, so both fields are set here.
        /// </summary>
        private void Close()
        {
            _transaction.Dispose();
            _transaction = null;
            _connection.Close();
            _connection = null;
        }

        public void Dispose()
        {
            // Only an uncommitted transaction is rolled back; after Commit or Rollback, Dispose
            // does nothing.
            if (IsOpen)
                Rollback();
        }
    }

    /// <summary>
    /// Runs provider commands on a database or inside a transaction.
    /// </summary>
    public static class Utility
    {
        public static IDataReader ExecuteReader(Database database, DbCommand command)
        {
            return database.ExecuteReader(command);
        }

        public static IDataReader ExecuteReader(TransactionManager transactionManager, DbCommand command)
        {
            // Without an open transaction the command runs on its own against the manager's
            // database, so a manager that was never begun still works but gives no atomicity.
            return transactionManager.IsOpen
                ? transactionManager.Database.ExecuteReader(command, transactionManager.TransactionObject)
                : transactionManager.Database.ExecuteReader(command);
        }

        public static int ExecuteNonQuery(Database database, DbCommand command)
        {
            return database.ExecuteNonQuery(command);
        }

        public static int ExecuteNonQuery(TransactionManager transactionManager, DbCommand command)
        {
            return transactionManager.IsOpen
                ? transactionManager.Database.ExecuteNonQuery(command, transactionManager.TransactionObject)
                : transactionManager.Database.ExecuteNonQuery(command);
        }

        public static object ExecuteScalar(Database database, DbCommand command)
        {
            return database.ExecuteScalar(command);
        }

        public static object ExecuteScalar(TransactionManager transactionManager, DbCommand command)
        {
            return transactionManager.IsOpen
                ? transactionManager.Database.ExecuteScalar(command, transactionManager.TransactionObject)
                : transactionManager.Database.ExecuteScalar(command);
        }
    }
}
