using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using JALREVIK.BPMSuite.Services.BPService;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the base class for any <see cref="BprActivityProviderBase"/> implementation.
	/// It exposes overridable methods for each of the base methods. Each of the methods are responsible
	/// to handle the paging, sorting, filtering and retrieving a data from the database.
	/// </summary>
	public abstract partial class SqlBprActivityProviderBase : JALREVIK.BPMSuite.Services.BPService.Data.Bases.BprActivityProviderBase
	{
		#region Private Members

			///<summary>
			///  The connection string to the datasource.
			///</summary>
			private string _connectionString;

			///<summary>
			///  Specifies if the <see cref="StoredProcedureProvider"/> should be used when executing commands against the datasource.
			///</summary>
			private bool _useStoredProcedure;
			
			///<summary>
			///  Specifies the ADO.NET data provider name.
			///</summary>
			private string _providerInvariantName;
			
		#endregion

		#region Constructors
        
			/// <summary>
			///  Creates a new <see cref="SqlBprActivityProviderBase"/> instance.
			/// </summary>
			public SqlBprActivityProviderBase() : base()
			{
			}

			/// <summary>
			///  Creates a new <see cref="SqlBprActivityProviderBase"/> instance.
			/// </summary>
			/// <param name="connectionString">The datasource connection string.</param>
			/// <param name="useStoredProcedure">Specifies whether the <see cref="StoredProcedureProvider"/> are for execute against the datasource</param>
			/// <param name="providerInvariantName">The name of the data provider.</param>
			public SqlBprActivityProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
			{
				_connectionString = connectionString;
				_useStoredProcedure = useStoredProcedure;
				_providerInvariantName = providerInvariantName;
			}
			
		#endregion

		#region Generic "Provider" properties

            /// <summary>
            ///  Gets or sets the connection string.
            /// </summary>
            /// <value>The datasource connection string.</value>
            public string ConnectionString
            {
                get {return _connectionString;}
                set {_connectionString = value;}
            }

            /// <summary>
            ///  sets or gets a value on whether the SQL code generation engine 
            ///  is to use stored procedures or in-line parameterized SQL when doing inserts/updates/deletes
            ///  Set this value to True to use SQL Stored Procedures instead of inline Dynamic SQL. 
            ///</summary>
            ///<value>
            ///  <c>true</c> if stored procedures should be used; otherwise, <c>false</c>.
            ///</value>
            public bool UseStoredProcedure
            {
                get {return _useStoredProcedure;}
                set {_useStoredProcedure = value;}
            }
			
			/// <summary>
			///  Gets or sets the ADO.NET data provider name.
			/// </summary>
			/// <value>The name of the ADO.NET data provider.</value>
			public string ProviderInvariantName
			{
				get {return _providerInvariantName;}
				set {_providerInvariantName = value;}
			}
			
		#endregion
		
		#region Delete Methods

			/// <summary>
			///  Deletes a row from the DataSource.
			/// </summary>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
			/// <param name="pngId">. Primary Key.</param>
			/// <param name="proId">. Primary Key.</param>
			/// <param name="actId">. Primary Key.</param>
			/// <param name="versionId">. Primary Key.</param>
			/// <returns>Returns true if operation suceeded.</returns>
			public override bool Delete(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId)
			{
				Database database = new SqlDatabase(_connectionString);

				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Delete", _useStoredProcedure);
				
					database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
					database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
					database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, actId);
					database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
				// The requesting event sees the command after its parameters are set, so handlers
				// can inspect or change them before execution.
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
				// Tracking stops for this key whether or not a row was actually deleted.
				if(DataRepository.Provider.EnableEntityTracking)
				{
					// create entity keyname
					string keyName = EntityLocator.ConstructKeyFromPkItems(typeof(BprActivity),  pngId,  proId,  actId,  versionId);
					// Remove from repository
					EntityManager.StopTracking(keyName);
				}//if
				OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));
                // A zero row count returns false after the requested event has already been
                // raised.
                if (results == 0) {return false;}
                commandWrapper = null;
                // Any nonzero count returns true. That includes -1, which ADO.NET reports when the
                // row count is switched off.
                return System.Convert.ToBoolean(results);
			}
		
		#endregion		

		#region Find Methods

			/// <summary>
			///  Find rows from the datasource using a filter.
			/// </summary>
			/// <remarks>
			///  Only one of the filter parameter should be not null.
			/// </remarks>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
			/// <param name="whereClause">Specifies the condition for the rows returned by a query (Name='John Doe', Id='1', 'Name1 = ''John'' AND Name2 = ''Doe'''). You can include constants and local variables in the search condition. If you are using a "LIKE" compare operator, you can also use special "wildchar" characters that will allow you to build powerful filters. Always enclose character data in quotation marks. You must provide the "AND" or "OR" in your query if your query is based on more than 1 field.</param>
			///  <param name="start">Row number, at which to start reading.</param>
			///  <param name="pageLength">Number of rows.</param>
			/// <returns>An <see cref="TList"/> instance of entities that match the filter.</returns>
			public override TList<BprActivity> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
			{
				// count stays -1 unless the second result set supplies a total, and it is also
				// what callers get on the early empty return below.
				count = -1;
				// Any clause containing a semicolon yields an empty list without touching the
				// database. A null clause throws here, before any command is built.
				if (whereClause.IndexOf(";") > -1)
				{
					return new TList<BprActivity>();
				}
				
				Database database = new SqlDatabase(_connectionString);
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Find", _useStoredProcedure);
				
				
			    bool _searchUsingOR = false;
				// Only an upper-case " OR " with spaces is seen, and not at position 0. One OR
				// anywhere switches the whole search to OR, so "A AND B OR C" is run as A OR B OR
				// C.
				if( whereClause.IndexOf(" OR ") > 0 )
				{
					_searchUsingOR = true;
				}

				database.AddInParameter(commandWrapper, "@SearchUsingOR", System.Data.DbType.Boolean, _searchUsingOR);
									
				// Every filter parameter starts as DBNull, so columns not named in the clause are
				// passed as DBNull.
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@ActDescription", DbType.AnsiString, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@ActDefinition", DbType.Binary, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, System.DBNull.Value);
				database.AddInParameter(commandWrapper, "@EndType", DbType.Int32, System.DBNull.Value);
				
				// The split happens before lower-casing, so only upper-case " AND " and " OR "
				// separate terms. A lower-case "and" stays inside one part, matches no column
				// prefix and makes the loop below throw.
				whereClause = whereClause.Replace(" AND ","|").Replace(" OR ","|");
				
				// Lower-casing lets column names match in any case, but it lower-cases the values
				// too. For example "PngId = '5' AND NetId=3" becomes the parts "pngid = '5'" and
				// "netid=3".
				string[] words = whereClause.ToLower().Split('|');
				
				char[] equal = new char[] {'='};
				char[] single = new char[] {'\''};
				
				foreach (string part in words )
				{
										// Each prefix must be followed by a space or '=', so a
										// longer name that only starts with a column name does not
										// match. The number passed to Remove is the length of the
										// column name (pngid 5, versionid 9, actdescription 14,
										// actdefinition 13, endtype 7) and must change with it.
										// After the name is removed, one run of '=' and then the
										// quotes are trimmed. For example "pngid = '5'" leaves
										// "5".
										if (part.Trim().StartsWith("pngid ") || part.Trim().StartsWith("pngid="))
					{
						database.SetParameterValue(commandWrapper, "@PngId", part.Trim().Remove(0,5).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("proid ") || part.Trim().StartsWith("proid="))
					{
						database.SetParameterValue(commandWrapper, "@ProId", part.Trim().Remove(0,5).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("actid ") || part.Trim().StartsWith("actid="))
					{
						database.SetParameterValue(commandWrapper, "@ActId", part.Trim().Remove(0,5).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("versionid ") || part.Trim().StartsWith("versionid="))
					{
						database.SetParameterValue(commandWrapper, "@VersionId", part.Trim().Remove(0,9).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("actdescription ") || part.Trim().StartsWith("actdescription="))
					{
						database.SetParameterValue(commandWrapper, "@ActDescription", part.Trim().Remove(0,14).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("actdefinition ") || part.Trim().StartsWith("actdefinition="))
					{
						database.SetParameterValue(commandWrapper, "@ActDefinition", part.Trim().Remove(0,13).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("netid ") || part.Trim().StartsWith("netid="))
					{
						database.SetParameterValue(commandWrapper, "@NetId", part.Trim().Remove(0,5).Trim().TrimStart(equal).Trim().Trim(single));
					}
					else if (part.Trim().StartsWith("endtype ") || part.Trim().StartsWith("endtype="))
					{
						database.SetParameterValue(commandWrapper, "@EndType", part.Trim().Remove(0,7).Trim().TrimStart(equal).Trim().Trim(single));
					}
                    else
                    {
                        // Any part that names no known column throws, so the clause may hold only
                        // simple column/value terms joined by AND or OR.
                        throw new ArgumentException("Unable to use this part of the where clause in this version of Find: "+ part);
                    }
					
				}
				
				IDataReader reader = null;
				
				TList<BprActivity> rows = new TList<BprActivity>();
				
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
					// Paging is applied while reading, which skips the first start rows and keeps
					// up to pageLength of them.
					BprActivityProviderBaseCore.Fill(reader, rows, start, pageLength);
					// An optional second result set carries a total row count in its first column.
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
			///  Find rows from the datasource using a filter.
			/// </summary>
			/// <remarks>
			///  Only one of the filter parameter should be not null.
			/// </remarks>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
			/// <param name="parameters">Specifies the query parameters to be used when querying the database.</param>
			/// <param name="orderBy">Specifies sort criteria for the rows in the cursor.</param>
			///  <param name="start">Row number, at which to start reading.</param>
			///  <param name="pageLength">Number of rows.</param>
			/// <returns>An <see cref="TList"/> instance of entities that match the filter.</returns>
			public override TList<BprActivity> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
			{
				// A null collection is treated as no filters, so the dynamic query runs
				// unfiltered.
				SqlFilterParameterCollection filterParams  = null;
                if (parameters == null)
                {
                    filterParams = new SqlFilterParameterCollection();
                }
                else
                {
              		filterParams = parameters.GetParameters();
                }
                Database database = new SqlDatabase(_connectionString);
				// Column type, filters, order and paging all go into building this command text,
				// so the server does the paging.
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Find_Dynamic", typeof(BprActivityColumn), filterParams, orderBy, start , pageLength );
				for (int i = 0; i < filterParams.Count; i++)
				{
					SqlFilterParameter filterParam = (SqlFilterParameter)filterParams[i];
					// The parameter names and types added here must match the names the builder
					// put into the command text for the same filters.
					database.AddInParameter(commandWrapper, filterParam.Name, filterParam.DbType, filterParam.GetValue());
				}
				TList<BprActivity> rows = new TList<BprActivity>();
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
					// The server has already paged the rows, so every returned row is kept.
					BprActivityProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
					// If no count result set follows, the count is the number of rows on this
					// page, not the total.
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
		
		#endregion
		
		#region Get By Index Methods
		
			/// <summary>
			///  Returns all rows from the DataSource.
			/// </summary>
			/// <remarks>
			///  Operators must be used with the <c>WhereParameter</c>.
			/// </remarks>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
			/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList`1"/> class.</returns>
			public override TList<BprActivity> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
			{
				Database database = new SqlDatabase(_connectionString);
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Get_List", _useStoredProcedure);
				
				IDataReader reader = null;
				
				TList<BprActivity> rows = new TList<BprActivity>();
				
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
					BprActivityProviderBaseCore.Fill(reader, rows, start, pageLength);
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
			
			/// <summary>
			/// 	Gets rows from the datasource based on the WhereClause condition.
			/// </summary>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
			/// <param name="whereClause">Specifies the condition for the rows returned by a query (Name='John Doe', Id='1', 'Name1 = ''John'' AND Name2 = ''Doe'''). You can include constants and local variables in the search condition. If you are using a "LIKE" compare operator, you can also use special "wildchar" characters that will allow you to build powerful filters. Always enclose character data in quotation marks. You must provide the "AND" or "OR" in your query if your query is based on more than 1 field.</param>
			/// <param name="orderBy">Specifies sort criteria for the rows in the cursor.</param>
			///  <param name="start">Row number, at which to start reading.</param>
			///  <param name="pageLength">Number of rows.</param>
			/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList`1"/> class.</returns>
			public override TList<BprActivity> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
			{
				Database database = new SqlDatabase(_connectionString);
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_GetPaged", _useStoredProcedure);
				
				// Only inline SQL text carries the page index placeholder. Appending 8 hex
				// characters from a new GUID gives each command text its own name.
				if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
					commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
				
				database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
				database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
				// start is passed as the page index here, not as a row offset.
				database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
				database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
				IDataReader reader = null;
				
				TList<BprActivity> rows = new TList<BprActivity>();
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
					// The stored procedure returns only the requested page, so every row is kept.
					BprActivityProviderBaseCore.Fill(reader, rows, 0, int.MaxValue);
                    // Without a count result set this is the size of the page, not the total.
                    count = rows.Count;
                    if (reader.NextResult() && reader.Read())
                    {
                        count = reader.GetInt32(0);
                    }
					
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
			/// 	Gets a row from the <c>DataSource</c> based on its primary key.
			/// </summary>
			/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
						/// <param name="pngId">. Primary Key.</param>
						/// <param name="proId">. Primary Key.</param>
						/// <param name="actId">. Primary Key.</param>
						/// <param name="versionId">. Primary Key.</param>
						/// <param name="start">Row number, at which to start reading.</param>
			/// <param name="pageLength">Number of rows.</param>
			/// <returns>An instance of <see cref="BprActivity"/> class.</returns>
			public override BprActivity GetByPngIdProIdActIdVersionId(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count)
			{
				Database database = new SqlDatabase(_connectionString);
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_GetByPngIdProIdActIdVersionId", _useStoredProcedure);
				
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, proId);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, actId);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, versionId);
				IDataReader reader = null;
				
				TList<BprActivity> rows = new TList<BprActivity>();
				try
				{
					OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdProIdActIdVersionId", rows));
					if (transactionManager != null)
					{
						reader = Utility.ExecuteReader(transactionManager, commandWrapper);
					}
					else
					{
						reader = Utility.ExecuteReader(database, commandWrapper);
					}
					
					// start and pageLength are applied while reading, even though a composite key
					// should match at most one row.
					BprActivityProviderBaseCore.Fill(reader, rows, start, pageLength);
					count = -1;
					if (reader.NextResult() && reader.Read())
					{
						count = reader.GetInt32(0);
					}
					
					OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdProIdActIdVersionId", rows));
				}
				finally
				{
					if (reader != null)	reader.Close();
					commandWrapper = null;
				}
				
				// An exact match returns the entity and none returns null. More than one row is
				// treated as a broken key and throws a DataException.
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
		
		#region Bulk, Insert and Update Methods

            /// <summary>
            /// 	Inserts multiple rows into the datasource.
            /// </summary>
            /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
            /// <param name="entities">List of <c>BprActivity</c> entities .</param>
            public override void BulkInsert(TransactionManager transactionManager, TList<BprActivity> entities)
            {
                SqlBulkCopy bulkCopy = null;
                
                // The copy joins the caller's transaction only while it is open. Otherwise it
                // opens its own connection and commits on its own.
                if (transactionManager != null && transactionManager.IsOpen)
                {
                    SqlConnection sqlCon = transactionManager.TransactionObject.Connection as SqlConnection;
                    SqlTransaction sqlTran = transactionManager.TransactionObject as SqlTransaction;
                    bulkCopy = new SqlBulkCopy(sqlCon, SqlBulkCopyOptions.CheckConstraints, sqlTran);
                }
                else
                {
                   bulkCopy = new SqlBulkCopy(this._connectionString, SqlBulkCopyOptions.CheckConstraints);
                }
                
                // The timeout is in seconds, so a large batch gets six minutes.
                bulkCopy.BulkCopyTimeout = 360;
                bulkCopy.DestinationTableName = "BprActivity";

                // Create data table 
                DataTable dt = new DataTable();
                // Key, description and definition columns refuse nulls. An entity with a null
                // there fails at Rows.Add, before anything is sent to the server.
                dt.Columns.Add("PngId", typeof(Int32)).AllowDBNull = false;
                dt.Columns.Add("ProId", typeof(Int32)).AllowDBNull = false;
                dt.Columns.Add("ActId", typeof(Int32)).AllowDBNull = false;
                dt.Columns.Add("VersionId", typeof(Int32)).AllowDBNull = false;
                dt.Columns.Add("ActDescription", typeof(String)).AllowDBNull = false;
                dt.Columns.Add("ActDefinition", typeof(Byte[])).AllowDBNull = false;
                dt.Columns.Add("NetId", typeof(Int32)).AllowDBNull = true;
                dt.Columns.Add("EndType", typeof(Int32)).AllowDBNull = true;
                
                // Set the column mappings
				bulkCopy.ColumnMappings.Add("PngId", "PngId");
				bulkCopy.ColumnMappings.Add("ProId", "ProId");
				bulkCopy.ColumnMappings.Add("ActId", "ActId");
				bulkCopy.ColumnMappings.Add("VersionId", "VersionId");
				bulkCopy.ColumnMappings.Add("ActDescription", "ActDescription");
				bulkCopy.ColumnMappings.Add("ActDefinition", "ActDefinition");
				bulkCopy.ColumnMappings.Add("NetId", "NetId");
				bulkCopy.ColumnMappings.Add("EndType", "EndType");
				
				// Only entities in the Added state are copied. Others are skipped silently.
				foreach (BprActivity entity in entities)
				{
					if (entity.EntityState != EntityState.Added) continue;
					DataRow dr = dt.NewRow();
					dr["PngId"] = entity.PngId;
					dr["ProId"] = entity.ProId;
					dr["ActId"] = entity.ActId;
					dr["VersionId"] = entity.VersionId;
					dr["ActDescription"] = entity.ActDescription;
					dr["ActDefinition"] = entity.ActDefinition;
					// Empty nullable values are stored as DBNull so the nullable columns receive
					// SQL NULL.
					dr["NetId"] = entity.NetId.HasValue ? entity.NetId : (object)DBNull.Value;
					dr["EndType"] = entity.EndType.HasValue ? entity.EndType : (object)DBNull.Value;
					
					dt.Rows.Add(dr);
				}
				
				// If the write throws, the loop below never runs and the entities stay Added, so
				// they can be retried.
				try
				{
					bulkCopy.WriteToServer(dt);
				}
				finally
				{
					bulkCopy.Close();
				}
				
				// This filter must match the one above, so that only rows that were written have
				// their state reset.
				foreach (BprActivity entity in entities)
				{
					if (entity.EntityState != EntityState.Added) continue;
					// Refresh data
					entity.AcceptChanges();
				}
            }
            /// <summary>
            ///  Inserts a JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity object into the database .
            /// </summary>
            /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
            /// <param name="entity">JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity object.</param>
			public override bool Insert(TransactionManager transactionManager, BprActivity entity)
			{
				Database database = new SqlDatabase(_connectionString);
				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Insert", _useStoredProcedure);
				
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, (entity.PngId));
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, (entity.ProId));
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, (entity.ActId));
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, (entity.VersionId));
				database.AddInParameter(commandWrapper, "@ActDescription", DbType.AnsiString, (entity.ActDescription));
				database.AddInParameter(commandWrapper, "@ActDefinition", DbType.Binary, (entity.ActDefinition));
					// Empty nullables become DBNull, because a null boxed Nullable would not be
					// sent as SQL NULL.
					database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, entity.NetId.HasValue ? (object)entity.NetId : DBNull.Value);
					database.AddInParameter(commandWrapper, "@EndType", DbType.Int32, entity.EndType.HasValue ? (object)entity.EndType : DBNull.Value);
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
				// The originals are recorded after the insert because Update locates the row by
				// the Original* values. Without this, a later key change could not find the row.
				entity.OriginalPngId = entity.PngId;
				entity.OriginalProId = entity.ProId;
				entity.OriginalActId = entity.ActId;
				entity.OriginalVersionId = entity.VersionId;
				// Refresh data
				entity.AcceptChanges();
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
				// Any nonzero count, including -1 when row counting is off, reports success.
				return Convert.ToBoolean(results);
			}			

            /// <summary>
            ///  Updates an existing row in the datasource.
            /// </summary>
            /// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
            /// <param name="entity">JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity object.</param>
			public override bool Update(TransactionManager transactionManager, BprActivity entity)
			{
				Database database = new SqlDatabase(_connectionString);

				DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprActivity_Update", _useStoredProcedure);
				database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
				// Both current and original key values are sent, so an update can change key
				// columns and still find the row by its old key.
				database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
				database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
				database.AddInParameter(commandWrapper, "@OriginalProId", DbType.Int32, entity.OriginalProId);
				database.AddInParameter(commandWrapper, "@ActId", DbType.Int32, entity.ActId);
				database.AddInParameter(commandWrapper, "@OriginalActId", DbType.Int32, entity.OriginalActId);
				database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
				database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
				database.AddInParameter(commandWrapper, "@ActDescription", DbType.AnsiString, entity.ActDescription);
				database.AddInParameter(commandWrapper, "@ActDefinition", DbType.Binary, entity.ActDefinition);
				database.AddInParameter(commandWrapper, "@NetId", DbType.Int32, entity.NetId.HasValue ? (object)entity.NetId : DBNull.Value);
				database.AddInParameter(commandWrapper, "@EndType", DbType.Int32, entity.EndType.HasValue ? (object)entity.EndType : DBNull.Value);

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
				
				// Tracking is stopped for the entity's key whether or not any row was updated.
				if(DataRepository.Provider.EnableEntityTracking)
				{
					// Remove from repository
					EntityManager.StopTracking(entity.EntityTrackingKey);
				}//if
				
				// The new key becomes the original only after the command has run, so the next
				// update matches the row as it now stands.
				entity.OriginalPngId = entity.PngId;
				entity.OriginalProId = entity.ProId;
				entity.OriginalActId = entity.ActId;
				entity.OriginalVersionId = entity.VersionId;
				// Refresh data
				entity.AcceptChanges();
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));			
				return Convert.ToBoolean(results);
			}				
			
		#endregion
	} // end class
} // end namespace
