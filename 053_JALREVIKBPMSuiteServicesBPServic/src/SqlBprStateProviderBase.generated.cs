#region Using Directives

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

#endregion Using Directives

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the base class for any <see cref="BprStateProviderBase"/> implementation.
	/// It exposes methods for all the available query that you can execute on the data store, by
	/// extending the <see cref="BprStateProviderBase"/> class.
	/// </summary>
	public abstract class SqlBprStateProviderBase : BprStateProviderBase
	{
		#region Declarations

		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;

		#endregion Declarations

		#region Constructors

		/// <summary>
		/// Default constructor requiring no paramter.
		/// </summary>
		public SqlBprStateProviderBase()
		{
		}

		/// <summary>
		/// Construtor using all required fields
		/// </summary>
		/// <param name="connectionString">Connection string.</param>
		/// <param name="useStoredProcedure">True to use stored procedures.</param>
		/// <param name="providerInvariantName">The ADO.NET provider invariant name to use when connecting to the database.</param>
		public SqlBprStateProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Get or sets the connection string.
		/// </summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
		/// Determines wheter to use stored procedure or dynamic SQL for the implementation of the methods.
		/// </summary>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}

		/// <summary>
		/// Gets or sets the ADO.NET data provider invariant name to use when connecting to the database.
		/// </summary>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}

		#endregion Properties

		#region Delete Methods

		/// <summary>
		/// Deletes a row from the <see cref="BprState"/> class.
		/// </summary>
		/// <remarks>
		/// This method overload does delete using an existing transaction.
		///  It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">Primary Key.</param>
		/// <param name="proId">Primary Key.</param>
		/// <param name="sttId">Primary Key.</param>
		/// <param name="versionId">Primary Key.</param>
		/// <returns><c>true</c> if successful; <c>false</c> otherwise.</returns>
		public override bool Delete(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Delete", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, sttId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);

			// The event fires before execution so handlers can inspect or change the command.
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int results = 0;
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			// Tracking is stopped even when no row was deleted, so a cached instance is dropped
			// either way.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// The key must be built from the same four values in the same order as the tracker
				// built it, or the entry is not found.
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprState), pngId, proId, sttId, versionId));
			}
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			// Zero affected rows means the key matched nothing; any positive count yields true.
			if (results == 0) return false;
			commandWrapper = null;
			// return true when at least one row is affected
			return Convert.ToBoolean(results);
		}
		#endregion Delete Methods

		#region Find & Get Methods

		/// <summary>
		/// Returns rows that meets the whereClause condition from the <see cref="BprState"/> class.
		/// </summary>
		/// <remarks>
		/// This method overload does returns contents using an existing transaction, filtering it with the filter parameters and/or with ordering info,
		/// and returning paged data, including the total number of rows that would have been returned without paging.
		/// It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">A filter clause (everything that comes after the WHERE keyword). <seealso cref="T:FilterParameter"/></param>
		/// <param name="start">Row number (0-based) at which to start fetching rows; use value 0 to start at the beginning.</param>
		/// <param name="pageLength">Maximum number of rows to fetch; use value int.MaxValue to fetch all rows.</param>
		/// <param name="count">The out parameters containing the returned row count when the retrieval process completes.</param>
		/// <returns>A <see cref="TList{BprState}"/> instance holding the <see cref="BprState"/> items matching the criteria</returns>
		public override TList<BprState> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			count = -1;
			// A semicolon anywhere makes the search return an empty list with count left at -1,
			// instead of running the command. A null whereClause throws here before any database
			// work.
			if (whereClause.IndexOf(";") > -1)
			{
				// to avoid sql injection
				return new TList<BprState>();
			}

			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Find", _useStoredProcedure);

			bool searchUsingOR = false;
			// Only " OR " with a space on each side counts, and only past index 0; the stored
			// procedure gets one flag for the whole clause, so mixing AND and OR is not
			// expressible.
			if (whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttDescription", DbType.AnsiString, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttDefinition", DbType.Binary, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, System.DBNull.Value);

			// build the where clause
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// The clause is lower-cased after splitting, so column names match in any case, but
			// string values also reach the parameters in lower case.
			string[] filters = whereClause.ToLower().Split(new char[] {'|'});

			char[] equalSign = {'='};
			char[] quote = {'\''};
			foreach (string filter in filters)
			{
				if (filter.Trim().StartsWith("pngid ") || filter.Trim().StartsWith("pngid="))
				{
					// Example: "PngId = '5'" becomes "pngid = '5'"; removing the 5-character name
					// leaves " = '5'", and the trims reduce it to "5". The string is set on an
					// Int32 parameter, so the conversion happens when the command runs.
					database.SetParameterValue(commandWrapper, "@PngId", filter.Trim().Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("proid ") || filter.Trim().StartsWith("proid="))
				{
					database.SetParameterValue(commandWrapper, "@ProId", filter.Trim().Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("sttid ") || filter.Trim().StartsWith("sttid="))
				{
					database.SetParameterValue(commandWrapper, "@SttId", filter.Trim().Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("versionid ") || filter.Trim().StartsWith("versionid="))
				{
					// The Remove count must equal the column name length (9 for "versionid"); keep
					// them in step if a column is renamed.
					database.SetParameterValue(commandWrapper, "@VersionId", filter.Trim().Remove(0, 9).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("sttdescription ") || filter.Trim().StartsWith("sttdescription="))
				{
					// Quotes are trimmed only from the ends, so a value containing an inner quote
					// or the separators " AND "/" OR " is split or passed through as written.
					database.SetParameterValue(commandWrapper, "@SttDescription", filter.Trim().Remove(0, 14).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("sttdefinition ") || filter.Trim().StartsWith("sttdefinition="))
				{
					database.SetParameterValue(commandWrapper, "@SttDefinition", filter.Trim().Remove(0, 13).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else if (filter.Trim().StartsWith("netid ") || filter.Trim().StartsWith("netid="))
				{
					database.SetParameterValue(commandWrapper, "@NetId", filter.Trim().Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(quote));
				}
				else
				{
					// Any fragment not starting with a known column name, including operators
					// other than '=' such as LIKE or '>', rejects the whole call rather than being
					// ignored.
					throw new System.ArgumentException("Unable to use this part of the where clause in this version of Find: " + filter);
				}
			}

			IDataReader reader = null;
			TList<BprState> rows = new TList<BprState>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));

				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// Paging is done client side: all rows are read and Fill keeps only the slice from
				// start for pageLength rows.
				Fill(reader, rows, start, pageLength);
				
				// The second result set, when present, carries the unpaged total; without it count
				// stays -1.
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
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
		/// Returns rows from the <see cref="BprState"/> class, using a <see cref="IFilterParameter">IFilterParameter(s)</see> to refine the data retrieval.
		/// </summary>
		/// <remarks>
		/// This method overload does returns contents using an existing transaction, with the specified filter parameters and/or with ordering info,
		/// and returning paged data, including the total number of rows that would have been returned without paging.
		/// It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A collection of <see cref="IFilterParameter"/> objects defining the filtering.</param>
		/// <param name="orderBy">An expression defining the way by which the retrieved data is ordered; may be null. <seealso cref="T:OrderByParameter"/> objects</param>
		/// <param name="start">Row number (0-based) at which to start fetching rows; use value 0 to start at the beginning.</param>
		/// <param name="pageLength">Maximum number of rows to fetch; use value int.MaxValue to fetch all rows.</param>
		/// <param name="count">The out parameters containing the returned row count when the retrieval process completes.</param>
		/// <returns>A <see cref="TList{BprState}"/> instance holding the <see cref="BprState"/> items matching the criteria</returns>
		public override TList<BprState> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection filterParameters = null;
			if (parameters == null)
			{
				filterParameters = new SqlFilterParameterCollection();
			}
			else
			{
				// The cast assumes the collection holds SQL Server filter parameters; any other
				// implementation throws InvalidCastException here.
				filterParameters = (SqlFilterParameterCollection) parameters.GetParameters();
			}
						
			SqlDatabase database = new SqlDatabase(_connectionString);
			// Paging and ordering are built into the command itself, which is why Fill below takes
			// every row it returns.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Find_Dynamic", typeof(BprStateColumn), filterParameters, orderBy, start, pageLength);
			
			// Parameter
			for (int i = 0; i < filterParameters.Count; i++)
			{
				SqlFilterParameter sqlFilterParameter = filterParameters[i];
				database.AddInParameter(commandWrapper, sqlFilterParameter.Name, sqlFilterParameter.DbType, sqlFilterParameter.GetValue());
			}
		
			TList<BprState> rows = new TList<BprState>();
			IDataReader reader = null;
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
	
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				Fill(reader, rows, 0, int.MaxValue);
				// Defaults to the returned page size when the command yields no separate total.
				count = rows.Count;
				
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return rows;
		}
		#region GetAll

		/// <summary>
		/// Gets All rows from the 'BprState' table.
		/// </summary>
		/// <remarks>
		/// This method overload gets all the data fromt the database using an existing transaction.
		///  It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		///  It also allows you to fetch a range of rows instead of the entire table and counting the total number of
		///  rows that would have been fetched without paging.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number (0-based) at which to start fetching rows; use value 0 to start at the beginning.</param>
		/// <param name="pageLength">Maximum number of rows to fetch; use value int.MaxValue to fetch all rows.</param>
		/// <param name="count">Out paramter to return the total number of rows not taking into account the paging.</param>
		/// <returns>A <see cref="TList{BprState}"/> instance holding the <see cref="BprState"/> items.</returns>
		public override TList<BprState> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Get_List", _useStoredProcedure);
			IDataReader reader = null;
			TList<BprState> rows = new TList<BprState>();
			
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", rows));
	
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				Fill(reader, rows, start, pageLength);
				
				// get the count
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return rows;
		}

		#endregion GetAll

		#region GetPaged

		/// <summary>
		/// Gets a page of rows from the 'BprState' table.
		/// </summary>
		/// <remarks>
		/// This method overload gets all the data from the database, using an existing transaction, with paging support.
		///  It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		///  It also allows you to fetch a range of rows and counting the total number of
		///  rows that would have been fetched without paging.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">A filter clause (everything that comes after the WHERE keyword). <seealso cref="T:FilterParameter"/></param>
		/// <param name="orderBy">An expression defining the way by which the retrieved data is ordered; may be null. <seealso cref="T:OrderByParameter"/> objects</param>
		/// <param name="start">Row number (0-based) at which to start fetching rows; use value 0 to start at the beginning.</param>
		/// <param name="pageLength">Maximum number of rows to fetch; use value int.MaxValue to fetch all rows.</param>
		/// <param name="count">Out paramter to return the total number of rows not taking into account the paging.</param>
		/// <returns>A <see cref="TList{BprState}"/> instance holding the <see cref="BprState"/> items.</returns>
		public override TList<BprState> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_GetPaged", _useStoredProcedure);
			
			// Only rewritten for dynamic SQL; a stored procedure has no text to edit. The random
			// 8-character suffix keeps the internal page-index name from colliding with a user
			// column of that name in whereClause.
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				// In order to avoid Invalid Column name error when 
				// the where clause includes the columnname 'PageIndex'
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + System.Guid.NewGuid().ToString("N").Substring(0, 8));
			}
			
			// whereClause and orderBy are passed as text and used by the procedure as they are;
			// this method does not filter them.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// start is passed as a page index, not a row offset, unlike the Fill-based methods.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			IDataReader reader = null;
			TList<BprState> rows = new TList<BprState>();
			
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
			    
				Fill(reader, rows, 0, int.MaxValue);
				
				// get the count
				count = rows.Count;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
								
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", rows));
			}
			catch(Exception)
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
		#endregion GetPaged
		#region GetByPngIdProIdSttIdVersionId

		/// <summary>
		/// Gets rows from the datasource based on the PK_BprState index.
		/// </summary>
		/// <remarks>
		/// This method overload uses the PK_BprState index.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">Key field <c>PngId</c> to search on.</param>
		/// <param name="proId">Key field <c>ProId</c> to search on.</param>
		/// <param name="sttId">Key field <c>SttId</c> to search on.</param>
		/// <param name="versionId">Key field <c>VersionId</c> to search on.</param>
		/// <param name="start">Row number (0-based) at which to start fetching rows; use value 0 to start at the beginning.</param>
		/// <param name="pageLength">Maximum number of rows to fetch; use value int.MaxValue to fetch all rows.</param>
		/// <param name="count">The out parameters containing the returned row count when the retrieval process completes.</param>
		/// <returns>Returns an instance of the <see cref="BprState"/> class.</returns>
		public override BprState GetByPngIdProIdSttIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId,  int start, int pageLength , out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_GetByPngIdProIdSttIdVersionId", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, sttId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			IDataReader reader = null;
			TList<BprState> rows = new TList<BprState>();
			
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdProIdSttIdVersionId", rows));
	
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				// With a full key at most one row is expected; the paging arguments only narrow
				// what Fill keeps.
				Fill(reader, rows, start, pageLength);
				
				// get the count
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdProIdSttIdVersionId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			// Return immediately ...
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
				// More than one row for a primary-key lookup means the data or procedure breaks
				// key uniqueness, so it is raised rather than picking one.
				throw new DataException("Cannot find the unique instance of the class.");
			}
		}
		#endregion
		
		#endregion Find & Get
		
		#region BulkInsert
		
		/// <summary>
		/// Bulk Insert Into Database Using SqlBulkCopy
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entities">List of <c>BprState</c> instances</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprState> entities)
		{
			SqlBulkCopy bulkCopy;
			
			// A manager that exists but is not open falls back to a separate connection, so the
			// copy then commits independently of the caller's work.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection sqlConn = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction sqlTran = transactionManager.TransactionObject as SqlTransaction;
				// CheckConstraints makes the server enforce table constraints, which a bulk copy
				// otherwise skips.
				bulkCopy = new SqlBulkCopy(sqlConn, SqlBulkCopyOptions.CheckConstraints, sqlTran);
			}
			else
			{
				bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}

			// Seconds; large batches longer than six minutes fail with a timeout.
			bulkCopy.BulkCopyTimeout = 360;
			bulkCopy.DestinationTableName = "BprState";
			
			DataTable dataTable = new DataTable();
			DataRow dataRow;
			
			dataTable.Columns.Add("PngId", typeof(System.Int32));
			dataTable.Columns["PngId"].AllowDBNull = false;
			dataTable.Columns.Add("ProId", typeof(System.Int32));
			dataTable.Columns["ProId"].AllowDBNull = false;
			dataTable.Columns.Add("SttId", typeof(System.Int32));
			dataTable.Columns["SttId"].AllowDBNull = false;
			dataTable.Columns.Add("VersionId", typeof(System.Int32));
			dataTable.Columns["VersionId"].AllowDBNull = false;
			dataTable.Columns.Add("SttDescription", typeof(System.String));
			dataTable.Columns["SttDescription"].AllowDBNull = false;
			dataTable.Columns.Add("SttDefinition", typeof(System.Byte[]));
			dataTable.Columns["SttDefinition"].AllowDBNull = false;
			dataTable.Columns.Add("NetId", typeof(System.Int32));
			// NetId is the only nullable column, matching the nullable entity property mapped to
			// DBNull below.
			dataTable.Columns["NetId"].AllowDBNull = true;
			

			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			bulkCopy.ColumnMappings.Add("ProId", "ProId");
			bulkCopy.ColumnMappings.Add("SttId", "SttId");
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("SttDescription", "SttDescription");
			bulkCopy.ColumnMappings.Add("SttDefinition", "SttDefinition");
			bulkCopy.ColumnMappings.Add("NetId", "NetId");

			foreach (BprState entity in entities)
			{
				// Only new entities are copied; modified or deleted ones in the same list are left
				// untouched and keep their state.
				if (entity.EntityState == EntityState.Added)
				{
					dataRow = dataTable.NewRow();
					
					dataRow["PngId"] = entity.PngId;
					dataRow["ProId"] = entity.ProId;
					dataRow["SttId"] = entity.SttId;
					dataRow["VersionId"] = entity.VersionId;
					dataRow["SttDescription"] = entity.SttDescription;
					dataRow["SttDefinition"] = entity.SttDefinition;
					dataRow["NetId"] = entity.NetId.HasValue ? (object)entity.NetId : System.DBNull.Value;
				
					dataTable.Rows.Add(dataRow);
				}
			}
			
			// If the copy throws, no entity is accepted, so callers can retry the same list.
			try
			{
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}

			foreach (BprState entity in entities)
			{
				if (entity.EntityState == EntityState.Added)
				{
					// mark the entity as not added/modified/deleted
					entity.AcceptChanges();
				}
			}
		}
		#endregion BulkInsert

		#region Custom Insert, Update and Delete Methods
		
		/// <summary>
		/// Inserts a BprState record. 
		/// </summary>
		/// <remarks>
		/// This method overload does insert using an existing transaction.
		///  It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprState entity</param>
		public override bool Insert(TransactionManager transactionManager, BprState entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Insert", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@SttDescription", DbType.AnsiString, entity.SttDescription);
			database.AddInParameter(commandWrapper, "@SttDefinition", DbType.Binary, entity.SttDefinition);
			database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, entity.NetId.HasValue ? (object)entity.NetId : System.DBNull.Value);
			
			
			int results = 0;
			
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			// get original values of the primary key in case the PK itself was updated:
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalSttId = entity.SttId;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			
			return Convert.ToBoolean(results);
		}

		/// <summary>
		/// Updates a BprState record. 
		/// </summary>
		/// <remarks>
		/// This method overload does update using an existing transaction.
		///  It takes a <see cref="TransactionManager"/> object as a parameter, in order to execute in a transacted way.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprState entity</param>
		public override bool Update(TransactionManager transactionManager, BprState entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprState_Update", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			// Each Original value identifies the row to change, so the key itself can be updated;
			// the entity must carry the key it was loaded with.
			database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@OriginalProId", DbType.Int32, entity.OriginalProId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId);
			database.AddInParameter(commandWrapper, "@OriginalSttId", DbType.Int32, entity.OriginalSttId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
			database.AddInParameter(commandWrapper, "@SttDescription", DbType.AnsiString, entity.SttDescription);
			database.AddInParameter(commandWrapper, "@SttDefinition", DbType.Binary, entity.SttDefinition);
			database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, entity.NetId.HasValue ? (object)entity.NetId : System.DBNull.Value);
			
			
			int results = 0;
			
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			if (DataRepository.Provider.EnableEntityTracking)
			{
				// The tracker key still reflects the old primary key at this point, so it is
				// removed before the key fields are reset.
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			
			// get original values of the primary key in case the PK itself was updated:
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalSttId = entity.SttId;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			
			return Convert.ToBoolean(results);
		}	

		#endregion
	} // End Class
} // End namespace
