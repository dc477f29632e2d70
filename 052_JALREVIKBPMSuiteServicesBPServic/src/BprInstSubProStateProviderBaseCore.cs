using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{		
	///<summary>
	/// This class is the base class for any <see cref="BprInstSubProStateProviderBase"/> implementation.
	/// It exposes methods that manipulate both the current type properties and related type properties of the <see cref="BprInstSubProState"/> class.
	/// All custom <see cref="BprInstSubProStateProviderBase"/> should inherit from this class.
	///</summary>
	public abstract class BprInstSubProStateProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProStateKey>
	{		
		#region Delete Methods

		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>Deletes based on the primary key(s) for the current entity.</remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProStateKey key)
		{
			// The six key parts are passed in the same order as the abstract overload declares
			// them; swapping two Int32 arguments still compiles but deletes a different row.
			return Delete(transactionManager, key.InsId, key.PngId, key.ProId, key.SttId, key.SttCondition, key.VersionId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <remarks>Deletes based on the primary key(s) for the <see cref="BprInstSubProState"/> object.</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId)
		{
			// A null transaction manager is passed so the concrete provider decides how to run the
			// delete outside any caller transaction.
			return Delete(null, insId, pngId, proId, sttId, sttCondition, versionId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <remarks>Deletes based on the primary key(s) for the <see cref="BprInstSubProState"/> object.</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId);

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
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProStateKey key, int start, int pageLength)
		{
			// Paging is forwarded unchanged, so a start past the first row on this unique key
			// yields whatever the concrete overload returns for an empty page.
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(transactionManager, key.InsId, key.PngId, key.ProId, key.SttId, key.SttCondition, key.VersionId, start, pageLength);
		}

		#endregion

		#region Get By Index Methods		
				
		#region GetByInsIdPngIdProIdSttIdSttConditionVersionId
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId)
		{
			// The count is discarded; the initial -1 is overwritten by the out parameter and only
			// keeps the local definitely assigned.
			int count = -1;
			// A start of 0 with int.MaxValue as page length means no paging limit, so the single
			// row on the primary key is always within the page.
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(null,insId, pngId, proId, sttId, sttCondition, versionId, 0, int.MaxValue, out count);
		}

		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <remarks>Paging conditions are specified using the start index of the rowset to be returned, and a page length indicating the number of records to return.</remarks>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId, int start, int pageLength)
		{
			int count = -1;
			// Same as the unpaged overload but keeps the caller's start and page length; the total
			// count is dropped.
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(null, insId, pngId, proId, sttId, sttCondition, versionId, start, pageLength, out count);
		}

		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId)
		{
			int count = -1;
			// Runs inside the caller's transaction when one is given, with the same unlimited page
			// as the overload without a transaction manager.
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(transactionManager, insId, pngId, proId, sttId, sttCondition, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <remarks>Paging conditions are specified using the start index of the rowset to be returned, and a page length indicating the number of records to return.</remarks>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(transactionManager, insId, pngId, proId, sttId, sttCondition, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <remarks>Operates by calling the overloaded version of the method with default parameters.</remarks>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId, int start, int pageLength, out int count)
		{
			// Every overload ends in the abstract method below, so the concrete provider
			// implements the query exactly once.
			return GetByInsIdPngIdProIdSttIdSttConditionVersionId(null, insId, pngId, proId, sttId, sttCondition, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		///		Gets rows from the datasource based on the unique key <c>PK_BprInstSubProState</c> index.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="sttId"></param>
		/// <param name="sttCondition"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <returns>Returns an instance of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState GetByInsIdPngIdProIdSttIdSttConditionVersionId(TransactionManager transactionManager, System.Int32 insId, System.Int32 pngId, System.Int32 proId, System.Int32 sttId, System.Int32 sttCondition, System.Int32 versionId, int start, int pageLength, out int count);
		
		#endregion
		
		#endregion

		#region Fill Methods

		/// <summary>
		/// Fills a <see cref="TList&lt;BprInstSubProState&gt;"/>
		/// </summary>
		/// <param name="reader">An <see cref="IDataReader"/> instance which contains a valid result set that matches the structure of this entity.</param>
		/// <param name="rows">A collection to fill.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>For performance reasons, the IDataReader is not automatically closed by the provider.</remarks>
		/// <returns>Returns a typed collection of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> class which is a strongly typed <see cref="TList&lt;BprInstSubProState&gt;" /> class.</returns>
		public static TList<BprInstSubProState> Fill(IDataReader reader, TList<BprInstSubProState> rows, int start, int pageLength)
		{
			//advance to the starting row
			for (int i = 0; i < start; i++) 
			{
				// Skipping rows consumes them from a forward-only reader; for start = 3 the first
				// three rows are read and discarded before anything is kept.
				if (!reader.Read()) 
				{
					// When the reader ends during skipping, the collection is returned unchanged
					// and no entity is created.
					return rows; // not enough rows, just return
				}
			}
		
			// A page length of 0 or less adds nothing; with int.MaxValue the loop ends only when
			// the reader runs out.
			for (int i = 0; i < pageLength; i++) 
			{
				if (!reader.Read())
				{
					break; // we are done
				}

				// The key stays null when the entity factory is off, so such entities get a null
				// tracking key.
				string key = null;
	
				BprInstSubProState c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key joins the type name and the first six columns by ordinal,
					// e.g. values 1,2,3,4,5,6 give "BprInstSubProState|1|2|3|4|5|6". A null column
					// is written as 0, so the ordinals must match the key columns in this order or
					// two rows could share a key.
					key = new System.Text.StringBuilder("BprInstSubProState")
					.Append("|").Append((reader.IsDBNull(0))?(int)0:(System.Int32)reader[0])
					.Append("|").Append((reader.IsDBNull(1))?(int)0:(System.Int32)reader[1])
					.Append("|").Append((reader.IsDBNull(2))?(int)0:(System.Int32)reader[2])
					.Append("|").Append((reader.IsDBNull(3))?(int)0:(System.Int32)reader[3])
					.Append("|").Append((reader.IsDBNull(4))?(int)0:(System.Int32)reader[4])
					.Append("|").Append((reader.IsDBNull(5))?(int)0:(System.Int32)reader[5]).ToString();
					// With tracking on, a row already loaded under the same key returns the
					// existing instance instead of a new one, so one row maps to one object.
					c = JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.LocateOrCreate<BprInstSubProState>(
					key.ToString(), // EntityTrackingKey
					"BprInstSubProState",	//Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?
				}
				else
				{
					// Without the factory every row gets a fresh instance that is never shared.
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState();
				}
		
				// Fields are overwritten only when tracking is off, the entity is newly created,
				// or the load policy allows it: PreserveChanges refreshes only unchanged entities,
				// DiscardChanges also overwrites changed ones. Otherwise the tracked instance
				// keeps its pending edits but is still added to the result.
				if (!DataRepository.Provider.EnableEntityTracking ||
				    c.EntityState == EntityState.Added ||
				    (DataRepository.Provider.EnableEntityTracking && DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged) ||
				    (DataRepository.Provider.EnableEntityTracking && DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges &&
				    (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))
				{
					// Events stay suppressed while fields are set so partial assignments raise no
					// change notifications; they are re-enabled after AcceptChanges.
					c.SuppressEntityEvents = true;
					// Key columns are read by name and cast directly, so a null in any of them
					// throws here even though the tracking key treated it as 0.
					c.InsId = (System.Int32)reader["InsId"];
					// Original key values are set to the loaded values so a later update can find
					// the row even if the key is changed.
					c.OriginalInsId = c.InsId;
					c.PngId = (System.Int32)reader["PngId"];
					c.OriginalPngId = c.PngId;
					c.ProId = (System.Int32)reader["ProId"];
					c.OriginalProId = c.ProId;
					c.SttId = (System.Int32)reader["SttId"];
					c.OriginalSttId = c.SttId;
					c.SttCondition = (System.Int32)reader["SttCondition"];
					c.OriginalSttCondition = c.SttCondition;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					c.SttToken = (System.Int32)reader["SttToken"];
					c.EntityTrackingKey = key;					
					// Marks the freshly loaded values as unchanged so saving the entity does not
					// write them back.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// The entity is added whether or not its fields were refreshed.
				rows.Add(c);
			}
			
			return rows;
		}

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">
		/// An <see cref="IDataReader"/> object to use to refresh the entity with.
		/// The reader should be valid and should be under controlled disposal.
		/// Either wrap the reader in a <code>using</code> statement or explicitly call Dispose.
		/// </param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState entity)
		{
			// With no row the entity is left untouched and no error is raised.
			if (!reader.Read()) return;
			
			// Current and original key values are both set from the row so the entity treats the
			// stored key as its identity.
			entity.InsId = (System.Int32)reader["InsId"];
			entity.OriginalInsId = (System.Int32)reader["InsId"];
			entity.PngId = (System.Int32)reader["PngId"];
			entity.OriginalPngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.OriginalProId = (System.Int32)reader["ProId"];
			entity.SttId = (System.Int32)reader["SttId"];
			entity.OriginalSttId = (System.Int32)reader["SttId"];
			entity.SttCondition = (System.Int32)reader["SttCondition"];
			entity.OriginalSttCondition = (System.Int32)reader["SttCondition"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.OriginalVersionId = (System.Int32)reader["VersionId"];
			entity.SttToken = (System.Int32)reader["SttToken"];
			// Clears the changed state left by the assignments above.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="DataSet"/> containing the data to refresh the entity with.</param>
		/// <remarks>The first table is used for refreshing; any subsequent tables are ignored.</remarks>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState entity)
		{
			// Only the first row of the first table is used; an empty table or data set throws
			// rather than returning quietly.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.InsId = (System.Int32)dataRow["InsId"];
			entity.OriginalInsId = (System.Int32)dataRow["InsId"];
			entity.PngId = (System.Int32)dataRow["PngId"];
			entity.OriginalPngId = (System.Int32)dataRow["PngId"];
			entity.ProId = (System.Int32)dataRow["ProId"];
			entity.OriginalProId = (System.Int32)dataRow["ProId"];
			entity.SttId = (System.Int32)dataRow["SttId"];
			entity.OriginalSttId = (System.Int32)dataRow["SttId"];
			entity.SttCondition = (System.Int32)dataRow["SttCondition"];
			entity.OriginalSttCondition = (System.Int32)dataRow["SttCondition"];
			entity.VersionId = (System.Int32)dataRow["VersionId"];
			entity.OriginalVersionId = (System.Int32)dataRow["VersionId"];
			entity.SttToken = (System.Int32)dataRow["SttToken"];
			// As with the reader overload, the entity ends in the unchanged state.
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
		/// <param name="entity">The <see cref="BprInstSubProState"/> object to load.</param>
		/// <param name="deep">
		/// If <c>true</c> will all collections to the <see cref="IEntity"/> object.
		/// If <c>false</c> just loads the current <see cref="IEntity"/> type<see cref="IEntity"/>
		/// </param>
		/// <param name="childTypes">
		/// <see cref="Type"/>Array of Child Types that is allowed to deep load.
		/// If null, all child collections are deep loaded.
		/// </param>
		/// <param name="deepLoadType">
		/// <see cref="DeepLoadType"/>
		/// <see cref="IncludeChildren"/> tells the DeepLoad to only include the <see cref="Type"/> signified in childTypes in the object graph.
		/// <see cref="ExcludeChildren"/> tells the DeepLoad to exclude any child <see cref="Type"/> signified in childTypes from beining loaded for the object graph.
		/// </param>
		/// <param name="innerList">A '<see cref="DeepSession"/>' object used to provide recursive Add capabilities for multiple collection types</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is ignored so callers can pass optional references without checking.
			if (entity == null)
				return;

			#region Composite Children
				
			#endregion

			#region List<T> Properties

			#endregion
			
			// No child handlers are registered for this type, so the loop below runs no delegates.
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();

			foreach(KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				// Each stored value must be an object array holding the delegate's arguments; any
				// other value fails the cast.
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		
		#endregion
		
		#region DeepSave Methods

		/// <summary>
		/// Deep Save the entire object graph of the BprInstSubProState object with criteria based off of the
		/// child property collections only N Levels Deep based on the <see cref="DeepSaveType" />.
		/// </summary>
		/// <remarks>
		/// Use this method to Save the child property collection in this <see cref="IEntity"/> that is of type <c>byte[]</c>.
		/// It may also be used to save all the child collections and
		/// grand child object types in this <see cref="IEntity"/>.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState"/> instance.</param>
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
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProState entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity reports failure without touching the data source.
			if (entity == null)
				return false;

			#region Save Root Entity
			
			// Entities not marked for deletion are saved before children, so a child insert can
			// refer to a parent row that already exists.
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
			
			// No child save delegates are registered for this type, so nothing runs here.
			foreach(KeyValuePair<Delegate, object> pair in deepHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
			
			#region Save Root Entity through Provider
			
			// A deleted entity is saved only after its children so dependent rows are removed
			// before the parent row.
			if (entity.IsDeleted)
				Save(transactionManager, entity);
			
			#endregion 

			// Returns true once the steps finish, whatever the Save calls did.
			return true;
		}
		#endregion
	} // End Class
	
	#region BprInstSubProStateFilterBuilder
	
	///<summary>
	///Represents a query dynamically.
	///</summary>
	[System.CLSCompliant(true)]
	public class BprInstSubProStateFilterBuilder : SqlFilterBuilder<BprInstSubProStateColumn>
	{
		#region Constructors

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateFilterBuilder() : base() { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateFilterBuilder(System.Boolean ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateFilterBuilder(System.Boolean ignoreCase, System.Boolean useAnd) : base(ignoreCase, useAnd) { }

		#endregion
	} // End Class

	#endregion

	#region BprInstSubProStateParameterBuilder
	
	///<summary>
	///Represents a parameter collection that is used to build dynamic SQL query.
	///</summary>
	[System.CLSCompliant(true)]
	public class BprInstSubProStateParameterBuilder : ParameterizedSqlFilterBuilder<BprInstSubProStateColumn>
	{		
		#region Constructors

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateParameterBuilder() : base() { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateParameterBuilder(System.Boolean ignoreCase) : base(ignoreCase) { }

		///<summary>
		/// Define constructor of class with option to ture or false Ignore Case.
		///</summary>
		public BprInstSubProStateParameterBuilder(System.Boolean ignoreCase, System.Boolean useAnd) : base(ignoreCase, useAnd) { }
		#endregion
	} // End Class

	#endregion
} // end namespace
