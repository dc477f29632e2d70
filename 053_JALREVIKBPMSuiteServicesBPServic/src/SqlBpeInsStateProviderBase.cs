namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	#region using directives

	using System;
	using System.Data;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Collections.Generic;

	using Microsoft.Practices.EnterpriseLibrary.Data;
	using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
	using Elrevio.LorneZa.Helpers.Data;

	#region JALREVIK.BPMSuite.Services.BPService.Entities

	using JALREVIK.BPMSuite.Services.BPService.Data;
	using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
	
	using JALREVIK.BPMSuite.Services.BPService.Entities;

	
	#endregion

	#endregion

	
	/// <summary>
	/// This class is the base class for any <see cref="BpeInsStateProviderBase"/> implementation.
	/// It exposes methods to retreive and persist <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> centric objects.
	/// </summary>
	public abstract class SqlBpeInsStateProviderBase : BpeInsStateProviderBase
	{
		#region Variable Declarations

		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBpeInsStateProviderBase"/> class.
		/// </summary>
		public SqlBpeInsStateProviderBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBpeInsStateProviderBase"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="useStoredProcedure">True to use stored procedures, false to use text queries.</param>
		/// <param name="providerInvariantName">Name of the provider invariant.</param>
		public SqlBpeInsStateProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			this._connectionString = connectionString;
			this._useStoredProcedure = useStoredProcedure;
			this._providerInvariantName = providerInvariantName;
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Sets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString
		{
			set { this._connectionString = value; }
			get { return this._connectionString; }
		}

		/// <summary>
		/// Sets a value indicating whether to use stored procedures.
		/// </summary>
		/// <value>
		/// 	<see langword="true"/> if it should use stored procedures; otherwise, <see langword="false"/>.
		/// </value>
		public bool UseStoredProcedure
		{
			set { this._useStoredProcedure = value; }
			get { return this._useStoredProcedure; }
		}

		/// <summary>
		/// Sets the name of the provider invariant.
		/// </summary>
		/// <value>The name of the provider invariant.</value>
		public string ProviderInvariantName
		{
			set { this._providerInvariantName = value; }
			get { return this._providerInvariantName; }
		}

		#endregion
		
		#region Delete Methods
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="bisGuid">. Primary Key.</param>
		/// <remarks>
		///		Deletes based on primary key(s).
		///	</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, System.String bisGuid)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Delete", this._useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@BisGuid", DbType.AnsiString, bisGuid);

			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			// execute command
			int results = 0;
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery( transactionManager, commandWrapper );
			}
			else
			{
				results = Utility.ExecuteNonQuery( database, commandWrapper );
			}
			// Tracking stops even when no row was deleted, so a cached instance is dropped whether
			// or not the key existed.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BpeInsState), bisGuid));
			}
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			// Zero affected rows returns false before the command is released; any nonzero count
			// converts to true.
			if (results  == 0)
			{
				return false;
			}
			commandWrapper = null;
			
			return Convert.ToBoolean(results);
		}
		
		#endregion Delete Methods

		#region Fill Methods
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BpeInsState&gt;"/> from database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The <see cref="System.String"/> for filtering this dataset.
		/// <remarks>The data access layer supports o/r mapping syntax in the where clause. You should always use o/r mapping in your filters because it provides better abstraction.
		/// 
		/// The following examples show database schema specific filters:
		/// <code>"CategoryID = 1 AND PublisherID = 3"</code>
		/// <code>"CategoryID = 1 OR PublisherID = 2"</code>
		/// <code>"ProductID IN (SELECT ProductID FROM OrderDetails)"</code>
		/// 
		/// The followings examples are o/r Mapping. You can look at info about o/r Mapping in help/tutorial link or sample applications at http://www.netTiers.com
		/// <code>"CategoryIDSource.CategoryID = 1 AND PublisherIDSource.PublisherID = 3"</code> -- Accessing Foreign Keys
		/// <code>"OrderDetailCollection.Discount > 0"</code> -- Wich Products have been sold with a discontinued
		/// <code>"SupplierIDSource.Country = 'Brazil' OR SupplierIDSource.Country = 'USA'"</code>
		/// </remarks>
		/// </param>
		/// <param name='start'> Row number at which to start reading.. </param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name='count'>out. The number of results available.</param>
		/// <returns>Returns a typesafe <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BpeInsState&gt;"/> class.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.TList<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// Stays -1 if the where clause is rejected or the procedure sends no second result set
			// with a total.
			count = -1;

			// Any semicolon rejects the whole filter and returns an empty list without touching
			// the database.
			if(whereClause.IndexOf(";") > -1)
				return new TList<BpeInsState>();

			Database database = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(_connectionString);	
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Find", this._useStoredProcedure);
			
				bool _searchUsingOR = false;
				// One " OR " anywhere switches the whole search to OR; mixed AND/OR clauses are
				// not grouped. A clause that begins with " OR " (index 0) does not count.
				if (whereClause.IndexOf(" OR ") > 0)
				{
					_searchUsingOR = true;
				}
				database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, _searchUsingOR);
			
			// Every column parameter starts as DBNull, so a column not named in the where clause
			// stays null when the procedure runs.
			database.AddInParameter(commandWrapper, "@BisGuid", DbType.AnsiString, DBNull.Value);
			database.AddInParameter(commandWrapper, "@BisInsId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@BisState", DbType.Boolean, DBNull.Value);
			// Only upper-case " AND " and " OR " with single spaces are treated as separators;
			// lower-case connectors stay inside one pair and hit the exception below.
			whereClause	=	whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// Lower-casing happens after splitting on connectors, so column names match
			// case-insensitively but string values such as a guid also reach the procedure in
			// lower case.
			string[] split	=	whereClause.ToLower().Split('|');
			char[] equalsToTrim = {'='};
			char[] quotesToTrim = {'\''};

			foreach (string pair in split)
			{
				// The trailing space or "=" in the prefix keeps a longer column name that starts
				// with "bis_guid" from matching here.
				if (pair.Trim().StartsWith("bis_guid ") || pair.Trim().StartsWith("bis_guid="))
				{
					// Removes the 8-character column name, then the "=" and the quotes. Example:
					// "bis_guid = 'ab12'" becomes "ab12".
					database.SetParameterValue(commandWrapper, "@BisGuid", pair.Trim().Remove(0, 8).Trim().TrimStart(equalsToTrim).Trim().Trim(quotesToTrim));
					continue;
				}
				else if (pair.Trim().StartsWith("bis_insid ") || pair.Trim().StartsWith("bis_insid="))
				{
					// Nine characters is the length of "bis_insid"; the remaining text is passed
					// as is and converted by the Int32 parameter.
					database.SetParameterValue(commandWrapper, "@BisInsId", pair.Trim().Remove(0, 9).Trim().TrimStart(equalsToTrim).Trim().Trim(quotesToTrim));
					continue;
				}
				else if (pair.Trim().StartsWith("bis_state ") || pair.Trim().StartsWith("bis_state="))
				{
					// Nine characters is the length of "bis_state"; the value text is left for the
					// Boolean parameter to convert.
					database.SetParameterValue(commandWrapper, "@BisState", pair.Trim().Remove(0, 9).Trim().TrimStart(equalsToTrim).Trim().Trim(quotesToTrim));
					continue;
				}
				else
				{
					// Any term other than equality on these three columns, such as IN or LIKE, is
					// rejected; it is never passed through as raw SQL.
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + pair);
				}
			}
			
			IDataReader reader = null;

			TList<BpeInsState> rows = new TList<BpeInsState>();
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				// Paging is applied here on the client by Fill, so the procedure returns every
				// matching row.
				Fill(reader, rows, start, pageLength);
				// A second result set, if the procedure sends one, holds the total match count in
				// its first column.
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0); 	
				}
				
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}
			
			return rows;
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BpeInsState&gt;"/> from database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A <see cref="IFilterParameterCollection"/> object containing parameters for filtering.</param>
		/// <param name="orderBy">A <see cref="System.String"/> object representing parameters for sorting.</param>
		/// <param name='start'> Row number at which to start reading.. </param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name='count'>out. The number of results available.</param>
		/// <returns>Returns a typesafe <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BpeInsState&gt;"/> class.</returns>
        public override JALREVIK.BPMSuite.Services.BPService.Entities.TList<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection myParams = null;
			// A null collection is replaced with an empty one, so the dynamic query runs with no
			// filter.
			if(parameters == null)
				myParams = new SqlFilterParameterCollection();
			else
				myParams = parameters.GetParameters();
		
			Database database = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(_connectionString);	
			// Here filter, order and page are built into the command itself, so Fill below reads
			// every returned row from 0.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Find_Dynamic", typeof( BpeInsStateColumn ), myParams, orderBy, start, pageLength);
	
			// pass in parameters to query
			for(int i = 0; i < myParams.Count; i++)
			{
				SqlFilterParameter p = myParams[i];
				database.AddInParameter(commandWrapper, p.Name, p.DbType, p.GetValue());
			}
			
			TList<BpeInsState> rows = new TList<BpeInsState>();
			IDataReader reader = null;
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
					
				Fill(reader, rows, 0, int.MaxValue);
				// Falls back to the number of rows read when the command returns no separate
				// total.
				count = rows.Count;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0); 	
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}
			return rows;

		}
		
		/// <summary>
		/// Returns all rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name='start'> Row number at which to start reading.. </param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name='count'>out. The number of results available.</param>
		/// <returns>Returns a typesafe collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> class.</returns>
        public override JALREVIK.BPMSuite.Services.BPService.Entities.TList<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Get_List", this._useStoredProcedure);
			IDataReader reader = null;

			TList<BpeInsState> rows = new TList<BpeInsState>();
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				Fill(reader, rows, start, pageLength);
				// -1 tells the caller no total was returned; it is not a row count.
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0); 	
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}
			return rows;
		}
		/// <summary>
		/// 	Gets rows from the datasource based on the WhereClause property and start and end page values.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The <see cref="System.String"/> for filtering this dataset.
		/// <remarks>The data access layer supports o/r mapping syntax in the where clause. You should always use o/r mapping in your filters because it provides better abstraction.</remarks>
		/// <param name="orderBy">A <see cref="System.String"/> object representing parameters for sorting.</param>
		/// <param name='start'> Row number at which to start reading.. </param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name='count'>out. The number of results available.</param>
        /// <returns>Returns a <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BpeInsState&gt;"/> class.</returns>
        public override JALREVIK.BPMSuite.Services.BPService.Entities.TList<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_GetPaged", this._useStoredProcedure);
			
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
                // A random eight-character suffix on the page-index name gives each text query its
                // own name, so two paged queries in one batch or session do not clash.
                commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX,
                    SqlUtil.PAGE_INDEX + System.Guid.NewGuid().ToString("N").Substring(0, 8));
            }

			// The where and order-by text go to the procedure unchanged; unlike Find, nothing here
			// parses or rejects them.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			IDataReader reader = null;

			TList<BpeInsState> rows = new TList<BpeInsState>();
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				// The procedure already returns only the requested page, so every row it sends is
				// kept.
				Fill(reader, rows, 0, int.MaxValue);
				count = rows.Count;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0); 	
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", rows));
			}
			catch(Exception)
			{
				throw;
			}
			
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
				
			}
			return rows;
		}

		
		/// <summary>
		/// 	Gets the row from the datasource with the given bis_guid, using the start and page length values.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="bisGuid">The primary key value to look up.</param>
		/// <param name='start'> Row number at which to start reading.. </param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name='count'>out. The number of results available.</param>
        /// <returns>Returns a <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> class.</returns>
        public override JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(TransactionManager transactionManager, System.String bisGuid, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_GetByBisGuid", this._useStoredProcedure);

			database.AddInParameter(commandWrapper, "@BisGuid", DbType.AnsiString, bisGuid);
			IDataReader reader = null;

			TList<BpeInsState> rows = new TList<BpeInsState>();
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByBisGuid", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				Fill(reader, rows, start, pageLength);
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0); 	
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetByBisGuid", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}
			// The primary key should match at most one row; more than one means broken data, so it
			// throws rather than picking one.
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
		
		#endregion Fill Methods
		
		#region BulkInsert
		
		/// <summary>
		/// Insert a collection of rows to the DataSource with a single stored procedure call.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
        /// <param name="entities">List of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/>.</param>
        public override void BulkInsert(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.TList<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState> entities)
		{
			SqlBulkCopy bulkCopy = null;
			// Inside an open transaction the copy must use the transaction's own connection and
			// SqlTransaction, or it would run outside it and could block on its locks.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				var cnn = transactionManager.TransactionObject.Connection as SqlConnection;
				var trans = transactionManager.TransactionObject as SqlTransaction;
			    // CheckConstraints makes the server enforce table check constraints, which bulk
			    // copy skips by default.
			    bulkCopy = new SqlBulkCopy (cnn, SqlBulkCopyOptions.CheckConstraints, trans);
			}
			else
			{
                bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}			
			// In seconds; large batches may run far past the default timeout.
			bulkCopy.BulkCopyTimeout = 360;
			bulkCopy.DestinationTableName = "BPE_InsState";
			
			DataTable dataTable = new DataTable();
			
			// Declare DataColumn and ColumnMappings
			dataTable.Columns.Add("bis_guid", typeof(System.String));
			// AllowDBNull mirrors the column's nullability, so a missing guid or state fails while
			// the table is filled, not on the server.
			dataTable.Columns["bis_guid"].AllowDBNull = false;
			dataTable.Columns.Add("bis_insId", typeof(System.Int32));
			dataTable.Columns["bis_insId"].AllowDBNull = true;
			dataTable.Columns.Add("bis_state", typeof(System.Boolean));
			dataTable.Columns["bis_state"].AllowDBNull = false;
			// Explicit mappings by name stop the copy from pairing columns by position with the
			// table's column order.
			bulkCopy.ColumnMappings.Add("bis_guid", "bis_guid");
			bulkCopy.ColumnMappings.Add("bis_insId", "bis_insId");
			bulkCopy.ColumnMappings.Add("bis_state", "bis_state");

			foreach (BpeInsState entity in entities)
			{
			    // Only new entities are copied; modified or unchanged ones in the same list are
			    // skipped, not updated.
			    if (entity.EntityState != EntityState.Added)
			        continue;
			    DataRow row = dataTable.NewRow();
			    row["bis_guid"] = entity.BisGuid;
			    row["bis_insId"] = entity.BisInsId.HasValue ? (object) entity.BisInsId : System.DBNull.Value;
			    row["bis_state"] = entity.BisState;
			    dataTable.Rows.Add(row);
			}

		    // Any failure throws here, before the loop below, so no entity is marked accepted
		    // after a failed copy.
		    try
		    {
		        bulkCopy.WriteToServer(dataTable);
		    }
		    finally
		    {
		        bulkCopy.Close();
		    }
			
			foreach (BpeInsState entity in entities)
			{
                if (entity.EntityState != EntityState.Added)
                    continue;
			    // Marks the copied entities as unchanged so a later save does not insert them
			    // again.
			    entity.AcceptChanges();
			}
			
		}
		#endregion
		
		#region Insert Methods
		
		/// <summary>
		/// Inserts a <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> object into the database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> object.</param>
		/// <remarks>
		///		Insert inserts all non-null properties in the object into the database.
		///	</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Insert(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Insert", this._useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@BisGuid", DbType.AnsiString, entity.BisGuid);
			database.AddInParameter(commandWrapper, "@BisInsId", DbType.Int32, entity.BisInsId.HasValue ? (object) entity.BisInsId : System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@BisState", DbType.Boolean, entity.BisState);
			int results = 0;

			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
				try
				{
					if (transactionManager != null)
					{
						results = Utility.ExecuteNonQuery( transactionManager, commandWrapper );
					}
					else
					{
						results = Utility.ExecuteNonQuery( database, commandWrapper );
					}
							
				}
				catch
				{
					results = 0;
				}
				
			// Runs even when the insert failed, so the entity is marked unchanged and its original
			// key reset whatever the result was.
			entity.OriginalBisGuid = entity.BisGuid;
			entity.AcceptChanges();
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			
			return Convert.ToBoolean(results);
		}
		#endregion Insert Methods
		
		#region Update Methods
		
		/// <summary>
		/// Updates the specified <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> object to the database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> object.</param>
		/// <remarks>
		/// Update all columns in the database with current values stored in this object.
		/// </remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Update(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BPE_InsState_Update", this._useStoredProcedure);
			database.AddInParameter(commandWrapper, "@BisGuid", DbType.AnsiString, entity.BisGuid);
			// The stored key is passed separately so the procedure can find the row even when the
			// primary key itself has been changed.
			database.AddInParameter(commandWrapper, "@OriginalBisGuid", DbType.AnsiString, entity.OriginalBisGuid);
			database.AddInParameter(commandWrapper, "@BisInsId", DbType.Int32, entity.BisInsId.HasValue ? (object) entity.BisInsId : System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@BisState", DbType.Boolean, entity.BisState);
			int results;

			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", (IEntity)entity));

				if (transactionManager != null)
				{
					results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
				}
				else
				{
					results = Utility.ExecuteNonQuery(database, commandWrapper);
				}				


			// The tracked entry is keyed by the old key; dropping it keeps a stale cached copy
			// from being returned after the key or values change.
			if (DataRepository.Provider.EnableEntityTracking) EntityManager.StopTracking(entity.EntityTrackingKey);
			
			// After a save the current key becomes the original, so the next update finds the row
			// by its new key.
			entity.OriginalBisGuid = entity.BisGuid;
			
			entity.AcceptChanges();
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Update", (IEntity)entity));
			
			return Convert.ToBoolean(results);
		}
		#endregion Update Methods
	}//End Class
}
