#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	///<summary>
	/// This class is the base class for any <see cref="BprBusinessProcessProviderBase"/> implementation.
	/// It exposes methods for reading, inserting, updating and deleting data, as well as to map out search result.
	/// The functionality is supported by Microsoft Enterprise Library 3.0 data access modules.
	///</summary>
	public abstract class SqlBprBusinessProcessProviderBase : BprBusinessProcessProviderBase
	{
		#region Private Members

		private string _connectionString;
		/// <summary>
		/// The default of false means the commands are built as dynamic SQL unless this is set to
		/// true.
		/// </summary>
		private bool _useStoredProcedure = false;
		private string _providerInvariantName;
		#endregion

		#region Constructors

		/// <summary>
		/// Create a new <see cref="SqlBprBusinessProcessProviderBase"/> class.
		/// </summary>
		public SqlBprBusinessProcessProviderBase()
		{}


		/// <summary>
		/// Create a new <see cref="SqlBprBusinessProcessProviderBase"/> class.
		/// </summary>
		public SqlBprBusinessProcessProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Connection string.
		/// </summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
        /// Determines whether we use stored procedduture or dynamic sql for the queries.
		/// </summary>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}

		/// <summary>
        /// Name of the database provider.
		/// </summary>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}
		#endregion

		#region Delete Methods
		/// <summary>
        ///	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">Key field of the BprBusinessProcess Business Process record.</param>
		/// <param name="versionId">Key field of the BprBusinessProcess Business Process record.</param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, int pngId, int versionId)
		{
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			
			
			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Delete", this.UseStoredProcedure);


			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);

			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);


			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			int results = 0;
			// A supplied transaction manager runs the command on its transaction. Otherwise the
			// database object manages its own connection.
			if (transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			
			// Tracking for this key stops whether or not a row was deleted.
			if ( DataRepository.Provider.EnableEntityTracking )
			{
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprBusinessProcess), pngId, versionId));
			}
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			// Zero affected rows means no matching row, and false is returned.
			if (results == 0)
				return false;
			
			commandWrapper = null;

			return System.Convert.ToBoolean(results);
		}
		#endregion

		#region Find Methods
		/// <summary>
        ///	Returns rows meeting the whereclause condition from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Contains the where clause filter conditions.</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <returns>Returns a typed collection of BprBusinessProcess objects.</returns>
		public override TList<BprBusinessProcess> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// Count stays -1 unless the command returns a second result set that holds the total.
			count = -1;
			// A clause holding a semicolon is never sent to the database. The caller gets an empty
			// list, and count stays -1.
			if (whereClause.IndexOf(";") > -1)
				return new TList<BprBusinessProcess>();
			
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Find", this.UseStoredProcedure);
			
			// The OR test runs before lowercasing and needs a space on each side, so only an
			// upper-case " OR " sets this flag; "or" in lower case is not seen as an operator.
			// IndexOf must be above 0, so a clause that begins with " OR " also leaves it false.
			bool searchUsingOR = false;
if (whereClause.IndexOf(" OR ") > 0)
searchUsingOR = true;
database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@PngDescription", DbType.AnsiString, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@PngDefinition", DbType.Binary, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@PngAttributes", DbType.Binary, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@PngExtendedDescription", DbType.Binary, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@VersionActive", DbType.Int32, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@UploadDefinition", DbType.Binary, System.DBNull.Value);
database.AddInParameter(commandWrapper, "@PngDate", DbType.DateTime, System.DBNull.Value);
			

		  // Set params - parse WhereClause
		  whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");

// The terms are lowercased after the split, so column names match in any case, but the values
// passed to the parameters are lowercased too.
string[] paramArray = whereClause.ToLower().Split(new char[] {'|'} );
char[] equalSign = new char[] {'='};
char[] singleQuote = new char[] {'\''};

foreach (string s in paramArray)
{
   // Each term must start with a column name followed by a space or '='. Any other term throws
   // below, so one unknown column rejects the whole clause. Columns that are never named keep the
   // DBNull set above.
   if (s.Trim().StartsWith("pngid ") || s.Trim().StartsWith("pngid="))
   {
      // Remove(0, 5) drops the five characters of "pngid", then '=' and the single quotes are
      // trimmed. For example, "PngId = '5'" becomes "pngid = '5'", then " = '5'", then "= '5'",
      // then " '5'", and finally "5". Only one '=' is removed by TrimStart, and other operators
      // such as '<' or "LIKE" are left in the value.
      database.SetParameterValue(commandWrapper, "@PngId", s.Trim().Remove(0, 5).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("versionid ") || s.Trim().StartsWith("versionid="))
   {
      // The count 9 is the length of "versionid"; the same value-stripping rule as for PngId
      // applies.
      database.SetParameterValue(commandWrapper, "@VersionId", s.Trim().Remove(0, 9).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("pngdescription ") || s.Trim().StartsWith("pngdescription="))
   {
      // The count 14 is the length of "pngdescription". A value that holds spaces survives, but it
      // arrives lowercased.
      database.SetParameterValue(commandWrapper, "@PngDescription", s.Trim().Remove(0, 14).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("pngdefinition ") || s.Trim().StartsWith("pngdefinition="))
   {
      // The count 13 is the length of "pngdefinition". The text value is handed to a Binary
      // parameter.
      database.SetParameterValue(commandWrapper, "@PngDefinition", s.Trim().Remove(0, 13).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("pngattributes ") || s.Trim().StartsWith("pngattributes="))
   {
      database.SetParameterValue(commandWrapper, "@PngAttributes", s.Trim().Remove(0, 13).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("pngextendeddescription ") || s.Trim().StartsWith("pngextendeddescription="))
   {
      // The count 22 is the length of "pngextendeddescription".
      database.SetParameterValue(commandWrapper, "@PngExtendedDescription", s.Trim().Remove(0, 22).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("versionactive ") || s.Trim().StartsWith("versionactive="))
   {
      // The count 13 is the length of "versionactive".
      database.SetParameterValue(commandWrapper, "@VersionActive", s.Trim().Remove(0, 13).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("uploaddefinition ") || s.Trim().StartsWith("uploaddefinition="))
   {
      // The count 16 is the length of "uploaddefinition".
      database.SetParameterValue(commandWrapper, "@UploadDefinition", s.Trim().Remove(0, 16).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else if (s.Trim().StartsWith("pngdate ") || s.Trim().StartsWith("pngdate="))
   {
      // The count 7 is the length of "pngdate". The date is passed as lowercased text to a
      // DateTime parameter.
      database.SetParameterValue(commandWrapper, "@PngDate", s.Trim().Remove(0, 7).Trim().TrimStart(equalSign).Trim().Trim(singleQuote));
   }
   else
   {
      throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + s);
   }
}
			
			IDataReader reader = null;
			
			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// Paging is applied here, on the client side, by skipping "start" rows and taking
				// "pageLength" rows from the reader.
				Fill(reader, tmp, start, pageLength);
				// The total count comes from an optional second result set. When the command
				// returns none, count keeps its earlier value.
				if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmp;
		}
		
		/// <summary>
        ///	Returns rows meeting the whereclause condition through the IFilterParameterCollection parameters.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A <see cref="IFilterParameterCollection"/> object.</param>
		/// <param name="orderBy">Contains the optional ORDER BY statement.</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <returns>Returns a typed collection of BprBusinessProcess objects.</returns>
		public override TList<BprBusinessProcess> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection sqlFilterParameters = null;
			if (parameters == null)
				sqlFilterParameters = new SqlFilterParameterCollection();
			else
				sqlFilterParameters = parameters.GetParameters();

			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Find_Dynamic", typeof(BprBusinessProcessColumn), sqlFilterParameters, orderBy, start, pageLength );

			
			// Each filter becomes a named parameter in collection order. The names must match the
			// placeholders that the command builder put into the SQL.
			for (int i=0; i< sqlFilterParameters.Count; i++)
			{
				SqlFilterParameter filter = sqlFilterParameters[i];
				database.AddInParameter(commandWrapper, filter.Name, filter.DbType, filter.GetValue());
			}

			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			IDataReader reader = null;
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// The reader already holds only the requested page, so every row is kept.
				Fill(reader, tmp, 0, int.MaxValue);
				// This falls back to the number of rows on the page when no total is returned in a
				// second result set.
				count = tmp.Count;
				if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}

			return tmp;
		}
		#endregion

		#region Get Methods
		/// <summary>
        ///	Returns all rows from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <returns>Returns a typed collection of BprBusinessProcess objects.</returns>
		public override TList<BprBusinessProcess> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Get_List", this.UseStoredProcedure);
			
			IDataReader reader = null;
			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				Fill(reader, tmp, start, pageLength);
				count = -1;
				if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmp;
		}
		
		/// <summary>
        ///	Returns a paged result table from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Contains the where clause filter conditions.</param>
		/// <param name="orderBy">Contains the optional ORDER BY SQL statement.</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <remarks>Operators must be capitalized (OR, AND). Do not prefix your column parameters in the whereClause with any table names.</remarks>
		/// <returns>Returns a typed collection of BprBusinessProcess objects.</returns>
		public override TList<BprBusinessProcess> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_GetPaged", this.UseStoredProcedure);
			// Make a unique parameter name to append to the PAGE_INDEX string
			if(commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX,  SqlUtil.PAGE_INDEX + System.Guid.NewGuid().ToString("N").Substring(0, 8)); 
	
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// Here "start" is passed as a page index, not as a row offset as in the other methods.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);

			IDataReader reader = null;
			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// The server has already applied paging, so every returned row is kept.
				Fill(reader, tmp, 0, int.MaxValue);
				// When no second result set holds the total, count is the size of this page.
				count = tmp.Count;	
			    if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", tmp));
			}
			catch (Exception)
			{
				// The exception is rethrown unchanged. The finally block still closes the reader.
				throw ;
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmp;
		}
		
		/// <summary> 
        ///	Gets a BprBusinessProcess object from DataSource using PngId, VersionId as Search Argument.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">PngId</param>
		/// <param name="versionId">VersionId</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <returns>Returns a BprBusinessProcess object by using PngId as Search Argument.</returns>
		public override BprBusinessProcess GetByPngIdVersionId(TransactionManager transactionManager, int pngId, int versionId, int start, int pageLength, out int count)
		{
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_GetByPngIdVersionId", this.UseStoredProcedure);
	
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
			IDataReader reader = null;
			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdVersionId", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// The start and pageLength arguments are applied to the rows of this single-key
				// lookup as well.
				Fill(reader, tmp, start, pageLength);
				count = -1;
				if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdVersionId", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			
			// The key pair should identify at most one row. No row yields null, and more than one
			// throws a DataException.
			if ( tmp.Count == 1 )
				return tmp[0];
			else if ( tmp.Count == 0 ) 
				return null;
			else
				throw new DataException("Cannot find the unique instance of the class.");
		}
		
		/// <summary>
        ///	Returns rows from the DataSource with the given filter in a parent table.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">PngId.</param>
		/// <param name="versionActive">VersionActive.</param>
		/// <param name="start">The record index to return rows starting from. If 0, selects records from the first record (ordered by primary key).</param>
		/// <param name="pageLength">Number of rows to return. If -1, all records should be returned.</param>
		/// <param name="count">Number of total records based on the whereclause. Can be used to calculate paging information. This parameter is output.</param>
		/// <returns>Returns a typed collection of BprBusinessProcess objects.</returns>
		public override TList<BprBusinessProcess> GetByPngIdVersionActive(TransactionManager transactionManager, int pngId, int versionActive, int start, int pageLength, out int count)
		{
			// Create a new Database instance based on Connection String
			SqlDatabase database = new SqlDatabase(_connectionString);			

			// Create a wrapper for the SQL Statement
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_GetByPngIdVersionActive", this.UseStoredProcedure);
	
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@VersionActive", DbType.Int32, versionActive);
			IDataReader reader = null;
			TList<BprBusinessProcess> tmp = new TList<BprBusinessProcess>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdVersionActive", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				Fill(reader, tmp, start, pageLength);
				count = -1;
				if ( reader.NextResult() && reader.Read()) 
					count = reader.GetInt32(0);
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdVersionActive", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmp;
		}
		#endregion
		

		#region Custom Methods
		/// <summary>
        ///	Bulk inserts a TList&lt;BprBusinessProcess&gt; into the DataSource.
        ///	
        ///	Through use of the SqlBulkCopy class, this method is able to insert rows
        ///	in fast manner.
        ///	
        ///	Pre-requisite: The target table exists and the column structure maps the source data type.
        ///	
        ///	Ensure that the SqlConnection has a enough rights to execute this operation.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entities">List of <c>BprBusinessProcess</c> objects.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprBusinessProcess> entities)
		{
			SqlBulkCopy bulkCopy = null;
			
			// When an open transaction is supplied, the bulk copy runs on its connection and
			// inside that transaction, so a rollback also undoes the copied rows. Otherwise the
			// bulk copy opens its own connection from the connection string.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection connection = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction sqlTransaction = transactionManager.TransactionObject as SqlTransaction;
				// CheckConstraints makes the server enforce table constraints during the copy.
				bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, sqlTransaction);
			}
			else
			{
				// CheckConstraints makes the server enforce table constraints during the copy.
				bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}
			
			// The timeout is given in seconds, so 360 means six minutes for the whole copy.
			bulkCopy.BulkCopyTimeout = 360;
			bulkCopy.DestinationTableName = "BprBusinessProcess";
			
			// Create the schema based on a typed data table	
			DataTable dataTable = new DataTable();			

			// Add the columns
			
			dataTable.Columns.Add("PngId", typeof(int)).AllowDBNull = false;
			dataTable.Columns.Add("VersionId", typeof(int)).AllowDBNull = false;
			// The AllowDBNull settings mirror which entity values may be missing. A null in a
			// non-nullable column fails when the row is added, before anything is sent.
			dataTable.Columns.Add("PngDescription", typeof(string)).AllowDBNull = false;
			dataTable.Columns.Add("PngDefinition", typeof(byte[])).AllowDBNull = false;
			dataTable.Columns.Add("PngAttributes", typeof(byte[])).AllowDBNull = true;
			dataTable.Columns.Add("PngExtendedDescription", typeof(byte[])).AllowDBNull = true;
			dataTable.Columns.Add("VersionActive", typeof(int)).AllowDBNull = false;
			dataTable.Columns.Add("UploadDefinition", typeof(byte[])).AllowDBNull = true;
			dataTable.Columns.Add("PngDate", typeof(DateTime)).AllowDBNull = true;
			
			//Set up the column mappings by name.
			
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			// The mappings are made by name, so the order of the columns in the table above does
			// not matter. Each name must exist both here and in the destination table.
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("PngDescription", "PngDescription");
			bulkCopy.ColumnMappings.Add("PngDefinition", "PngDefinition");
			bulkCopy.ColumnMappings.Add("PngAttributes", "PngAttributes");
			bulkCopy.ColumnMappings.Add("PngExtendedDescription", "PngExtendedDescription");
			bulkCopy.ColumnMappings.Add("VersionActive", "VersionActive");
			bulkCopy.ColumnMappings.Add("UploadDefinition", "UploadDefinition");
			bulkCopy.ColumnMappings.Add("PngDate", "PngDate");
			
			
			foreach(BprBusinessProcess newEntityItem in entities)
			{
				// Only entities still marked Added are copied. Entities in any other state are
				// skipped silently.
				if ( newEntityItem.EntityState == EntityState.Added )
				{
					DataRow row = dataTable.NewRow();
					row["PngId"] = newEntityItem.PngId;
					row["VersionId"] = newEntityItem.VersionId;
					row["PngDescription"] = newEntityItem.PngDescription;
					row["PngDefinition"] = newEntityItem.PngDefinition;
					row["PngAttributes"] = newEntityItem.PngAttributes;
					row["PngExtendedDescription"] = newEntityItem.PngExtendedDescription;
					row["VersionActive"] = newEntityItem.VersionActive;
					row["UploadDefinition"] = newEntityItem.UploadDefinition;
					// A DateTime? with no value is stored as DBNull, because the DataRow needs
					// DBNull for a missing value.
					row["PngDate"] = newEntityItem.PngDate.HasValue ? (object)newEntityItem.PngDate : System.DBNull.Value;
					dataTable.Rows.Add(row);
				}
			}

			// All rows are written in one call. If it throws, the loop below never runs, and the
			// entities keep their Added state.
			try
			{
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}

			// State is accepted only after the server write succeeds. This prevents the same
			// entities from being copied again by a later bulk insert.
			foreach(BprBusinessProcess newEntityItem in entities)
			{
				if ( newEntityItem.EntityState == EntityState.Added )
				{
					newEntityItem.AcceptChanges();
				}
			}

		}
		#endregion

		#region Insert Methods 
		/// <summary>
        ///	Inserts a BprBusinessProcess object into the DataSource using a transaction.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprBusinessProcess object.</param>
		/// <remarks>After inserting into the datasource, the <see cref="BprBusinessProcess"/> object will be updated with the identity (if any).</remarks>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Insert(TransactionManager transactionManager, BprBusinessProcess entity)
		{
			// Create a wrapper for the SQL Statement
			SqlDatabase database = new SqlDatabase(_connectionString);			

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Insert", this.UseStoredProcedure);

			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@PngDescription", DbType.AnsiString, entity.PngDescription);
			database.AddInParameter(commandWrapper, "@PngDefinition", DbType.Binary, entity.PngDefinition);
			database.AddInParameter(commandWrapper, "@PngAttributes", DbType.Binary, entity.PngAttributes);
			database.AddInParameter(commandWrapper, "@PngExtendedDescription", DbType.Binary, entity.PngExtendedDescription);
			database.AddInParameter(commandWrapper, "@VersionActive", DbType.Int32, entity.VersionActive);
			database.AddInParameter(commandWrapper, "@UploadDefinition", DbType.Binary, entity.UploadDefinition);
			// A PngDate with no value is sent as DBNull.
			database.AddInParameter(commandWrapper, "@PngDate", DbType.DateTime, entity.PngDate.HasValue ? (object)entity.PngDate : System.DBNull.Value);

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
			
			// The original key is recorded as the key just inserted. A later Update then finds the
			// row by this key, even if the key is changed in between.
			entity.OriginalPngId = entity.PngId;
			entity.OriginalVersionId = entity.VersionId;
			// Changes are accepted whatever the affected-row count is, so the entity is marked
			// unchanged even when the result is false.
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
						
			// Any non-zero row count converts to true, including -1, which ADO.NET returns when
			// the row count is suppressed.
			return System.Convert.ToBoolean(results);
		}
		#endregion
		
		#region Update Methods	 
        /// <summary>
		///	Updates a BprBusinessProcess object in the DataSource using a transaction.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprBusinessProcess object.</param>
		/// <remarks>After updating the datasource, the <see cref="BprBusinessProcess"/> object will be updated.</remarks>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Update(TransactionManager transactionManager, BprBusinessProcess entity)
		{
			// Create a wrapper for the SQL Statement
			SqlDatabase database = new SqlDatabase(_connectionString);			

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprBusinessProcess_Update", this.UseStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			// The original key values locate the row, while PngId and VersionId carry the new
			// values. This lets an update change the key.
			database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
			database.AddInParameter(commandWrapper, "@PngDescription", DbType.AnsiString, entity.PngDescription);
			database.AddInParameter(commandWrapper, "@PngDefinition", DbType.Binary, entity.PngDefinition);
			database.AddInParameter(commandWrapper, "@PngAttributes", DbType.Binary, entity.PngAttributes);
			database.AddInParameter(commandWrapper, "@PngExtendedDescription", DbType.Binary, entity.PngExtendedDescription);
			database.AddInParameter(commandWrapper, "@VersionActive", DbType.Int32, entity.VersionActive);
			database.AddInParameter(commandWrapper, "@UploadDefinition", DbType.Binary, entity.UploadDefinition);
			database.AddInParameter(commandWrapper, "@PngDate", DbType.DateTime, entity.PngDate.HasValue ? (object)entity.PngDate : System.DBNull.Value);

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
			
			if ( DataRepository.Provider.EnableEntityTracking )
			{
				// The entity is removed from the tracking cache, so later reads fetch a fresh copy
				// instead of the cached one.
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			
			// The new key becomes the original for the next update, and this happens even if no
			// row was affected.
			entity.OriginalPngId = entity.PngId;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
						
			return System.Convert.ToBoolean(results);
		}
		#endregion
	} // end class
} // end namespace
