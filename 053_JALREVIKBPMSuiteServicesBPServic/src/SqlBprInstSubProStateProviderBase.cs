#region Using Directives
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using DataAccessLayer = JALREVIK.BPMSuite.Services.BPService;
using SqlClientEntityLayer = JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	///<summary>
	/// This class is is the base class for any <see cref="BprInstSubProStateProviderBase"/> implementation.
	/// This is a SQL Server(2000) specific class.
	///</summary>
	public abstract partial class SqlBprInstSubProStateProviderBase : BprInstSubProStateProviderBase
	{
		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;
	
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprInstSubProStateProviderBase"/> class.
		/// </summary>
		public SqlBprInstSubProStateProviderBase() : base() {}


        /// <summary>
        /// Initializes a new instance of the <see cref="SqlBprInstSubProStateProviderBase"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="useStoredProcedure">if set to <c>true</c> [use stored procedure].</param>
        /// <param name="providerInvariantName">Name of the provider invariant.</param>
        public SqlBprInstSubProStateProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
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
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether stored procedures are used.
		/// </summary>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}

		/// <summary>
		/// Gets or sets the invariant name of the provider.
		/// </summary>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}
		#endregion
		
		#region Delete Methods

		///<summary>
		/// Deletes a row from the DataSource.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Delete(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId)
		{
			// A new database object per call; the connection is opened for this command unless the
			// transaction manager supplies one.
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Delete", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, insId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, sttId);
			database.AddInParameter(commandWrapper, "@SttCondition", DbType.Int32, sttCondition);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int results = 0;
			// With a transaction manager the delete joins its transaction and is not committed
			// here.
			if(transactionManager != null)
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			else
				results = Utility.ExecuteNonQuery(database, commandWrapper);
				
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// The tracking key is built from the same six values in the same order as the
				// entity key, so a cached copy of the deleted row is no longer served.
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprInstSubProState), new object[]{insId, pngId, proId, sttId, sttCondition, versionId}));
			}
			
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			// Zero rows affected means no row had that key; the tracking entry is still dropped.
			if(results == 0)
			{
				return false;
			}
			
			commandWrapper = null;
			
			return Convert.ToBoolean(results);
		}
		#endregion 
		
		#region Find Methods
		
		/// <summary>
		/// Returns rows meeting the whereclause condition from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">A <see cref="string"/> instance that contain the WHERE clause for the exec query.<br/> e.g. "FirstName = @FirstName AND Addr1 = @Addr1".</param>
		/// <param name="start">Informs the Database from what index it needs to start the recordset fetch.
		/// This is critical in Paging and essential for good performance.</param>
		/// <param name="pageLength">Specifies how many rows should be returned.
		/// This is critical in Paging and essential for good performance.</param>
		/// <param name="count">Out. The total number of rows in the DataSource.This should be obtained Without Considering the Page Size.</param>
		/// <returns>Returns a typed collection of <c>BprInstSubProState</c> objects.</returns>
		/// <remarks>The returned <see cref="TList{BprInstSubProState}"/> collection object is not paged. 
		///Paging is done on server side and the TList.GetTotalItems() method holds the total count of rows.</remarks>
		public override TList<BprInstSubProState> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// Until a total-count result set is read, count stays -1, so callers can tell "not
			// reported" from zero; the early return below also leaves it at -1.
			count = -1;
            // A clause holding a semicolon is never parsed or sent; an empty list comes back
            // instead of an error. A null clause throws here.
            if (whereClause.IndexOf(";") > -1)
			{
				return new TList<BprInstSubProState>();
			}
			
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Find", _useStoredProcedure);
			bool searchUsingOR = false;
			// The OR flag is all-or-nothing: any " OR " makes the whole filter OR-combined, so
			// mixed AND/OR clauses lose their grouping.
			if (whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}
			
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			// Every filter starts as DBNull, so a column not named in the clause is sent as null;
			// the parsed pairs below only overwrite these.
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttCondition", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttToken", DbType.Int32, System.DBNull.Value);
			
			// Separators are matched case-sensitively and only with single spaces around them, so
			// " and " or "AND" inside a clause stays in the piece and then fails the name match.
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// Lower-casing happens after splitting on the upper-case separators, so column names
			// match in any case but quoted values are lower-cased too.
			string[] fieldvalue = whereClause.ToLower().Split(new char[]{'|'});
			
			char[] splitChar = new char[]{'='}; 
			char[] tChar = new char[]{'\''}; 
			
			//Switch between the column names
			foreach(string param in fieldvalue)
			{
				// The name must be followed by a space or '=', so "insid" does not also match a
				// longer name that starts with it.
				if (param.Trim().StartsWith("insid ") || param.Trim().StartsWith("insid="))
				{
					// Remove(0,5) drops the five letters of "insid"; then spaces, a leading '=',
					// spaces and single quotes go. "InsId = '42'" gives "42", passed as text to an
					// Int32 parameter.
					database.SetParameterValue(commandWrapper, "@InsId", param.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("pngid ") || param.Trim().StartsWith("pngid="))
				{
					database.SetParameterValue(commandWrapper, "@PngId", param.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("proid ") || param.Trim().StartsWith("proid="))
				{
					database.SetParameterValue(commandWrapper, "@ProId", param.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("sttid ") || param.Trim().StartsWith("sttid="))
				{
					database.SetParameterValue(commandWrapper, "@SttId", param.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("sttcondition ") || param.Trim().StartsWith("sttcondition="))
				{
					// 12 is the length of "sttcondition"; each branch removes exactly its own
					// name's length, so renaming a column means changing this count too.
					database.SetParameterValue(commandWrapper, "@SttCondition", param.Trim().Remove(0,12).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("versionid ") || param.Trim().StartsWith("versionid="))
				{
					database.SetParameterValue(commandWrapper, "@VersionId", param.Trim().Remove(0,9).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else if (param.Trim().StartsWith("stttoken ") || param.Trim().StartsWith("stttoken="))
				{
					database.SetParameterValue(commandWrapper, "@SttToken", param.Trim().Remove(0,8).Trim().TrimStart(splitChar).Trim().Trim(tChar));
				}
				else
				{
					// Any piece that is not one of the seven known columns rejects the whole call,
					// including a clause with operators other than '=' or extra spaces inside
					// names.
					throw new System.ArgumentException("Unable to use this part of the where clause in this version of Find: " + param);
				}
			}
			
			IDataReader reader = null;
			TList<BprInstSubProState> rows = new TList<BprInstSubProState>();
			
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				
				if(transactionManager != null) 
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				else 
					reader = Utility.ExecuteReader(database, commandWrapper);
					
				// Paging is applied while reading: Fill skips to start and takes pageLength rows
				// from the first result set.
				Fill(reader, rows, start, pageLength);
				
				// retrieve the total count of records
				if (reader.NextResult() && reader.Read())
				{
					// get total count
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (null != reader)
					reader.Close();
				commandWrapper = null;
			}

			return rows;
		}
		
		/// <summary>
		/// Returns all rows from the DataSource.
		/// </summary>
		/// <remarks>
		/// Use this method with caution as it is not paged and returns all rows!
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters"> A <see cref="SqlFilterParameterCollection"/> object that contain list of parameters.</param>
		/// <param name="orderBy">The parameter sortExpression expects either one or two values like. Column name and the keyword ASC, DESC.<br/>e.g. "LastName ASC"
		///</param>
		///<param name="start">Start index for record fetch. Critical to enable Paging from database</param>
		///<param name="pageLength">PageLength for record fetch. Critical to enable Paging from database.</param>
		///<param name="count">Output. Total number of records in the database.</param>
		///<returns>Returns a typed collection of <c>BprInstSubProState</c> objects.</returns>
		///<remarks>The returned <see cref="TList{BprInstSubProState}"/> collection object is not paged. 
		///Paging is done on server side and the TList.GetTotalItems() method holds the total count of rows.</remarks>
		public override TList<BprInstSubProState> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
            SqlFilterParameterCollection sqlParams = null;
			if (parameters == null)
			{
				// A null filter collection is taken as "no filters" rather than an error.
				sqlParams = new SqlFilterParameterCollection();
			}
			else
			{
				sqlParams = parameters.GetParameters();
			}
			Database database = new SqlDatabase(_connectionString);
				
			// The paging and ordering are built into the command here, so Fill below reads every
			// row it returns.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Find_Dynamic", typeof(BprInstSubProStateColumn), sqlParams, orderBy, start , pageLength);
			for (int i = 0; i < sqlParams.Count; i++)
			{
				SqlFilterParameter parameter = sqlParams[i];
				// Parameter names and types come from the filter collection and must match the
				// placeholders the command text was built with.
				database.AddInParameter(commandWrapper, parameter.Name, parameter.DbType, parameter.GetValue());
			}
			
			TList<BprInstSubProState> rows = new TList<BprInstSubProState>();
			
			IDataReader reader = null;
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", rows));
				
				if(transactionManager != null) 
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				else 
					reader = Utility.ExecuteReader(database, commandWrapper);
					
				// Start 0 and int.MaxValue read the whole result; the server already cut the page.
				Fill(reader, rows, 0, int.MaxValue);
                // If no total-count result set follows, count falls back to the rows on this page,
                // not the full total.
                count = rows.Count;

				if (reader.NextResult() && reader.Read())
				{
					// get total count
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (null != reader)
					reader.Close();
				commandWrapper = null;
			}
			return rows;
		}
		
		#endregion
		
		#region Get By Foreign Key Functions
		
		
		#endregion 'Get By Foreign Key Functions'
		
		#region Get By Index Functions
		

		#endregion "Get By Index Methods"
		
		#region Custom Methods
        ///<summary>
		/// Returns all rows from the DataSource.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="start">Start index for record fetch. Critical to enable Paging from database</param> 
		///<param name="pageLength">PageLength for record fetch. Critical to enable Paging from database.</param> 
		///<param name="count">Output. Total number of records in the database.</param>
		///<returns>Returns a typed collection of <c>BprInstSubProState</c> objects.</returns>
		///<remarks>The returned <see cref="TList{BprInstSubProState}"/> collection object is not paged. 
		///Paging is done on server side and the TList.GetTotalItems() method holds the total count of rows.</remarks>
		public override TList<BprInstSubProState> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Get_List", _useStoredProcedure);

			IDataReader reader = null;
			TList<BprInstSubProState> tmp = new TList<BprInstSubProState>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", tmp));
				
				if(transactionManager != null)
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				else
					reader = Utility.ExecuteReader(database, commandWrapper);

				Fill(reader, tmp, start, pageLength);
				
				// retrieve the total count of records
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", tmp));
			}
			finally
			{
				if (null != reader)
					reader.Close();

				commandWrapper = null;
			}
			
			return tmp;
		}
		
		/// <summary>
		/// Returns a paged collection of <see cref="BprInstSubProState"/> objects.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">A <see cref="string"/> instance that contain the WHERE clause for the exec query.<br/> e.g. "FirstName = @FirstName AND Addr1 = @Addr1".</param>
		/// <param name="start">Number of the page to fetch. The response of this param is affected by "PageSize" parameter.</param>
		/// <param name="pageLength">Number of rows to return per page. Pass 0 to ignore paging criteria and return all rows.</param>
		/// <param name="orderBy">The parameter sortExpression expects either one or two values like. Column name and the keyword ASC, DESC.<br/>e.g. "LastName ASC"</param>
		/// <param name="count">Out. The total number of rows in the DataSource.This should be obtained without considering the Page Size.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstSubProState"/> objects.</returns>
		/// <remarks>The returned <see cref="TList{BprInstSubProState}"/> collection object is not paged. 
		///Paging is done on server side and the TList.GetTotalItems() method holds the total count of rows.</remarks>
		public override TList<BprInstSubProState> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_GetPaged", _useStoredProcedure);
			
			// Avoid conflicts with runtime custom spoc and compiled spocs of same name
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0,8));
			}
			
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// start is a page number, not a row offset; with PageSize 20, PageIndex 2 asks the
			// server for rows 41 to 60.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);

			IDataReader reader = null;
			
			TList<BprInstSubProState> tmp = new TList<BprInstSubProState>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", tmp));
				
				if(transactionManager != null)
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				else
					reader = Utility.ExecuteReader(database, commandWrapper);
					
				// The server returns only the requested page, so every row is taken here.
				Fill(reader, tmp, 0, int.MaxValue);
                count = tmp.Count;
				
				if (reader.NextResult() && reader.Read())
				{
					// get total count
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", tmp));
			}
			catch
			{
				throw;
			}
			finally
			{
				if (null != reader)
					reader.Close();

				commandWrapper = null;
			}
			
			return tmp;
		}
		#endregion

		#region GetByInsIdPngIdProIdSttIdSttConditionVersionId

		/// <summary>
		///	This method wrap the '_BprInstSubProState_GetByInsIdPngIdProIdSttIdSttConditionVersionId' stored procedure. 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId"> A <c>Int32</c> instance.</param>
		/// <param name="pngId"> A <c>Int32</c> instance.</param>
		/// <param name="proId"> A <c>Int32</c> instance.</param>
		/// <param name="sttId"> A <c>Int32</c> instance.</param>
		/// <param name="sttCondition"> A <c>Int32</c> instance.</param>
		/// <param name="versionId"> A <c>Int32</c> instance.</param>
		///<param name="start">Start index for record fetch. Critical to enable Paging from database</param> 
		///<param name="pageLength">PageLength for record fetch. Critical to enable Paging from database.</param> 
		///<param name="count">Output. Total number of records in the database.</param>
		/// <returns>
		/// A <see cref="BprInstSubProState"/> instance.
		/// </returns>
		/// <remarks>Returns null if not found and throws a <see cref="DataException"/> if there are multiple records.</remarks>
		public override BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_GetByInsIdPngIdProIdSttIdSttConditionVersionId", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, insId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, sttId);
			database.AddInParameter(commandWrapper, "@SttCondition", DbType.Int32, sttCondition);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			
			IDataReader reader = null;
			TList<BprInstSubProState> rows = new TList<BprInstSubProState>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByInsIdPngIdProIdSttIdSttConditionVersionId", rows));
				
				if(transactionManager != null)
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				else
					reader = Utility.ExecuteReader(database, commandWrapper);
					
				// start and pageLength also apply here, so a page that skips the single match
				// returns null even when the row exists.
				Fill(reader, rows, start, pageLength);

				// retrieve the total count of records
				count = -1;
				if (reader.NextResult() && reader.Read())
				{
					// get total count
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByInsIdPngIdProIdSttIdSttConditionVersionId", rows));
			}
			finally
			{
				if (null != reader)
					reader.Close();
				commandWrapper = null;
			}
			
			// The six key values are meant to identify one row; more than one match is an error,
			// none gives null, and the reader is already closed here.
			if (rows.Count > 1)
			{
				throw new DataException("Cannot find the unique instance of the class.");
			}
			else if (rows.Count == 1)
			{
				return rows[0];
			}

			return null;
		}

		#endregion
		
		#region BulkInsert
		/// <summary>
		/// Performs bulk insert of entities using SqlBulkCopy.
		/// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entities">List of <c>BprInstSubProState</c> entities.</param>
        /// <remarks>Insert operations using SqlBulkCopy are highly-optimized.</remarks>
        public override void BulkInsert(TransactionManager transactionManager, TList<BprInstSubProState> entities)
		{
			SqlBulkCopy bulkCopy = null;
			
			// A manager that exists but is not open is ignored and the copy runs on its own
			// connection, outside that transaction.
			if(transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection connection = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction transaction = transactionManager.TransactionObject as SqlTransaction;
				
				// CheckConstraints makes the server enforce table constraints, which bulk copy
				// skips by default.
				bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, transaction);
			}
			else
			{
				bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}
			// Timeout in seconds, so six minutes, replacing the 30-second default.
			bulkCopy.BulkCopyTimeout = 360;
			
			//Set up the column mappings by name.

			bulkCopy.DestinationTableName = "BprInstSubProState";
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("InsId", typeof(System.Int32));
			// Columns reject nulls in memory, so a bad row fails when added, before anything is
			// sent.
			dataTable.Columns["InsId"].AllowDBNull = false;
			dataTable.Columns.Add("PngId", typeof(System.Int32));
			dataTable.Columns["PngId"].AllowDBNull = false;
			dataTable.Columns.Add("ProId", typeof(System.Int32));
			dataTable.Columns["ProId"].AllowDBNull = false;
			dataTable.Columns.Add("SttId", typeof(System.Int32));
			dataTable.Columns["SttId"].AllowDBNull = false;
			dataTable.Columns.Add("SttCondition", typeof(System.Int32));
			dataTable.Columns["SttCondition"].AllowDBNull = false;
			dataTable.Columns.Add("VersionId", typeof(System.Int32));
			dataTable.Columns["VersionId"].AllowDBNull = false;
			dataTable.Columns.Add("SttToken", typeof(System.Int32));
			dataTable.Columns["SttToken"].AllowDBNull = false;
			bulkCopy.ColumnMappings.Add("InsId", "InsId");
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			bulkCopy.ColumnMappings.Add("ProId", "ProId");
			bulkCopy.ColumnMappings.Add("SttId", "SttId");
			bulkCopy.ColumnMappings.Add("SttCondition", "SttCondition");
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("SttToken", "SttToken");

			foreach(BprInstSubProState entity in entities)
			{
				// Only entities in the Added state are copied; new, changed or deleted ones are
				// skipped, so repeating the call does not insert them twice.
				if(entity.EntityState != EntityState.Added)
					continue;
					
				DataRow row = dataTable.NewRow();
				row["InsId"] = entity.InsId;
				row["PngId"] = entity.PngId;
				row["ProId"] = entity.ProId;
				row["SttId"] = entity.SttId;
				row["SttCondition"] = entity.SttCondition;
				row["VersionId"] = entity.VersionId;
				row["SttToken"] = entity.SttToken;
				dataTable.Rows.Add(row);
			}

			// Runs even with no rows to copy; if it throws, entity states stay unchanged, so the
			// batch can be retried.
			try
			{
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}
			
			
			// reset the state of Entity after insert is completed
			foreach(BprInstSubProState entity in entities)
			{
				// Marked unchanged only after the write, and only for those that were Added and so
				// were actually sent.
				if(entity.EntityState == EntityState.Added)
					entity.AcceptChanges();
			}	
		}
		#endregion	
		
		#region DeepSave Methods
		
		#endregion
		
	
	}
}
