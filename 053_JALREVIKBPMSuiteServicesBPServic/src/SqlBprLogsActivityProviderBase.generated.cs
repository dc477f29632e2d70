#region Using Directives
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the base class for any <see cref="BprLogsActivityProviderBase"/> implementation.
	/// It exposes all methods listed at the IBprLogsActivity interface.
	/// All custom BprLogsActivityProvider classes should inherit from this class.
	/// </summary>
	public abstract class SqlBprLogsActivityProviderBase : BprLogsActivityProviderBase
	{
		/// <summary>
		/// Current connectionstring
		/// </summary>
		private string _connectionString;
		
		/// <summary>
		/// Current UseStoredProcedure
		/// </summary>
		private bool _useStoredProcedure;

		/// <summary>
		/// Current ProviderInvariantName
		/// </summary>
		private string _providerInvariantName;
		
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SqlBprLogsActivityProviderBase class.
        /// </summary>
		public SqlBprLogsActivityProviderBase() : base(){}
		
        /// <summary>
        /// Initializes a new instance of the SqlBprLogsActivityProviderBase class.
        /// </summary>
		/// <param name="connectionString"></param>
		/// <param name="useStoredProcedure"></param>
		/// <param name="providerInvariantName"></param>
		public SqlBprLogsActivityProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			// The three settings are stored as passed in. Every method builds its own SqlDatabase
			// from the connection string at call time.
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		
		#endregion
		
		#region Properties
        /// <summary>
        /// Gets or sets the ConnectionString for this Provider
        /// </summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}
		
		/// <summary>
		/// Gets or sets the Stored Procedures option for this Provider
		/// </summary>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			// Each method passes this flag to GetCommandWrapper to choose between a
			// stored-procedure command and a text command.
			set { _useStoredProcedure = value; }
		}
		
		/// <summary>
		/// Gets or sets the ProviderInvariantName for this Provider
		/// </summary>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}
		#endregion 
		
		#region Delete Methods

		/// <summary>
		///  This method was is called by the  DeleteLogId method.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="logId">. Primary Key.</param>
		/// <remarks></remarks>
		public override bool Delete(TransactionManager transactionManager, System.Int32 logId)
		{
			Database database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Delete", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@LogId", DbType.Int32, logId);

			// The key is the only parameter, so the delete is limited to that single row.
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

			// Remove this Entity from the cache / Enterprise Library caching handles the cache, no more code is needed here
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprLogsActivity), logId));
			}

			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));

			// no rows affected
			if ( results == 0 )
				return false;

			commandWrapper = null;
                        
			return (Convert.ToBoolean(results));
		}
		
		#endregion Delete Methods

			
		#region Find Methods

		/// <summary>
		/// Gets a TList&lt;BprLogsActivity&gt; class.
		/// </summary>
		/// <param name="whereClause">Specifies the condition to apply to the query.</param>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">The count.</param>
		/// <returns>Returns a TList&lt;BprLogsActivity&gt; class.</returns>
		/// <remarks>
		/// Operators must be capitalized (OR, AND)
		/// Usage Sample:
		/// 		Field	Operator	Value	Criteria
		///		-----	--------	-----	--------
		///		Age		>			30		AND
		///		Name	LIKE		m%		OR
		///		Name	LIKE		s%
		///		Gets persons over thirty with name starting with m or s
		/// </remarks>
		public override TList<BprLogsActivity> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			count = -1;
			
			// A semicolon anywhere in the clause ends the search at once. The caller then gets an
			// empty list and a count of -1, and no command is built.
			if (whereClause.IndexOf(";") > -1)
			{
				return new TList<BprLogsActivity>();
			}
		
			Database database = new SqlDatabase(_connectionString);
	
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Find", _useStoredProcedure);
			bool searchUsingOR = false;
			// The flag is set only when " OR " appears after the first character. This flag is the
			// only signal the procedure gets about whether conditions combine with OR or with AND.
			if ( whereClause.IndexOf(" OR ") > 0)
			{
				// If OR Search is used we can not search with null values
				searchUsingOR = true;
			}

			// Every column parameter starts as DBNull. Only the columns named in the clause
			// receive a value below, so the procedure gets null for each column left out.
			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);	
			database.AddInParameter(commandWrapper, "@LogId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@LogAction", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@LogDate", DbType.DateTime, DBNull.Value);
			database.AddInParameter(commandWrapper, "@AtrLogs", DbType.Binary, DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsOrigin", DbType.Binary, DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsIdParent", DbType.Int32, DBNull.Value);
			// AND and OR become one '|' separator. From here on, each condition is handled alone
			// and the operator between conditions is carried only by @SearchUsingOR. Both
			// operators must be uppercase and surrounded by single spaces. Any other spelling
			// stays inside a condition and is then rejected below.
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			// The clause is lowercased before matching, so column names match in any case. Quoted
			// values are lowercased too.
			string[] whereConditions = whereClause.ToLower().Split('|');
			char[] eqsplitter = new char[]{'='};
			char[] splitter = new char[]{'\''};
			// Each condition must begin with a known column name, followed by a space or '='. If
			// the same column appears twice, the later value wins.
			foreach (string condition in whereConditions )
			{
				if (condition.Trim().StartsWith("logid ") || condition.Trim().StartsWith("logid="))
				{
					// Remove(0,5) strips the five letters of "logid". Then the spaces, a leading
					// '=' and the surrounding single quotes are trimmed. For example, "logid =
					// '5'" becomes " = '5'", then "'5'", then "5". Only '=' is stripped, so an
					// operator such as '>' stays in the value.
					database.SetParameterValue(commandWrapper, "@LogId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("usrid ") || condition.Trim().StartsWith("usrid="))
				{
					database.SetParameterValue(commandWrapper, "@UsrId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("pngid ") || condition.Trim().StartsWith("pngid="))
				{
					database.SetParameterValue(commandWrapper, "@PngId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("proid ") || condition.Trim().StartsWith("proid="))
				{
					database.SetParameterValue(commandWrapper, "@ProId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("actid ") || condition.Trim().StartsWith("actid="))
				{
					database.SetParameterValue(commandWrapper, "@ActId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("sttid ") || condition.Trim().StartsWith("sttid="))
				{
					database.SetParameterValue(commandWrapper, "@SttId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("versionid ") || condition.Trim().StartsWith("versionid="))
				{
					// The count 9 is the length of "versionid". Each branch must remove exactly
					// its own column name's length, or part of the name ends up in the value.
					database.SetParameterValue(commandWrapper, "@VersionId", condition.Trim().Remove(0,9).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("insid ") || condition.Trim().StartsWith("insid="))
				{
					database.SetParameterValue(commandWrapper, "@InsId", condition.Trim().Remove(0,5).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				// "pnginsid" is tested after "insid" and "pngid". The required trailing space or
				// '=' keeps "pngid" from matching the start of "pnginsid".
				if (condition.Trim().StartsWith("pnginsid ") || condition.Trim().StartsWith("pnginsid="))
				{
					database.SetParameterValue(commandWrapper, "@PngInsId", condition.Trim().Remove(0,8).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("logaction ") || condition.Trim().StartsWith("logaction="))
				{
					database.SetParameterValue(commandWrapper, "@LogAction", condition.Trim().Remove(0,9).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("logdate ") || condition.Trim().StartsWith("logdate="))
				{
					database.SetParameterValue(commandWrapper, "@LogDate", condition.Trim().Remove(0,7).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("atrlogs ") || condition.Trim().StartsWith("atrlogs="))
				{
					database.SetParameterValue(commandWrapper, "@AtrLogs", condition.Trim().Remove(0,7).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				if (condition.Trim().StartsWith("insorigin ") || condition.Trim().StartsWith("insorigin="))
				{
					database.SetParameterValue(commandWrapper, "@InsOrigin", condition.Trim().Remove(0,9).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				// "insidparent" cannot reach the "insid" branch, because that branch needs a space
				// or '=' right after the five letters.
				if (condition.Trim().StartsWith("insidparent ") || condition.Trim().StartsWith("insidparent="))
				{
					database.SetParameterValue(commandWrapper, "@InsIdParent", condition.Trim().Remove(0,11).Trim().TrimStart(eqsplitter).Trim().Trim(splitter));
					continue;
				}
				
				// Any condition that matches no column stops the search with an ArgumentException.
				// This happens before any database call.
				throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + condition);
			}
			IDataReader reader = null;
			TList<BprLogsActivity> tmpBprLogsActivity;
			tmpBprLogsActivity = new TList<BprLogsActivity>();			
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", tmpBprLogsActivity));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// Fill skips the first start rows and keeps at most pageLength rows, so paging
				// here happens while the reader is read.
				Fill(reader, tmpBprLogsActivity, start, pageLength);
				
				// get the count
				if (reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", tmpBprLogsActivity));
			}
			finally
			{
				// The reader is closed in finally, so it is released even when Fill or the events
				// throw.
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmpBprLogsActivity;
		}
		
		/// <summary>
		/// Gets a TList&lt;BprLogsActivity&gt; class.
		/// </summary>
		/// <param name="parameters">Specifies a collection of parameters for a parameterized query. Use this method to avoid a possible SQL injection security problem.  <b>NOTE:</b> This only works for databases that support parameterized queries.</param>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="orderBy">Specifies the sort criteria for the rows in the result set. Format is "[ <column_name> [ ASC | DESC ] ] [ ,...n]"</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">The count.</param>
		/// <returns>Returns a TList&lt;BprLogsActivity&gt; class.</returns>
		public override TList<BprLogsActivity> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection filter = null;
			
			// A null collection becomes an empty filter, so the dynamic command runs without any
			// conditions.
			if (parameters == null)
				filter = new SqlFilterParameterCollection();
			else
				filter = parameters.GetParameters();
				
			Database database = new SqlDatabase(_connectionString);
			// Paging and ordering are built into the command itself from the filter, orderBy,
			// start and pageLength. Each filter value must then be added below as a parameter with
			// the same name.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Find_Dynamic", typeof(BprLogsActivityColumn), filter, orderBy, start, pageLength);			for (int i = 0; i < filter.Count; i++)
			{
				database.AddInParameter(commandWrapper, filter[i].Name, filter[i].DbType, filter[i].GetValue());
			}
			TList<BprLogsActivity> tmpBprLogsActivity;
			tmpBprLogsActivity = new TList<BprLogsActivity>();			
			IDataReader reader = null;
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", tmpBprLogsActivity));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				// The command already returns just the requested page, so every row it returns is
				// kept.
				Fill(reader, tmpBprLogsActivity, 0, int.MaxValue);
				
				// The number of rows read is the fallback count, used when no count result set
				// follows.
				count = tmpBprLogsActivity.Count; //fills the count
				
				if (reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", tmpBprLogsActivity));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			return tmpBprLogsActivity;
		}
		#endregion Find Methods
		
		#region Get By Foreign Key Functions
		
		/// <summary>
		/// 	Gets a collection of BprLogsActivity objects from the database by PngInsId and LogId.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Pk.</param>
		/// <param name="logId">. Pk.</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">Record count.</param>
		/// <remarks>Returns a TList&lt;BprLogsActivity&gt;</remarks>
		/// <returns>Returns a typed collection of BprLogsActivity objects.</returns>
		public override TList<BprLogsActivity> GetByPngInsIdLogId(TransactionManager transactionManager, System.Int32 pngInsId, System.Int32 logId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_GetByPngInsIdLogId", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);

			database.AddInParameter(commandWrapper, "@LogId", DbType.Int32, logId);

			IDataReader reader = null;

			TList<BprLogsActivity> tmp = new TList<BprLogsActivity>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngInsIdLogId", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				// Paging is applied while reading, as in Find. count stays -1 when the procedure
				// returns no second result set.
				Fill(reader, tmp, start, pageLength);
				
				// get the count value
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						// get the count value
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngInsIdLogId", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}			
			
			return tmp;
		}
		
		
		#endregion
		
		#region Get By Index Functions
		
		#region GetByLogId
		
		/// <summary>
		/// 	Gets BprLogsActivity objects from the database by LogId index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="logId">. Primary Key.</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">Record count.</param>
		/// <remarks>Returns a BprLogsActivity</remarks>
		/// <returns>Returns a BprLogsActivity object.</returns>
		public override BprLogsActivity GetByLogId(TransactionManager transactionManager, System.Int32 logId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_GetByLogId", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@LogId", DbType.Int32, logId);

			IDataReader reader = null;

			TList<BprLogsActivity> tmp = new TList<BprLogsActivity>();
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByLogId", tmp));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				// start and pageLength are applied even for a primary-key lookup. A page that
				// skips the only row therefore yields null.
				Fill(reader, tmp, start, pageLength);
				
				// get the count value
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						// get the count value
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByLogId", tmp));
			}
			finally
			{
				if (reader != null) reader.Close();
				commandWrapper = null;
			}
			
			// Exactly one row gives the entity and no row gives null. More than one row throws a
			// DataException, because the key is expected to be unique.
			if (tmp.Count == 1)
			{
				return tmp[0];
			}
			else if (tmp.Count == 0)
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
		
		#region Get Paged Methods
        
		/// <summary>
		/// 	Gets a TList&lt;BprLogsActivity&gt; class.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">Number of items in query</param>
		/// <returns>Returns a TList&lt;BprLogsActivity&gt; class.</returns>
		/// <remarks>Returns a TList&lt;BprLogsActivity&gt; class.</remarks>
		public override TList<BprLogsActivity> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Get_List", _useStoredProcedure);
			IDataReader reader = null;
			TList<BprLogsActivity> tmp = new TList<BprLogsActivity>();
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
				// The full list is read and cut to the page while reading. count stays -1 unless a
				// second result set carries the total.
				Fill(reader, tmp, start, pageLength);
				
				count = -1;
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						// get the count value
						count = reader.GetInt32(0);
					}
				}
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
		/// 	Gets a page of data from the table.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">The ADO.NET where clause, Specifies the condition to apply to the query. Use WHERE clause but without the WHERE in the beginning.</param>
		/// <param name="orderBy">Specifies the sort criteria for the rows in the result set. Format is "[ <column_name> [ ASC | DESC ] ] [ ,...n]"</param>
		/// <param name="start">The first record of the returned records*</param>
		/// <param name="pageLength">Gets only a subset (a 'page') of the results. The page begins at record 'start' and contains 'pageLength' records.</param>
		/// <param name="count">Number of items in query</param>
		/// <returns>Returns a TList&lt;BprLogsActivity&gt; class.</returns>
		/// <remarks></remarks>
		public override TList<BprLogsActivity> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_GetPaged", _useStoredProcedure);

			// In text mode, the page-index placeholder gets a random 8-character suffix. Each
			// command therefore uses its own name for it. Stored-procedure commands are left
			// unchanged.
			if( commandWrapper.CommandType == CommandType.Text )
				if( commandWrapper.CommandText != null )
					commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			
			// The where and order strings go to the procedure as parameters. They are not added to
			// the command text.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			
			// start is passed as a page index, not as a row offset as in the other methods.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			IDataReader reader = null;
			TList<BprLogsActivity> tmp = new TList<BprLogsActivity>();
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
				
				// The procedure already returns the page, so all rows are kept. count falls back
				// to the number of rows read when no total follows.
				Fill(reader, tmp, 0, int.MaxValue);
				
				count = tmp.Count; //fills the count
				
				if (reader.NextResult())
				{
					if (reader.Read())
					{
						// get the count value
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", tmp));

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
			return tmp;
		}
		
		#endregion Get Paged Methods
		#region BulkInsert

        /// <summary>
        /// Bulk Inserts Entities to the Database.
        /// </summary>
        /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
        /// <param name="entities">The entities.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprLogsActivity> entities)
		{
			SqlBulkCopy bulkCopy = null;
			// An open transaction is joined through its own connection, so the bulk copy commits
			// or rolls back with it. Without one, SqlBulkCopy opens its own connection from the
			// connection string.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				SqlConnection connection = (transactionManager.TransactionObject.Connection as SqlConnection);
				SqlTransaction tx = (transactionManager.TransactionObject as SqlTransaction);
				// CheckConstraints makes the server check table constraints during the copy.
				bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.CheckConstraints, tx);
			}
			else
			{
				bulkCopy = new SqlBulkCopy(_connectionString, SqlBulkCopyOptions.CheckConstraints);
			}

			// The timeout is in seconds, so 360 allows six minutes before the copy is abandoned.
			bulkCopy.BulkCopyTimeout = 360;
			bulkCopy.DestinationTableName = "BprLogsActivity";

			// The column names here must match both the ColumnMappings below and the destination
			// table. A misnamed column makes the copy fail.
			DataTable table = new DataTable();
			table.Columns.Add("LogId", typeof(System.Int32));
			table.Columns.Add("UsrId", typeof(System.String));
			table.Columns.Add("PngId", typeof(System.Int32));
			table.Columns.Add("ProId", typeof(System.Int32));
			table.Columns.Add("ActId", typeof(System.Int32));
			table.Columns.Add("SttId", typeof(System.Int32));
			table.Columns.Add("VersionId", typeof(System.Int32));
			table.Columns.Add("InsId", typeof(System.Int32));
			table.Columns.Add("PngInsId", typeof(System.Int32));
			table.Columns.Add("LogAction", typeof(System.Int32));
			table.Columns.Add("LogDate", typeof(System.DateTime));
			table.Columns.Add("AtrLogs", typeof(System.Byte[]));
			table.Columns.Add("InsOrigin", typeof(System.Byte[]));
			table.Columns.Add("InsIdParent", typeof(System.Int32));
			
            // These flags mirror the entity's nullable properties. Adding a row with null in a
            // non-nullable column throws before anything is sent.
            table.Columns["LogId"].AllowDBNull = false;
            table.Columns["UsrId"].AllowDBNull = false;
            table.Columns["PngId"].AllowDBNull = false;
            table.Columns["ProId"].AllowDBNull = false;
            table.Columns["ActId"].AllowDBNull = true;
            table.Columns["SttId"].AllowDBNull = true;
            table.Columns["VersionId"].AllowDBNull = false;
            table.Columns["InsId"].AllowDBNull = false;
            table.Columns["PngInsId"].AllowDBNull = false;
            table.Columns["LogAction"].AllowDBNull = false;
            table.Columns["LogDate"].AllowDBNull = false;
            table.Columns["AtrLogs"].AllowDBNull = true;
            table.Columns["InsOrigin"].AllowDBNull = true;
            table.Columns["InsIdParent"].AllowDBNull = true;
			
			bulkCopy.ColumnMappings.Add("LogId", "LogId");
			bulkCopy.ColumnMappings.Add("UsrId", "UsrId");
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			bulkCopy.ColumnMappings.Add("ProId", "ProId");
			bulkCopy.ColumnMappings.Add("ActId", "ActId");
			bulkCopy.ColumnMappings.Add("SttId", "SttId");
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("InsId", "InsId");
			bulkCopy.ColumnMappings.Add("PngInsId", "PngInsId");
			bulkCopy.ColumnMappings.Add("LogAction", "LogAction");
			bulkCopy.ColumnMappings.Add("LogDate", "LogDate");
			bulkCopy.ColumnMappings.Add("AtrLogs", "AtrLogs");
			bulkCopy.ColumnMappings.Add("InsOrigin", "InsOrigin");
			bulkCopy.ColumnMappings.Add("InsIdParent", "InsIdParent");
			
			foreach (BprLogsActivity entity in entities)
			{
                // Only entities in the Added state are copied. Other entities in the list are
                // ignored.
                if( entity.EntityState == EntityState.Added )
                {
				    DataRow row = table.NewRow();
				    
                    row["LogId"] = entity.LogId;
                    row["UsrId"] = entity.UsrId;
                    row["PngId"] = entity.PngId;
                    row["ProId"] = entity.ProId;
                    // Nullable values become DBNull, because a DataRow cannot hold a null Nullable
                    // value directly.
                    row["ActId"] = entity.ActId.HasValue ? (object) entity.ActId : System.DBNull.Value;
                    row["SttId"] = entity.SttId.HasValue ? (object) entity.SttId : System.DBNull.Value;
                    row["VersionId"] = entity.VersionId;
                    row["InsId"] = entity.InsId;
                    row["PngInsId"] = entity.PngInsId;
                    row["LogAction"] = entity.LogAction;
                    row["LogDate"] = entity.LogDate;
                    row["AtrLogs"] = entity.AtrLogs;
                    row["InsOrigin"] = entity.InsOrigin;
                    row["InsIdParent"] = entity.InsIdParent.HasValue ? (object) entity.InsIdParent : System.DBNull.Value;
				    
				    table.Rows.Add(row);
				}
			}
			
			// The whole table goes to the server in one call. An empty table is still sent.
			try
			{
				bulkCopy.WriteToServer(table);
			}
			finally
			{
				bulkCopy.Close();
			}
			
			// Entities are marked unchanged only after WriteToServer returns. A failed copy leaves
			// them in the Added state. LogId is not read back, so each entity keeps the value it
			// had before the copy.
			foreach (BprLogsActivity entity in entities)
			{
				if (entity.EntityState == EntityState.Added)
				{
					entity.AcceptChanges();
				}
			}
		}//End Bulk Insert
		
		#endregion	
			
		#region Insert Methods

		/// <summary>
		/// Inserts a JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity object into the database by calling the 'dbo.USP_BprLogsActivity_Insert' stored procedure
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity object to be inserted.</param>
		/// <remarks></remarks>
		public override bool Insert(TransactionManager transactionManager, BprLogsActivity entity)
		{
			Database database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Insert", _useStoredProcedure);

			// LogId is an output parameter of size 4, the byte size of Int32. The procedure
			// assigns the key, and any LogId already on the entity is not sent.
			database.AddOutParameter(commandWrapper, "@LogId", DbType.Int32, 4);

				database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);

				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);

				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);

				// Empty nullable fields are sent as DBNull rather than as a default value.
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, entity.ActId.HasValue ? (object) entity.ActId : System.DBNull.Value);

				database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId.HasValue ? (object) entity.SttId : System.DBNull.Value);

				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);

				database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);

				database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, entity.PngInsId);

				database.AddInParameter(commandWrapper, "@LogAction", DbType.Int32, entity.LogAction);

				database.AddInParameter(commandWrapper, "@LogDate", DbType.DateTime, entity.LogDate);

				database.AddInParameter(commandWrapper, "@AtrLogs", DbType.Binary, entity.AtrLogs);

				database.AddInParameter(commandWrapper, "@InsOrigin", DbType.Binary, entity.InsOrigin);

				database.AddInParameter(commandWrapper, "@InsIdParent", DbType.Int32, entity.InsIdParent.HasValue ? (object) entity.InsIdParent : System.DBNull.Value);
			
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

			// The generated key is read back after execution and written to the entity. The cast
			// throws if the procedure leaves the parameter null.
			entity.LogId = (System.Int32) database.GetParameterValue(commandWrapper, "@LogId");

			// The entity is marked unchanged whatever the affected-row count is.
			entity.AcceptChanges();

			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
			
			// The result is true when at least one row was reported as affected.
			return (Convert.ToBoolean(results));
		}
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Updates the values of a <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity"/> object into the database by calling the 'dbo.USP_BprLogsActivity_Update' stored procedure
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity object to be updated.</param>
		/// <remarks></remarks>
		public override bool Update(TransactionManager transactionManager, BprLogsActivity entity)
		{
			Database database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprLogsActivity_Update", _useStoredProcedure);

			database.AddInParameter(commandWrapper, "@LogId", DbType.Int32, entity.LogId);

			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);

			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);

			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);

			database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, entity.ActId.HasValue ? (object) entity.ActId : System.DBNull.Value);

			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId.HasValue ? (object) entity.SttId : System.DBNull.Value);

			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);

			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);

			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, entity.PngInsId);

			database.AddInParameter(commandWrapper, "@LogAction", DbType.Int32, entity.LogAction);

			database.AddInParameter(commandWrapper, "@LogDate", DbType.DateTime, entity.LogDate);

			database.AddInParameter(commandWrapper, "@AtrLogs", DbType.Binary, entity.AtrLogs);

			database.AddInParameter(commandWrapper, "@InsOrigin", DbType.Binary, entity.InsOrigin);

			database.AddInParameter(commandWrapper, "@InsIdParent", DbType.Int32, entity.InsIdParent.HasValue ? (object) entity.InsIdParent : System.DBNull.Value);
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

			// The tracked instance is dropped after the update, so later reads do not reuse the
			// cached copy.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// Remove this Entity from the cache / Enterprise Library caching handles the cache, no more code is needed here
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}

			// The entity is marked unchanged even when zero rows were affected. The false result
			// is then the only sign that nothing was updated.
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));

			return (Convert.ToBoolean(results));
		}
		

		#endregion 
	} // end class
} // end namespace
