using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{	
	///<summary>
	/// Represents the SQL Server implementation of <see cref="BprInstSubProActivityProviderBase"/>.
	///</summary>
	public abstract class SqlBprInstSubProActivityProviderBase : BprInstSubProActivityProviderBase
	{	
		#region Private Members	
		
		/// <summary>
		/// The <see cref="SqlDatabase"/> connection string.
		/// </summary>
		private string _connectionString;
		
		/// <summary>
		/// Whether to use Stored Procedures or not.
		/// </summary>
		private bool _useStoredProcedure;
		
		/// <summary>
		/// The database provider invariant name.
		/// </summary>
		private string _providerInvariantName;
		
		#endregion
		
		#region Contructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprInstSubProActivityProviderBase"/> class.
		/// </summary>
		public SqlBprInstSubProActivityProviderBase()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprInstSubProActivityProviderBase"/> class.
		/// </summary>
		/// <param name="connectionString">The <see cref="SqlDatabase"/> connection string.</param>
		/// <param name="useStoredProcedure">Whether to use Stored Procedures or not.</param>
		/// <param name="providerInvariantName">The database provider invariant name.</param>
		public SqlBprInstSubProActivityProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			// The parameterless constructor leaves these values null and false until the
			// properties are set.
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the <see cref="SqlDatabase"/> connection string.
		/// </summary>
		/// <value>The <see cref="SqlDatabase"/> connection string.</value>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether Stored Procedures will be used.
		/// </summary>
		/// <value>A value indicating whether Stored Procedures will be used.</value>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}
		
		/// <summary>
		/// Gets or sets the database provider invariant name.
		/// </summary>
		/// <value>The database provider invariant name.</value>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}
		#endregion

		#region Delete Methods
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">Key field of the BprInstSubProActivity table.</param>
		/// <param name="pngId">Key field of the BprInstSubProActivity table.</param>
		/// <param name="proId">Key field of the BprInstSubProActivity table.</param>
		/// <param name="actId">Key field of the BprInstSubProActivity table.</param>
		/// <param name="versionId">Key field of the BprInstSubProActivity table.</param> 
		/// <returns>Returns true if operation suceeded.</returns>
		override public bool Delete(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId)
		{		
			// A new SqlDatabase is built from the connection string on every call. The string must
			// be set, through the constructor or the property, before any data method runs.
			SqlDatabase database = new SqlDatabase(_connectionString);
			
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Delete", _useStoredProcedure);
			
				database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, insId);
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, actId);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			
			// Handlers receive the command before it runs, with the parameters already added.
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			int result = 0;
			// With a transaction manager the command runs inside that transaction; otherwise it
			// runs on a connection from the connection string.
			if (transactionManager != null)
			{
				result = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				result = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			// Tracking is stopped for this key even when no row was deleted.
			if (DataRepository.Provider.EnableEntityTracking)
			{//for enables Entity Tracking
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems( typeof(BprInstSubProActivity), insId, pngId, proId, actId, versionId));
			}
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			// A zero count means no row matched the key.
			if (result == 0)
				return false;
				

			commandWrapper = null;			
			// Any nonzero count yields true, including a negative one.
			return Convert.ToBoolean(result);
		}

		#endregion
		
		#region Find Methods
		
		///<summary>
		///	Returns rows meeting the whereClause condition from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The expression WHERE clause (passing null will return all rows).</param>
		/// <param name='start'>Row number at which to start reading.</param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns a <see cref="TList"/> of 'BprInstSubProActivity' objects.</returns>
		///<remarks>Operators must be capitalized (OR, AND)</remarks> 
		override public TList<BprInstSubProActivity> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// The count stays -1 unless the procedure returns a second result set with a count in
			// its first column.
			count = -1;
			
			// A null clause is treated as empty, which yields no items and leaves every filter
			// parameter null.
			if (whereClause == null)
				whereClause = String.Empty;
			
			// Check whereClause to make sure we are to call a Static Procedure
			if(whereClause.IndexOf(";") > -1)
				// return a empty list
				return new TList<BprInstSubProActivity>();
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Find", _useStoredProcedure);
			
			bool searchUsingOR = false;
			
			// A single flag covers the whole clause, so a mix of AND and OR is searched entirely
			// in OR mode. IndexOf must be greater than 0, so " OR " at the very start does not
			// count.
			if (whereClause.IndexOf(" OR ") > 0 )
				searchUsingOR = true;
			
			// Every filter parameter starts as DBNull, so a column missing from the where clause
			// is passed as null.
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@IspaState", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@IspaDate", DbType.DateTime, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@IspaLock", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@IspaUsrIdLock", DbType.AnsiString, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@IspaDue", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@LockLog", DbType.Binary, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@DueLog", DbType.Binary, System.DBNull.Value);
			
			
			// Only uppercase " AND " and " OR " with a space on each side act as separators. A
			// lowercase "and" stays inside one item and becomes part of that item's value.
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// Lowercasing happens after the split, so the values are lowercased as well as the
			// column names. A UsrId filter is therefore sent in lower case.
			string[] items = whereClause.Length == 0 ? new string[0] : whereClause.ToLower().Split(new char[] {'|'});
			
			char[] delimiterEqual = { '=' };
			char[] delimiterQuote = { '\'' };
			
			IDataReader reader = null;
			foreach(string item in items)
			{
				if(item.Trim().StartsWith("insid ")||item.Trim().StartsWith("insid=")){
					// Each item has already been lowercased and trimmed, so the prefix length
					// strips the column name and the rest is peeled off in order. For example,
					// "InsId = '5'" becomes "insid = '5'", then " = '5'" after removing 5
					// characters, then "= '5'", " '5'", "'5'" and finally "5".
					database.SetParameterValue(commandWrapper, "@InsId", item.Trim().Remove(0, 5).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("pngid ")||item.Trim().StartsWith("pngid=")){
					database.SetParameterValue(commandWrapper, "@PngId", item.Trim().Remove(0, 5).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("proid ")||item.Trim().StartsWith("proid=")){
					database.SetParameterValue(commandWrapper, "@ProId", item.Trim().Remove(0, 5).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("actid ")||item.Trim().StartsWith("actid=")){
					database.SetParameterValue(commandWrapper, "@ActId", item.Trim().Remove(0, 5).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("versionid ")||item.Trim().StartsWith("versionid=")){
					// 9 is the length of "versionid". Each Remove count must equal the length of
					// its own prefix, for example 13 for "ispausridlock".
					database.SetParameterValue(commandWrapper, "@VersionId", item.Trim().Remove(0, 9).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("ispastate ")||item.Trim().StartsWith("ispastate=")){
					database.SetParameterValue(commandWrapper, "@IspaState", item.Trim().Remove(0, 9).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("usrid ")||item.Trim().StartsWith("usrid=")){
					database.SetParameterValue(commandWrapper, "@UsrId", item.Trim().Remove(0, 5).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("ispadate ")||item.Trim().StartsWith("ispadate=")){
					database.SetParameterValue(commandWrapper, "@IspaDate", item.Trim().Remove(0, 8).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("ispalock ")||item.Trim().StartsWith("ispalock=")){
					database.SetParameterValue(commandWrapper, "@IspaLock", item.Trim().Remove(0, 8).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("ispausridlock ")||item.Trim().StartsWith("ispausridlock=")){
					database.SetParameterValue(commandWrapper, "@IspaUsrIdLock", item.Trim().Remove(0, 13).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("ispadue ")||item.Trim().StartsWith("ispadue=")){
					database.SetParameterValue(commandWrapper, "@IspaDue", item.Trim().Remove(0, 7).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("locklog ")||item.Trim().StartsWith("locklog=")){
					database.SetParameterValue(commandWrapper, "@LockLog", item.Trim().Remove(0, 7).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else if(item.Trim().StartsWith("duelog ")||item.Trim().StartsWith("duelog=")){
					database.SetParameterValue(commandWrapper, "@DueLog", item.Trim().Remove(0, 6).Trim().TrimStart(delimiterEqual).Trim().Trim(delimiterQuote));
				}
				else{
					// Any item that does not start with a known column name followed by a space or
					// "=" aborts the search before the command runs.
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + item);
				}
			}
			
			TList<BprInstSubProActivity> rows = new TList<BprInstSubProActivity>();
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
					
				// start and pageLength go only to Fill; the command itself receives no paging
				// parameters.
				Fill(reader, rows, start, pageLength);
				
				// Read the __count return param around to DataRepository if the field exists
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));			
			}
			finally
			{
				// The reader is closed even if Fill or the event handlers throw.
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return rows;
		}
		
		///<summary>
		///	Returns rows meeting the whereClause condition from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A IFilterParameterCollection of parameters.</param>
		/// <param name='start'>Row number at which to start reading.</param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name="orderBy">ORDER BY clause. (pass <c>null</c> or <c>String.Empty</c> if no ordering is desired)</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns a <see cref="TList"/> of 'BprInstSubProActivity' objects.</returns>
		override public TList<BprInstSubProActivity> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			// With no filter collection, an empty one is used, so no parameters are added.
			SqlFilterParameterCollection sqlParams = null;
			if (parameters == null)
				sqlParams = new SqlFilterParameterCollection();
			else
				sqlParams = parameters.GetParameters();
				
			SqlDatabase database = new SqlDatabase(_connectionString);
			// Ordering and paging go into the command itself, which is why Fill below reads every
			// returned row.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Find_Dynamic", 
				typeof(BprInstSubProActivityColumn), sqlParams, orderBy, start, pageLength);
			
			for (int i = 0; i < sqlParams.Count; i++)
			{
				SqlFilterParameter sqlparam = sqlParams[i];
				// Parameters are added after the command is built, one per filter, under the names
				// the filter collection supplies.
				database.AddInParameter(commandWrapper, sqlparam.Name, sqlparam.DbType, sqlparam.GetValue());
			}
			
			TList<BprInstSubProActivity> rows = new TList<BprInstSubProActivity>();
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
				// This is the fallback count when the procedure returns no second result set.
				count = rows.Count;
				
				// Read the __count return param around to DataRepository if the field exists
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						count = reader.GetInt32(0);
					}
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
		#endregion
		
		#region Get Methods
		
		///<summary>
		///	Returns all rows from the BprInstSubProActivity table.
		///</summary>
		/// <param name='start'>Row number at which to start reading.</param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns a typed collection of BprInstSubProActivity objects.</returns>
		override public TList<BprInstSubProActivity> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{		
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Get_List", _useStoredProcedure);
			
			IDataReader reader = null;
				
			TList<BprInstSubProActivity> rows = new TList<BprInstSubProActivity>();
			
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
					
				// The count stays -1 when the procedure returns no second result set.
				Fill(reader, rows, start, pageLength);
				
				// get row count					
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						count = reader.GetInt32(0);
					}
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
		
		
		///<summary>
		///	Returns a page of rows from the BprInstSubProActivity table that match the whereClause condition.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The expression WHERE clause.</param>
		/// <param name="orderBy">ORDER BY clause.</param>
		/// <param name='start'>Row number at which to start reading.</param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns a typed collection of BprInstSubProActivity objects.</returns>
		///<remarks>Operators must be capitalized (OR, AND)</remarks> 
		public override TList<BprInstSubProActivity> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{		
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_GetPaged", _useStoredProcedure);
			
			
			// we are going to replace these token with unique ones, this is because SQL Server 2005 bug when these tokens are used more one time in the same query
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				// A text command gets a fresh suffix on the page index token each call. The "N"
				// format gives 32 hex digits, and the first 8 are appended, for example PAGE_INDEX
				// + "3f2a9c01".
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			}
			
			// The where clause is passed through as text here, without the parsing or semicolon
			// check used by Find.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			
			IDataReader reader = null;
				
			TList<BprInstSubProActivity> rows = new TList<BprInstSubProActivity>();
			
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
					
				// Paging is handed to the procedure through @PageIndex and @PageSize, so every row
				// it returns is read.
				Fill(reader, rows, 0, int.MaxValue);
				// Without a second result set the count falls back to the number of rows on this
				// page, not the total.
				count = rows.Count;
				
				// Read the __count return param around to DataRepository if the field exists
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						count = reader.GetInt32(0);
					}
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

		
		///<summary>
		///	Returns a row from the BprInstSubProActivity table that matches the specified primary key
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="_insId">A unique identifier used in the query criteria (Key 1).</param>
		///<param name="_pngId">A unique identifier used in the query criteria (Key 2).</param>
		///<param name="_proId">A unique identifier used in the query criteria (Key 3).</param>
		///<param name="_actId">A unique identifier used in the query criteria (Key 4).</param>
		///<param name="_versionId">A unique identifier used in the query criteria (Key 5).</param>
		/// <param name='start'>Row number at which to start reading.</param>
		/// <param name='pageLength'>Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of BprInstSubProActivity class.</returns>
		override public BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count)
		{      
			SqlDatabase database = new SqlDatabase(_connectionString);			
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_GetByInsIdPngIdProIdActIdVersionId", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, insId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, actId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			
			IDataReader reader = null;
			
			TList<BprInstSubProActivity> rows = new TList<BprInstSubProActivity>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByInsIdPngIdProIdActIdVersionId", rows));
					
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
					
				Fill(reader, rows, start, pageLength);
				
				// get row count					
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByInsIdPngIdProIdActIdVersionId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			
			// A full five-part key must match at most one row. No match returns null and several
			// matches throw.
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

		#region BulkInsert Method
		/// <summary>
		/// Bulk inserts a collection of BprInstSubProActivity in the database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entities">An existing collection of BprInstSubProActivity instances.</param>
		override public void BulkInsert(TransactionManager transactionManager, TList<BprInstSubProActivity> entities)
		{
			SqlBulkCopy bulkCopy = null;
			
			// Only an open transaction manager is joined here. The other methods use any non-null
			// manager regardless of its state.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				// Bulk Copy
				SqlConnection connection = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction transaction = transactionManager.TransactionObject as SqlTransaction;
				// The bulk copy shares the transaction's connection and transaction, so the rows
				// commit or roll back with it.
				bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, transaction);
			}
			else
			{
				// Bulk Copy
				bulkCopy = new SqlBulkCopy(this.ConnectionString, SqlBulkCopyOptions.CheckConstraints);
			}
			
			// set the destination table name
			bulkCopy.BulkCopyTimeout = 360;
			// The table name is unqualified, so SQL Server resolves it against the login's default
			// schema.
			bulkCopy.DestinationTableName = "BprInstSubProActivity";
			
			// create the datatable object
			DataTable dataTable = new DataTable();
			
			// Table schema for the DataTable
			// this must match _exactly_ with the schema for your SQL table
			dataTable.Columns.Add( "InsId", typeof(System.Int32));
			// The first nine columns reject DBNull. The last four accept it, matching the nullable
			// values assigned below.
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("PngId", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ProId", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ActId", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("VersionId", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ISPAState", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("UsrId", typeof(System.String));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ISPADate", typeof(System.DateTime));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ISPALock", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = false;
			dataTable.Columns.Add("ISPAUsrIdLock", typeof(System.String));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = true;			
			dataTable.Columns.Add("ISPADue", typeof(System.Int32));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = true;			
			dataTable.Columns.Add("LockLog", typeof(System.Byte[]));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = true;			
			dataTable.Columns.Add("DueLog", typeof(System.Byte[]));
			dataTable.Columns[dataTable.Columns.Count - 1].AllowDBNull = true;			
			
			// Add mappings
			// this must match _exactly_ with the schema for your SQL table
			bulkCopy.ColumnMappings.Add("InsId", "InsId");
			// Destination names must match the table's column names. The DataTable names are the
			// source side of each mapping.
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			bulkCopy.ColumnMappings.Add("ProId", "ProId");
			bulkCopy.ColumnMappings.Add("ActId", "ActId");
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("ISPAState", "ISPAState");
			bulkCopy.ColumnMappings.Add("UsrId", "UsrId");
			bulkCopy.ColumnMappings.Add("ISPADate", "ISPADate");
			bulkCopy.ColumnMappings.Add("ISPALock", "ISPALock");
			bulkCopy.ColumnMappings.Add("ISPAUsrIdLock", "ISPAUsrIdLock");
			bulkCopy.ColumnMappings.Add("ISPADue", "ISPADue");
			bulkCopy.ColumnMappings.Add("LockLog", "LockLog");
			bulkCopy.ColumnMappings.Add("DueLog", "DueLog");
			
			foreach (BprInstSubProActivity c in entities)
			{
				// Only entities in the Added state are copied. Others in the collection are
				// skipped and left unchanged.
				if (c.EntityState == EntityState.Added)
				{
					DataRow dataRow = dataTable.NewRow();
					
					dataRow["InsId"] = c.InsId;
					dataRow["PngId"] = c.PngId;
					dataRow["ProId"] = c.ProId;
					dataRow["ActId"] = c.ActId;
					dataRow["VersionId"] = c.VersionId;
					dataRow["ISPAState"] = c.IspaState;
					dataRow["UsrId"] = c.UsrId;
					dataRow["ISPADate"] = c.IspaDate;
					dataRow["ISPALock"] = c.IspaLock;
					dataRow["ISPAUsrIdLock"] = c.IspaUsrIdLock;
					// A null IspaDue is turned into DBNull explicitly, because the DataRow needs
					// DBNull rather than a boxed null.
					dataRow["ISPADue"] = c.IspaDue.HasValue ? (object)c.IspaDue : System.DBNull.Value;
					dataRow["LockLog"] = c.LockLog;
					dataRow["DueLog"] = c.DueLog;
					dataTable.Rows.Add(dataRow);
				}
			}
			
			// write the data in the "dataTable"
			try
			{
				// If WriteToServer throws, the loop below does not run, so the entities stay Added
				// and can be retried.
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}
			
			// Changes are accepted only after the whole copy succeeded.
			foreach (BprInstSubProActivity c in entities)
			{
				if (c.EntityState == EntityState.Added)
				{
					c.AcceptChanges();
				}
			}
		}
		#endregion
		
		#region InsertMethod		
		///<summary>
		///	Inserts a <see cref="BprInstSubProActivity"/> instance into the database.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="entity">A <see cref="BprInstSubProActivity"/> instance.</param>
		override public bool Insert(TransactionManager transactionManager, BprInstSubProActivity entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Insert", _useStoredProcedure);
				database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, entity.ActId);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
				database.AddInParameter(commandWrapper, "@IspaState", DbType.Int32, entity.IspaState);
				database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
				database.AddInParameter(commandWrapper, "@IspaDate", DbType.DateTime, entity.IspaDate);
				database.AddInParameter(commandWrapper, "@IspaLock", DbType.Int32, entity.IspaLock);
				database.AddInParameter(commandWrapper, "@IspaUsrIdLock", DbType.AnsiString, entity.IspaUsrIdLock);
				// A null IspaDue is sent as DBNull. The other values are passed as they are.
				database.AddInParameter(commandWrapper, "@IspaDue", DbType.Int32, entity.IspaDue.HasValue ? (object)entity.IspaDue : System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@LockLog", DbType.Binary, entity.LockLog);
				database.AddInParameter(commandWrapper, "@DueLog", DbType.Binary, entity.DueLog);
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
			
			
			
			// The originals are set to the keys just written, so a later Update finds the row by
			// them.
			entity.OriginalInsId = entity.InsId;
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalActId = entity.ActId;
			entity.OriginalVersionId = entity.VersionId;
			// The entity is marked unchanged regardless of the returned row count.
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));		
			
			return Convert.ToBoolean(results);
		}		
		#endregion
		
		#region UpdateMethod

		/// <summary>
		/// Updates the specified entity.
		/// </summary>
		/// <param name="transactionManager">The transaction manager.</param>
		/// <param name="entity">The entity.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		override public bool Update(TransactionManager transactionManager, BprInstSubProActivity entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProActivity_Update", _useStoredProcedure);
			
				database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);
				// Both the current and the original key values are sent, so the key columns can
				// change in an update. The row is located by the originals.
				database.AddInParameter(commandWrapper, "@OriginalInsId", DbType.Int32, entity.OriginalInsId);
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
				database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
				database.AddInParameter(commandWrapper, "@OriginalProId", DbType.Int32, entity.OriginalProId);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, entity.ActId);
				database.AddInParameter(commandWrapper, "@OriginalActId", DbType.Int32, entity.OriginalActId);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
				database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
				database.AddInParameter(commandWrapper, "@IspaState", DbType.Int32, entity.IspaState);
				database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
				database.AddInParameter(commandWrapper, "@IspaDate", DbType.DateTime, entity.IspaDate);
				database.AddInParameter(commandWrapper, "@IspaLock", DbType.Int32, entity.IspaLock);
				database.AddInParameter(commandWrapper, "@IspaUsrIdLock", DbType.AnsiString, entity.IspaUsrIdLock);
				database.AddInParameter(commandWrapper, "@IspaDue", DbType.Int32, entity.IspaDue.HasValue ? (object)entity.IspaDue : System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@LockLog", DbType.Binary, entity.LockLog);
				database.AddInParameter(commandWrapper, "@DueLog", DbType.Binary, entity.DueLog);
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
			
			// The entity is dropped from tracking under its key after the update runs, whatever
			// the row count.
			if (DataRepository.Provider.EnableEntityTracking)
			{//for enables Entity Tracking
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			
			// The originals are reset to the new keys so the next update locates the row as it now
			// stands.
			entity.OriginalInsId = entity.InsId;
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalActId = entity.ActId;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			
			return Convert.ToBoolean(results);
		}
		#endregion
		
	} // end class
} // end namespace
