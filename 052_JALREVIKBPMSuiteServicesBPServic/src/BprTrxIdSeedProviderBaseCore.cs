using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprTrxIdSeedProviderBaseCore"/> implementation.
	/// It exposes methods to retrive, insert and deletes rows from the [dbo].[BPR_Trx_Id_Seed] table.
	/// </summary>
	public abstract class BprTrxIdSeedProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeedKey>
	{		
		#region Delete Methods

		///<summary>
		/// Deletes a row from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="key">The unique identifier of the row to delete.</param>
		///<returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeedKey key)
		{
			// The seed key maps straight to TrxId.
			return Delete(transactionManager, key.TrxId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="trxId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 trxId)
		{
			return Delete(null, trxId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 trxId);

		#endregion Delete Methods

		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="trxId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>
		/// Get rows using a key, if it exists go to memory instead to avoid a trip to the database.
		/// If the primary key is empty or null, the method returns all records.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeedKey key, int start, int pageLength)
		{		
			return GetByTrxId(transactionManager, key.TrxId, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="trxId">. Primary Key.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(System.Int32 trxId)
		{
			int count = -1;
			// int.MaxValue as pageLength means read every row. The count of -1 is never read.
			return GetByTrxId(null,trxId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="trxId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(System.Int32 trxId, int start, int pageLength)
		{
			int count = -1;
			return GetByTrxId(null, trxId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId">. Primary Key.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(TransactionManager transactionManager, System.Int32 trxId)
		{
			int count = -1;
			return GetByTrxId(transactionManager, trxId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(TransactionManager transactionManager, System.Int32 trxId, int start, int pageLength)
		{
			int count = -1;
			return GetByTrxId(transactionManager, trxId, start, pageLength, out count);
		}

		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="trxId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks>
		/// Get rows using a key, if it exists go to memory instead to avoid a trip to the database.
		/// If the primary key is empty or null, the method returns all records.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(System.Int32 trxId, int start, int pageLength, out int count)
		{
			return GetByTrxId(null, trxId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="trxId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> class object.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed GetByTrxId(TransactionManager transactionManager, System.Int32 trxId, int start, int pageLength, out int count);
		
		#endregion Get By Index Functions

		#region Helper Functions

		/// <summary>
		/// 	Fill a TList&lt;BprTrxIdSeed&gt;
		/// </summary>
		/// <param name="rows">
		/// 	A <see cref="TList&lt;BprTrxIdSeed&gt;"/> instance.
		/// </param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>
		/// Internal use only. Helper methods.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BprTrxIdSeed&gt;"/> instance.</returns>
		public static JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprTrxIdSeed> Fill(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprTrxIdSeed> rows, int start, int pageLength)
		{
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				// Paging is done on the client: rows before start are read and dropped. If there
				// are fewer rows than start, rows comes back unchanged.
				if (!reader.Read())
					return rows; // not enough rows, just return
			}

			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; //  we are done
				string key = null;
	
				BprTrxIdSeed c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
	            		// The key is built from column 0, for example "BprTrxIdSeed|7". TrxId must
	            		// be the first selected column, and a null there maps to "|0".
	            		key = new System.Text.StringBuilder("BprTrxIdSeed")
									.Append("|").Append((reader.IsDBNull(0) ? 0 : (System.Int32)reader[0]).ToString()).ToString();
					// With tracking on, the same TrxId resolves to one shared instance across
					// reads.
					c = EntityManager.LocateOrCreate<BprTrxIdSeed>(
					key.ToString(), // EntityTrackingKey
					"BprTrxIdSeed",  //Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?						
				}
				else
				{
					c = new BprTrxIdSeed();				
				}
				
				// PreserveChanges refreshes only Unchanged entities. DiscardChanges also
				// overwrites Changed ones. Added entities and untracked loads are always
				// refreshed.
				if (!DataRepository.Provider.EnableEntityTracking || 
					c.EntityState == EntityState.Added ||
					(DataRepository.Provider.EnableEntityTracking &&
					(DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && 
					c.EntityState == EntityState.Unchanged || 
					(DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && 
					(c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed))
					)))
				{
					// Events are silenced during the copy, and AcceptChanges resets the state to
					// Unchanged before they resume.
					c.SuppressEntityEvents = true;
					// TrxId is cast without a null check, so the column must be non-null. TrxDate
					// and UsrId go through IsDBNull first.
					c.TrxId = (System.Int32)reader["TrxId"];
					c.TrxDate = (reader.IsDBNull(reader.GetOrdinal("TrxDate")))?null:(System.DateTime?)reader["TrxDate"];
					c.UsrId = (reader.IsDBNull(reader.GetOrdinal("UsrId")))?null:(System.String)reader["UsrId"];
					c.EntityTrackingKey = key;
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// Every row read is added, including entities whose refresh the state check
				// skipped.
				rows.Add(c);
			}
			return rows; 
		}

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">The <see cref="IDataReader"/> to read from.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed entity)
		{
			// An empty reader leaves the entity as it was. Only the first row is consumed.
			if (!reader.Read())
				return; 
				
			entity.TrxId = (System.Int32)reader["TrxId"];
			entity.TrxDate = (reader.IsDBNull(reader.GetOrdinal("TrxDate")))?null:(System.DateTime?)reader["TrxDate"];
			entity.UsrId = (reader.IsDBNull(reader.GetOrdinal("UsrId")))?null:(System.String)reader["UsrId"];
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet">The <see cref="DataSet"/> to read from.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed entity)
		{		
			// An empty first table throws IndexOutOfRangeException. Only row 0 is used.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.TrxId = (System.Int32)dataRow["TrxId"];
			// DataRow gives DBNull.Value for nulls, so the cast to DateTime? is guarded by
			// Convert.IsDBNull.
			entity.TrxDate = Convert.IsDBNull(dataRow["TrxDate"]) ? null : (System.DateTime?)dataRow["TrxDate"];
			entity.UsrId = Convert.IsDBNull(dataRow["UsrId"]) ? null : (System.String)dataRow["UsrId"];
			entity.AcceptChanges();
		}
	
		#endregion
		
		#region DeepLoad Methods
		
		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType"/>.
		/// </summary>
		/// <remarks>
		/// Use this method to load the child property collections in this object to the level you specify instead
		/// of loading all nested relationships which is the default behavior of the <see cref="DeepLoad(IEntity)"/> method.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object to load.</param>
		/// <param name="deep">Boolean. True if we want all levels loaded, false otherwise.</param>
		/// <param name="deepLoadType">Includes all Or Exclude Collections(ML) from DeepLoad
		///  DeepLoad Type.
		/// </param>
		/// <param name="childTypes">Type Array of Child Types</param>
		/// <param name="innerList">A list of types that have been loaded.</param>		
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity returns silently.
			if (entity == null) 
			{
				return;
			}
			
			// Holds the DeepLoad delegates to fire
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();
			
			// Fire all DeepLoad items
			foreach (KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				// deepHandles is always empty here, so no child loads run.
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		#endregion
		
		#region DeepSave Methods
		
		/// <summary>
		/// Deep Save the entire object graph of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType"/>.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed"/> object to save.</param>
		/// <returns>Returns true if operation suceeded.</returns	
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprTrxIdSeed entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity yields false. Every other path returns true, and Save failures come
			// back as exceptions.
			if (entity == null)
			{
				return false;
			}
			
			// If we aren't already being Deleted then save
			if (!entity.IsDeleted)
			{
				//This can be likely immplemented
				// Save Branch
				Save(transactionManager, entity);
			}
			
			// Fire all DeepSave items
			Dictionary<Delegate, object> deepHandles = new Dictionary<Delegate, object>();
			foreach (KeyValuePair<Delegate, object> pair in deepHandles)
			{
				// Nothing is registered, so this loop does not run.
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
				
			// If this objects is being deleted, just delete it to satisfy parent/child constraints.
			if (entity.IsDeleted)
			{
				//This can be likely immplemented
				// Save Branch
				Save(transactionManager, entity);
			}
			
			return true;
		}
		#endregion	
	}
} // end namespace
