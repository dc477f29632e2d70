using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// The base class for the provider that work with <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity"/> objects.
	///</summary>
	public abstract class BprActivityProviderBase : BprActivityProviderBaseCore
	{		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprActivityProviderBase"/> class.
		/// </summary>
		protected BprActivityProviderBase() : base() {}
				
		#endregion
	}

	///<summary>
	/// The base class for the provider that work with <see cref="BprActivity"/> objects.
	///</summary>
	public abstract class BprActivityProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivityKey>
	{		
		#region Delete Methods

		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to delete.</param> 
		/// <returns><see langword="true"/> if operation is successful; otherwise, <see langword="false"/>.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivityKey key)
		{
			// The composite key is unpacked in the order PngId, ProId, ActId, VersionId, which
			// must match the order of the abstract overload's parameters.
			return Delete(transactionManager, key.PngId, key.ProId, key.ActId, key.VersionId);
		}
		
		/// <summary>
		///		Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="TransactionManager"/> property to set the transaction object.
		/// </remarks>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public bool Delete(int pngId, int proId, int actId, int versionId)
		{
		    // A null transaction manager lets the implementing provider run the delete outside any
		    // caller transaction.
		    return Delete(null, pngId, proId, actId, versionId);
		}

		/// <summary>
		///		Deletes a row from the DataSource.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
        /// <remarks>
        /// Use the <see cref="TransactionManager"/> property to set the transaction object.
        /// </remarks>
		public abstract bool Delete(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId);

		#endregion
		
		#region Get

		/// <summary>
		/// Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>>
		/// <returns>Returns an instance of the Entity class.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivityKey key, int start, int pageLength)
		{
			// The key is unpacked into the four-part lookup, passing the paging arguments straight
			// through.
			return GetByPngIdProIdActIdVersionId(transactionManager, key.PngId, key.ProId, key.ActId, key.VersionId, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns an instance of the Entity class.</returns>		
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(int pngId, int proId, int actId, int versionId)
		{
			// count is required by the out overload but discarded here. Start 0 with length
			// int.MaxValue means no paging.
			int count = -1;
			return GetByPngIdProIdActIdVersionId(null,pngId, proId, actId, versionId, 0, int.MaxValue, out count);			
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>
		/// <returns>Returns an instance of the Entity class.</returns>	
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(int pngId, int proId, int actId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdActIdVersionId(null, pngId, proId, actId, versionId, start, pageLength, out count);			
		}
						
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId)
		{
			int count = -1;
			return GetByPngIdProIdActIdVersionId(transactionManager, pngId, proId, actId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>
		/// <returns>Returns an instance of the Entity class.</returns>	
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdActIdVersionId(transactionManager, pngId, proId, actId, versionId, start, pageLength, out count);
		}
			
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="count">Number of rows in the DataSource.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>
		/// <returns>Returns an instance of the Entity class.</returns>		
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count)
		{
			return GetByPngIdProIdActIdVersionId(null, pngId, proId, actId, versionId, start, pageLength, out count);
		}
						
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values provided.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="actId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>
		/// <returns>Returns an instance of the Entity class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity GetByPngIdProIdActIdVersionId(TransactionManager transactionManager, int pngId, int proId, int actId, int versionId, int start, int pageLength, out int count);

		#endregion

		#region Fill Collection

		/// <summary>
		/// Fills the provided collection with the rows read from the data reader.
		///  </summary>
		/// <param name="reader">Data reader object.</param>
		/// <param name="rows">Collection to fill.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to read.</param>
		public static TList<JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity> Fill(IDataReader reader, TList<JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity> rows, int start, int pageLength)
		{
			// skip the results until the offset 
			for (int i = 0; i < start; i++)
			{
				// The first start rows are read and discarded to reach the page offset. If the
				// reader runs out first, rows is returned unchanged.
				if (!reader.Read())
				{
					return rows; // not enough rows, just return
				}
			}
				
			// At most pageLength rows are added. Callers that want every row pass int.MaxValue,
			// and the loop then ends when Read returns false.
			for (int i=0; i < pageLength; i++)
			{
				if (!reader.Read())
				{
					break; // we are done
				}
				
				// The key stays null when the entity factory is off, and that null is what gets
				// stored as EntityTrackingKey below.
				string key = null;
			
				JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name and the four key columns, read by ordinal
					// 0 to 3, joined with "|", so the select list must start with PngId, ProId,
					// ActId and VersionId in that order. A NULL key column becomes 0, so for key
					// values 3, 7, 12 and 2 the key is "BprActivity|3|7|12|2".
					key = new System.Text.StringBuilder("BprActivity")
					.Append("|").Append((reader.IsDBNull(0)) ? (int)0 : (System.Int32)reader[0])
					.Append("|").Append((reader.IsDBNull(1)) ? (int)0 : (System.Int32)reader[1])
					.Append("|").Append((reader.IsDBNull(2)) ? (int)0 : (System.Int32)reader[2])
					.Append("|").Append((reader.IsDBNull(3)) ? (int)0 : (System.Int32)reader[3])
					.ToString();
					// LocateOrCreate may hand back an instance already tracked under the same key,
					// so two reads of one row can yield the same object rather than two copies.
					c = JALREVIK.BPMSuite.Services.BPService.Entities.EntityManager.LocateOrCreate<JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity>(
					key.ToString(), 
					"BprActivity", 
					DataRepository.Provider.EntityCreationalFactoryType, 
					DataRepository.Provider.EnableEntityTracking);
				}
				else
				{
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity();
				}
				
				// The row is copied from the reader only when tracking is off, the entity is newly
				// added, or the load policy allows overwriting it: PreserveChanges overwrites only
				// Unchanged entities, DiscardChanges also overwrites Changed ones. Otherwise the
				// tracked instance keeps its in-memory values but is still added to the result
				// list.
				if (!DataRepository.Provider.EnableEntityTracking  || c.EntityState == EntityState.Added || (DataRepository.Provider.EnableEntityTracking && (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged || (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))))
				{
					// Events are suppressed while the columns are copied and re-enabled only after
					// AcceptChanges. If a cast throws in between, the entity is left with events
					// suppressed.
					c.SuppressEntityEvents = true;
					c.PngId = (System.Int32)reader["PngId"];
					// Each Original key value is set to the value just read, so a later update or
					// delete locates the row by the key it was loaded with, even after the key
					// properties change.
					c.OriginalPngId = c.PngId;
					c.ProId = (System.Int32)reader["ProId"];
					c.OriginalProId = c.ProId;
					c.ActId = (System.Int32)reader["ActId"];
					c.OriginalActId = c.ActId;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					// ActDescription and ActDefinition are cast without a DBNull check, so a NULL
					// in either column throws InvalidCastException. Only NetId and EndType may be
					// NULL.
					c.ActDescription = (System.String)reader["ActDescription"];
					c.ActDefinition = (System.Byte[])reader["ActDefinition"];
					c.NetId = (reader.IsDBNull(reader.GetOrdinal("NetId")))?null:(System.Int32?)reader["NetId"];
					c.EndType = (reader.IsDBNull(reader.GetOrdinal("EndType")))?null:(System.Int32?)reader["EndType"];
					c.EntityTrackingKey = key;
					// AcceptChanges marks the freshly loaded values as the unchanged baseline, so
					// loading alone does not make the entity look modified.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// rows is filled in place and also returned. Rows already in the collection are
				// kept.
				rows.Add(c);
			}
			return rows;
		}
		
		/// <summary>
		/// Refreshes the entity with the next row of the <see cref="IDataReader"/> object.
		///  </summary>
		/// <param name="reader">Data reader object.</param>
		/// <param name="entity">BprActivity object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity entity)
		{
			// Only the next row is used. If there is none, the entity is left as it was and
			// AcceptChanges is not called.
			if (!reader.Read())
				return;

			// Unlike Fill, this bypasses the entity tracking and load policy checks and always
			// overwrites the entity.
			entity.PngId = (System.Int32)reader["PngId"];
			entity.OriginalPngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.OriginalProId = (System.Int32)reader["ProId"];
			entity.ActId = (System.Int32)reader["ActId"];
			entity.OriginalActId = (System.Int32)reader["ActId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.OriginalVersionId = (System.Int32)reader["VersionId"];
			entity.ActDescription = (System.String)reader["ActDescription"];
			entity.ActDefinition = (System.Byte[])reader["ActDefinition"];
			entity.NetId = (reader.IsDBNull(reader.GetOrdinal("NetId")))?null:(System.Int32?)reader["NetId"];
			entity.EndType = (reader.IsDBNull(reader.GetOrdinal("EndType")))?null:(System.Int32?)reader["EndType"];
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the entity with the first row of the <see cref="DataSet"/> object.
		///  </summary>
		/// <param name="dataSet">DataSet object.</param>
		/// <param name="entity">BprActivity object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity entity)
		{
			// Only the first row of the first table is read. An empty DataSet throws instead of
			// returning.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			entity.PngId = (System.Int32)dataRow["PngId"];
			entity.OriginalPngId = (System.Int32)dataRow["PngId"];
			entity.ProId = (System.Int32)dataRow["ProId"];
			entity.OriginalProId = (System.Int32)dataRow["ProId"];
			entity.ActId = (System.Int32)dataRow["ActId"];
			entity.OriginalActId = (System.Int32)dataRow["ActId"];
			entity.VersionId = (System.Int32)dataRow["VersionId"];
			entity.OriginalVersionId = (System.Int32)dataRow["VersionId"];
			entity.ActDescription = (System.String)dataRow["ActDescription"];
			entity.ActDefinition = (System.Byte[])dataRow["ActDefinition"];
			// Convert.IsDBNull is used here because DataRow reports a missing value as
			// DBNull.Value.
			entity.NetId = Convert.IsDBNull(dataRow["NetId"]) ? null : (System.Int32?)dataRow["NetId"];
			entity.EndType = Convert.IsDBNull(dataRow["EndType"]) ? null : (System.Int32?)dataRow["EndType"];
			entity.AcceptChanges();
		}
		#endregion Fill Collection
		
		#region DeepLoad Methods
		
		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType"/>.
		/// </summary>
		/// <param name="transactionManager">The transaction manager.</param>
		/// <param name="entity">BprActivity object.</param>
		/// <param name="deep">Boolean flag used to determine if objects are deep saved.</param>
		/// <param name="deepLoadType">Type of deep load method used to load items - Including or Excluding given Type[] passed in.</param>
		/// <param name="childTypes">BprActivity child property types to Include or Exclude in DeepLoad.</param>
		/// <param name="innerList">A  to enable recursive DeepLoads</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity entity, bool deep, DeepLoadType deepLoadType, Type[] childTypes, DeepSession innerList)
		{
			// A null entity is ignored without raising an error.
			if (entity == null)
				return;

			Dictionary< string, KeyValuePair<Delegate, object> > deepHandles = new Dictionary< string, KeyValuePair<Delegate, object> >();

			foreach (KeyValuePair< Delegate, object > pair in deepHandles.Values)
			{
				// multiple deep loads
				pair.Key.DynamicInvoke(pair.Value as object[]);
			}
		}
		
		#endregion
		
		
		#region DeepSave Methods

		#region DeepSave Helper Methods

		/// <summary>
		/// Deep Save the entire object graph of the BprActivity object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType"/>.
		/// This overload is provided to enable recursive deep saves and should not be called directly.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">BprActivity instance</param>
		/// <param name="deepSaveType">Type of deep save method use to save items 
		/// - <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.DeepSaveType.IncludeChildren"/> or <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.DeepSaveType.ExcludeChildren"/>.</param>
		/// <param name="childTypes">BprActivity child property types to Include or Exclude from DeepSave.</param>
		/// <param name="innerList">A <see cref="DeepSession"/> instance to enable recursive saves.</param>
		/// <returns><see langword="true"/> if operation is successful; otherwise <see langword="false"/>.</returns>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprActivity entity, DeepSaveType deepSaveType, Type[] childTypes, DeepSession innerList)
		{
			// A null entity reports false without touching the data source.
			if (entity == null)
			{
				return false;
			}

			bool success = true;

			// A non-deleted entity is saved before its children are processed, so a parent row
			// exists before any child handles run.
			if (!entity.IsDeleted)
			{
				Save(transactionManager, entity);
			}

			Dictionary<Delegate, Object> deepHandles = new Dictionary<Delegate, Object>();
			foreach (KeyValuePair<Delegate, Object> pair in deepHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
			
			// A deleted entity is saved only after the child handles, so dependents are dealt with
			// before the parent row is removed.
			if (entity.IsDeleted)
			{
				Save(transactionManager, entity);
			}
				
			// success is never changed from true, so the result does not reflect what Save did.
			return success;
		}
		
		#endregion
		#endregion

	} // end class
} // end namespace
