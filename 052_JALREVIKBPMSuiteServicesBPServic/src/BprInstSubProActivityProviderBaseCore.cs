using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprInstSubProActivityProviderBase"/> implementation.
	/// It exposes two abstract functions that need to be implemented by the deriving class. They are the Delete(TransactionManager,insId,pngId,proId,actId,versionId) and the GetByInsIdPngIdProIdActIdVersionId(TransactionManager,insId,pngId,proId,actId,versionId,start,pageLength,count).
	/// All other functions are implemented using the two core functions mentioned above.
	/// </summary>
	public abstract class BprInstSubProActivityProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivityKey>
	{		
		#region Abstract methods
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public abstract bool Delete(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId);
		
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key with Paging.
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter for total number of records for query.</param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count);
		#endregion
		
		#region Delete index methods
		/// <summary>
		///	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">enterprise library TransactionManager object.</param>
		/// <param name="key">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivityKey key)
		{
			// Every key-based operation goes through the abstract five-part overload, so the key's
			// field order must match InsId, PngId, ProId, ActId, VersionId.
			return Delete(transactionManager, key.InsId, key.PngId, key.ProId, key.ActId, key.VersionId);
		}
		
		/// <summary>
		///	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public bool Delete(int insId, int pngId, int proId, int actId, int versionId)
		{
			// A null transaction manager is passed, so the delete runs outside any caller
			// transaction.
			return Delete(null, insId, pngId, proId, actId, versionId);
		}
		#endregion Delete index methods
	
	#region Get By Index Functions
		
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key.
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="key">JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivityKey key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns BprInstSubProActivity object.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivityKey key, int start, int pageLength)
		{
			// Passes the key's five parts to the paged lookup without a count, so the total row
			// count is not returned to the caller.
			return GetByInsIdPngIdProIdActIdVersionId(transactionManager, key.InsId, key.PngId, key.ProId, key.ActId, key.VersionId, start, pageLength);
		}
		
				
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key.
		/// </summary>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(int insId, int pngId, int proId, int actId, int versionId)
		{
			// count is filled by the core call but discarded by this overload.
			int count = -1;
			// Start 0 with int.MaxValue length asks for every matching row; with a full primary
			// key at most one is expected.
			return GetByInsIdPngIdProIdActIdVersionId(null, insId, pngId, proId, actId, versionId, 0, int.MaxValue, out count);
		}
		

		/// <summary>
		/// 	Gets a row from the datasource based on the primary key with Paging.
		/// </summary>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(int insId, int pngId, int proId, int actId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByInsIdPngIdProIdActIdVersionId(null, insId, pngId, proId, actId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key.
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId)
		{
			int count = -1;
			return GetByInsIdPngIdProIdActIdVersionId(transactionManager, insId, pngId, proId, actId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key with Paging.
		/// </summary>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(TransactionManager transactionManager, int insId, int pngId, int proId, int actId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByInsIdPngIdProIdActIdVersionId(transactionManager, insId, pngId, proId, actId, versionId, start, pageLength, out count);
		}
				
		/// <summary>
		/// 	Gets a row from the datasource based on the primary key with Paging.
		/// </summary>
		/// <param name="insId"></param>
		/// <param name="pngId"></param>
		/// <param name="proId"></param>
		/// <param name="actId"></param>
		/// <param name="versionId"></param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter for total number of records for query.</param>
		/// <returns>Returns an instance of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity GetByInsIdPngIdProIdActIdVersionId(int insId, int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count)
		{
			return GetByInsIdPngIdProIdActIdVersionId(null, insId, pngId, proId, actId, versionId, start, pageLength, out count);
		}

		#endregion
		
		#region Fill Methods
	
	
		/// <summary>
		/// Fill a TList&lt;BprInstSubProActivity&gt; From a SqlDataReader
		/// </summary>
		/// <remarks>
		/// After fill, the current position is set to the end of the IDataReader.i.e. No more rows to fetch.
		/// </remarks>
		/// <param name="reader">SqlDataReader object</param>
		/// <param name="rows">The collection to fill</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns></returns>
		public static TList<BprInstSubProActivity> Fill(IDataReader reader, TList<BprInstSubProActivity> rows, int start, int pageLength)
		{
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				if (!reader.Read())
				{
					return rows; // not enough rows, just return
				}
			}

			// pageLength of int.MaxValue, as the overloads without paging pass, means "read to the
			// end"; the loop stops at the first failed Read, so the list can hold fewer rows than
			// pageLength.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; // we are done
				
				string key = null;

				BprInstSubProActivity c = null;

				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name plus the first five columns joined by "|",
					// so for 1, 2, 3, 4, 5 it is "BprInstSubProActivity|1|2|3|4|5". The key reads
					// columns by position, so the query must return InsId, PngId, ProId, ActId and
					// VersionId in that order, or entities with different keys will share one
					// tracked instance.
					key = new System.Text.StringBuilder("BprInstSubProActivity")
						.Append("|").Append((reader.IsDBNull(0) ? 0 : (System.Int32)reader[0]).ToString())
						.Append("|").Append((reader.IsDBNull(1) ? 0 : (System.Int32)reader[1]).ToString())
						.Append("|").Append((reader.IsDBNull(2) ? 0 : (System.Int32)reader[2]).ToString())
						.Append("|").Append((reader.IsDBNull(3) ? 0 : (System.Int32)reader[3]).ToString())
						.Append("|").Append((reader.IsDBNull(4) ? 0 : (System.Int32)reader[4]).ToString()).ToString();
						
					// With tracking enabled, the same key returns the same instance already held
					// by EntityManager, so two loads of one row share one object and the state
					// test below decides whether it is overwritten.
					c = JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.LocateOrCreate<BprInstSubProActivity>(
						key.ToString(), // EntityTrackingKey
						"BprInstSubProActivity",	//Creational Type
						DataRepository.Provider.EntityCreationalFactoryType,	// Factory used to create entity
						DataRepository.Provider.EnableEntityTracking);	// Track this entity?
				}
				else
				{
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity();
				}
				
				// A row is overwritten only when tracking is off, the entity is newly added, or
				// the load policy allows it: PreserveChanges refreshes only Unchanged entities,
				// DiscardChanges also overwrites Changed ones. A tracked entity in any other state
				// is still added to the result with its in-memory values, so callers may see data
				// that differs from the reader.
				if (!DataRepository.Provider.EnableEntityTracking ||  					
					c.EntityState == EntityState.Added ||
					(DataRepository.Provider.EnableEntityTracking &&
					 (((DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges) && (c.EntityState == EntityState.Unchanged)) ||
					 ((DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges) && (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))))
				{
					// Events are suppressed while the fields are set so the loads do not raise
					// change notifications; they are turned back on only after AcceptChanges. An
					// exception in between leaves them suppressed on this entity.
					c.SuppressEntityEvents = true;
					c.InsId = (System.Int32)reader["InsId"];
					// The Original* key values are set to the loaded keys so a later update can
					// locate the row by its stored key even after the key properties are edited.
					c.OriginalInsId = c.InsId;
					c.PngId = (System.Int32)reader["PngId"];
					c.OriginalPngId = c.PngId;
					c.ProId = (System.Int32)reader["ProId"];
					c.OriginalProId = c.ProId;
					c.ActId = (System.Int32)reader["ActId"];
					c.OriginalActId = c.ActId;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					c.IspaState = (System.Int32)reader["ISPAState"];
					// UsrId, ISPAState, ISPADate and ISPALock are cast with no null check, so a
					// DBNull in any of them throws InvalidCastException; only the lock user, due
					// and the two log columns may be null.
					c.UsrId = (System.String)reader["UsrId"];
					c.IspaDate = (System.DateTime)reader["ISPADate"];
					c.IspaLock = (System.Int32)reader["ISPALock"];
					c.IspaUsrIdLock = (reader.IsDBNull(reader.GetOrdinal("ISPAUsrIdLock")))?null:(System.String)reader["ISPAUsrIdLock"];
					c.IspaDue = (reader.IsDBNull(reader.GetOrdinal("ISPADue")))?null:(System.Int32?)reader["ISPADue"];
					c.LockLog = (reader.IsDBNull(reader.GetOrdinal("LockLog")))?null:(System.Byte[])reader["LockLog"];
					c.DueLog = (reader.IsDBNull(reader.GetOrdinal("DueLog")))?null:(System.Byte[])reader["DueLog"];
					// When UseEntityFactory is off, key is still null here, so directly created
					// entities carry a null tracking key.
					c.EntityTrackingKey = key;
					// AcceptChanges marks the freshly loaded values as the unchanged baseline, so
					// a save right after loading writes nothing.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// Rows are appended to the list the caller passed, so filling a non-empty list
				// keeps its earlier items.
				rows.Add(c);
			}
			
			return rows;
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> object using the supplied <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader"><see cref="IDataReader"/> object to read data from. Must be positioned on a valid row.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> object to be refreshed.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity entity)
		{
			// If the reader has no row the entity is left exactly as it was and no exception is
			// raised; callers cannot tell from here whether a refresh took place. Only the first
			// row is read.
			if (!reader.Read()) return;

			entity.InsId = (System.Int32)reader["InsId"];
			entity.OriginalInsId = (System.Int32)reader["InsId"];
			entity.PngId = (System.Int32)reader["PngId"];
			entity.OriginalPngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.OriginalProId = (System.Int32)reader["ProId"];
			entity.ActId = (System.Int32)reader["ActId"];
			entity.OriginalActId = (System.Int32)reader["ActId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.OriginalVersionId = (System.Int32)reader["VersionId"];
			entity.IspaState = (System.Int32)reader["ISPAState"];
			entity.UsrId = (System.String)reader["UsrId"];
			entity.IspaDate = (System.DateTime)reader["ISPADate"];
			entity.IspaLock = (System.Int32)reader["ISPALock"];
			entity.IspaUsrIdLock = (reader.IsDBNull(reader.GetOrdinal("ISPAUsrIdLock")))?null:(System.String)reader["ISPAUsrIdLock"];
			entity.IspaDue = (reader.IsDBNull(reader.GetOrdinal("ISPADue")))?null:(System.Int32?)reader["ISPADue"];
			entity.LockLog = (reader.IsDBNull(reader.GetOrdinal("LockLog")))?null:(System.Byte[])reader["LockLog"];
			entity.DueLog = (reader.IsDBNull(reader.GetOrdinal("DueLog")))?null:(System.Byte[])reader["DueLog"];
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> object using the supplied <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="DataSet"/> instance to read data from.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> object to be refreshed.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity entity)
		{
			// Only the first row of the first table is used; an empty table throws here rather
			// than leaving the entity untouched, unlike the reader overload.
			DataRow row = dataSet.Tables[0].Rows[0];

			entity.InsId = (System.Int32)row["InsId"];
			entity.OriginalInsId = (System.Int32)row["InsId"];
			entity.PngId = (System.Int32)row["PngId"];
			entity.OriginalPngId = (System.Int32)row["PngId"];
			entity.ProId = (System.Int32)row["ProId"];
			entity.OriginalProId = (System.Int32)row["ProId"];
			entity.ActId = (System.Int32)row["ActId"];
			entity.OriginalActId = (System.Int32)row["ActId"];
			entity.VersionId = (System.Int32)row["VersionId"];
			entity.OriginalVersionId = (System.Int32)row["VersionId"];
			entity.IspaState = (System.Int32)row["ISPAState"];
			entity.UsrId = (System.String)row["UsrId"];
			entity.IspaDate = (System.DateTime)row["ISPADate"];
			entity.IspaLock = (System.Int32)row["ISPALock"];
			entity.IspaUsrIdLock = Convert.IsDBNull(row["ISPAUsrIdLock"])?null:(System.String)row["ISPAUsrIdLock"];
			entity.IspaDue = Convert.IsDBNull(row["ISPADue"])?null:(System.Int32?)row["ISPADue"];
			entity.LockLog = Convert.IsDBNull(row["LockLog"])?null:(System.Byte[])row["LockLog"];
			entity.DueLog = Convert.IsDBNull(row["DueLog"])?null:(System.Byte[])row["DueLog"];
			// Unlike Fill, this and the reader refresh do not suppress entity events or set the
			// tracking key, so each assignment may raise change events before AcceptChanges resets
			// the state.
			entity.AcceptChanges();
		}

		#endregion Fill Methods
		
		#region Deep Load Methods

		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType" />.
		/// </summary>
		/// <remarks>
		/// Use this method with caution as it is possible to DeepLoad with Recursion and traverse an entire object graph.
		/// </remarks>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> object.</param>
		/// <param name="deep">Boolean. True causes a DeepLoad True/False shallow. </param>
		/// <param name="deepLoadType">JALREVIK.BPMSuite.Services.BPService.Entities.DeepLoadType.IncludeChildren - Loads all first level associated children and memberwise TList properties first level only. JALREVIK.BPMSuite.Services.BPService.Entities.DeepLoadType.ExcludeChildren - Loads no children TLists and no TList in memberwise object</param>
		/// <param name="childTypes">Array of Types that are child types of the type of entity.</param>
		/// <param name="innerList">A collection of child types for easy access.</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			if ( entity == null )
			{
				return;
			}
			
			// The handle dictionary is never filled, so the loop below runs zero times and a deep
			// load of this type loads no children; only the null check has any effect.
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();

			// Deep load child collections
			foreach (KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		
		/// <summary>
		/// Deep Save the entire object graph of the JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType" />.
		/// </summary>
		/// <remarks>
		/// Use this method with caution as it is possible to DeepSave with Recursion and traverse an entire object graph.
		/// </remarks>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> instance.</param>
		/// <param name="deepSaveType">JALREVIK.BPMSuite.Services.BPService.Entities.DeepSaveType.IncludeChildren - Saves all first level associated children and memberwise TList properties first level only. JALREVIK.BPMSuite.Services.BPService.Entities.DeepSaveType.ExcludeChildren - Saves no children TLists and no TList in memberwise object</param>
		/// <param name="childTypes">Array of Types that are child types of the type of entity.</param>
		/// <param name="innerList">A collection of child types for easy access.</param>
		/// <returns>Returns true if operation is successful.</returns>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			if ( entity == null )
			{
				return false;
			}
	
			// Save Root Entity through Provider
			if (!entity.IsDeleted)
				this.Save(transactionManager, entity);
			
			// Save child collections
			foreach (KeyValuePair<Delegate, object> pair in new Dictionary<Delegate, object>())
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
	
			// Save Root Entity through Provider, if not already saved in delete mode
			if (entity.IsDeleted)
				this.Save(transactionManager, entity);
	
			// True is returned whenever the entity is not null; the result of Save is not checked.
			return true;
		}
		#endregion
	} // end class
} // end namespace
