using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{		
	///<summary>
	/// This class is the base class for any <see cref="BprPackageRepositoryProviderBase"/> implementation.
	/// It exposes methods that manipulate both the current type properties and related type properties of the <see cref="BprPackageRepository"/> class.
	/// All custom <see cref="BprPackageRepositoryProviderBase"/> should inherit from this class.
	///</summary>
	public abstract class BprPackageRepositoryProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepositoryKey>
	{		
		#region Delete Methods

		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>Deletes based on the primary key(s) for the current entity.</remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepositoryKey key)
		{
			// The transaction key has a single part, so the key object only unwraps TrxId.
			return Delete(transactionManager, key.TrxId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="trxId"></param>
		/// <remarks>Deletes based on the primary key(s) for the <see cref="BprPackageRepository"/> object.</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 trxId)
		{
			// A null transaction manager lets the concrete provider run the delete outside any
			// caller transaction.
			return Delete(null, trxId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId"></param>
		/// <remarks>Deletes based on the primary key(s) for the <see cref="BprPackageRepository"/> object.</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 trxId);

		#endregion

		#region Get By Entity Keys Methods

		/// <summary>
		/// Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">Row number at which to start reading, the first row is 0.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepositoryKey key, int start, int pageLength)
		{
			// Start and page length are passed on unchanged to the lookup by TrxId.
			return GetByTrxId(transactionManager, key.TrxId, start, pageLength);
		}

		#endregion

		#region Get By Index Methods		
				
		#region GetByTrxId
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="trxId"></param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(System.Int32 trxId)
		{
			// The count is discarded; -1 only satisfies definite assignment before the out call.
			int count = -1;
			// Start 0 and int.MaxValue remove any paging limit for this single-row lookup.
			return GetByTrxId(null,trxId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="trxId"></param>
		/// <param name="pszConnectionString"></param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(System.Int32 trxId, string pszConnectionString)
		{
			int count = -1;
			// Passes the caller's connection string to the abstract overload that takes one, with
			// no transaction and no paging limit.
			return GetByTrxId(null,trxId, pszConnectionString, 0, int.MaxValue, out count);
		}

		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="trxId"></param>
		/// <remarks>Paging conditions are specified using the start index of the rowset to be returned, and a page length indicating the number of records to return.</remarks>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(System.Int32 trxId, int start, int pageLength)
		{
			int count = -1;
			// Keeps the caller's paging and drops the total count.
			return GetByTrxId(null, trxId, start, pageLength, out count);
		}

		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId"></param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(TransactionManager transactionManager, System.Int32 trxId)
		{
			int count = -1;
			// Uses the caller's transaction, unlimited page and the overload without a connection
			// string.
			return GetByTrxId(transactionManager, trxId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="trxId"></param>
		/// <remarks>Paging conditions are specified using the start index of the rowset to be returned, and a page length indicating the number of records to return.</remarks>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(TransactionManager transactionManager, System.Int32 trxId, int start, int pageLength)
		{
			int count = -1;
			return GetByTrxId(transactionManager, trxId, start, pageLength, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <remarks>Operates by calling the overloaded version of the method with default parameters.</remarks>
		/// <param name="trxId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(System.Int32 trxId, int start, int pageLength, out int count)
		{
			// Forwards to the abstract overload without a connection string, so the concrete
			// provider chooses the connection.
			return GetByTrxId(null, trxId, start, pageLength, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId"></param>
		/// <param name="pszConnectionString"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(TransactionManager transactionManager, System.Int32 trxId, string pszConnectionString, int start, int pageLength, out int count);
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprPackageRepository</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository GetByTrxId(TransactionManager transactionManager, System.Int32 trxId, int start, int pageLength, out int count);
		
		#endregion
		
		#endregion

		#region Custom Methods

		/// <summary>
		///	Method 'GetTrxId'
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pUsrId"></param>
		/// <param name="pszConnectionString"></param>
		/// <returns>An <see cref="System.Int32"/> instance.</returns>
		public abstract int GetTrxId(TransactionManager transactionManager, System.String pUsrId, string pszConnectionString);
		#endregion
		#region Fill Methods

		/// <summary>
		/// Fills a <see cref="TList&lt;BprPackageRepository&gt;"/>
		/// </summary>
		/// <param name="reader">An <see cref="IDataReader"/> instance which contains a valid result set that matches the structure of this entity.</param>
		/// <param name="rows">A collection to fill.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>For performance reasons, the IDataReader is not automatically closed by the provider.</remarks>
		/// <returns>Returns a typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> class which is a strongly typed <see cref="TList&lt;BprPackageRepository&gt;" /> class.</returns>
		public static TList<BprPackageRepository> Fill(IDataReader reader, TList<BprPackageRepository> rows, int start, int pageLength)
		{
			//advance to the starting row
			for (int i = 0; i < start; i++) 
			{
				// Skipped rows are consumed from the forward-only reader; they cannot be read
				// again afterwards.
				if (!reader.Read()) 
				{
					// Too few rows to reach start leaves the collection unchanged.
					return rows; // not enough rows, just return
				}
			}
		
			// A page length of 0 or less adds nothing.
			for (int i = 0; i < pageLength; i++) 
			{
				if (!reader.Read())
				{
					break; // we are done
				}

				// Stays null when the entity factory is off, giving such entities a null tracking
				// key.
				string key = null;
	
				BprPackageRepository c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name and column 0, e.g. TrxId 42 gives
					// "BprPackageRepository|42"; a null in column 0 becomes 0, so column 0 must
					// hold TrxId.
					key = new System.Text.StringBuilder("BprPackageRepository")
					.Append("|").Append((reader.IsDBNull(0))?(int)0:(System.Int32)reader[0]).ToString();
					// With tracking on, repeated loads of the same TrxId return the same instance.
					c = JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.LocateOrCreate<BprPackageRepository>(
					key.ToString(), // EntityTrackingKey
					"BprPackageRepository",	//Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?
				}
				else
				{
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository();
				}
		
				// Fields are overwritten only when tracking is off, the entity is new, or the load
				// policy allows it; a changed entity under PreserveChanges keeps its edits but is
				// still returned.
				if (!DataRepository.Provider.EnableEntityTracking ||
				    c.EntityState == EntityState.Added ||
				    (DataRepository.Provider.EnableEntityTracking && DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged) ||
				    (DataRepository.Provider.EnableEntityTracking && DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges &&
				    (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))
				{
					// Suppresses change events while loading; they are turned back on after
					// AcceptChanges.
					c.SuppressEntityEvents = true;
					// TrxId is cast without a null check, so a null TrxId throws.
					c.TrxId = (System.Int32)reader["TrxId"];
					c.OriginalTrxId = c.TrxId;
					// Nullable columns are checked by ordinal first because a direct cast of
					// DBNull to byte[] would throw.
					c.InstDefinition = (reader.IsDBNull(reader.GetOrdinal("InstDefinition")))?null:(System.Byte[])reader["InstDefinition"];
					// A null TrxDate becomes a null DateTime? instead of a default date.
					c.TrxDate = (reader.IsDBNull(reader.GetOrdinal("TrxDate")))?null:(System.DateTime?)reader["TrxDate"];
					c.EntityTrackingKey = key;					
					// Marks the loaded values as unchanged so they are not written back on save.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// The entity is added even when its fields were left untouched by the load policy.
				rows.Add(c);
			}
			
			return rows;
		}

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">
		/// An <see cref="IDataReader"/> object to use to refresh the entity with.
		/// The reader should be valid and should be under controlled disposal.
		/// Either wrap the reader in a <code>using</code> statement or explicitly call Dispose.
		/// </param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository entity)
		{
			// With no row the entity is left untouched.
			if (!reader.Read()) return;
			
			entity.TrxId = (System.Int32)reader["TrxId"];
			entity.OriginalTrxId = (System.Int32)reader["TrxId"];
			// Null columns become null properties, matching Fill.
			entity.InstDefinition = (reader.IsDBNull(reader.GetOrdinal("InstDefinition")))?null:(System.Byte[])reader["InstDefinition"];
			entity.TrxDate = (reader.IsDBNull(reader.GetOrdinal("TrxDate")))?null:(System.DateTime?)reader["TrxDate"];
			// Clears the changed state caused by the assignments.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="DataSet"/> containing the data to refresh the entity with.</param>
		/// <remarks>The first table is used for refreshing; any subsequent tables are ignored.</remarks>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository entity)
		{
			// Only the first row of the first table is read; an empty result throws.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.TrxId = (System.Int32)dataRow["TrxId"];
			entity.OriginalTrxId = (System.Int32)dataRow["TrxId"];
			// In a DataRow a null column holds DBNull, so it is tested before casting.
			entity.InstDefinition = Convert.IsDBNull(dataRow["InstDefinition"]) ? null : (System.Byte[])dataRow["InstDefinition"];
			entity.TrxDate = Convert.IsDBNull(dataRow["TrxDate"]) ? null : (System.DateTime?)dataRow["TrxDate"];
			// Leaves the entity in the unchanged state.
			entity.AcceptChanges();			
		}
		
		#endregion	

		#region DeepLoad Methods

		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType"/>.
		/// </summary>
		/// <remarks>
		/// Use this method to load the child property collection in this <see cref="IEntity"/> that is of type <c>byte[]</c>.
		/// It may also be used to recursively deep load all the child collections and
		/// grand child collections in this <see cref="IEntity"/>.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="BprPackageRepository"/> object to load.</param>
		/// <param name="deep">
		/// If <c>true</c> will all collections to the <see cref="IEntity"/> object.
		/// If <c>false</c> just loads the current <see cref="IEntity"/> type<see cref="IEntity"/>
		/// </param>
		/// <param name="childTypes">
		/// <see cref="Type"/>Array of Child Types that is allowed to deep load.  If null, all child collections are deep loaded.
		/// </param>
		/// <param name="deepLoadType">
		/// <see cref="DeepLoadType"/>
		/// <see cref="IncludeChildren"/> tells the DeepLoad to only include the <see cref="Type"/> signified in childTypes in the object graph.
		/// <see cref="ExcludeChildren"/> tells the DeepLoad to exclude any child <see cref="Type"/> signified in childTypes from beining loaded for the object graph.
		/// </param>
		/// <param name="innerList">A '<see cref="DeepSession"/>' object used to provide recursive Add capabilities for multiple collection types</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is ignored.
			if (entity == null)
				return;

			#region Composite Children
				
			#endregion

			#region List<T> Properties

			#endregion
			
			// No child handlers are registered for this type, so the loop runs nothing.
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();

			foreach(KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		
		#endregion
		
		#region DeepSave Methods

		/// <summary>
		/// Deep Save the entire object graph of the BprPackageRepository object with criteria based off of the
		/// child property collections only N Levels Deep based on the <see cref="DeepSaveType" />.
		/// </summary>
		/// <remarks>
		/// Use this method to Save the child property collection in this <see cref="IEntity"/> that is of type <c>byte[]</c>.
		/// It may also be used to save all the child collections and
		/// grand child object types in this <see cref="IEntity"/>.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository"/> instance.</param>
		/// <param name="deepSaveType">
		/// <see cref="DeepSaveType.IncludeChildren"/> tells the DeepSave to only include the <see cref="Type"/> signified in childTypes in the object graph.
		/// <see cref="DeepSaveType.ExcludeChildren"/> tells the DeepSave to exclude any child <see cref="Type"/> signified in childTypes from the object graph.
		/// </param>
		/// <param name="childTypes">
		/// <see cref="Type"/>Array of Child Types that want affected.
		/// <remarks>
		/// <para>If null and deepSaveType is ExcludeChildren, then only exclude this current type.</para>
		/// <para>If null and deepSaveType is IncludeChildren, then all child types are considered.</para>
		/// </remarks>
		/// </param>
		/// <param name="innerList">A '<see cref="DeepSession">DeepSession</see>' object used to provide recursive Add capabilities for multiple collection types</param>
		/// <returns>Returns true if save is successful.</returns>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprPackageRepository entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity reports failure without saving.
			if (entity == null)
				return false;

			#region Save Root Entity
			
			// A live entity is saved before any children so their rows can refer to it.
			if (!entity.IsDeleted)
				Save(transactionManager, entity);
			
			#endregion 
			
			Dictionary<Delegate, object> deepHandles = new Dictionary<Delegate, object>();

			#region List<T> Properties

			#endregion
	
			#region Collections which are not Lazy Loaded

			#endregion

			#region Composite Child Properties
			
			#endregion 
			
			// No child save delegates exist for this type, so nothing runs here.
			foreach(KeyValuePair<Delegate, object> pair in deepHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
			
			#region Save Root Entity through Provider
			
			// A deleted entity is saved last so dependent rows are removed before it.
			if (entity.IsDeleted)
				Save(transactionManager, entity);
			
			#endregion 

			// Returns true regardless of what the Save calls returned.
			return true;
		}
		#endregion
	} // End Class
	
	#region BprPackageRepositoryFilterBuilder
	
	///<summary>
	///Represents a query dynamically.
	///</summary>
	[System.CLSCompliant(true)]
	public class BprPackageRepositoryFilterBuilder : SqlFilterBuilder<BprPackageRepositoryColumn>
	{
		#region Constructors

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryFilterBuilder() : base() { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryFilterBuilder(System.Boolean ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryFilterBuilder(System.Boolean ignoreCase, System.Boolean useAnd) : base(ignoreCase, useAnd) { }

		#endregion
	} // End Class

	#endregion

	#region BprPackageRepositoryParameterBuilder
	
	///<summary>
	///Represents a parameter collection that is used to build dynamic SQL query.
	///</summary>
	[System.CLSCompliant(true)]
	public class BprPackageRepositoryParameterBuilder : ParameterizedSqlFilterBuilder<BprPackageRepositoryColumn>
	{		
		#region Constructors

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryParameterBuilder() : base() { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryParameterBuilder(System.Boolean ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprPackageRepositoryParameterBuilder(System.Boolean ignoreCase, System.Boolean useAnd) : base(ignoreCase, useAnd) { }
		#endregion
	} // End Class

	#endregion
} // end namespace
