#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using JALREVIK.BPMSuite.Services.BPService.Data.SqlClient;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{	
	///<summary>
	/// This class is the SQL Server implementation of the <see cref="SqlBprInstancesProvider"/> class
	/// which accesses the datasource using the SqlClient object model.
	///</summary>
	public abstract class SqlBprInstancesProviderBase : JALREVIK.BPMSuite.Services.BPService.Data.Bases.BprInstancesProviderBase
	{		
		#region Declarations
		
		/// <summary>
		/// These settings are read on every call. Each method builds a new SqlDatabase from the
		/// current ConnectionString, unless Delete or InstanceDuplicate is given its own string, so
		/// changing a property affects only later calls. _providerInvariantName is only stored and
		/// exposed here.
		/// </summary>
		private string _connectionString;
		private bool _useStoredProcedure;
		private string _providerInvariantName;
		
		#endregion
		
		#region Constructors
		
		///<summary>
		///	Creates a new <see cref="SqlBprInstancesProviderBase"/> instance.
		///</summary>
		public SqlBprInstancesProviderBase()
		{
		}
		
		///<summary>
		///	Creates a new <see cref="SqlBprInstancesProviderBase"/> instance.
		///</summary>
		/// <param name="connectionString">The connection string to the database.</param>
		/// <param name="useStoredProcedure">A boolean value that indicates if we should use stored procedures or embedded queries.</param>
		/// <param name="providerInvariantName">Name of the invariant provider use by the DbProviderFactory.</param>
		public SqlBprInstancesProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}
		
		#endregion
		
		#region Properties
		///<summary>
		///	Gets or sets the database connection string that is used to connect to the datasource. 
		///</summary>
		public string ConnectionString 
		{
			get {return _connectionString;}
			set {_connectionString = value;}
		}
		
		
		///<summary>
		///	Gets or sets a value that tells the type of the stored procedure call.
		///</summary>
		public bool UseStoredProcedure 
		{
			get {return _useStoredProcedure;}
			set {_useStoredProcedure = value;}
		}
		
		///<summary>
		///	Gets or sets the Provider Invariant Name.
		///</summary>
		/// <remarks>The provider information is available by passing SqlClientFactory.Instance.</remarks>
		public string ProviderInvariantName 
		{
				get {return _providerInvariantName;}
				set {_providerInvariantName = value;}
		}
		
		#endregion
		
		#region Methods
		
		///<summary>
		///	Deletes a row from the DataSource.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="insId">Primary Key.</param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, System.Int32 insId)
		{
			return Delete(transactionManager, insId, string.Empty);
		}
		
		///<summary>
		///	Deletes a row from the DataSource.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="insId">Primary Key.</param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		/// <param name="pszConnectionString">String. Connection string to be used</param>
		public override bool Delete(TransactionManager transactionManager, System.Int32 insId, string pszConnectionString)
		{//Added optional parameter: PSZConnectionString
		    // pszConnectionString must not be null, because Trim is called on it. An empty or
		    // whitespace value falls back to ConnectionString.
		    if(pszConnectionString.Trim() == string.Empty)
		    {
		        pszConnectionString = _connectionString;
		    }

			SqlDatabase database = new SqlDatabase(pszConnectionString);
			
			// GetCommandWrapper uses _useStoredProcedure to choose between calling the named
			// procedure and running an embedded query.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.BPC_PO_InstanceDelOne", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@pInsId",System.Data.DbType.Int32, insId);
			// OnDataRequesting fires before execution and OnDataRequested after it. No try block
			// surrounds them here, so an exception from the command skips OnDataRequested.
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int results = 0;
			if(transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			if (DataRepository.Provider.EnableEntityTracking)
			{
				// Tracking stops after the command runs, whatever the row count, so the tracked
				// entity is dropped even when no row was deleted. The key is built from the
				// BprInstances type and insId.
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprInstances), insId));
			}

			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
			
			// get the result
			if (results == 0) 
			{
				return false;
			}

			commandWrapper = null;
			
			// This is reached only with a non-zero count. Convert.ToBoolean gives true for any
			// non-zero value, including the -1 that ExecuteNonQuery returns when no row count is
			// reported.
			return Convert.ToBoolean(results);
		}
		
		///<summary>
		///	Returns a List of <c>BprInstances</c> class.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Specify the WHERE clause
		/// <br>Operators: <c>=, &lt;&gt;, &gt;, &gt;=, &lt;=</c></br>
		/// <br>Binary value: 'xx'</br>
		/// <br>Example:</br>
		/// <br>SQL Server: 0x00033333</br>
		/// <br></br>
		/// <br>DateTime value: 'xx'</br>
		/// <br>Example:</br>
		/// <br>'2005/01/01 12:54:56'</br>
		/// <br>Like clause: 'xx'</br>
		/// <br>Example:</br>
		/// <br>'%computer%'</br>
		/// <br>IN clause: ('xx')</br>
		/// <br>Example:</br>
		/// <br>('a', 'ba', 'bcd')</br>
		/// </param>		
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<param name="count">out. The total number of records.</param>
		///<returns>BprInstances object.</returns>
		public override TList<BprInstances> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// count stays -1 unless the command returns a second result set whose first row holds
			// the total in its first column.
			count = -1;
			// A clause containing ';' returns an empty list without touching the database, and
			// count stays -1.
			if(whereClause.IndexOf(";") > -1)
			{
				return new TList<BprInstances>();
			}
			
			SqlDatabase database = new SqlDatabase(_connectionString);


			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_Find", _useStoredProcedure);
			
			
			bool searchUsingOR = false;
			
			// The test is > 0 rather than > -1, so an " OR " at position 0 does not set the flag.
			// A clause that mixes AND and OR is sent with the flag set, as a single OR search.
			if(whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}

			database.AddInParameter(commandWrapper, "@SearchUsingOR", System.Data.DbType.Boolean, searchUsingOR);
			// Every column parameter starts as DBNull, so the procedure always receives the full
			// parameter list. Only the columns named in the clause get values below. A column
			// named twice keeps the last value.
			database.AddInParameter(commandWrapper, "@InsId", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngInsId", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngId", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@ProId", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@VersionId", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsDate", System.Data.DbType.DateTime, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsOrigin", System.Data.DbType.Binary, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngInsIdMonoInst", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsIdParent", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsState", System.Data.DbType.Int32, System.DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsStateLog", System.Data.DbType.Binary, System.DBNull.Value);
			
			// The clause is split before ToLower, and String.Replace is case-sensitive, so only
			// upper-case " AND " and " OR " separate conditions. Both turn into the same '|'
			// separator. Whether the conditions combine with OR is carried only by @SearchUsingOR.
			whereClause = whereClause.Replace(" AND ", "|");
			whereClause = whereClause.Replace(" OR ", "|");
			
			// The whole clause is lowercased, values included, so a quoted value such as 'Abc'
			// reaches its parameter as "abc".
			string[] pair = whereClause.ToLower().Split('|');
			char[] chrTrim = {'='};
			char[] chrTrim2 = {'\''};

			foreach (string s in pair)
			{
				// Each column is matched twice, once followed by a space and once by '='. The
				// character after the name keeps a shorter name from matching a longer one: "insid
				// " cannot match "insidparent = 3", and "pnginsid " cannot match "pnginsidmonoinst
				// = 3". A segment that matches no column throws ArgumentException, and the command
				// is never run.
				if(s.Trim().StartsWith("insid "))
				{
					// Worked example for "InsId = '5'": it is lowercased to "insid = '5'", and
					// Remove(0, 5) drops the column name to leave " = '5'". Trim, TrimStart('='),
					// Trim and Trim('\'') then give "5". The count passed to Remove always equals
					// the length of the column name, so the space or '=' after it is left for the
					// trims to take off.
					database.SetParameterValue(commandWrapper, "@InsId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insid="))
				{
					database.SetParameterValue(commandWrapper, "@InsId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pnginsid "))
				{
					database.SetParameterValue(commandWrapper, "@PngInsId", s.Trim().Remove(0, 8).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pnginsid="))
				{
					database.SetParameterValue(commandWrapper, "@PngInsId", s.Trim().Remove(0, 8).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pngid "))
				{
					database.SetParameterValue(commandWrapper, "@PngId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pngid="))
				{
					database.SetParameterValue(commandWrapper, "@PngId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("proid "))
				{
					database.SetParameterValue(commandWrapper, "@ProId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("proid="))
				{
					database.SetParameterValue(commandWrapper, "@ProId", s.Trim().Remove(0, 5).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("versionid "))
				{
					database.SetParameterValue(commandWrapper, "@VersionId", s.Trim().Remove(0, 9).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("versionid="))
				{
					database.SetParameterValue(commandWrapper, "@VersionId", s.Trim().Remove(0, 9).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insdate "))
				{
					database.SetParameterValue(commandWrapper, "@InsDate", s.Trim().Remove(0, 7).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insdate="))
				{
					database.SetParameterValue(commandWrapper, "@InsDate", s.Trim().Remove(0, 7).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insorigin "))
				{
					database.SetParameterValue(commandWrapper, "@InsOrigin", s.Trim().Remove(0, 9).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insorigin="))
				{
					database.SetParameterValue(commandWrapper, "@InsOrigin", s.Trim().Remove(0, 9).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pnginsidmonoinst "))
				{
					database.SetParameterValue(commandWrapper, "@PngInsIdMonoInst", s.Trim().Remove(0, 16).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("pnginsidmonoinst="))
				{
					database.SetParameterValue(commandWrapper, "@PngInsIdMonoInst", s.Trim().Remove(0, 16).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insidparent "))
				{
					database.SetParameterValue(commandWrapper, "@InsIdParent", s.Trim().Remove(0, 11).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insidparent="))
				{
					database.SetParameterValue(commandWrapper, "@InsIdParent", s.Trim().Remove(0, 11).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insstate "))
				{
					database.SetParameterValue(commandWrapper, "@InsState", s.Trim().Remove(0, 8).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insstate="))
				{
					database.SetParameterValue(commandWrapper, "@InsState", s.Trim().Remove(0, 8).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insstatelog "))
				{
					database.SetParameterValue(commandWrapper, "@InsStateLog", s.Trim().Remove(0, 11).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else if(s.Trim().StartsWith("insstatelog="))
				{
					database.SetParameterValue(commandWrapper, "@InsStateLog", s.Trim().Remove(0, 11).Trim().TrimStart(chrTrim).Trim().Trim(chrTrim2));
				}	
				else
				{
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + s);
				}
			}

			IDataReader reader = null;

			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			try 
			{
				// This runs inside the try, so the reader is closed in finally even if an event
				// handler or Fill throws.
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", bprInstancesCollection));
				if(transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				Fill(reader, bprInstancesCollection, start, pageLength);
				// get the count of rows
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}

				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", bprInstancesCollection));
			}
			finally
			{
				if (reader != null) reader.Close();
				
				commandWrapper = null;
			}
			
			return bprInstancesCollection;
		}
		
		///<summary>
		///	Returns a List of <c>BprInstances</c> class.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">Collection of parameters and operators used in Where clause, mandatory. Use null value for missing parameter.
		///	<br>Format for the collection (and operator), supposing TableName the name of the table and ColumnType the type returned in GetOrderBy() method :</br>
		///	<br>List&lt; SqlFilterParameter&gt; filter = new List&lt;SqlFilterParameter&gt;();</br>
		///	<br>filter.Add(new SqlFilterParameter(TableName.ColumnName, ColumnType, SqlFilterParameter.Operator.Equal, value));</br>
		/// <br>filter.Add(new SqlFilterParameter(TableName.ColumnName, ColumnType, SqlFilterParameter.Operator.Like, "%" + value + "%"));</br>
		///	<br>...
		///	<br>SqlFilterParameterCollection parameters = new SqlFilterParameterCollection(filter);</br>
		///	<br>For the (or operator):</br>
		///	<br>List&lt; SqlFilterParameter&gt; filter1 = new List&lt;SqlFilterParameter&gt;();</br>
		///	<br>filter1.Add(new SqlFilterParameter(....))</br>
		///	<br>...</br>
		///	<br>List&lt; SqlFilterParameter&gt; filter2 = new List&lt;SqlFilterParameter&gt;();</br>
		///	<br>filter2.Add(new SqlFilterParameter(....))</br>
		///	<br>...</br>
		///	<br>SqlFilterParameterCollection parametersAnd = new SqlFilterParameterCollection(filter1);</br>
		///	<br>parametersAnd.Add(filter2);</br>
		///	<br>For the order by parameter:</br>
		///	<br>string orderBy = BprInstancesColumn.ColumnName + " ASC " (or DESC) + ", " + BprInstancesColumn.ColumnName2 + ...;</br>
		/// </param>
		/// <param name="orderBy">Order by clause, optional - can be null.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<param name="count">out. The total number of records matched.</param>
		///<returns>BprInstances object.</returns>
		public override TList<BprInstances> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			// Create collection.
			SqlFilterParameterCollection whereParamColl = null;
			// A null collection is replaced with an empty one, so the command is built with no
			// filter parameters.
			if(parameters == null)
				whereParamColl = new SqlFilterParameterCollection();
			else
				whereParamColl = parameters.GetParameters();
			// Get database.
			SqlDatabase database = new SqlDatabase(_connectionString);

			// Create command.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_Find_Dynamic", typeof(BprInstancesColumn), whereParamColl, orderBy, start, pageLength);

			// Add single parameters.
			for (int i = 0; i < whereParamColl.Count; i++)
			{
				SqlFilterParameter whereParam = whereParamColl[i];
				// One parameter is added per filter entry, in collection order, with that entry's
				// own name and DbType.
				database.AddInParameter(commandWrapper, whereParam.Name, whereParam.DbType, whereParam.GetValue());
			}

			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			IDataReader reader = null;

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "Find", bprInstancesCollection));
				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// Fill collection.
				Fill(reader, bprInstancesCollection, 0, int.MaxValue);

				// Get count.
				count = bprInstancesCollection.Count;
				// start and pageLength already went to GetCommandWrapper, so Fill keeps every
				// returned row. count keeps the number of rows read unless a second result set
				// supplies a total.
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}

				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", bprInstancesCollection));
			}
			finally
			{
				if (reader != null) reader.Close();
				
				commandWrapper = null;
			}

			return bprInstancesCollection;
		}

		///<summary>
		///	Returns all rows from the <c>BprInstances</c> table.
		///	Use carefully.
		///	Large amount of data can be returned, ensure this method is appropriate to use, or use overload with 'pageLength' parameter to specify rows to return.
		///</summary>
		///<remarks>
		///	Expert: Using this method, default behaviour (PageLength and call to DataSource) can be modified in the partial BprInstancesProviderBase class.
		///</remarks>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<param name="count">out. The total number of records in the BprInstances table.</param>
		///<returns>Returns a typed collection of BprInstances objects.</returns>
		///<exception cref="DataException">DataException</exception>
		public override TList<BprInstances> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);
			// No parameters are added, so start and pageLength act only through Fill on the rows
			// returned.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_Get_List", _useStoredProcedure);
			IDataReader reader = null;
			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			try	
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetAll", bprInstancesCollection));
				if(transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
			
				Fill(reader, bprInstancesCollection, start, pageLength);

				// get the count
				count = -1;
				// count stays -1 unless a second result set supplies the total.
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", bprInstancesCollection));
			}
			finally
			{
				if (reader != null) reader.Close();
				
				commandWrapper = null;
			}
			return bprInstancesCollection;
		}
		
		///<summary>
		///Gets rows from the datasource based on the WHERE clause.
		///</summary>.
		///	<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Specify the WHERE clause</param>
		///	<param name="orderBy">Specify the column(s) name to order by including sort direction, optional - can be null</param> 
		///<param name="start">Row number at which to start reading</param>
		///<param name="pageLength">Number of rows to return.</param>
		///<param name="count">out. The total number of records in the BprInstances table.</param>
		///<remarks>Operators must be capitalized (OR, AND)</remarks>
		///<returns>Returns a typed collection of BprInstances objects.</returns>
		public override TList<BprInstances> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_GetPaged", _useStoredProcedure);

			if(commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				// The "N" format of a Guid is 32 hex digits. The first 8 are appended to every
				// occurrence of SqlUtil.PAGE_INDEX, so each run of the embedded query uses a
				// distinct name there. This applies only to a text command, not to a stored
				// procedure call.
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0,8));
			}
			
			database.AddInParameter(commandWrapper, "@WhereClause", System.Data.DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", System.Data.DbType.String, orderBy);
			database.AddInParameter(commandWrapper, "@PageIndex", System.Data.DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", System.Data.DbType.Int32, pageLength);

			IDataReader reader = null;
			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			
			try	
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetPaged", bprInstancesCollection));
				if(transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				// Paging is done by the command through @PageIndex and @PageSize, so every
				// returned row is kept here. count falls back to the number of rows read when
				// there is no second result set.
				Fill(reader, bprInstancesCollection, 0, int.MaxValue);

				count = bprInstancesCollection.Count;
				// get the count
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetPaged", bprInstancesCollection));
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
			return bprInstancesCollection;
		} 
		
		///<summary>
		///	Gets rows from the DataSource based on the <c>InsId</c> index.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">Primary Key value whose records are to be retrieved. Cannot be null.</param>		
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns the row from the DataSource.</returns>
		public override BprInstances GetByInsId(TransactionManager transactionManager, System.Int32 insId, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_GetByInsId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@InsId", System.Data.DbType.Int32, insId);
			IDataReader reader = null;

			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			try	
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByInsId", bprInstancesCollection));
				if(transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				Fill(reader, bprInstancesCollection, start, pageLength);

				// get the count
				count = -1;
				// count stays -1 unless a second result set supplies the total.
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByInsId", bprInstancesCollection));
			}
			finally
			{
				if (reader != null) reader.Close();
				
				commandWrapper = null;
			}
			// One row returns the entity, no rows return null, and more than one throws
			// DataException.
			if(bprInstancesCollection.Count == 1)
			{
				return bprInstancesCollection[0];
            }
			if(bprInstancesCollection.Count == 0) 
			{
				return null; 
			}
			throw new DataException("Cannot find the unique instance of the class.");
		}
		
		///<summary>
		///	Gets rows from the DataSource based on the <c>BPR_INSTANCES_NK1</c> index.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">Key field to filter by. Cannot be null.</param>		
		/// <param name="proId">Key field to filter by. Cannot be null.</param>		
		/// <param name="versionId">Key field to filter by. Cannot be null.</param>		
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of BprInstances objects.</returns>
		public override TList<BprInstances> GetByPngIdProIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength, out int count)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_GetByPngIdProIdVersionId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngId", System.Data.DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@ProId", System.Data.DbType.Int32, proId);
			database.AddInParameter(commandWrapper, "@VersionId", System.Data.DbType.Int32, versionId);
			IDataReader reader = null;

			TList<BprInstances> bprInstancesCollection = new TList<BprInstances>();
			try	
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdProIdVersionId", bprInstancesCollection));
				if(transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}
				
				Fill(reader, bprInstancesCollection, start, pageLength);

				// get the count
				count = -1;
				// count stays -1 unless a second result set supplies the total.
				if(reader.NextResult())
				{
					if(reader.Read())
					{
						count = reader.GetInt32(0);
					}
				}
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdProIdVersionId", bprInstancesCollection));
			}
			finally
			{
				if (reader != null) reader.Close();
				
				commandWrapper = null;
			}
			return bprInstancesCollection;
		}
		
		
		///	<summary>
		///	Inserts a <see cref="BprInstances"/> object using SqlBulkCopy.
		///	</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///	<param name="entities">Details to insert.</param>	
		public override void BulkInsert(TransactionManager transactionManager, TList<BprInstances> entities)
		{
			System.Data.SqlClient.SqlBulkCopy bulkCopy = null;
			
			// If transaction is not null then use the connection associated with the transaction
			if(transactionManager != null && transactionManager.IsOpen)
			{
				// The 'as' casts give null if the transaction object is not a SqlClient one.
				// Otherwise the bulk copy runs on the caller's connection inside its transaction,
				// so the rows commit or roll back with it.
				System.Data.SqlClient.SqlConnection conn = transactionManager.TransactionObject.Connection as System.Data.SqlClient.SqlConnection;
				System.Data.SqlClient.SqlTransaction trans = transactionManager.TransactionObject as System.Data.SqlClient.SqlTransaction;
				
				// CheckConstraints makes the server enforce the table's constraints during the
				// copy.
				bulkCopy = new System.Data.SqlClient.SqlBulkCopy(conn, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints, trans);
			}
			else
			{
				// Without an open transaction the bulk copy opens its own connection from
				// ConnectionString, outside any caller transaction.
				bulkCopy = new System.Data.SqlClient.SqlBulkCopy(this._connectionString, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints);
			}
			
			// Setup the destination table
			bulkCopy.BulkCopyTimeout = 360;
			// The destination is the BprInstances table, resolved through the connection's default
			// schema.
			bulkCopy.DestinationTableName = "BprInstances";
			
			// Setup the column mappings, anything ommitted is skipped
			DataTable dt = new DataTable();
			// The DataTable column names must equal the source names in the mappings below.
			// AllowDBNull is true only for the byte array and Nullable properties.
			dt.Columns.Add("InsId", typeof(System.Int32)).AllowDBNull = false;
			dt.Columns.Add("PngInsId", typeof(System.Int32)).AllowDBNull = false;
			dt.Columns.Add("PngId", typeof(System.Int32)).AllowDBNull = false;
			dt.Columns.Add("ProId", typeof(System.Int32)).AllowDBNull = false;
			dt.Columns.Add("VersionId", typeof(System.Int32)).AllowDBNull = false;
			dt.Columns.Add("InsDate", typeof(System.DateTime)).AllowDBNull = false;
			dt.Columns.Add("InsOrigin", typeof(System.Byte[])).AllowDBNull = true;
			dt.Columns.Add("PngInsIdMonoInst", typeof(System.Int32)).AllowDBNull = true;
			dt.Columns.Add("InsIdParent", typeof(System.Int32)).AllowDBNull = true;
			dt.Columns.Add("InsState", typeof(System.Int32)).AllowDBNull = true;
			dt.Columns.Add("InsStateLog", typeof(System.Byte[])).AllowDBNull = true;
			
			
			bulkCopy.ColumnMappings.Add("InsId", "InsId");
			bulkCopy.ColumnMappings.Add("PngInsId", "PngInsId");
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			bulkCopy.ColumnMappings.Add("ProId", "ProId");
			bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
			bulkCopy.ColumnMappings.Add("InsDate", "InsDate");
			bulkCopy.ColumnMappings.Add("InsOrigin", "InsOrigin");
			bulkCopy.ColumnMappings.Add("PngInsIdMonoInst", "PngInsIdMonoInst");
			bulkCopy.ColumnMappings.Add("InsIdParent", "InsIdParent");
			bulkCopy.ColumnMappings.Add("InsState", "InsState");
			bulkCopy.ColumnMappings.Add("InsStateLog", "InsStateLog");
			
			foreach(BprInstances entity in entities)
			{
				// Only entities in the Added state are copied. The others are skipped and keep
				// their state.
				if (entity.EntityState == EntityState.Added)
				{
					DataRow row = dt.NewRow();
					row["InsId"] = entity.InsId;
					row["PngInsId"] = entity.PngInsId;
					row["PngId"] = entity.PngId;
					row["ProId"] = entity.ProId;
					row["VersionId"] = entity.VersionId;
					row["InsDate"] = entity.InsDate;
					row["InsOrigin"] = entity.InsOrigin;
					// An empty Nullable value is written as DBNull, and a present one is boxed.
					row["PngInsIdMonoInst"] = entity.PngInsIdMonoInst.HasValue ? (object)entity.PngInsIdMonoInst : DBNull.Value;
					row["InsIdParent"] = entity.InsIdParent.HasValue ? (object)entity.InsIdParent : DBNull.Value;
					row["InsState"] = entity.InsState.HasValue ? (object)entity.InsState : DBNull.Value;
					row["InsStateLog"] = entity.InsStateLog;
					dt.Rows.Add(row);
				}
			}
			
			try
			{
				bulkCopy.WriteToServer(dt);
			}
			finally
			{
				bulkCopy.Close();
			}
			
			// This runs only after WriteToServer returns. If it throws, finally closes the bulk
			// copy and every entity stays Added.
			foreach(BprInstances entity in entities)
			{
				if (entity.EntityState == EntityState.Added)
				{
					entity.AcceptChanges();
				}
			}
		}

		
		///<summary>
		///	Inserts a <see cref="BprInstances"/> object using the stored procedure.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///	<param name="entity">Details to insert.</param>	
		///<remarks>Returns true if operation suceeded.</remarks>
		public override  bool Insert(TransactionManager transactionManager, BprInstances entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_Insert", _useStoredProcedure);
			
			// @InsId is an Int32 output parameter of size 4. The procedure must set it, because
			// the unboxing cast below throws if it comes back as DBNull.
			database.AddOutParameter(commandWrapper, "@InsId", System.Data.DbType.Int32, 4);
			database.AddInParameter(commandWrapper, "@PngInsId", System.Data.DbType.Int32, entity.PngInsId);
			database.AddInParameter(commandWrapper, "@PngId", System.Data.DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@ProId", System.Data.DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@VersionId", System.Data.DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@InsDate", System.Data.DbType.DateTime, entity.InsDate);
			database.AddInParameter(commandWrapper, "@InsOrigin", System.Data.DbType.Binary, entity.InsOrigin);
			database.AddInParameter(commandWrapper, "@PngInsIdMonoInst", System.Data.DbType.Int32, entity.PngInsIdMonoInst.HasValue ? (object)entity.PngInsIdMonoInst : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsIdParent", System.Data.DbType.Int32, entity.InsIdParent.HasValue ? (object)entity.InsIdParent : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsState", System.Data.DbType.Int32, entity.InsState.HasValue ? (object)entity.InsState : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsStateLog", System.Data.DbType.Binary, entity.InsStateLog);
			int results = 0;
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
			// execute command
			if(transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}
			// InsId is written back before AcceptChanges, so the entity leaves the Added state
			// carrying the key the procedure assigned.
			entity.InsId = (System.Int32) database.GetParameterValue(commandWrapper, "@InsId");
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));

			// get the result
			return Convert.ToBoolean(results);

		}
		
		
		///<summary>
		///	Updates a <see cref="BprInstances"/> object using the stored procedure.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///	<param name="entity">Details to Update.</param>	
		///<remarks>Returns true if operation suceeded.</remarks>
		public override  bool Update(TransactionManager transactionManager, BprInstances entity)
		{
			SqlDatabase database = new SqlDatabase(_connectionString);

			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstances_Update", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@InsId", System.Data.DbType.Int32, entity.InsId);
			database.AddInParameter(commandWrapper, "@PngInsId", System.Data.DbType.Int32, entity.PngInsId);
			database.AddInParameter(commandWrapper, "@PngId", System.Data.DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@ProId", System.Data.DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@VersionId", System.Data.DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@InsDate", System.Data.DbType.DateTime, entity.InsDate);
			database.AddInParameter(commandWrapper, "@InsOrigin", System.Data.DbType.Binary, entity.InsOrigin);
			database.AddInParameter(commandWrapper, "@PngInsIdMonoInst", System.Data.DbType.Int32, entity.PngInsIdMonoInst.HasValue ? (object)entity.PngInsIdMonoInst : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsIdParent", System.Data.DbType.Int32, entity.InsIdParent.HasValue ? (object)entity.InsIdParent : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsState", System.Data.DbType.Int32, entity.InsState.HasValue ? (object)entity.InsState : DBNull.Value);
			database.AddInParameter(commandWrapper, "@InsStateLog", System.Data.DbType.Binary, entity.InsStateLog);
			int results = 0;
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));
			// execute command
			if(transactionManager != null)
			{
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			// Tracking stops before AcceptChanges, whatever the row count.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}

			// AcceptChanges runs even when no row was updated. Only the return value shows that
			// case, as false for 0 rows.
			entity.AcceptChanges();
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			
			// get the result
			return Convert.ToBoolean(results);

		}
		#endregion
		
		#region diamond specific
		
		///<summary>
        ///Duplica la instancia
        ///</summary>
        public override int InstanceDuplicate(TransactionManager transactionManager, int plngPngId, int plngVersionId, int plngSubProId, int plngPngInsId, int plngInsId, int plngInsIdDupl, string pszConnectionString)
		{//Added optional parameter: PSZConnectionString

            
		    // pszConnectionString must not be null, because Trim is called on it. An empty or
		    // whitespace value falls back to ConnectionString.
		    if(pszConnectionString.Trim() == string.Empty)
		    {
		        pszConnectionString = _connectionString;
		    }

			SqlDatabase database = new SqlDatabase(pszConnectionString);
			
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.BPC_PO_InstanceDuplicate", _useStoredProcedure);
			database.AddInParameter(commandWrapper, "@pPngId", System.Data.DbType.Int32 , plngPngId);
			database.AddInParameter(commandWrapper, "@pVersionId", System.Data.DbType.Int32 , plngVersionId);
			database.AddInParameter(commandWrapper, "@pSubProId", System.Data.DbType.Int32 , plngSubProId);
			database.AddInParameter(commandWrapper, "@pPngInsId", System.Data.DbType.Int32 , plngPngInsId);
			database.AddInParameter(commandWrapper, "@pInsId", System.Data.DbType.Int32 , plngInsId);
			// @pInsIdDupl is input-output. plngInsIdDupl is sent in, and the value the procedure
			// writes back becomes the return value.
			database.AddParameter(commandWrapper, "@pInsIdDupl", System.Data.DbType.Int32, ParameterDirection.InputOutput, "", DataRowVersion.Default, plngInsIdDupl);
			OnDataRequesting(new CommandEventArgs(commandWrapper, "InstanceDuplicate"));
						

			// execute command
			if(transactionManager != null)
			{
				Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				Utility.ExecuteNonQuery(database, commandWrapper);
			}
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "InstanceDuplicate"));

			int pNewInstanceId;
			// The value is read through its string form and parsed. A DBNull result becomes an
			// empty string, and that or any non-integer throws FormatException.
			pNewInstanceId = int.Parse(commandWrapper.Parameters["@pInsIdDupl"].Value.ToString());
			commandWrapper = null;
			return pNewInstanceId;
		}

	    #endregion diamond specific
	}
}
