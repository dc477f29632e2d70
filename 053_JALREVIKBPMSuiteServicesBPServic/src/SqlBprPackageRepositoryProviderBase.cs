#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using System.Data.Common;
using System.Xml.Serialization;

#endregion


namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the intermediate base class for the Sql nested provider.
	/// You can customize the behavior by overriding the virtual methods or by
	/// adding new methods in the partial BprPackageRepositoryProviderBase class.
	/// </summary>		
	public abstract class SqlBprPackageRepositoryProviderBase : BprPackageRepositoryProviderBase
	{
        private string _connectionString;

        private bool _useStoredProcedure;

        private string _providerInvariantName;

		#region Constructors
		
		/// <summary>
		/// Creates a new <see cref="SqlBprPackageRepositoryProviderBase"/> instance.
		/// </summary>
		public SqlBprPackageRepositoryProviderBase() : base()
		{
		}

        /// <summary>
        /// The parameterless constructor leaves the three fields at null, false and null, and the
        /// properties below can set them later.
        /// </summary>
        public SqlBprPackageRepositoryProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
        {
            _connectionString = connectionString;
            _useStoredProcedure = useStoredProcedure;
            _providerInvariantName = providerInvariantName;
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public bool UseStoredProcedure
        {
            get { return _useStoredProcedure; }
            set { _useStoredProcedure = value; }
        }

        public string ProviderInvariantName
        {
            get { return _providerInvariantName; }
            set { _providerInvariantName = value; }
        }

		#endregion
		
		
		#region Delete Methods

		/// <summary>
		/// Deletes a row from the DataSource.
        /// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
		/// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="trxId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, int trxId)
		{
			
			DbCommand cmd = null;
		
			int results = 0;
			// A new SqlDatabase is built from the current field on every call, so a change to
			// ConnectionString affects all later calls.
			Database database = new SqlDatabase(_connectionString);
			cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Delete", _useStoredProcedure);
			database.AddInParameter(cmd, "@TrxId", DbType.Int32, trxId);
			this.OnDataRequesting(new CommandEventArgs(cmd, "Delete"));

            if (transactionManager != null)
            {
                results = Utility.ExecuteNonQuery(transactionManager, cmd);
            }
            else
            {
                results = Utility.ExecuteNonQuery(database, cmd);
            }
            
			// Tracking for this key stops even when no row was deleted.
			if (DataRepository.Provider.EnableEntityTracking)
            {
                EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprPackageRepository), trxId));
            }
			this.OnDataRequested(new CommandEventArgs(cmd, "Delete"));

			if (results == 0)
				return false;
			
			cmd = null;
		
			// Zero rows already returned false above. Convert.ToBoolean is true for any nonzero
			// count, so a negative count such as -1 also reports success.
			if (Convert.ToBoolean(results))
				return true;
			else
				return false;
		}
		
		#endregion Delete Code	
			
		#region Find Methods

        /// <summary>
        /// Gets a <see cref="TList&lt;BprPackageRepository&gt;"/> object from the DataSource.
        /// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
        /// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
        /// <param name="whereClause">In SqlClient, specify an SQL WHERE clause here, or a snippet of an ADO.NET filter
        /// for other providers, including the 'WHERE' keyword.
        /// You can include the word 'WHERE' in this parameter because it is ignored. However, using a WHERE clause
        /// helps reduce the length of your method call.</param>
        /// <param name="start"><see cref="System.Int32"/> Index of the first item to return. Set to 0 to start from the beginning.</param>
        /// <param name="pageLength">The number of items to return.</param>
        /// <param name="count">Number of rows found.  You can pass 0 or AbstractEntity.DefaultCount if you don't want this value back.</param>
        /// <returns>Returns a typed collection of BprPackageRepository objects.</returns>
		public override TList<BprPackageRepository> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
		    	// Assigned first so the out parameter has a value on the early empty return and
		    	// when no count result set follows.
		    	count = -1;		
		    	// check for SearchUsingOR parameter
            		bool searchUsingOR = false;
            
            		// The match is case-sensitive and needs spaces on both sides, so only an
            		// uppercase " OR " sets the flag. A null whereClause throws
            		// NullReferenceException here.
            		if (whereClause.IndexOf(" OR ") > 0)
            		{
                		searchUsingOR = true;
            		}

			// sql injection check
			if (whereClause.IndexOf(";") > -1)
		    	{
			    	// A ';' anywhere, even inside a quoted value, returns an empty list without
			    	// touching the database, and count stays -1.
			    	return new TList<BprPackageRepository>();
		    	}
		    	
		    	DbCommand cmd = null;
			Database database = new SqlDatabase(_connectionString);
			cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Find", _useStoredProcedure);
			database.AddInParameter(cmd, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
// Every filter parameter starts as DBNull, and only the columns named in the clause get a value
// below.
database.AddInParameter(cmd, "@TrxId", DbType.Int32, System.DBNull.Value);
database.AddInParameter(cmd, "@InstDefinition", DbType.Binary, System.DBNull.Value);
database.AddInParameter(cmd, "@TrxDate", DbType.DateTime, System.DBNull.Value);

                // Add support for Single quoted strings as Whre clause parameters
                whereClause = whereClause.Replace(" AND ", "|");
                // Both operators become '|' so the clause splits into one part per condition, and
                // a '|' inside a quoted value splits it as well. The single @SearchUsingOR flag
                // covers every part, so a clause mixing AND and OR is sent with the flag set.
                whereClause = whereClause.Replace(" OR ", "|");
                // Lowercasing lets the column prefixes below match in any case, but quoted values
                // are lowercased too before they reach the parameters.
                string[] whereClauseParts = whereClause.ToLower().Split('|');
                char[] equalitySplitChar = "=".ToCharArray();
                char[] sgStringDelimiter = "'".ToCharArray();

                foreach (string whereClausePart in whereClauseParts)
                {
                    if ((whereClausePart.Trim().StartsWith("trxid " ) || whereClausePart.Trim().StartsWith("trxid=" )))
                    {
                        // Example: "TrxId = '42'" is lowercased to "trxid = '42'"; removing the 5
                        // characters of "trxid", trimming spaces, the leading '=' and the single
                        // quotes leaves "42". Only '=' is stripped, and the value is set as a
                        // string on a parameter declared Int32.
                        database.SetParameterValue(cmd, "@TrxId", whereClausePart.Trim().Remove(0,5).Trim().TrimStart(equalitySplitChar).Trim().Trim(sgStringDelimiter));
                    }
                    else if ((whereClausePart.Trim().StartsWith("instdefinition " ) || whereClausePart.Trim().StartsWith("instdefinition=" )))
                    {
                        // 14 is the length of "instdefinition". The same trimming applies, and the
                        // resulting string is set on a Binary parameter.
                        database.SetParameterValue(cmd, "@InstDefinition", whereClausePart.Trim().Remove(0,14).Trim().TrimStart(equalitySplitChar).Trim().Trim(sgStringDelimiter));
                    }
                    else if ((whereClausePart.Trim().StartsWith("trxdate " ) || whereClausePart.Trim().StartsWith("trxdate=" )))
                    {
                        // 7 is the length of "trxdate". The resulting string is set on a DateTime
                        // parameter.
                        database.SetParameterValue(cmd, "@TrxDate", whereClausePart.Trim().Remove(0,7).Trim().TrimStart(equalitySplitChar).Trim().Trim(sgStringDelimiter));
                    }
                    else
                    {
                        // Any other column ends the call here, before the command runs. So does an
                        // empty whereClause, because splitting it yields one empty part.
                        throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + whereClausePart);
                    }
                }
			
			IDataReader reader = null;
			TList<BprPackageRepository> rows = new TList<BprPackageRepository>();

			try
			{
				this.OnDataRequesting(new CommandEventArgs(cmd, "Find", rows));

                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }
				
				// Following function reads the DataReader and Fills the TList
				// Also takes care of Paging
				BprPackageRepositoryProviderBaseCore.Fill(reader, rows, start, pageLength);
				// check if there are more records
				if (reader.NextResult() && reader.Read())
				{
					// The total comes from an optional second result set. Without it, count stays
					// -1.
					count = reader.GetInt32(0);
				}

				this.OnDataRequested(new CommandEventArgs(cmd, "Find", rows));
			}
			finally
			{
				// Closing in finally releases the reader even when Fill or the count read throws.
				if (reader != null) reader.Close();
				
				cmd = null;
			}
			
			return rows;
		}
	
        /// <summary>
        /// Gets a <see cref="TList&lt;BprPackageRepository&gt;"/> object from the DataSource.
        /// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
        /// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
        /// <param name="parameters"> A Collection of <see cref="SqlFilterParameter"/> objects.</param> 
        /// <param name="orderBy">In a SqlClient, specify a column name to sort on and indicate whether
        /// to sort results in ascending or descending order, or an ADO.NET sort expression for other providers.</param>
        /// <param name="start"><see cref="Int32"/> Index of the first item to return.  Set to 0 to start from the beginning.</param>
        /// <param name="pageLength">The number of items to return.</param>
        /// <param name="count">Number of available items if you intend to iterate through several pages.</param>
        /// <returns>Returns a typed collection of BprPackageRepository objects.</returns>
        /// <remarks>
        /// 	<code>
        ///     SqlFilterParameterCollection filters = new SqlFilterParameterCollection();
        ///     filters.Add(new SqlFilterParameter(BprPackageRepositoryColumn.Id, 0));
        ///     TList&lt;BprPackageRepository&gt; BprPackageRepositorys = DataRepository.BprPackageRepositoryProvider.Find(filters, "", 0, int.MaxValue, out totalCount);
        ///     </code>
        ///	</remarks>
        /// 	
		public override TList<BprPackageRepository> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
            // Get Parameters
            SqlFilterParameterCollection sqlParams = null;

            // A null collection means no filters, and the command is still built and run.
            if (parameters == null)
            {
                sqlParams = new SqlFilterParameterCollection();
            }
            else
            {
                // Create Typed 
                sqlParams = parameters.GetParameters();
            }

            Database database = new SqlDatabase(_connectionString);
            DbCommand cmd = StoredProcedureProvider.
                                GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Find_Dynamic", typeof(BprPackageRepositoryColumn), sqlParams, orderBy, start, pageLength);

            foreach (SqlFilterParameter sqlParam in sqlParams)
            {
                // Each filter becomes a named parameter with its own DbType, added after the
                // command was built from the same collection.
                database.AddInParameter(cmd, sqlParam.Name, sqlParam.DbType, sqlParam.GetValue());
            }
            

            TList<BprPackageRepository> rows = new TList<BprPackageRepository>();

            IDataReader reader = null;

            try
            {
                this.OnDataRequesting(new CommandEventArgs(cmd, "Find", rows));

                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }

                // Following function reads the DataReader and Fills the TList
                // Also takes care of Paging
                BprPackageRepositoryProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
                // Paging was handed to the command builder, so Fill loads every returned row.
                // count is the number of loaded rows unless a second result set supplies the
                // total.
                count = rows.Count;

                // check if there are more records
                if (reader.NextResult() && reader.Read())
                {
                    count = reader.GetInt32(0);
                }

                this.OnDataRequested(new CommandEventArgs(cmd, "Find", rows));
            }
            finally
            {
                if (reader != null) reader.Close();
                cmd = null;
            }

            return rows;
		}
		
		#endregion	
		
		#region Get By Index Methods
		
		#region GetAll

        /// <summary>
        /// 	Gets All rows from the DataSource.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks>
		/// Operators must be capitalized (OR, AND)
		/// Strings delimited with <c>'</c>
		/// <code>
		/// WhereParameter Examples:
		/// BookId = 7 AND CategoryId = 12
		/// FirstName = 'John' AND LastName = 'Smith'
		/// CreatedDate >= '1/1/2005'
		/// 
		/// OrderBy Examples:
		/// UnitPrice DESC
		/// CategoryId ASC, ProductName ASC
		/// </code>
		/// </remarks>
		/// <returns>Returns a typed collection of BprPackageRepository objects.</returns>
		public override TList<BprPackageRepository> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Get_List", _useStoredProcedure);
			IDataReader reader = null;
		
			TList<BprPackageRepository> rows = new TList<BprPackageRepository>();
		
			try
			{
				this.OnDataRequesting(new CommandEventArgs(cmd, "GetAll", rows));
                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }
                BprPackageRepositoryProviderBaseCore.Fill(reader, rows, start, pageLength);

				//Get out parameters
				count = -1;
				// check if there are more records
				if (reader.NextResult() && reader.Read())
				{
					// Without a second result set, the total stays -1.
					count = reader.GetInt32(0);
				}
				
				this.OnDataRequested(new CommandEventArgs(cmd, "GetAll", rows));
			}
			finally
			{
				if (reader != null)	reader.Close();
				cmd = null;
			}
			
			return rows;
		}
		
		#endregion

		#region GetPaged

        /// <summary>
        /// Gets rows from the datasource based on the WHERE clause.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
        /// <param name="whereClause">Contains the WHERE clause for use in a dynamic SELECT command. May be string.Empty or null if not needed.</param>
        /// <param name="orderBy">Specifies the sort criteria for the rows in the DataSource. May be string.Empty or null if no sorting needed.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <returns>A <see cref="TList&lt;BprPackageRepository&gt;"/> class.</returns>
		public override TList<BprPackageRepository> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_GetPaged", _useStoredProcedure);
			if(cmd.CommandType == CommandType.Text && cmd.CommandText != null)
			{
				// For text commands every occurrence of SqlUtil.PAGE_INDEX gets the same
				// 8-character suffix: the first 8 of the 32 hex digits of a new GUID in "N"
				// format. The name is consistent within this command and differs between calls.
				cmd.CommandText = cmd.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			}
			database.AddInParameter(cmd, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(cmd, "@OrderBy", DbType.String, orderBy);
			database.AddInParameter(cmd, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(cmd, "@PageSize", DbType.Int32, pageLength);
			IDataReader reader = null;
		
			TList<BprPackageRepository> rows = new TList<BprPackageRepository>();
		
			try
			{
				this.OnDataRequesting(new CommandEventArgs(cmd, "GetPaged", rows));
                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }
                
				// Paging is passed to the command as @PageIndex and @PageSize, so every returned
				// row is loaded here. count falls back to the loaded row count unless a second
				// result set supplies a total.
				BprPackageRepositoryProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
			
                // get row count
                count = rows.Count;
                
				// advance to the next result for OUT parameters
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				this.OnDataRequested(new CommandEventArgs(cmd, "GetPaged", rows));
			}
            catch (Exception)
			{
                throw;
			}
			finally
			{
				if (reader != null) reader.Close();
				cmd = null;
			}
			
			return rows;
		}
			
		#endregion
		
		#region GetByTrxId

        /// <summary>
        /// 	Gets rows from the DataSource based on the WHERE clause.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="trxId"> Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks>
		/// Operators must be capitalized (OR, AND)
		/// Strings delimited with <c>'</c>
		/// <code>
		/// WhereParameter Examples:
		/// BookId = 7 AND CategoryId = 12
		/// FirstName = 'John' AND LastName = 'Smith'
		/// CreatedDate >= '1/1/2005'
		/// 
		/// OrderBy Examples:
		/// UnitPrice DESC
		/// CategoryId ASC, ProductName ASC
		/// </code>
		/// </remarks>
		/// <returns>A <see cref="BprPackageRepository"/> class.</returns>
		public override BprPackageRepository GetByTrxId(TransactionManager transactionManager, int trxId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_GetByTrxId", _useStoredProcedure);
			database.AddInParameter(cmd, "@TrxId", DbType.Int32, trxId);
			IDataReader reader = null;
		
			TList<BprPackageRepository> rows = new TList<BprPackageRepository>();
		
			try
			{
				this.OnDataRequesting(new CommandEventArgs(cmd, "GetByTrxId", rows));
                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }
                BprPackageRepositoryProviderBaseCore.Fill(reader, rows, start, pageLength);
				
				//Get out parameters
				count = -1;
				// check if there are more records
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				this.OnDataRequested(new CommandEventArgs(cmd, "GetByTrxId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				cmd = null;
			}
			
			// Zero rows give null and more than one row throws, so callers get at most one entity.
			if (rows.Count == 1)
			{
				return rows[0];
			}
			else if (rows.Count == 0)
			{
				return null;
			}
			else
			{
                throw new DataException("Cannot find the unique instance of the class.");
			}
		}
		#endregion
		
		#region GetByTrxId 2
        /// <summary>
        /// 	Gets rows from the DataSource based on the WHERE clause.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="trxId"> Primary Key.</param>
		/// <param name="pszConnectionString">ConnectionString, if not empty will be used instead of base ConnectionString</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks>
		/// Operators must be capitalized (OR, AND)
		/// Strings delimited with <c>'</c>
		/// <code>
		/// WhereParameter Examples:
		/// BookId = 7 AND CategoryId = 12
		/// FirstName = 'John' AND LastName = 'Smith'
		/// CreatedDate >= '1/1/2005'
		/// 
		/// OrderBy Examples:
		/// UnitPrice DESC
		/// CategoryId ASC, ProductName ASC
		/// </code>
		/// </remarks>
		/// <returns>A <see cref="BprPackageRepository"/> class.</returns>
		public override BprPackageRepository GetByTrxId(TransactionManager transactionManager, int trxId, string pszConnectionString, int start, int pageLength, out int count)
		{
		    // A null string throws here. A blank or whitespace-only string falls back to the
		    // instance connection string, and anything else is used trimmed.
		    if (pszConnectionString.Trim() == string.Empty)
		    {
		        pszConnectionString = _connectionString;
		    }
		    else
		    {
		        pszConnectionString = pszConnectionString.Trim();
		    }
		    Database database = new SqlDatabase(pszConnectionString);
			DbCommand cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_GetByTrxId", _useStoredProcedure);
			database.AddInParameter(cmd, "@TrxId", DbType.Int32, trxId);
			IDataReader reader = null;
			
			TList<BprPackageRepository> rows = new TList<BprPackageRepository>();
		
			try
			{
				this.OnDataRequesting(new CommandEventArgs(cmd, "GetByTrxId", rows));
                if (transactionManager != null)
                {
                    reader = Utility.ExecuteReader(transactionManager, cmd);
                }
                else
                {
                    reader = Utility.ExecuteReader(database, cmd);
                }
				BprPackageRepositoryProviderBaseCore.Fill(reader, rows, start, pageLength);
				
				//Get out parameters
				count = -1;
				// check if there are more records
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				this.OnDataRequested(new CommandEventArgs(cmd, "GetByTrxId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				cmd = null;
			}
			
			// Same rule as the other overload: null when nothing is found, DataException when more
			// than one row comes back.
			if (rows.Count == 1)
			{
				return rows[0];
			}
			else if (rows.Count == 0)
			{
				return null;
			}
			else
			{
                throw new DataException("Cannot find the unique instance of the class.");
			}
		}
			
		#endregion
		#endregion
		
	    	#region BulkInsert

        /// <summary>
        /// Inserts a collection of BprPackageRepository objects in a single transaction.
        /// Uses the <see cref="SqlBulkCopy"/> class.
        /// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
        /// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
        /// <param name="entities">A collection of BprPackageRepository objects.</param>
        public override void BulkInsert(TransactionManager transactionManager, TList<BprPackageRepository> entities)
        {
            SqlBulkCopy bulkCopy = null;

            // A manager that exists but is not open is ignored, and the copy then runs on its own
            // connection outside any transaction.
            if (transactionManager != null && transactionManager.IsOpen)
            {
                SqlConnection sqlConnection = transactionManager.TransactionObject.Connection as SqlConnection;
                SqlTransaction sqlTransaction = transactionManager.TransactionObject as SqlTransaction;

                bulkCopy = new SqlBulkCopy(
                    sqlConnection,
                    SqlBulkCopyOptions.CheckConstraints,
                    sqlTransaction
                );
            }
            else
            {
                bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
            }


            // The timeout is in seconds, so a copy may run up to six minutes before it times out.
            bulkCopy.BulkCopyTimeout = 360;
            bulkCopy.DestinationTableName = "BprPackageRepository";

            //Special bit for datatable structure since the auto change tables don't allow for reading of identity columns via the runtime methods.
            DataTable dataTable = new DataTable();
            // Column names and types line up with the mappings below. TrxId must be set on every
            // row because this column rejects DBNull.
            dataTable.Columns.Add("TrxId", typeof (Int32)).AllowDBNull = false;
            dataTable.Columns.Add("InstDefinition", typeof (Byte[])).AllowDBNull = true;
            dataTable.Columns.Add("TrxDate", typeof (DateTime)).AllowDBNull = true;

            bulkCopy.ColumnMappings.Add("TrxId", "TrxId");
            bulkCopy.ColumnMappings.Add("InstDefinition", "InstDefinition");
            bulkCopy.ColumnMappings.Add("TrxDate", "TrxDate");

            // Only entities in the Added state are copied. Modified, deleted and unchanged
            // entities are skipped without error.
            foreach (BprPackageRepository entity in entities)

                if (entity.EntityState == EntityState.Added)
                {
                    DataRow row = dataTable.NewRow();

                    row["TrxId"] = entity.TrxId;
                    row["InstDefinition"] = entity.InstDefinition;
                    // A null TrxDate becomes DBNull, matching the nullable column.
                    row["TrxDate"] = entity.TrxDate.HasValue ? (object) entity.TrxDate : DBNull.Value;

                    dataTable.Rows.Add(row);
                }

            try
            {
                bulkCopy.WriteToServer(dataTable);
            }
            finally
            {
                bulkCopy.Close();
            }

            foreach (BprPackageRepository entity in entities)

                if (entity.EntityState == EntityState.Added)
                {
                    
                    // This runs only after WriteToServer has returned. If the copy throws, no
                    // entity is marked unchanged and all of them stay Added.
                    entity.AcceptChanges();
                }

        }


	    #endregion

	    #region Insert Methods

        /// <summary>
        /// Inserts a BprPackageRepository object into the datasource.
		/// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="entity">BprPackageRepository object to insert.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Insert(TransactionManager transactionManager, BprPackageRepository entity)
		{
			
			DbCommand cmd = null;
			Database database = new SqlDatabase(_connectionString);
			cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Insert", _useStoredProcedure);
			database.AddInParameter(cmd, "@TrxId", DbType.Int32, entity.TrxId);
			database.AddInParameter(cmd, "@InstDefinition", DbType.Binary, entity.InstDefinition);
			// A null TrxDate is sent as DBNull.
			database.AddInParameter(cmd, "@TrxDate", DbType.DateTime, entity.TrxDate.HasValue ? ( object ) entity.TrxDate : System.DBNull.Value);
			
			int results = 0;
			this.OnDataRequesting(new CommandEventArgs(cmd, "Insert", entity));
			
            if (transactionManager != null)
            {
                results = Utility.ExecuteNonQuery(transactionManager, cmd);
            }
            else
            {
                results = Utility.ExecuteNonQuery(database, cmd);
            }

            // Setting OriginalTrxId to TrxId lets a later Update find the row by the key just
            // written. AcceptChanges runs whatever results holds, so the entity is marked
            // unchanged even when no row was inserted.
            entity.OriginalTrxId = entity.TrxId;
            entity.AcceptChanges();

			this.OnDataRequested(new CommandEventArgs(cmd, "Insert", entity));
			// Any nonzero count, including -1, gives true.
			if (Convert.ToBoolean(results))
				return true;
			else
				return false;
		}
		
		#endregion
		
		#region Update Methods

        /// <summary>
        /// Updates a BprPackageRepository object in the datasource.
		/// Use the <see cref="TransactionManager"/> object to get a transactionable connection and command.
        /// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param> 
		/// <param name="entity">BprPackageRepository object to update.</param>
		/// <remarks>Update the underlying database with values from the passed in object.</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Update(TransactionManager transactionManager, BprPackageRepository entity)
		{
			
			DbCommand cmd = null;
			Database database = new SqlDatabase(_connectionString);
			cmd = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprPackageRepository_Update", _useStoredProcedure);
			database.AddInParameter(cmd, "@TrxId", DbType.Int32, entity.TrxId);
			// The row is located by the key it had when loaded, so this update can change TrxId
			// itself.
			database.AddInParameter(cmd, "@OriginalTrxId", DbType.Int32, entity.OriginalTrxId);
			database.AddInParameter(cmd, "@InstDefinition", DbType.Binary, entity.InstDefinition);
			database.AddInParameter(cmd, "@TrxDate", DbType.DateTime, entity.TrxDate.HasValue ? ( object ) entity.TrxDate : System.DBNull.Value);
			int results = 0;
			
			this.OnDataRequesting(new CommandEventArgs(cmd, "Update", entity));
			
            if (transactionManager != null)
            {
                results = Utility.ExecuteNonQuery(transactionManager, cmd);
            }
            else
            {
                results = Utility.ExecuteNonQuery(database, cmd);
            }

            if (DataRepository.Provider.EnableEntityTracking)
            {
                // Tracking is dropped under the key the entity had before OriginalTrxId is reset
                // below.
                EntityManager.StopTracking(entity.EntityTrackingKey);
            }
            entity.OriginalTrxId = entity.TrxId;
            entity.AcceptChanges();

			this.OnDataRequested(new CommandEventArgs(cmd, "Update", entity));
			
			if (Convert.ToBoolean(results))
				return true;
			else
				return false;
		}
		
		#endregion
		
		#region Custom Methods			
	
		/// <summary>
		/// This method wrap the 'COM_PM_GetTrxId' stored procedure.
		/// </summary>
		/// <param name="pUsrId"> A <c>string</c> instance.</param>
		/// <returns>An <c>integer</c> value.</returns>
		public override int GetTrxId(TransactionManager transactionManager, string pUsrId, string pszConnectionString)
		{
			DbCommand cmd = null;
		    string cnxStr;
		    // A null or empty string falls back to the instance connection string. A
		    // whitespace-only string is used as given, unlike the GetByTrxId overload, which
		    // trims.
		    if (!string.IsNullOrEmpty(pszConnectionString))
		    {
		        cnxStr = pszConnectionString;
		    }
		    else
		    {
		        cnxStr = this._connectionString;
		    }
			Database database = new SqlDatabase(cnxStr);
            cmd = StoredProcedureProvider.GetCommandWrapper(database,  "dbo.COM_PM_GetTrxId", _useStoredProcedure);
			database.AddInParameter(cmd, "@pUsrId", DbType.String, pUsrId);
			// 4 is the byte size of the Int32 output parameter.
			database.AddOutParameter(cmd, "@pTrxId", DbType.Int32, 4 );
			this.OnDataRequesting(new CommandEventArgs(cmd, "GetTrxId"));

            if (transactionManager != null)
            {
                Utility.ExecuteNonQuery(transactionManager, cmd);
            }
            else
            {
                Utility.ExecuteNonQuery(database, cmd);
            }
			
			this.OnDataRequested(new CommandEventArgs(cmd, "GetTrxId"));
	
		    // The output parameter is read only after execution has filled it. If it comes back
		    // DBNull, ToString gives an empty string and int.Parse throws FormatException.
		    int outputValue = int.Parse(cmd.Parameters["@pTrxId"].Value.ToString());	
		    cmd = null;
            
		    return outputValue;
		}
		
		#endregion	
	} // end class
}
