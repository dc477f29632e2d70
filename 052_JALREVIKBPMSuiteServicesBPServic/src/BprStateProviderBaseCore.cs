namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	#region Using Directives
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections.Generic;

	using JALREVIK.BPMSuite.Services.BPService.Entities;
	using JALREVIK.BPMSuite.Services.BPService.Data;
	#endregion
	
	///<summary>
	/// Provides the base <see langword="abstract"/> class for the strongly-typed datasource of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> entity. 
	///</summary>
	///<remarks>
	///</remarks>
	///<seealso cref="JALREVIK.BPMSuite.Services.BPService.Data.BprStateProviderBase"></seealso>
	///<seealso cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprStateKey"></seealso>
	public abstract partial class BprStateProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprState, JALREVIK.BPMSuite.Services.BPService.Entities.BprStateKey>
	{	
		#region Delete Methods

		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s) of this instance using transaction support.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"></see> object.</param>
		/// <param name="key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprStateKey key)
		{
			// The key parts are passed in the fixed order PngId, ProId, SttId, VersionId, which
			// the abstract overload expects.
			return Delete(transactionManager, key.PngId, key.ProId, key.SttId, key.VersionId);
		}

		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s) of this instance without using transaction support.
		/// </remarks>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public bool Delete(System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId)
		{
			// A null transaction manager runs the delete outside any transaction.
			return Delete(null, pngId, proId, sttId, versionId);
		}
		
		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s) of this instance using transaction support.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"></see> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId);

		#endregion Delete Methods

		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance using paging.
		/// </summary>
		/// <param name="transactionManager">The <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">The row number where to start returning rows.</param>
		/// <param name="pageLength">The number of rows to return.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprState Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprStateKey key, int start, int pageLength)
		{
			// A key lookup can match at most one row, so start and pageLength only matter if start
			// skips that row.
			return GetByPngIdProIdSttIdVersionId(transactionManager, key.PngId, key.ProId, key.SttId, key.VersionId, start, pageLength);
		}
				
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId)
		{
			// The count from the full overload is discarded. A start of 0 with int.MaxValue
			// requests every matching row.
			int count = -1;
			return GetByPngIdProIdSttIdVersionId(null,pngId, proId, sttId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance using paging.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">The row number where to start returning rows.</param>
		/// <param name="pageLength">The number of rows to return.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId, int start, int pageLength)
		{
			// This overload discards the total row count and runs without a transaction.
			int count = -1;
			return GetByPngIdProIdSttIdVersionId(null, pngId, proId, sttId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance.
		/// </summary>
		/// <param name="transactionManager">The <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId)
		{
			// The full range is requested inside the caller's transaction, and the total row count
			// is discarded.
			int count = -1;
			return GetByPngIdProIdSttIdVersionId(transactionManager, pngId, proId, sttId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance using paging.
		/// </summary>
		/// <param name="transactionManager">The <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">The row number where to start returning rows.</param>
		/// <param name="pageLength">The number of rows to return.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId, int start, int pageLength)
		{
			// The caller's paging and transaction are passed on unchanged, and the total row count
			// is discarded.
			int count = -1;
			return GetByPngIdProIdSttIdVersionId(transactionManager, pngId, proId, sttId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance using paging.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">The row number where to start returning rows.</param>		
		/// <param name="pageLength">The number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId, int start, int pageLength, out int count)
		{
			// A null transaction manager runs the query outside any transaction, while the total
			// row count still reaches the caller.
			return GetByPngIdProIdSttIdVersionId(null, pngId, proId, sttId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the key(s) of this instance using paging.
		/// </summary>
		/// <param name="transactionManager">The <see cref="JALREVIK.BPMSuite.Services.BPService.Data.TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="sttId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">The row number where to start returning rows.</param>
		/// <param name="pageLength">The number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprState GetByPngIdProIdSttIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 versionId, int start, int pageLength, out int count);

		#endregion Get By Index Functions
		
		#region Fill Methods
		
		/// <summary>
		/// Fill a TList&lt;BprState&gt; From a DataReader that starts at a particular record number, and continues for a particular number of records. 
		/// </summary>
		/// <param name="reader">DataReader to read from</param>
		/// <param name="rows"> The results are returned in a strongly typed TList&lt; BprState&gt; </param>
		/// <param name="start"> Row number at which to start reading </param>
		/// <param name="pageLength"> Number of rows to return </param>
		/// <returns>TList&lt;BprState&gt; with the rows in the DataReader.</returns>
		public static TList<BprState> Fill(IDataReader reader, TList<BprState> rows, int start, int pageLength)
		{
			// skip the rows based on the start
			for (int i = 0; i < start; i++)
			{
				// If the reader runs out while skipping, the list comes back as passed in, with no
				// rows from this reader added. A start of 0 or less skips nothing.
				if (!reader.Read())
					return rows;
			}
			
			// read the data until pageLength
			for (int i = 0; i < pageLength; i++)
			{
				// no more rows to read
				if (!reader.Read())
					break;
				// The key stays null when the entity factory is not used, and that null is what
				// gets stored in EntityTrackingKey further down.
				string key = null;
				
				JALREVIK.BPMSuite.Services.BPService.Entities.BprState c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key joins the type name and the four key columns by ordinal
					// with "|". For example, columns 7, 3, 12 and 1 give "BprState|7|3|12|1". A
					// DBNull key column becomes 0 in the key, so the column order in the reader
					// must stay PngId, ProId, SttId, VersionId.
					key = new System.Text.StringBuilder("BprState")
					.Append("|").Append((reader.IsDBNull(0))?(int)0:(System.Int32)reader[0]).Append("|").Append((reader.IsDBNull(1))?(int)0:(System.Int32)reader[1]).Append("|").Append((reader.IsDBNull(2))?(int)0:(System.Int32)reader[2]).Append("|").Append((reader.IsDBNull(3))?(int)0:(System.Int32)reader[3]).ToString();
					
					// LocateOrCreate may return an instance that is already tracked under the same
					// key. This is why the state check below decides whether the row may overwrite
					// it.
					c = EntityManager.LocateOrCreate<BprState>(
					key.ToString(), // EntityTrackingKey
					"BprState",  //Ventity type
					DataRepository.Provider.EntityCreationalFactoryType,
					DataRepository.Provider.EnableEntityTracking); 
				}
				else
				{
					// An instance built directly is never located by key, so two reads of the same
					// row give two separate objects.
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprState();
				}
				// Row values are copied into the entity only when tracking is off, when the entity
				// is newly Added, or when the load policy allows it. PreserveChanges overwrites
				// only Unchanged entities, so local edits survive. DiscardChanges also overwrites
				// Changed entities. In every other case the tracked instance keeps its current
				// values but is still added to the result list.
				if (!DataRepository.Provider.EnableEntityTracking
					|| c.EntityState == EntityState.Added
					|| (DataRepository.Provider.EnableEntityTracking 
						&& ((DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged)
							|| (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges 
								&& (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))))
				{
					// Events are suppressed while fields are assigned one by one, so listeners
					// never see a half-loaded entity. They are switched back on only after
					// AcceptChanges.
					c.SuppressEntityEvents = true;
					c.PngId = (System.Int32)reader["PngId"];
					// Each Original value is set to the value just read. A later update or delete
					// then finds the row by the key it was loaded with, even if the key properties
					// are edited afterwards.
					c.OriginalPngId = c.PngId;
					c.ProId = (System.Int32)reader["ProId"];
					c.OriginalProId = c.ProId;
					c.SttId = (System.Int32)reader["SttId"];
					c.OriginalSttId = c.SttId;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					// The direct casts need a non-null value. A DBNull in SttDescription or
					// SttDefinition throws InvalidCastException and ends the whole fill.
					c.SttDescription = (string)reader["SttDescription"];
					c.SttDefinition = (System.Byte[])reader["SttDefinition"];
					// NetId is the only nullable column here. A DBNull maps to null instead of
					// throwing.
					c.NetId = (reader.IsDBNull(reader.GetOrdinal("NetId")))?null:(System.Int32?)reader["NetId"];
					c.EntityTrackingKey = key;
					// AcceptChanges is called after all fields are assigned, so the freshly loaded
					// entity starts out Unchanged rather than Changed.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// The entity is added whether or not it was refreshed above. The list therefore
				// holds one entry per row read, up to pageLength.
				rows.Add(c);
			}
			// The passed-in list is both filled and returned. Rows it held before the call stay in
			// front of the new ones.
			return rows;
		}
		
		#region RefreshEntity

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> object using the supplied <see cref="System.Data.IDataReader"/>.
		/// </summary>
		/// <param name="entity">The entity object to refresh.</param>
		/// <param name="reader"><see cref="System.Data.IDataReader"/> to read.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprState entity)
		{
			// When the reader has no row, the entity is left exactly as it was and no exception is
			// raised. Only the first row is read; any further rows are ignored.
			if (!reader.Read())
				return;
			
			// The key columns are written to both the current and the Original properties, so
			// later saves target the row as it is now stored.
			entity.PngId = (System.Int32)reader["PngId"];
			entity.OriginalPngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.OriginalProId = (System.Int32)reader["ProId"];
			entity.SttId = (System.Int32)reader["SttId"];
			entity.OriginalSttId = (System.Int32)reader["SttId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.OriginalVersionId = (System.Int32)reader["VersionId"];
			entity.SttDescription = (string)reader["SttDescription"];
			entity.SttDefinition = (System.Byte[])reader["SttDefinition"];
			entity.NetId = (reader.IsDBNull(reader.GetOrdinal("NetId")))?null:(System.Int32?)reader["NetId"];
			// Marking the entity Unchanged means a following Save does not write these refreshed
			// values back.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> object using the supplied <see cref="System.Data.DataSet"/>.
		/// </summary>
		/// <param name="entity">The entity object to refresh.</param>
		/// <param name="dataSet"><see cref="System.Data.DataSet"/> instance to read from.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprState entity)
		{
			// The refresh uses only the first row of the first table. An empty DataSet or an empty
			// table throws instead of returning quietly.
			DataRow row = dataSet.Tables[0].Rows[0];
			
			entity.PngId = (System.Int32)row["PngId"];
			entity.OriginalPngId = (System.Int32)row["PngId"];
			entity.ProId = (System.Int32)row["ProId"];
			entity.OriginalProId = (System.Int32)row["ProId"];
			entity.SttId = (System.Int32)row["SttId"];
			entity.OriginalSttId = (System.Int32)row["SttId"];
			entity.VersionId = (System.Int32)row["VersionId"];
			entity.OriginalVersionId = (System.Int32)row["VersionId"];
			entity.SttDescription = (string)row["SttDescription"];
			entity.SttDefinition = (System.Byte[])row["SttDefinition"];
			// Convert.IsDBNull is used because a DataRow returns DBNull.Value rather than null for
			// a missing NetId.
			entity.NetId = Convert.IsDBNull(row["NetId"]) ? null : (System.Int32?)row["NetId"];
			entity.AcceptChanges();
		}
		#endregion
		#endregion

		#region DeepLoad Methods
		
		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Level Deep based on the <see cref="DeepLoadType"/>.
		/// <remarks>
		/// Use this method to load the child Collection in this <see cref="IEntity"/>.
		/// </remarks>
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object for executing transactional commands. The <see cref="TransactionManager"/> object can be null.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> object to load. Must be a valid entity.</param>
		/// <param name="deep">Boolean. A flag that indicates whether to recursively load all Property Collection that are descendants of this instance.</param>
		/// <param name="deepLoadType">Type of deep load to perform.</param>
		/// <param name="childTypes">Array of <see cref="System.Type"/> objects for the child types that are to be deep loaded. </param>
		/// <param name="innerList">A <see cref="DeepSession"/> that contains a list of previously fetched Objects.</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprState entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is a no-op rather than an error, so callers can pass optional
			// references.
			if (entity == null)
			{
				return;
			}
			
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();
			foreach (KeyValuePair<Delegate, object> kvp in deepHandles.Values)
			{
				kvp.Key.DynamicInvoke((object[])kvp.Value);
			}
		}
		#endregion
		
		#region DeepSave Methods
		
		/// <summary>
		/// Deep Save the entire object graph of the JALREVIK.BPMSuite.Services.BPService.Entities.BprState object with criteria based of the child 
		/// property collections only N Level Deep 	based on the <see cref="DeepSaveType"/> enumeration.
		/// </summary>
		/// <remarks>
		/// 	Use this method to Save the child Collection in this <see cref="IEntity"/>.
		/// </remarks>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object for executing transactional commands. The <see cref="TransactionManager"/> object can be null.</param>
		/// <param name="entity">The JALREVIK.BPMSuite.Services.BPService.Entities.BprState object to Save. Must be a valid entity.</param>
		/// <param name="deepSaveType">Type of deep load to perform.</param>
		/// <param name="childTypes">Array of <see cref="System.Type"/> objects for the child types that are to be deep saved. </param>
		/// <param name="innerList">A <see cref="DeepSession"/> that contains a list of previously saved Objects.</param>
		/// <returns>Returns true if save operation executes successfully.</returns>
		/// <remarks>
		/// 	This method saves an entity.
		/// </remarks>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprState entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity reports failure instead of throwing.
			if (entity == null)
			{
				return false;
			}
			
			// Save Root Entity through Provider, if not deleted
			if (!entity.IsDeleted)
				this.Save(transactionManager, entity);
			
			Dictionary<Delegate, object> deepHandles = new Dictionary<Delegate, object>();
			foreach (KeyValuePair<Delegate, object> kvp in deepHandles)
			{
				kvp.Key.DynamicInvoke((object[])kvp.Value);
			}
			
			// Save Root Entity through Provider, if it was deleted
			// because it was instructed to be deleted from a child entity
			if (entity.IsDeleted)
				this.Save(transactionManager, entity);
			
			// True is returned once the steps above finish. It does not report whether any row was
			// actually written.
			return true;
		}
		#endregion
	} // end class
	
	#region BprStateFilterBuilder
	
	///<summary>
	///Class that is used to build dynamic filters in an SQL query for the strongly typed Data Access Object (DAO) datasource of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> object.
	///</summary>
	///<remarks>
	///This class is generated automatically. It is based on the data model and is used as a convenient way to build WHERE clauses for SQL queries.
	///<para>This filter builder is a class used to dynamically build an sql filter. It is useful because it simplifies 
	/// the creation of sql queries and allows changes to the database to be localized.  If a column name 
	/// was to change, for example, only the value in the column enum would have to be changed, rather
	/// than changing each occurence of the column name.
	/// </para>
	/// </remarks>
	[System.CLSCompliant(true)]
	public class BprStateFilterBuilder : SqlFilterBuilder<BprStateColumn>
	{
		#region Constructors

		///<summary>
		/// Initializes a new instance of the BprStateFilterBuilder class.
		///</summary>
		public BprStateFilterBuilder() : base() { }

		///<summary>
		/// Initializes a new instance of the BprStateFilterBuilder class with the specified ignoreCase if Sql server should use case insensitive search and optimize query execution timing.
		///</summary>
		///<param name="ignoreCase">In a string comparison, if ignoreCase is true, case insensitive search is used, if false case sensitive search is used.</param>
		public BprStateFilterBuilder(bool ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Initializes a new instance of the BprStateFilterBuilder class with the specified ignoreCase if Sql server should use case insensitive search and optimize query execution timing, and useAnd if the filter criteria should be separated with the AND operator instead of OR operator.
		///</summary>
		///<param name="ignoreCase">In a string comparison, if ignoreCase is true, case insensitive search is used, if false case sensitive search is used.</param>
		///<param name="useAnd">If true, the AND operator is used to separate filters, otherwise the OR operator is used.</param>
		public BprStateFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }

		#endregion Constructors
		
	}//End Class

	#endregion BprStateFilterBuilder

	#region BprStateParameterBuilder

	///<summary>
	///Class that is used to build dynamic filters in an parameterized SQL query for the strongly typed Data Access Object (DAO) datasource of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprState"/> object.
	///</summary>
	///<remarks>
	///This class inherits from the SqlFilterBuilder class and is generated automatically. It is based on the data model and is used as a convenient way to build WHERE clauses for SQL queries.
	///<para>This filter builder is a class used to dynamically build an parameterized sql filter. It is useful because it simplifies 
	/// the creation of sql queries and allows changes to the database to be localized.  If a column name 
	/// was to change, for example, only the value in the column enum would have to be changed, rather
	/// than changing each occurence of the column name.
	/// </para>
	/// </remarks>
	[System.CLSCompliant(true)]
	public class BprStateParameterBuilder : ParameterizedSqlFilterBuilder<BprStateColumn>
	{
		#region Constructors

		///<summary>
		/// Initializes a new instance of the BprStateParameterBuilder class.
		///</summary>
		public BprStateParameterBuilder() : base() { }

		///<summary>
		/// Initializes a new instance of the BprStateParameterBuilder class with the specified ignoreCase if Sql server should use case insensitive search and optimize query execution timing.
		///</summary>
		///<param name="ignoreCase">In a string comparison, if ignoreCase is true, case insensitive search is used, if false case sensitive search is used.</param>
		public BprStateParameterBuilder(bool ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Initializes a new instance of the BprStateParameterBuilder class with the specified ignoreCase if Sql server should use case insensitive search and optimize query execution timing, and useAnd if the filter criteria should be separated with the AND operator instead of OR operator.
		///</summary>
		///<param name="ignoreCase">In a string comparison, if ignoreCase is true, case insensitive search is used, if false case sensitive search is used.</param>
		///<param name="useAnd">If true, the AND operator is used to separate filters, otherwise the OR operator is used.</param>
		public BprStateParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
		
		#endregion Constructors
		
	}//End Class

	#endregion BprStateParameterBuilder

} // end namespace
