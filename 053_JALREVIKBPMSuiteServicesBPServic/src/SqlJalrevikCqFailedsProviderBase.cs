#region Using Directives
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// The SqlClient data provider class for JalrevikCqFaileds.
	/// </summary>
	public abstract class SqlJalrevikCqFailedsProviderBase : JalrevikCqFailedsProviderBase
	{
		#region Private fields

		private string _connectionString;
		private bool _useStoredProcedure = false;
		private string _providerInvariantName;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="SqlJalrevikCqFailedsProviderBase"/> instance.
		/// </summary>
		public SqlJalrevikCqFailedsProviderBase()
		{
		}

		/// <summary>
		/// Creates a new <see cref="SqlJalrevikCqFailedsProviderBase"/> instance.
		/// </summary>
		/// <param name="connectionString">The connection string</param>
		/// <param name="useStoredProcedure">Specifies that you want use stored procedure or ad hoc sql</param>
		/// <param name="providerInvariantName">The name of the provider invariant.</param>
		public SqlJalrevikCqFailedsProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}

		#endregion 
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether to use stored procedure or not.
		/// </summary>
		/// <value><c>true</c> if [use stored procedure]; otherwise, <c>false</c>.</value>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}

		/// <summary>
		/// Gets or sets the name of the provider invariant.
		/// </summary>
		/// <value>The name of the provider invariant.</value>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}	
		#endregion
		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pcqTrxId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, decimal pcqTrxId)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			
			// The last argument decides whether the named procedure runs or equivalent ad hoc SQL
			// is used.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Delete", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@PcqTrxId", DbType.Decimal, pcqTrxId);
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));

			int results = 0;
			// Execute command
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery( transactionManager, commandWrapper );
			}
			else
			{
				results = Utility.ExecuteNonQuery( database, commandWrapper );
			}
			// The tracking entry is dropped even when no row was deleted.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(JalrevikCqFaileds), new object[] { pcqTrxId }));
			}
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			// Zero affected rows means the key was not found.
			if (results == 0)
			{
				return false;
			}
			commandWrapper = null;
			return Convert.ToBoolean(results);
		}
		
		/// <summary>
		/// Gets rows from the DataSource based on the WHERE criteria.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The WHERE criteria.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>A <see cref="JalrevikCqFaileds"/> object.</returns>
		public override TList<JalrevikCqFaileds> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			count = -1;
			// A semicolon anywhere in the criteria returns an empty list without querying, and
			// count stays -1.
			if (whereClause.IndexOf(";") > -1)
				return new TList<JalrevikCqFaileds>();

			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Find", _useStoredProcedure);
			

			bool searchUsingOR = false;
			if (whereClause.IndexOf(" OR ") > 0)
				searchUsingOR = true;
			database.AddInParameter(commandWrapper, "@SearchUsingOR", System.Data.DbType.Boolean, searchUsingOR);
		
			// Every column parameter starts as DBNull, so a column the criteria do not name is
			// sent as null to the procedure.
			database.AddInParameter(commandWrapper, "@PcqTrxId", DbType.Decimal, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PcqType", DbType.AnsiString, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PcqDefinition", DbType.Binary, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PcqDate", DbType.DateTime, System.DBNull.Value);
			
			// The criteria are split on " AND " and " OR " only, so each part must be a single
			// "column = value" term; parentheses, LIKE or other operators land in the final else
			// and throw. OR is detected once for the whole clause, so mixed AND/OR terms are all
			// sent with the same flag.
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// Lower-casing happens after the split, so lower-case " and " or " or " are not
			// treated as separators and stay inside one term. Values are lower-cased too before
			// they reach the parameters.
			string[] ar = whereClause.ToLower().Split('|');
			char[] equalsToTrim = {'='};
			char[] quoteToTrim = {'\''};

			foreach (string s in ar)
			{
				// The trailing space or '=' in the prefix check keeps one column name from
				// matching another that merely starts with it.
				if (s.Trim().StartsWith("pcqtrxid ") || s.Trim().StartsWith("pcqtrxid="))
				{
					// Removes the 8-character column name, then any '=' and surrounding quotes.
					// For example "pcqtrxid = '42'" becomes "42".
					database.SetParameterValue(commandWrapper, "@PcqTrxId", s.Trim().Remove(0, 8).Trim().TrimStart(equalsToTrim).Trim().Trim(quoteToTrim));
				}
				else if (s.Trim().StartsWith("pcqtype ") || s.Trim().StartsWith("pcqtype="))
				{
					database.SetParameterValue(commandWrapper, "@PcqType", s.Trim().Remove(0, 7).Trim().TrimStart(equalsToTrim).Trim().Trim(quoteToTrim));
				}
				else if (s.Trim().StartsWith("pcqdefinition ") || s.Trim().StartsWith("pcqdefinition="))
				{
					database.SetParameterValue(commandWrapper, "@PcqDefinition", s.Trim().Remove(0, 13).Trim().TrimStart(equalsToTrim).Trim().Trim(quoteToTrim));
				}
				else if (s.Trim().StartsWith("pcqdate ") || s.Trim().StartsWith("pcqdate="))
				{
					database.SetParameterValue(commandWrapper, "@PcqDate", s.Trim().Remove(0, 7).Trim().TrimStart(equalsToTrim).Trim().Trim(quoteToTrim));
				}
				else
				{
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + s);
				}
			}

			IDataReader reader = null;
			TList<JalrevikCqFaileds> rows = new TList<JalrevikCqFaileds>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// Paging is done client-side here: the full result set is read and Fill keeps only
				// rows from start up to pageLength.
				JalrevikCqFailedsProviderBaseCore.Fill(reader, rows, start, pageLength);
				// The total count comes from an optional second result set; without one, count
				// stays -1.
				if (reader.NextResult())
					if (reader.Read())
						count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			return rows;
		}
	
				
		/// <summary>
		/// Gets rows from the datasource based on the parameter filter collection.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A collection of <see cref="IFilterParameter"/> objects.</param>
		/// <param name="orderBy">The order by expression</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>A <see cref="JalrevikCqFaileds"/> object.</returns>
		public override TList<JalrevikCqFaileds> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{			
			SqlFilterParameterCollection sqlParams = null;
			if (parameters == null)
			{
				sqlParams = new SqlFilterParameterCollection();
			}
			else
			{
				sqlParams = parameters.GetParameters();
			}
			SqlDatabase database = new SqlDatabase(_connectionString);
			
			// The filter parameters go into building the command text and are also added below as
			// command parameters, so their names must match the placeholders in that text.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Find_Dynamic", typeof(JalrevikCqFailedsColumn), sqlParams, orderBy, start, pageLength);            
            for (int idx = 0; idx < sqlParams.Count; idx++)
            {
                SqlFilterParameter param = sqlParams[idx];
                database.AddInParameter(commandWrapper, param.Name, param.DbType, param.GetValue());
            }

			TList<JalrevikCqFaileds> rows = new TList<JalrevikCqFaileds>();
			IDataReader reader = null;

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				// Execute command
                if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// The dynamic command already applies start and pageLength, so every returned row
				// is kept. Count falls back to the number of rows read when no count result set
				// follows.
				JalrevikCqFailedsProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
				count = rows.Count;
				if (reader.NextResult())
					if (reader.Read())
						count = reader.GetInt32(0);

				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			return rows;
		}
		
		/// <summary>
		/// Gets All rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>A <see cref="JalrevikCqFaileds"/> object.</returns>
		public override TList<JalrevikCqFaileds> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Get_List", _useStoredProcedure);

			IDataReader reader = null;
			TList<JalrevikCqFaileds> rows = new TList<JalrevikCqFaileds>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", rows));
				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				JalrevikCqFailedsProviderBaseCore.Fill(reader, rows, start, pageLength);
				count = -1;
				if (reader.NextResult())
					if (reader.Read())
						count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			return rows;
		}
		
		/// <summary>
		/// Gets a page of rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The WHERE criteria.</param>
		/// <param name="orderBy">The ORDER BY criteria.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>A <see cref="JalrevikCqFaileds"/> object.</returns>
		public override TList<JalrevikCqFaileds> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_GetPaged", _useStoredProcedure);

			if (commandWrapper.CommandType == System.Data.CommandType.Text && commandWrapper.CommandText != null)
			{
				// A random 8-character suffix is appended to the page-index token in ad hoc SQL so
				// each call gets its own name for it.
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			}
			
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// start is passed as a page index to the procedure, not a row offset, so the procedure
			// does the paging and every returned row is kept below.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);

			IDataReader reader = null;
			TList<JalrevikCqFaileds> rows = new TList<JalrevikCqFaileds>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				JalrevikCqFailedsProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
				// Falls back to the returned row count when the procedure sends no total in a
				// second result set.
				count = rows.Count;
				if (reader.NextResult())
					if (reader.Read())
						count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", rows));
			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			return rows;
		}
		
		/// <summary>
		/// Gets rows from the DataSource.
		/// </summary>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>A <see cref="JalrevikCqFaileds"/> object.</returns>
		public override JalrevikCqFaileds GetByPcqTrxId(TransactionManager transactionManager, decimal pcqTrxId, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_GetByPcqTrxId", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@PcqTrxId", DbType.Decimal, pcqTrxId);
				
			IDataReader reader = null;
			TList<JalrevikCqFaileds> rows = new TList<JalrevikCqFaileds>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPcqTrxId", rows));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				JalrevikCqFailedsProviderBaseCore.Fill(reader, rows, start, pageLength);
				count = -1;
				if (reader.NextResult())
					if (reader.Read())
						count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPcqTrxId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			// The key is expected to match at most one row: none gives null, more than one throws
			// a DataException.
			if (rows.Count == 1)
				return rows[0];
			else if (rows.Count == 0)
				return null;
			else
				throw new DataException("Cannot find the unique instance of the class.");
		}

		/// <summary>
		/// Inserts the added rows into the DataSource using a bulk copy.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entities">Details to add.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<JalrevikCqFaileds> entities)
		{
			SqlBulkCopy bulkCopy = null;
			// A manager that exists but is not open is ignored, and the copy then runs on its own
			// connection outside any transaction.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection con = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction tx = transactionManager.TransactionObject as SqlTransaction;
				// CheckConstraints makes the server enforce table constraints during the copy.
				bulkCopy = new SqlBulkCopy(con, SqlBulkCopyOptions.CheckConstraints, tx);
			}
			else
			{
				bulkCopy = new SqlBulkCopy(this._connectionString, SqlBulkCopyOptions.CheckConstraints);
			}
			// Timeout in seconds, so the copy may run for up to six minutes.
			bulkCopy.BulkCopyTimeout = 360;

			// Bulk copy goes straight to the table and bypasses the insert procedure used by
			// Insert.
			bulkCopy.DestinationTableName = "JalrevikCQFaileds";
			DataTable dataTable = new DataTable();

			//Add Columns
			dataTable.Columns.Add("pcqTrxId", typeof(decimal)).AllowDBNull = false;
			dataTable.Columns.Add("pcqType", typeof(string)).AllowDBNull = false;
			dataTable.Columns.Add("pcqDefinition", typeof(byte[])).AllowDBNull = false;
			// pcqDate is the only nullable column, matching the HasValue check used when rows are
			// filled.
			dataTable.Columns.Add("pcqDate", typeof(DateTime)).AllowDBNull = true;

			bulkCopy.ColumnMappings.Add("pcqTrxId", "pcqTrxId");
			bulkCopy.ColumnMappings.Add("pcqType", "pcqType");
			bulkCopy.ColumnMappings.Add("pcqDefinition", "pcqDefinition");
			bulkCopy.ColumnMappings.Add("pcqDate", "pcqDate");
	
			// Only entities in the Added state are copied; entities in any other state are
			// skipped.
			foreach (JalrevikCqFaileds entity in entities)
			{
				if (entity.EntityState == EntityState.Added)
				{
					DataRow dataRow = dataTable.NewRow();
					dataRow["pcqTrxId"] = entity.PcqTrxId;
					dataRow["pcqType"] = entity.PcqType;
					dataRow["pcqDefinition"] = entity.PcqDefinition;
					dataRow["pcqDate"] = entity.PcqDate.HasValue ? (object)entity.PcqDate : System.DBNull.Value;
				dataTable.Rows.Add(dataRow);
				}
			}
			
			// Entity states are only accepted after the copy returns, so a failed copy leaves them
			// in the Added state and they can be retried.
			try
			{
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}

			foreach (JalrevikCqFaileds entity in entities)
			{
				if (entity.EntityState == EntityState.Added)
				{
					entity.AcceptChanges();
				}
			}
		}
		
		/// <summary>
		/// Inserts a row into the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="JalrevikCqFaileds"/> object.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Insert(TransactionManager transactionManager, JalrevikCqFaileds entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Insert", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PcqTrxId", DbType.Decimal, entity.PcqTrxId);
			database.AddInParameter(commandWrapper, "@PcqType", DbType.AnsiString, entity.PcqType);
			database.AddInParameter(commandWrapper, "@PcqDefinition", DbType.Binary, entity.PcqDefinition);
			database.AddInParameter(commandWrapper, "@PcqDate", DbType.DateTime, entity.PcqDate.HasValue ? (object)entity.PcqDate : System.DBNull.Value);

			int results = 0;
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
			// Execute command
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			// After a successful insert the current key becomes the original key, so a later
			// Update locates the row by this value.
			entity.OriginalPcqTrxId = entity.PcqTrxId;
			
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			// Any nonzero affected-row count counts as success. A procedure that suppresses row
			// counts would make this return false.
			return Convert.ToBoolean(results);
		}	
		
		/// <summary>
		/// Updates a row in the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="JalrevikCqFaileds"/> object.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Update(TransactionManager transactionManager, JalrevikCqFaileds entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_JalrevikCQFaileds_Update", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@PcqTrxId", DbType.Decimal, entity.PcqTrxId);
			// The original key identifies the row to change, which lets the update also change the
			// key itself.
			database.AddInParameter(commandWrapper, "@OriginalPcqTrxId", DbType.Decimal, entity.OriginalPcqTrxId);
			database.AddInParameter(commandWrapper, "@PcqType", DbType.AnsiString, entity.PcqType);
			database.AddInParameter(commandWrapper, "@PcqDefinition", DbType.Binary, entity.PcqDefinition);
			database.AddInParameter(commandWrapper, "@PcqDate", DbType.DateTime, entity.PcqDate.HasValue ? (object)entity.PcqDate : System.DBNull.Value);

			int results = 0;
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));
			// Execute command
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			// The tracked instance is released after the write so the next read loads fresh values
			// instead of the cached entity.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}

			// This must run after the command executes, so the pre-update key is the one sent as
			// @OriginalPcqTrxId.
			entity.OriginalPcqTrxId = entity.PcqTrxId;

			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			return Convert.ToBoolean(results);
		}	
	}
}
