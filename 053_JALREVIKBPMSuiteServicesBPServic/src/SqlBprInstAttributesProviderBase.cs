#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	///	This class is the base class for any <see cref="BprInstAttributesProviderBase"/> implementation.
	///	It exposes methods to retrieve and update data from a SQL database.
	/// </summary>
	public abstract class SqlBprInstAttributesProviderBase : BprInstAttributesProviderBase
	{
		#region SqlBprInstAttributesProviderBase Members

		/// <summary>
		/// Connection settings are kept as plain fields; each call builds a new SqlDatabase from
		/// the current connection string, so changes take effect on the next call.
		/// </summary>
		string _connectionString;
		bool _useStoredProcedure;
		string _providerInvariantName;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprInstAttributesProviderBase"/> class.
		/// </summary>
		public SqlBprInstAttributesProviderBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprInstAttributesProviderBase"/> class
		/// with the specified connection string and parameters.
		/// </summary>
		public SqlBprInstAttributesProviderBase(string connectionString, bool useStoredProcedure, string providerInvariantName)
		{
			_connectionString = connectionString;
			_useStoredProcedure = useStoredProcedure;
			_providerInvariantName = providerInvariantName;
		}

		/// <summary>
		/// The connection string to the database.
		/// </summary>
		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use stored procedure or not.
		/// </summary>
		public bool UseStoredProcedure
		{
			get { return _useStoredProcedure; }
			set { _useStoredProcedure = value; }
		}
		
		/// <summary>
		/// Gets or sets the name of the provider.
		/// </summary>
		public string ProviderInvariantName
		{
			get { return _providerInvariantName; }
			set { _providerInvariantName = value; }
		}
		
		#endregion
		#region Delete Methods

		///<summary>
		///	Deletes a row from the DataSource.
		///</summary>
		///<remarks>
		///	Use this method when you want to pass an already existing transaction to the method.
		///</remarks>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<returns>Returns true if operation suceeded.</returns>
		///<param name="pngInsId">. Primary Key.</param>
		///<param name="atrId">. Primary Key.</param>
		///<param name="atrValue">. Primary Key.</param>
		public override bool Delete(TransactionManager transactionManager, int pngInsId, string atrId, string atrValue)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Delete", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, atrId);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, atrValue);

			OnDataRequesting(new CommandEventArgs(commandWrapper, "Delete"));
			
			int rowsAffected = 0;
			// With a TransactionManager the command joins the caller's transaction; otherwise it
			// runs on its own connection and commits on its own.
			if (transactionManager != null)
			{
				rowsAffected = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			}
			else
			{
				rowsAffected = Utility.ExecuteNonQuery(database, commandWrapper);
			}

			#region EntityTracking

			// EntityTracking			
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// Stops tracking only after the delete has run, whether or not a row was removed,
				// so the cache never keeps an entity whose row was deleted by this call.
				EntityManager.StopTracking(EntityLocator.ConstructKeyFromPkItems(typeof(BprInstAttributes), pngInsId, atrId, atrValue));
			}					
			
			#endregion
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Delete"));

			// Zero affected rows means no row had this key; the method reports false rather than
			// throwing.
			if (rowsAffected == 0)
				return false;

			commandWrapper = null;

			// Any positive count maps to true.
			return Convert.ToBoolean(rowsAffected);
		} // end Delete method

		#endregion Delete Methods
		
		#region Get By Index Methods
		
		
		#region Find
		
		/// <summary>
		///	Fill the current <see cref="TList&lt;BprInstAttributes&gt;"/> with a list of <see cref="BprInstAttributes"/> objects using a 'Valid' SQL 'WHERE' clause. 
		/// </summary>
		/// <remarks>
		///	The where clause may use the PngInsId, AtrId, AtrValue, AtrExtendedValue, UsrId and PngId columns,
		///	joined with AND or OR. For example: "AtrId = 'foo' AND AtrValue = 'bar'".
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Specifies the condition for the rows returned by a query.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of total rows</param>
		/// <returns>A <see cref="TList&lt;BprInstAttributes&gt;"/> instance.</returns>
		public override TList<BprInstAttributes> Find(TransactionManager transactionManager, string whereClause, int start, int pageLength, out int count)
		{
			// -1 is what the caller sees when the call returns early or the reader yields no
			// second result set holding the total.
			count = -1;
			// This procedure don't support ; as separator			
			if (whereClause.IndexOf(";") > -1)
			{
				return new TList<BprInstAttributes>();
			}
			
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Find", _useStoredProcedure);

			bool searchUsingOR = false;
			// search for the string " OR "
			// use the OR parameter
			if (whereClause.IndexOf(" OR ") > 0)
			{
				searchUsingOR = true;
			}

			database.AddInParameter(commandWrapper, "@SearchUsingOR", DbType.Boolean, searchUsingOR);
			// Every filter parameter starts as DBNull, so a column the clause never names is sent
			// as null to the procedure.
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, DBNull.Value);
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, DBNull.Value);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, DBNull.Value);
			database.AddInParameter(commandWrapper, "@AtrExtendedValue", DbType.Binary, DBNull.Value);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, DBNull.Value);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, DBNull.Value);

			// Both operators are collapsed into one separator, so the whole clause is read as a
			// flat list of terms and the AND/OR choice travels only through @SearchUsingOR. Only
			// upper-case operators with single spaces around them are recognised here.
			whereClause = whereClause.Replace(" AND ", "|").Replace(" OR ", "|");
			string [] items = whereClause.ToLower().Split('|');
			
			char[] splitChar = {'='};
			char[] trimChar = {'\''};
			foreach(string item in items)
			{
				// parameter @PngInsId
				if (item.Trim().StartsWith("pnginsid ") 
					 || item.Trim().StartsWith("pnginsid="))
				{
					// The term is lower-cased and split on " AND " / " OR " before matching, so
					// the name prefix here is always lower case; Remove(0,8) drops the eight
					// characters of "pnginsid", then the leading '=' and surrounding single quotes
					// are trimmed. For "PngInsId = '42'" the value passed is "42".
					database.SetParameterValue(commandWrapper, "@PngInsId", item.Trim().Remove(0,8).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				// parameter @AtrId
				else if (item.Trim().StartsWith("atrid ") 
					 || item.Trim().StartsWith("atrid="))
				{
					// Remove(0,5) strips the five characters of "atrid". Because the whole clause
					// was lower-cased first, the value stored here is lower case too: "AtrId =
					// 'Foo'" yields "foo".
					database.SetParameterValue(commandWrapper, "@AtrId", item.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				// parameter @AtrValue
				else if (item.Trim().StartsWith("atrvalue ") 
					 || item.Trim().StartsWith("atrvalue="))
				{
					// Remove(0,8) strips "atrvalue"; the value is lower-cased along with the rest
					// of the clause, so the value sent no longer keeps the caller's casing.
					database.SetParameterValue(commandWrapper, "@AtrValue", item.Trim().Remove(0,8).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				// parameter @AtrExtendedValue
				else if (item.Trim().StartsWith("atrextendedvalue ") 
					 || item.Trim().StartsWith("atrextendedvalue="))
				{
					// Remove(0,16) strips "atrextendedvalue", and the remaining text is what gets
					// set on the @AtrExtendedValue parameter.
					database.SetParameterValue(commandWrapper, "@AtrExtendedValue", item.Trim().Remove(0,16).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				// parameter @UsrId
				else if (item.Trim().StartsWith("usrid ") 
					 || item.Trim().StartsWith("usrid="))
				{
					database.SetParameterValue(commandWrapper, "@UsrId", item.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				// parameter @PngId
				else if (item.Trim().StartsWith("pngid ") 
					 || item.Trim().StartsWith("pngid="))
				{
					// Remove(0,5) strips "pngid". The "pngid " / "pngid=" prefixes cannot match a
					// "pnginsid" term, so the two columns never collide in this chain.
					database.SetParameterValue(commandWrapper, "@PngId", item.Trim().Remove(0,5).Trim().TrimStart(splitChar).Trim().Trim(trimChar));
				}
				else
				{
					// Any term that does not begin with one of the six known column names aborts
					// the whole search; only simple "column = value" terms are understood.
					throw new ArgumentException("Unable to use this part of the where clause in this version of Find: " + item);
				}
			} // end foreach

			IDataReader reader = null;

			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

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

				// Paging is applied client-side by Fill over the first result set; the procedure's
				// second result set, if present, carries the total row count.
				Fill(reader, rows, start, pageLength);
				
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		} // end Find
		#endregion
		#region Find with Filters
		/// <summary>
		///	Fill the current <see cref="TList&lt;BprInstAttributes&gt;"/> with a list of <see cref="BprInstAttributes"/> objects using a collection of filter parameters. 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="parameters">A <see cref="IFilterParameterCollection"/> instance.</param>
		/// <param name="orderBy">A string that specify the order to use in the SqlStatement .</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of total rows</param>
		/// <returns>A <see cref="TList&lt;BprInstAttributes&gt;"/> instance.</returns>
		public override TList<BprInstAttributes> Find(TransactionManager transactionManager, IFilterParameterCollection parameters, string orderBy, int start, int pageLength, out int count)
		{
			SqlFilterParameterCollection sqlParams = null;
							
			// if the parameters parameters is null, we initalize it anyway
			if (parameters == null)
			{
				sqlParams = new SqlFilterParameterCollection();
			}
			else
			{				
				sqlParams = parameters.GetParameters();
			}
			
			Database database = new SqlDatabase(_connectionString);
			
			// Filter parameters are added after the command is built, in the same order as
			// sqlParams, so their names must match what GetCommandWrapper generated.
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Find_Dynamic", typeof(BprInstAttributesColumn), sqlParams, orderBy, start , pageLength);		
					
			// set the parameters values
			for(int i = 0; i < sqlParams.Count; i++)
			{
				SqlFilterParameter parameter = sqlParams[i];
				database.AddInParameter(commandWrapper, parameter.Name, parameter.DbType, parameter.GetValue());
			}

			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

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

				// The dynamic command already pages in SQL (start and pageLength went into
				// GetCommandWrapper), so every returned row is kept here.
				Fill(reader, rows, 0 , int.MaxValue);				
				
				// Falls back to the number of rows read on this page when the command returns no
				// separate total.
				count = rows.Count;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
								
				OnDataRequested(new CommandEventArgs(commandWrapper, "Find", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}
		
		#endregion
				
		#region GetAll
		
		///<summary>
		///	Gets All rows from the DataSource.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		///<returns>Returns a typed collection of BprInstAttributes objects.</returns>
		public override TList<BprInstAttributes> GetAll(TransactionManager transactionManager, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Get_List", _useStoredProcedure);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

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
				count = -1;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetAll", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}
		
		#endregion
		
		#region GetPaged

		/// <summary>
		///	Gets rows from the datasource based on the current criteria using paging.
		/// </summary>
		/// <remarks>
		/// Operators must be capitalized (OR, AND)
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="whereClause">Specifies an SQL WHERE clause to filter the resulting recordset.</param>
		/// <param name="orderBy">Specifies an SQL ORDER BY clause to sort the resulting recordset.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		/// <returns>Returns a typed collection of BprInstAttributes objects.</returns>
		public override TList<BprInstAttributes> GetPaged(TransactionManager transactionManager, string whereClause, string orderBy, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_GetPaged", _useStoredProcedure);

			// Only applies when the command runs as inline text; a stored-procedure call has no
			// text to rewrite.
			if (commandWrapper.CommandType == CommandType.Text && commandWrapper.CommandText != null)
			{
				// Make the paging index name unique for this command
				commandWrapper.CommandText = commandWrapper.CommandText.Replace(SqlUtil.PAGE_INDEX, SqlUtil.PAGE_INDEX + Guid.NewGuid().ToString("N").Substring(0, 8));
			}

			// whereClause and orderBy are passed as text for the procedure to apply; operators
			// must be upper-case as the remarks state.
			database.AddInParameter(commandWrapper, "@WhereClause", DbType.String, whereClause);
			database.AddInParameter(commandWrapper, "@OrderBy", DbType.String, orderBy);
			// start is sent as a page index, not a row offset: with pageLength 20, start 2 asks
			// for the third page.
			database.AddInParameter(commandWrapper, "@PageIndex", DbType.Int32, start);
			database.AddInParameter(commandWrapper, "@PageSize", DbType.Int32, pageLength);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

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

				// Paging was done by the procedure, so all rows it returned are kept.
				Fill(reader, rows, 0 , int.MaxValue);				
				
				count = rows.Count;
				// get row count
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
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}
		#endregion
		
		#region GetByPngInsIdAtrIdAtrValue

		/// <summary>
		///	Gets the row from the datasource with the given primary key values.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		/// <returns>Returns a BprInstAttributes object.</returns>
		public override BprInstAttributes GetByPngInsIdAtrIdAtrValue(TransactionManager transactionManager, int pngInsId, string atrId, string atrValue, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_GetByPngInsIdAtrIdAtrValue", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, atrId);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, atrValue);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngInsIdAtrIdAtrValue", rows));

				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				// Fill still applies start and pageLength, so a start above 0 skips the matching
				// row and the method returns null.
				Fill(reader, rows, start, pageLength);
				count = -1;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngInsIdAtrIdAtrValue", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			// The key columns should identify at most one row; zero rows gives null and more than
			// one is reported as a DataException rather than returning an arbitrary row.
			if (rows.Count == 1)
				return rows[ 0 ];
			else if (rows.Count == 0)
				return null;
			else
				throw new DataException("Cannot find the unique instance of the class.");
		}

		#endregion
		
		#region GetByPngIdPngInsId

		/// <summary>
		///	Gets rows from the datasource with the given PngId and PngInsId values.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">The PngId value.</param>
		/// <param name="pngInsId">The PngInsId value.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		/// <returns>Returns a typed collection of BprInstAttributes objects.</returns>
		public override TList<BprInstAttributes> GetByPngIdPngInsId(TransactionManager transactionManager, int pngId, int pngInsId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_GetByPngIdPngInsId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, pngId);
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngIdPngInsId", rows));

				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				Fill(reader, rows, start, pageLength);
				count = -1;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngIdPngInsId", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}

		#endregion
		
		#region GetByAtrIdAtrValuePngInsIdUsrId

		/// <summary>
		///	Gets rows from the datasource with the given AtrId, AtrValue, PngInsId and UsrId values.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="atrId">The AtrId value.</param>
		/// <param name="atrValue">The AtrValue value.</param>
		/// <param name="pngInsId">The PngInsId value.</param>
		/// <param name="usrId">The UsrId value. Nullable.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		/// <returns>Returns a typed collection of BprInstAttributes objects.</returns>
		public override TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(TransactionManager transactionManager, string atrId, string atrValue, int pngInsId, string usrId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_GetByAtrIdAtrValuePngInsIdUsrId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, atrId);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, atrValue);
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, usrId);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByAtrIdAtrValuePngInsIdUsrId", rows));

				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				Fill(reader, rows, start, pageLength);
				count = -1;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByAtrIdAtrValuePngInsIdUsrId", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}

		#endregion
		
		#region GetByPngInsId

		/// <summary>
		///	Gets rows from the datasource with the given PngInsId value.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">The PngInsId value.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Out. The total number of rows in the database.</param>
		/// <returns>Returns a typed collection of BprInstAttributes objects.</returns>
		public override TList<BprInstAttributes> GetByPngInsId(TransactionManager transactionManager, int pngInsId, int start, int pageLength, out int count)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_GetByPngInsId", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, pngInsId);
			
			IDataReader reader = null;
			
			TList<BprInstAttributes> rows = new TList<BprInstAttributes>();

			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetByPngInsId", rows));

				if (transactionManager != null)
				{
					reader = Utility.ExecuteReader(transactionManager, commandWrapper);
				}
				else
				{
					reader = Utility.ExecuteReader(database, commandWrapper);
				}

				Fill(reader, rows, start, pageLength);
				count = -1;
				// get row count
				if (reader.NextResult() && reader.Read())
				{
					count = reader.GetInt32(0);
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetByPngInsId", rows));
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
				commandWrapper = null;
			}

			return rows;
		}

		#endregion
		
		#endregion
		
		#region BulkInsert

		///<summary>
		///	Bulk Insert all rows in the collection using SqlBulkCopy.
		///</summary>
		///<remarks>
		///	Only entities in the Added state are inserted. Bulk Insert skips the EntityTracking step;
		///	constraints are checked and any error aborts the insertion.
		/// </remarks>
		/// <param name="entities">The entity list to insert.</param>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		public override void BulkInsert(TransactionManager transactionManager, TList<BprInstAttributes> entities)
		{
			SqlBulkCopy bulkCopy = null;
			// A manager that exists but is not open is treated like no manager, and the copy opens
			// its own connection.
			if (transactionManager != null && transactionManager.IsOpen)
			{
				// The bulk copy must share the transaction's connection and transaction, or it
				// would block against, or be invisible to, the open transaction.
				SqlConnection connection = transactionManager.TransactionObject.Connection as SqlConnection;
				SqlTransaction transaction = transactionManager.TransactionObject as SqlTransaction;

				// CheckConstraints makes the server enforce table constraints during the copy; a
				// violation fails the whole WriteToServer call.
				bulkCopy = new System.Data.SqlClient.SqlBulkCopy(connection, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints, transaction);
			}
			else
			{
				bulkCopy = new System.Data.SqlClient.SqlBulkCopy(this.ConnectionString, System.Data.SqlClient.SqlBulkCopyOptions.CheckConstraints);
			}

			// Timeout in seconds, giving large batches six minutes instead of the default.
			bulkCopy.BulkCopyTimeout = 360;
			bulkCopy.DestinationTableName = "BprInstAttributes";

			// Create the datatable			
			DataTable dataTable = new DataTable();
			// AllowDBNull false on the key and PngId columns makes a missing value fail while the
			// DataTable is filled, before anything is sent.
			dataTable.Columns.Add("PngInsId", typeof(System.Int32)).AllowDBNull = false;
			dataTable.Columns.Add("AtrId", typeof(System.String)).AllowDBNull = false;
			dataTable.Columns.Add("AtrValue", typeof(System.String)).AllowDBNull = false;
			dataTable.Columns.Add("AtrExtendedValue", typeof(System.Byte[])).AllowDBNull = true;
			dataTable.Columns.Add("UsrId", typeof(System.String)).AllowDBNull = true;
			dataTable.Columns.Add("PngId", typeof(System.Int32)).AllowDBNull = false;
			
			// Mappings are by name, so DataTable column order does not need to match the table.
			bulkCopy.ColumnMappings.Add("PngInsId", "PngInsId");
			bulkCopy.ColumnMappings.Add("AtrId", "AtrId");
			bulkCopy.ColumnMappings.Add("AtrValue", "AtrValue");
			bulkCopy.ColumnMappings.Add("AtrExtendedValue", "AtrExtendedValue");
			bulkCopy.ColumnMappings.Add("UsrId", "UsrId");
			bulkCopy.ColumnMappings.Add("PngId", "PngId");
			
			// fill the datatable
			foreach (BprInstAttributes entity in entities)
			{			
				// Entities in any other state are skipped, so passing a mixed list inserts only
				// the new ones.
				if (entity.EntityState == EntityState.Added)
				{
					DataRow row = dataTable.NewRow();
					
					row["PngInsId"] = entity.PngInsId;
					row["AtrId"] = entity.AtrId;
					row["AtrValue"] = entity.AtrValue;
					row["AtrExtendedValue"] = entity.AtrExtendedValue;
					row["UsrId"] = entity.UsrId;
					row["PngId"] = entity.PngId;
					dataTable.Rows.Add(row);
				}
			}

			// write the data in the dataTable
			try
			{
				bulkCopy.WriteToServer(dataTable);
			}
			finally
			{
				bulkCopy.Close();
			}
			
			// Call AcceptChanges for each added entity after a successfull insert
			foreach (BprInstAttributes entity in entities)
			{			
				// AcceptChanges runs only after WriteToServer returns; if the copy throws, every
				// entity keeps its Added state and can be retried.
				if (entity.EntityState == EntityState.Added)
				{
					entity.AcceptChanges();
				}
			}
		} // End BulkInsert

		#endregion
		#region Insert Methods


	
		/// <summary>
		///	Inserts a BprInstAttributes object into the database.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprInstAttributes object to insert. May not be null.</param>
		public override bool Insert(TransactionManager transactionManager, BprInstAttributes entity)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Insert", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, entity.PngInsId);
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, entity.AtrId);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, entity.AtrValue);
			database.AddInParameter(commandWrapper, "@AtrExtendedValue", DbType.Binary, entity.AtrExtendedValue);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			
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
			
		    // The current key becomes the original key, so a later Update locates the row by the
		    // key just written.
		    entity.OriginalPngInsId = entity.PngInsId;
		    entity.OriginalAtrId = entity.AtrId;
		    entity.OriginalAtrValue = entity.AtrValue;
			// Marks the entity unchanged; this happens even when results is 0, so the return value
			// is the only sign that no row was inserted.
			entity.AcceptChanges();
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));

			return Convert.ToBoolean(results);
		} // End Insert

		#endregion
		#region Update Methods

		/// <summary>
		///	Updates an existing row in the DataSource with the original values. The object is identified by the Primary Key values associated with the object.
		/// 
		///	Use the transaction parameter to pass an already existing transaction to the method.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">A <see cref="BprInstAttributes"/> object.</param>
		/// <returns>Returns true if operation successful.</returns>
		public override bool Update(TransactionManager transactionManager, BprInstAttributes entity)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstAttributes_Update", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@PngInsId", DbType.Int32, entity.PngInsId);
			// Original key values locate the row, which lets the update change key columns
			// themselves.
			database.AddInParameter(commandWrapper, "@OriginalPngInsId", DbType.Int32, entity.OriginalPngInsId);
			database.AddInParameter(commandWrapper, "@AtrId", DbType.AnsiString, entity.AtrId);
			database.AddInParameter(commandWrapper, "@OriginalAtrId", DbType.AnsiString, entity.OriginalAtrId);
			database.AddInParameter(commandWrapper, "@AtrValue", DbType.AnsiString, entity.AtrValue);
			database.AddInParameter(commandWrapper, "@OriginalAtrValue", DbType.AnsiString, entity.OriginalAtrValue);
			database.AddInParameter(commandWrapper, "@AtrExtendedValue", DbType.Binary, entity.AtrExtendedValue);
			database.AddInParameter(commandWrapper, "@UsrId", DbType.AnsiString, entity.UsrId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			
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
			
			#region EntityTracking

			// EntityTracking			
			if (DataRepository.Provider.EnableEntityTracking)
			{
				// Tracking is dropped under the old key, which may no longer match the row once
				// key columns have changed.
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}					
			
			#endregion

		    // After the update the new key becomes the original, so a second Update targets the
		    // row as it now is.
		    entity.OriginalPngInsId = entity.PngInsId;
		    entity.OriginalAtrId = entity.AtrId;
		    entity.OriginalAtrValue = entity.AtrValue;
			entity.AcceptChanges();
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));

			// false means no row matched the original key; the entity is still marked unchanged.
			return Convert.ToBoolean(results);
		} // End Update
		

		#endregion
	
		#region GetQttyInInstancesByAttribute

		/// <summary>
		///	Gets the quantity of instances that use the given attribute value.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns an int .</returns>
		public override int GetQttyInInstancesByAttribute(TransactionManager transactionManager, int pngInsId, string atrId, string atrValue)
		{
			int results = 0;
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.BPE_ST_AttributeGetQttyInInstances", _useStoredProcedure);
			
			database.AddInParameter(commandWrapper, "@pPngInsId", DbType.Int32, pngInsId);
			// These parameters use DbType.String (Unicode) and a "@p" prefix, unlike the
			// AnsiString parameters elsewhere, to match the procedure's own signature.
			database.AddInParameter(commandWrapper, "@pAtrId", DbType.String, atrId);
			database.AddInParameter(commandWrapper, "@pAtrValue", DbType.String, atrValue);
			try
			{
				OnDataRequesting(new CommandEventArgs(commandWrapper, "GetQttyInInstancesByAttribute"));
				
				if (transactionManager != null)
				{
					// The scalar is parsed through its string form, so a null result or a
					// non-integer value throws instead of giving 0.
					results = int.Parse(Utility.ExecuteScalar(transactionManager, commandWrapper).ToString());
				}
				else
				{
					results = int.Parse(Utility.ExecuteScalar(database, commandWrapper).ToString());
				}
				
				OnDataRequested(new CommandEventArgs(commandWrapper, "GetQttyInInstancesByAttribute"));
			}
			finally
			{
				commandWrapper = null;
			}

			return results;
		}
		
		#endregion

	} // end class
} // end namespace
