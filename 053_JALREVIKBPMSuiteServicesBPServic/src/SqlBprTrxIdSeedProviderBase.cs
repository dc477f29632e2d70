#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using System.Collections.Generic;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	///<summary>
	/// This class is the base class for any <see cref="BprTrxIdSeedProviderBase"/> implementation.
	/// It provide all the necessary functionalities to fill entities from the database.
	/// The property <see cref="EntityProviderBaseCore{TEntity, TKey}.EnableEntityTracking"/> from DataRepository class define if fetched Entity DataSource
	/// will be placed into the EntityManager for change tracking, or whether to load data from the EntityManager rather than the DataSource.
	/// This class can override methods defined in the partial class <c>BprTrxIdSeedProviderBase</c>
	/// </summary>
	public abstract class SqlBprTrxIdSeedProviderBase : BprTrxIdSeedProviderBase
	{		
		#region Private Fields
		
		/// <summary>
		/// Every data method builds a new SqlDatabase from this value on each call, so it must be
		/// set before the first call; changing it affects only later calls.
		/// </summary>
		private string _connectionString = null;
		private bool _useStoredProcedure = false;
		private string _providerInvariantName = null;
		
		#endregion
	
		#region Contructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprTrxIdSeedProviderBase"/> class.
		/// </summary>
		public SqlBprTrxIdSeedProviderBase()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprTrxIdSeedProviderBase"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string to use to connect to the database.</param>
		/// <param name="useStoredProcedure">A bool value indicating whether the stored procedure should be used.</param>
		/// <param name="providerInvariantName">The name of the data provider on which SqlClient database is based.</param>
		public SqlBprTrxIdSeedProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		
		#endregion
		
		#region Properties
			
		/// <summary>
		/// Gets or sets the connection string to use to connect to the database.
		/// </summary>
		public string ConnectionString
		{
			get {return _connectionString; }
			set {_connectionString = value; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the stored procedure should be used.
		/// </summary>
		public bool UseStoredProcedure
		{
			get {return _useStoredProcedure; }
			set {_useStoredProcedure = value; }
		}
		
		/// <summary>
		/// Gets or sets the name of the data provider on which SqlClient database is based.
		/// </summary>
		public string ProviderInvariantName
		{
			get {return _providerInvariantName; }
			set {_providerInvariantName = value; }
		}
			
	
		#endregion
		
		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="trxId">Key field of the BprTrxIdSeed table.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, int trxId)
		{			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Delete", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@TrxId", DbType.Int32, trxId);
			
			// Requesting fires before execution. If execution throws, Requested is never raised
			// and tracking is left unchanged.
			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int results = 0;
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
		
			// Remove the entity from the cache
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// The entity is dropped from tracking by a key built from the type and trxId, even
				// when no row was deleted.
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprTrxIdSeed), new object[] { trxId }));
			}
			
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			commandWrapper = null;
			// Zero gives false. Any other count, including the -1 reported when row counting is
			// switched off, gives true.
			if (results == 0) return false;
			return Convert.ToBoolean(results);
		}
		
		/// <summary>
		/// Returns rows meeting the whereClause condition from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="whereClause">SQL WHERE clause, should not contains the WHERE keyword like Title = 'any title'</param>
		/// <param name="start">Row number at which to start reading. First row is 0.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource without paging. -1 if whereClause contains PagingParameters or if transactionManager contains a Transaction that must be Commited or Rollbacked.</param>
		/// <returns>A <see cref="TList&lt;BprTrxIdSeed&gt;"/> instance.</returns>
		public override TList<BprTrxIdSeed> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// Assigned first so the out parameter is set on the early return below as well as when
			// no count result set comes back.
			count = -1;
			// A clause containing ';' runs no query and yields an empty list with count -1.
			if (whereClause.IndexOf(";") > -1)
			{
				return new TList<BprTrxIdSeed>();
			}
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Find", _useStoredProcedure);
			
			bool searchUsingOR = false;
			
			// One flag covers the whole clause, so a clause mixing AND and OR is searched as
			// all-OR. The match is case-sensitive: a lower-case " or " leaves the flag false.
			if (whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}
			
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			// The conditional always yields DBNull.Value, so every column starts unset; only
			// columns named in the clause receive a value below.
			database.AddInParameter(commandWrapper, "@TrxId", DbType.Int32, (DBNull.Value == null) ? (object)DBNull.Value : (object)(DBNull.Value));
			database.AddInParameter(commandWrapper, "@TrxDate", DbType.DateTime, (DBNull.Value == null) ? (object)DBNull.Value : (object)(DBNull.Value));
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, (DBNull.Value == null) ? (object)DBNull.Value : (object)(DBNull.Value));

            // Splitting happens before lower-casing, so only upper-case " AND " and " OR "
            // separate conditions. For example, "TrxId = 5 AND UsrId = 'ab'" becomes "trxid = 5"
            // and "usrid = 'ab'".
            whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");

            // parse & set
            string[] conditions = whereClause.ToLower().Split('|');
            char[] equalsChars = { '=' };
            char[] quoteChars = { '\'' };
            foreach (string condition in conditions)
            {
                // The name must be followed by a space or '='. Remove(0, 5) drops "trxid", then
                // one run of '=' and the quotes are trimmed: " trxid = '5' " becomes "5". Values
                // have already been lower-cased, and the text is passed as a string for the
                // provider to convert.
                if (condition.Trim().StartsWith("trxid ") || condition.Trim().StartsWith("trxid="))
                {
                    database.SetParameterValue(commandWrapper, "@TrxId", condition.Trim().Remove(0, 5).Trim().TrimStart(equalsChars).Trim().Trim(quoteChars));
                    continue;
                }
                else if (condition.Trim().StartsWith("trxdate ") || condition.Trim().StartsWith("trxdate="))
                {
                    database.SetParameterValue(commandWrapper, "@TrxDate", condition.Trim().Remove(0, 7).Trim().TrimStart(equalsChars).Trim().Trim(quoteChars));
                    continue;
                }
                else if (condition.Trim().StartsWith("usrid ") || condition.Trim().StartsWith("usrid="))
                {
                    database.SetParameterValue(commandWrapper, "@UsrId", condition.Trim().Remove(0, 5).Trim().TrimStart(equalsChars).Trim().Trim(quoteChars));
                    continue;
                }
                else
                {
                    // Any other condition throws, including the single empty condition that an
                    // empty whereClause produces.
                    throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + condition);
                }
            }
		
			IDataReader reader = null;
			
			TList<BprTrxIdSeed> rows = new TList<BprTrxIdSeed>();
		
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
				BprTrxIdSeedProviderBaseCore.Fill(reader, rows, start, pageLength);
				// get the count out
				if (reader.NextResult() && reader.Read()) {
					count = reader.GetInt32(0);
				}
			
			
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				// Runs even when the command or Fill throws, so the reader is always closed.
				if (reader != null) reader.Close();
				commandWrapper = null;
			}			
		
			return rows;
		}
		
		/// <summary>
		/// Returns a page of rows from the DataSource using a dynamic query built after the parameters defined in 'parameters' 
		/// may be null and this is equivalent of calling GetAll.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="parameters">A <see cref="IFilterParameterCollection"/> instance, may be null.</param>
		/// <param name="orderBy">A <see cref="BprTrxIdSeedColumn"/> instance, may be null.</param>
		/// <param name="start">Row number at which to start reading. First row is 1.</param>
		/// <param name="pageLength">The number of rows to select.</param>
		/// <param name="count">Number of rows in the DataSource without paging. -1 if whereClause contains PagingParameters or if transactionManager contains a Transaction that must be Commited or Rollbacked.</param>
		/// <returns>A <see cref="TList&lt;BprTrxIdSeed&gt;"/> instance.</returns>
		public override TList<BprTrxIdSeed> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{	
			SqlFilterParameterCollection sqlFilterParameters = null;
			if (parameters == null)
			{
				sqlFilterParameters = new SqlFilterParameterCollection();
			}
			else
			{
				// These parameters shape the generated command and also supply the values bound
				// below, so their names must match.
				sqlFilterParameters = parameters.GetParameters();
			}
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Find_Dynamic", typeof(BprTrxIdSeedColumn), sqlFilterParameters, orderBy, start, pageLength);
			
			for (int i = 0; i < sqlFilterParameters.Count; i++)
			{
				SqlFilterParameter filter = sqlFilterParameters[i];
				database.AddInParameter(commandWrapper, filter.Name, filter.DbType, filter.GetValue());
			}
			
			TList<BprTrxIdSeed> rows = new TList<BprTrxIdSeed>();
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
				
				// The page comes from the command built with start and pageLength, so every
				// returned row is kept.
				BprTrxIdSeedProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
				// as we cannot use an out parameter in this case, we need to get count from a resultset
				count = rows.Count;
				if (reader.NextResult() && reader.Read()) {
					count = reader.GetInt32(0);
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if(reader != null) reader.Close();
				commandWrapper = null;
			}			
		
			return rows;
		}
		
		/// <summary>
		/// Gets all rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="start">Row number at which to start reading. First row is 0.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource without paging. -1 if transactionManager contains a Transaction that must be Commited or Rollbacked.</param>
		/// <returns>A <see cref="TList&lt;BprTrxIdSeed&gt;"/> instance.</returns>
		public override TList<BprTrxIdSeed> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Get_List", _useStoredProcedure);
			IDataReader reader = null;		
			
			TList<BprTrxIdSeed> rows = new TList<BprTrxIdSeed>();
			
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
				
				BprTrxIdSeedProviderBaseCore.Fill(reader, rows, start, pageLength);
				// get the count out
				if (reader.NextResult() && reader.Read()) {
					count = reader.GetInt32(0);
				} else {
					count = -1;
				}			
			
			
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", rows));
			}
			finally
			{
				if(reader!=null) reader.Close();
				commandWrapper = null;
			}			
		
			return rows;
		}
		
		/// <summary>
		/// Returns a page of rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="whereClause">SQL WHERE clause, should not contains the WHERE keyword like Title = 'any title'</param>
		/// <param name="orderBy">SQL ORDER BY clause, should not contains the ORDER BY keywords like Title DESC</param>
		/// <param name="start">Row number at which to start reading. First row is 0.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource without paging. -1 if whereClause contains PagingParameters or if transactionManager contains a Transaction that must be Commited or Rollbacked.</param>
		/// <returns>A <see cref="TList&lt;BprTrxIdSeed&gt;"/> instance.</returns>
		public override TList<BprTrxIdSeed> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_GetPaged", _useStoredProcedure);
			// For text commands, 8 hex characters of a new GUID are appended to the page-index
			// token, so the name differs from call to call.
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			
			// The where and order-by text go to the command as string parameters and are not
			// parsed or checked here, unlike in Find.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// start is bound as the page index.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			IDataReader reader = null;		
			
			TList<BprTrxIdSeed> rows = new TList<BprTrxIdSeed>();
			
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
				
				BprTrxIdSeedProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
				// as we cannot use an out parameter in this case, we need to get count from a resultset
				count = rows.Count;
				if (reader.NextResult() && reader.Read()) {
					count = reader.GetInt32(0);
				}
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", rows));
			}
            catch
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
		/// Gets a row from the datasource based on the primary key TrxId.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="trxId">Key field of the BprTrxIdSeed table.</param>
		/// <param name="start">Row number at which to start reading. First row is 0.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out parameter, number of rows in the DataSource without paging. -1 if transactionManager contains a Transaction that must be Commited or Rollbacked.</param>
		/// <remarks>Can throw an exception is more than one record is found</remarks>
		/// <returns>Returns an instance of the BprTrxIdSeed class, or null if no record is found.</returns>
		public override BprTrxIdSeed GetByTrxId(TransactionManager transactionManager, int trxId, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_GetByTrxId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@TrxId", DbType.Int32, trxId);
			IDataReader reader = null;
			
			TList<BprTrxIdSeed> rows = new TList<BprTrxIdSeed>();
			
			try
			{
				this.OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByTrxId", rows));
			
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{				
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				BprTrxIdSeedProviderBaseCore.Fill(reader, rows, start, pageLength);
				// get the count out
				if (reader.NextResult() && reader.Read()) {
					count = reader.GetInt32(0);
				} else {
					count = -1;
				}		
			
			
				this.OnDataRequested(new CommandEventArgs(commandWrapper, "GetByTrxId", rows));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			
			// Count and events are already handled by this point. No row returns null, and more
			// than one row throws rather than picking one.
			if (rows.Count == 1)
				return rows[0];
			else if (rows.Count == 0)
				return null;
			else
				throw new DataException("Cannot find the unique instance of the class.");
		} //GetByTrxId
		
		/// <summary>
		/// Inserts a entity collection as a Bulk query to the DataSource with a SqlBulkCopy, rows within the collection that are marked deleted will not be inserted.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="entities">A list of entities that needs to be inserted.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprTrxIdSeed> entities)
		{				
System.Data.SqlClient.SqlBulkCopy bulkCopy;

// Joins the caller's transaction only when it is open. Otherwise the copy opens its own connection
// and commits outside any transaction the manager may hold.
if (transactionManager != null && transactionManager.IsOpen)
{
	// The 'as' casts give null if the transaction does not belong to SqlClient.
	bulkCopy = new System.Data.SqlClient.SqlBulkCopy(transactionManager.TransactionObject.Connection as System.Data.SqlClient.SqlConnection, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints, transactionManager.TransactionObject as System.Data.SqlClient.SqlTransaction);
}
else
{
	bulkCopy = new System.Data.SqlClient.SqlBulkCopy(_connectionString, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints);
}

// Seconds.
bulkCopy.BulkCopyTimeout = 360;
bulkCopy.DestinationTableName = "BprTrxIdSeed";
DataTable dataTable = new DataTable();

// Column names and types must match the destination table, because the mappings below pair them by
// name.
dataTable.Columns.Add("TrxId", typeof(System.Int32));
dataTable.Columns.Add("TrxDate", typeof(System.DateTime));
dataTable.Columns.Add("UsrId", typeof(System.String));
dataTable.Columns["TrxId"].AllowDBNull = false;
dataTable.Columns["TrxDate"].AllowDBNull = true;
dataTable.Columns["UsrId"].AllowDBNull = true;
bulkCopy.ColumnMappings.Add("TrxId", "TrxId");
bulkCopy.ColumnMappings.Add("TrxDate", "TrxDate");
bulkCopy.ColumnMappings.Add("UsrId", "UsrId");

foreach (BprTrxIdSeed entity in entities)
{
	// Only entities in the Added state are copied; unchanged, changed and deleted ones are
	// skipped.
	if (entity.EntityState == EntityState.Added)
	{
		DataRow row = dataTable.NewRow();
		
		row["TrxId"] = entity.TrxId;
		// A null date is written as DBNull because the column allows nulls.
		row["TrxDate"] = (entity.TrxDate == null) ? System.DBNull.Value : (object)(entity.TrxDate);
		row["UsrId"] = entity.UsrId;
		dataTable.Rows.Add(row);
	}
}

try
{
	bulkCopy.WriteToServer(dataTable);
}
finally
{
	// Closes the copy even when the write fails.
	bulkCopy.Close();
}
				
				// Reached only after a successful write, so a failed copy leaves every entity
				// still marked Added.
				foreach (BprTrxIdSeed entity in entities)
				{
					if (entity.EntityState == EntityState.Added)
					{
						entity.AcceptChanges();
					}
				}
			
		} //BulkInsert method
		
		#region Insert Methods
		
		/// <summary>
		/// Inserts a BprTrxIdSeed record.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="entity">BprTrxIdSeed entity</param>
		public override bool Insert(TransactionManager transactionManager, BprTrxIdSeed entity)
		{
					
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Insert", _useStoredProcedure);
			// The key is an output parameter and is read back into the entity after execution; a
			// null value there makes the int cast throw.
			database.AddOutParameter(commandWrapper, "@TrxId", DbType.Int32, 4);
			database.AddInParameter(commandWrapper, "@TrxDate", DbType.DateTime, (entity.TrxDate == null) ? System.DBNull.Value : (object)entity.TrxDate);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
			
			int results = 0;
			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
			 
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			
			// Retrieve the result of the INSERT statement
			entity.TrxId = (int)database.GetParameterValue(commandWrapper, "@TrxId");
						
			// Changes are accepted whatever the affected-row count, so an insert reporting 0 rows
			// still clears the entity's state.
			entity.AcceptChanges();
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			// Any nonzero count, including -1, gives true.
			return Convert.ToBoolean(results);
		} //Insert method
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Update all changed fields to the database
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance, may be null.</param>
		/// <param name="entity">BprTrxIdSeed entity to update</param>
		public override bool Update(TransactionManager transactionManager, BprTrxIdSeed entity)
		{
		
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprTrxIdSeed_Update", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@TrxId", DbType.Int32, entity.TrxId);
			database.AddInParameter(commandWrapper, "@TrxDate", DbType.DateTime, (entity.TrxDate == null) ? System.DBNull.Value : (object)entity.TrxDate);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
			
			int results = 0;
			this.OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			
			// Remove the entity from the cache
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// The entity is dropped from tracking rather than refreshed, so the next tracked
				// fetch reloads it from the database.
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			// Accepted even when no row matched, so the entity reads as unchanged either way.
			entity.AcceptChanges();
			this.OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			return Convert.ToBoolean(results);
		}
		#endregion
	}
}
