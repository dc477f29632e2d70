using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient {
    /// <summary>
    /// This class manages connection to the SQL Server database.
    /// </summary>
    [System.ComponentModel.DataObject]
    [CLSCompliant(true)]
    public class SqlBprPackageRepositoryProvider : SqlBprPackageRepositoryProviderBase {
        /// <summary>
        /// Initializes a new instance of the SqlBprPackageRepositoryProvider class using the specified
        /// connection string, option to use Stored Procedure and database engine provider.
        /// </summary>
        /// <param name="connectionString">The database connection string from the configuration file
        /// in which the SQL queries will be executed.</param>
        /// <param name="useStoredProcedure">Value indicating whether queries will be
        /// performed via Stored Procedures (true) or inline queries (false).</param>
        /// <param name="providerInvariantName">The database engine provider invariant name.</param>
        public SqlBprPackageRepositoryProvider(string connectionString,
            bool useStoredProcedure, String providerInvariantName)
            : base(connectionString, useStoredProcedure, providerInvariantName) {
        }
    }
}
