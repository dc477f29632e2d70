using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	///<summary>
	/// This class is the base class for any <see cref="BprSubProcessProviderBase"/> 
	/// implementation that uses the SqlClient Provider.
	///</summary>
	public abstract class SqlBprSubProcessProviderBase : BprSubProcessProviderBase
	{
		#region Declarations
		/// <summary>
		/// Each operation builds a new SqlDatabase from this string, so a change takes effect on
		/// the next call.
		/// </summary>
		private string _connectionString;
		/// <summary>
		/// Passed to the command builder by every operation except the filter-collection Find and
		/// BulkInsert.
		/// </summary>
		private bool _useStoredProcedure;
		private string _providerInvariantName;
		#endregion
		
		#region Constructors
		///<summary>
		/// Creates a new <see cref="SqlBprSubProcessProviderBase"/> instance.
		///</summary>
		public SqlBprSubProcessProviderBase()
		{
		}

		///<summary>
		/// Creates a new <see cref="SqlBprSubProcessProviderBase"/> instance.
		///</summary>
		public SqlBprSubProcessProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		#endregion
		
		#region Properties
		///<summary>
		/// Field for the <see cref="ConnectionString"/> property.
		///</summary>
		public string ConnectionString
		{
			get {return _connectionString; }
			set {_connectionString = value; }
		}

		///<summary>
		/// Gets or sets whether to use a stored procedure or dynamic sql for operations.
		///</summary>
		public bool UseStoredProcedure
		{
			get {return _useStoredProcedure; }
			set {_useStoredProcedure = value; }
		}
		
		///<summary>
		/// Specifies the invariant name for the underlying SqlClient data provider.
		///</summary>
		public string ProviderInvariantName
		{
			get {return _providerInvariantName; }
			set {_providerInvariantName = value; }
		}
		#endregion
		
		#region Helper Methods
		#endregion
		
		#region Delete Methods

		///<summary>
		///	Deletes a row from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="pngId">. Primary Key.</param>
		///<param name="proId">. Primary Key.</param>
		///<param name="versionId">. Primary Key.</param>
		///<returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId)
		{
			
			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Delete", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);

			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int results = 0;
			
			// Execute command
			if (transactionManager != null)
			{
				// With a transaction manager the command runs inside its transaction. Without one,
				// it runs on a connection taken for this call only.
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				 results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			
			// Tracking stops for this key whatever the row count, including when no row was
			// deleted.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprSubProcess), pngId, proId, versionId));
			}

			// Listeners are told the command ran before the result is checked, so they also see
			// deletes that affected no row.
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));

			// Library DAO
			if (results == 0 ) { return false;}
			commandWrapper = null;
			// End Library DAO

			return Convert.ToBoolean(results);
			
		}
		#endregion Delete Methods
		
		#region Find Methods
		#region Find(TransactionManager, string, int , int , out int)
		///<summary>
		///	Returns rows meeting the whereclause condition from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="whereClause">Specifies the condition to match.</param>
		///<param name="start">Row number at which to start reading.</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out parameter to get total records for query</param>
		///<remarks>
		/// Operators must be capitalized (OR, AND)
		/// String values must be surrounded by single quotes: 'value'
		/// Availabled columns: PngId, ProId, VersionId, ProDescription, ProDefinition
		///</remarks>
		///<returns>Returns a typed collection of BprSubProcess objects.</returns>
		public override TList<BprSubProcess> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// -1 means no total was read. It stays so when there is no second result set or that
			// set has no row.
			count = -1;
			// A semicolon anywhere in the clause returns an empty list without touching the
			// database, and count stays -1.
			if(whereClause.IndexOf(";") > -1)
			{
				return new TList<BprSubProcess>();
			}
			
			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Find", _useStoredProcedure);
			bool searchUsingOR = false;
			// The operator test is case-sensitive, so a lower-case " or " is not a separator and
			// stays inside the value of one clause. One flag covers the whole clause, so a clause
			// mixing AND and OR is sent with the flag set for every condition.
			if (whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			// All five filters start as DBNull. Only the columns named in the clause get a value
			// below.
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProDescription", DbType.AnsiString, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProDefinition", DbType.Binary, System.DBNull.Value);
			
			// replace all instances of 'AND' and 'OR' because we already set searchUsingOR
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// Lower-casing comes after the operators are replaced, so the field names match in any
			// case, but values are lowered too: "ProDescription = 'Abc'" sends "abc".
			string[] clauses = whereClause.ToLower().Split('|');
		
			// Here's what's going on below: Find a field, then to get the value we
			// drop the field name from the front, trim spaces, drop the '=' sign,
			// trim more spaces, and drop any outer single quotes.
			char[] equalSign = {'='};
			char[] singleQuote = {'\''};
			foreach (string clause in clauses)
			{
				string part = clause.Trim();
				// A prefix must be followed by a space or '=', and the count given to Remove must
				// equal that field name's length (pngid 5, proid 5, versionid 9, prodescription
				// 14, prodefinition 13); renaming a field means changing both together.
				if (part.StartsWith("pngid ") || part.StartsWith("pngid="))
				{
					// Worked value: "PngId = '42'" becomes "pngid = '42'", Remove(0, 5) leaves " =
					// '42'", Trim gives "= '42'", TrimStart('=') gives " '42'", Trim gives "'42'",
					// and trimming quotes gives "42".
					database.SetParameterValue(commandWrapper, "@PngId", part.Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
				}
				else if (part.StartsWith("proid ") || part.StartsWith("proid="))
				{
					database.SetParameterValue(commandWrapper, "@ProId", part.Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
				}
				else if (part.StartsWith("versionid ") || part.StartsWith("versionid="))
				{
					database.SetParameterValue(commandWrapper, "@VersionId", part.Remove(0, 9).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
				}
				else if (part.StartsWith("prodescription ") || part.StartsWith("prodescription="))
				{
					database.SetParameterValue(commandWrapper, "@ProDescription", part.Remove(0, 14).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
				}
				else if (part.StartsWith("prodefinition ") || part.StartsWith("prodefinition="))
				{
					database.SetParameterValue(commandWrapper, "@ProDefinition", part.Remove(0, 13).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
				}
				else
				{
					// Any clause that names no known column throws. An empty whereClause splits
					// into one empty clause, so it throws here too.
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + clause);
				}
			}

			IDataReader reader = null;
			TList<BprSubProcess> entityList = new TList<BprSubProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", entityList));

				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// start and pageLength are not sent to the command in this overload. They reach
				// only Fill.
				BprSubProcessProviderBaseCore.Fill(reader, entityList, start, pageLength);

				// get results
				if (reader.NextResult())
				{
					// When the command returns a second result set, its first column holds the
					// total number of matching rows.
					if (reader.Read()) count = reader.GetInt32(0);
				}

				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", entityList));
			}
			finally
			{
				// The reader is closed even when Fill or the count read throws.
				if (reader != null) reader.Close();
				// Library DAO
				commandWrapper = null;
				// End Library DAO
			}
			return entityList;
		}
		
		#endregion Find(TransactionManager, string, int, int , out int)
		#region Find By SQLFilterParameterCollection
		///<summary>
		///	Returns rows meeting the whereclause condition from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="parameters">Search parameters (as Filter Parameters).</param>
		///<param name="orderBy">Specifies the sort criteria for the rows in the DataSource.</param>
		///<param name="start">Row number at which to start reading.</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out parameter to get total records for query</param>
		///<returns>Returns a typed collection of BprSubProcess objects.</returns>
		public override TList<BprSubProcess> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection sqlFilterParameters;
			// A null collection adds no filter parameters.
			if (parameters == null)
			{
				sqlFilterParameters = new SqlFilterParameterCollection();
			}
			else
			{
				sqlFilterParameters = parameters.GetParameters();
			}

			SqlDatabase database = new SqlDatabase(_connectionString);
			
			// Open the connection.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Find_Dynamic", typeof(BprSubProcessColumn), sqlFilterParameters, orderBy, start , pageLength);

			for (int i = 0; i < sqlFilterParameters.Count; i++)
			{
				SqlFilterParameter sqlParameter = sqlFilterParameters[i];
				database.AddInParameter(commandWrapper, sqlParameter.Name, sqlParameter.DbType, sqlParameter.GetValue());
			}

			TList<BprSubProcess> entityList = new TList<BprSubProcess>();
			IDataReader reader = null;
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", entityList));

				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				// Read all records
				BprSubProcessProviderBaseCore.Fill(reader, entityList, 0, int.MaxValue);
				// The row count read serves as count unless a second result set supplies a total.
				count = entityList.Count;

				// get results
				if (reader.NextResult())
				{
					if (reader.Read()) count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", entityList));
			}
			finally
			{
				if (reader != null) reader.Close();
				// Library DAO
				commandWrapper = null;
				// End Library DAO
			}
			return entityList;
		}

		#endregion Find By SQLFilterParameterCollection

		#endregion Find Methods
		
		#region GetAll Methods

		///<summary>
		///	Returns all rows from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="start">Row number at which to start reading.</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out parameter to get total records for query</param>
		///<returns>Returns a typed collection of BprSubProcess objects.</returns>
		public override TList<BprSubProcess> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Get_List", _useStoredProcedure);
			IDataReader reader = null ;

			TList<BprSubProcess> entityList = new TList<BprSubProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", entityList));
				
				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				BprSubProcessProviderBaseCore.Fill(reader, entityList, start, pageLength);

				count = -1;
				// get results
				if (reader.NextResult())
				{
					if (reader.Read()) count = reader.GetInt32(0);
				}
				

				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", entityList));

			}
			finally
			{
				if (reader != null) reader.Close();
				// Library DAO
				commandWrapper = null;
				// End Library DAO
			}
			return entityList;
		}

		#endregion GetAll Methods

		#region GetPaged Methods
		#region GetPaged(TransactionManager, 'whereClause', 'orderBy', start, pageLength)
		///<summary>
		///	Gets a page of rows from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="whereClause">Specifies the condition to match.</param>
		///<param name="orderBy">Specifies the sort criteria for the rows in the DataSource.</param>
		///<param name="start">Row number at which to start reading.</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out parameter to get total records for query</param>
		///<returns>Returns a typed collection of BprSubProcess objects.</returns>
		
		public override TList<BprSubProcess> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_GetPaged", _useStoredProcedure);

			// custom paging code
			if(commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				// This runs only for text commands. It gives every occurrence of the page-index
				// token an 8-hex-digit suffix taken from a new Guid, so each call uses a distinct
				// name.
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			}
	
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			
			IDataReader reader = null;

			TList<BprSubProcess> entityList = new TList<BprSubProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", entityList));
				
				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}				

				// Paging goes to the command through @PageIndex and @PageSize, so Fill reads every
				// row returned. The page's row count is only the fallback for count.
				BprSubProcessProviderBaseCore.Fill(reader, entityList, 0, int.MaxValue);
				count = entityList.Count;

				// get total count and use that instead
				if (reader.NextResult())
				{
					if (reader.Read()) count = reader.GetInt32(0);
				}

				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", entityList));

			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				if (reader != null) reader.Close();
				// Library DAO
				commandWrapper = null;
				// End Library DAO
			}

			return entityList;
		}
		#endregion GetPaged(TransactionManager, 'whereClause', 'orderBy', start, pageLength)
		#endregion GetPaged Methods

		#region GetByPngIdProIdVersionId
			
		///<summary>
		///	Returns rows from the datasource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="pngId">
		///	
		/// Primary Key.
		///	
		///	</param>
		///<param name="proId">
		///	
		/// Primary Key.
		///	
		///	</param>
		///<param name="versionId">
		///	
		/// Primary Key.
		///	
		///	</param>
		///<param name="start">Row number at which to start reading.</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out parameter to get total records for query</param>
		///<returns>Returns a typed collection of BprSubProcess objects.</returns>
		public override BprSubProcess GetByPngIdProIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength, out int count)
		{
			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);
			
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_GetByPngIdProIdVersionId", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
				
			IDataReader reader = null ;

			TList<BprSubProcess> entityList = new TList<BprSubProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdProIdVersionId", entityList));
				
				// Execute command
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				BprSubProcessProviderBaseCore.Fill(reader, entityList, start, pageLength);
				// count stays -1 unless a second result set returns a row.
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read()) count = reader.GetInt32(0);
				}

				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdProIdVersionId", entityList));
			}
			finally
			{
				if (reader != null) reader.Close();
				// Library DAO
				commandWrapper = null;
				// End Library DAO
			}
						
			// No row gives null and exactly one gives the entity. More than one throws, even
			// though the lookup uses the full three-part key.
			if (entityList.Count == 1)
			{
				return entityList[0];
			}
			else
				if (entityList.Count == 0)
			{
				return null;
			}

			throw new DataException("Cannot find the unique instance of the class.");
		}

		#endregion
		
		#region BulkInsert
		
		/// <summary>
		/// Bulk inserts all items in the collection, skipping the Identity column if there is one.
		/// This method could be a lot faster if the incoming list were sorted according to the Clustered Index.
		/// </summary>
		/// <param name="transactionManager">The <see cref="TransactionManager"/> context to run this command in.</param>
		/// <param name="entities">A list of <c>BprSubProcess</c>.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprSubProcess> entities)
		{
			SqlBulkCopy bulkCopy = null;
			
			// With an open transaction manager the copy joins its connection and transaction.
			// Otherwise the copy opens its own connection from the connection string and commits
			// on its own.
			if(transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection connection = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction transaction = transactionManager.TransactionObject as SqlTransaction;
				bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, transaction);
			}
			else
			{
				bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}

			// The timeout is in seconds, 360 being six minutes for the whole write.
			bulkCopy.BulkCopyTimeout = 360;

			bulkCopy.DestinationTableName = "BprSubProcess";
			
			DataTable dt = new DataTable();
			
			// PngId -  - type: int
			dt.Columns.Add("PngId", typeof(System.Int32));
			// Rows are checked against AllowDBNull when added, so a DBNull in any of these columns
			// makes dt.Rows.Add throw before anything is sent.
			dt.Columns["PngId"].AllowDBNull = false;
			
			// ProId -  - type: int
			dt.Columns.Add("ProId", typeof(System.Int32));
			dt.Columns["ProId"].AllowDBNull = false;
			
			// VersionId -  - type: int
			dt.Columns.Add("VersionId", typeof(System.Int32));
			dt.Columns["VersionId"].AllowDBNull = false;
			
			// ProDescription -  - type: string (Ansi)
			dt.Columns.Add("ProDescription", typeof(System.String));
			dt.Columns["ProDescription"].AllowDBNull = false;
			
			// ProDefinition -  - type: byte[] (Binary)
			dt.Columns.Add("ProDefinition", typeof(System.Byte[]));
			dt.Columns["ProDefinition"].AllowDBNull = false;
			

			// Mappings go by column name, so the order of the DataTable columns need not match the
			// table.
			bulkCopy.ColumnMappings.Add("PngId", "PngId");

			bulkCopy.ColumnMappings.Add("ProId", "ProId");

			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");

			bulkCopy.ColumnMappings.Add("ProDescription", "ProDescription");

			bulkCopy.ColumnMappings.Add("ProDefinition", "ProDefinition");

			foreach(BprSubProcess entity in entities)
			{
				// Only entities in the Added state are copied. Modified or deleted ones are
				// skipped and left as they are.
				if (entity.EntityState != EntityState.Added)
				{
					continue;
				}
				DataRow dr = dt.NewRow();
				dr["PngId"] = entity.PngId;
				dr["ProId"] = entity.ProId;
				dr["VersionId"] = entity.VersionId;
				dr["ProDescription"] = entity.ProDescription;
				dr["ProDefinition"] = entity.ProDefinition;
				dt.Rows.Add(dr);
			}

			try
			{
				// The bulk copy is closed even when the write fails.
				bulkCopy.WriteToServer(dt);
			}
			finally
			{
				bulkCopy.Close();
			}
		
			// This second pass runs only after WriteToServer returns. If the write throws, every
			// entity keeps its Added state and the same list can be sent again. The filter stops
			// AcceptChanges from touching entities that were not part of the copy.
			foreach(BprSubProcess entity in entities)
			{
				if (entity.EntityState != EntityState.Added)
				{
					continue;
				}
				entity.AcceptChanges();
			}
		}
		
		#endregion BulkInsert Methodss

		#region Update Methods

		///<summary>
		///	Updates a row in the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="entity"><see cref="BprSubProcess"/> instance.</param>
		///<returns>Returns true if operation succeeded.</returns>
		public override bool Update(TransactionManager transactionManager, BprSubProcess entity)
		{

			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Update", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			// Original key values go beside the current ones. They are overwritten only after the
			// command runs, so this call still carries the keys as they were loaded.
			database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@OriginalProId", DbType.Int32, entity.OriginalProId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
			database.AddInParameter(commandWrapper, "@ProDescription", DbType.AnsiString, entity.ProDescription);
			database.AddInParameter(commandWrapper, "@ProDefinition", DbType.Binary, entity.ProDefinition);

			OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));			
			int results = 0;
			
			// Execute command
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				 results = Utility.ExecuteNonQuery(database, commandWrapper);
			}			
			
			// The tracking key is dropped after every update, so a later lookup does not return
			// this cached instance.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			
			#region Clear Original Values
			
			// update original values to the new persisted values

			entity.OriginalPngId = entity.PngId ;

			entity.OriginalProId = entity.ProId ;

			entity.OriginalVersionId = entity.VersionId ;

			#endregion Clear Original Values
			
			
			// The entity is marked unchanged whatever the row count. The return value is the only
			// sign that no row was written.
			entity.AcceptChanges();

			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));

			return Convert.ToBoolean(results);
		}
		#endregion Update Methods
		
		#region Insert Methods
		
		///<summary>
		///	Inserts a BprSubProcess object into the datasource based on the mappings.
		///</summary>
		/// <param name="transactionManager">The <see cref="TransactionManager"/> context to run this command in.</param>
		/// <param name="entity"><see cref="BprSubProcess"/> object.</param>
		/// <returns>Returns true if operation succeeded.</returns>
		public override bool Insert(TransactionManager transactionManager, BprSubProcess entity)
		{

			// Open the connection.
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprSubProcess_Insert", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@ProDescription", DbType.AnsiString, entity.ProDescription);
			database.AddInParameter(commandWrapper, "@ProDefinition", DbType.Binary, entity.ProDefinition);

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
			
			#region Update Original Values
			// update original values to the new persisted values

			entity.OriginalPngId = entity.PngId;

			entity.OriginalProId = entity.ProId;

			entity.OriginalVersionId = entity.VersionId;

			#endregion Update Original Values

			
			// The entity is marked unchanged whatever the row count.
			entity.AcceptChanges();

			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			// Any nonzero row count gives true.
			return Convert.ToBoolean(results);
		}
		#endregion Insert Methods
		
	} // end class
} // end namespace
