#region Using directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Services.BPService.Entities;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprLogsActivityProviderBase"/> implementation.
	/// It exposes predefined query and save methods based on the table structure, including cascading methods.
	/// 
	/// In practice, base classes are usually defined for each database table and are inherited by 
	/// corresponding classes that may extend the functionality of the base. 
	/// </summary>	
	public abstract class BprLogsActivityProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivityKey>
	{		
		#region Custom Methods
		/// <summary>
		/// 	Delete a row in the BPR_LOGS_ACTIVITY table.
		/// </summary>
		/// <param name="logId"></param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 logId);
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>Based on primary key(s)</remarks>
		public abstract TList<BprLogsActivity> GetByPngInsIdLogId(TransactionManager transactionManager, System.Int32 pngInsId, System.Int32 logId, int start, int pageLength, out int count);
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>Based on primary key(s)</remarks>
		public abstract BprLogsActivity GetByLogId(TransactionManager transactionManager, System.Int32 logId, int start, int pageLength, out int count);
		
		#endregion
		
		#region Delete Methods
		/// <summary>
		/// 	Delete a row in the BPR_LOGS_ACTIVITY table.
		/// </summary>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <param name="_key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivityKey _key)
		{
			// LogId alone identifies the row to delete; other key members are not used.
			return Delete(transactionManager, _key.LogId);
		}
		
		/// <summary>
		/// 	Delete a row in the BPR_LOGS_ACTIVITY table.
		/// </summary>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 logId)
		{
			// No transaction is supplied, so the delete is not part of a caller transaction.
			return Delete(null, logId);
		}
		
		#endregion "Delete Methods"
		
		#region Get By Foreign Key Functions
		
		#endregion "Get By Foreign Key Functions"
		
		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <param name="_key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>GetByPrimaryKey based on PrimaryKey.</remarks>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivityKey _key, int start, int pageLength)
		{
			// The four-argument GetByLogId overload drops the total row count.
			return GetByLogId(transactionManager, _key.LogId, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		///<remarks>
		/// Return Type: <see cref="TList&lt;BprLogsActivity&gt;"/>
		///</remarks>
		public TList<BprLogsActivity> GetByPngInsIdLogId(System.Int32 pngInsId, System.Int32 logId)
		{
			// Receives the out count only; start 0 and int.MaxValue read every matching row.
			int count = -1;
			// This query matches on both PngInsId and LogId and returns a list, not a single
			// entity.
			return GetByPngInsIdLogId(null, pngInsId, logId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="TList&lt;BprLogsActivity&gt;"/>
		///</remarks>
		public TList<BprLogsActivity> GetByPngInsIdLogId(System.Int32 pngInsId, System.Int32 logId, int start, int pageLength)
		{
			// The out count is thrown away.
			int count = -1;
			return GetByPngInsIdLogId(null, pngInsId, logId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="pngInsId">.</param>
		/// <param name="logId">.</param>
		///<remarks>
		/// Return Type: <see cref="TList&lt;BprLogsActivity&gt;"/>
		///</remarks>
		public TList<BprLogsActivity> GetByPngInsIdLogId(TransactionManager transactionManager, System.Int32 pngInsId, System.Int32 logId)
		{
			// Reads every matching row within the given transaction.
			int count = -1;
			return GetByPngInsIdLogId(transactionManager, pngInsId, logId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="pngInsId">.</param>
		/// <param name="logId">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="TList&lt;BprLogsActivity&gt;"/>
		///</remarks>
		public TList<BprLogsActivity> GetByPngInsIdLogId(TransactionManager transactionManager, System.Int32 pngInsId, System.Int32 logId, int start, int pageLength)
		{
			// The out count is discarded here.
			int count = -1;
			return GetByPngInsIdLogId(transactionManager, pngInsId, logId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="pngInsId">.</param>
		/// <param name="logId">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		///<remarks>
		/// Return Type: <see cref="TList&lt;BprLogsActivity&gt;"/>
		///</remarks>
		public TList<BprLogsActivity> GetByPngInsIdLogId(System.Int32 pngInsId, System.Int32 logId, int start, int pageLength, out int count)
		{
			// Only the transaction defaults to null; the total count still reaches the caller.
			return GetByPngInsIdLogId(null, pngInsId, logId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		///<remarks>
		/// Return Type: <see cref="BprLogsActivity"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity GetByLogId(System.Int32 logId)
		{
			// A full-range read with no transaction; the count is ignored.
			int count = -1;
			return GetByLogId(null, logId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="BprLogsActivity"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity GetByLogId(System.Int32 logId, int start, int pageLength)
		{
			// Receives and discards the out count.
			int count = -1;
			return GetByLogId(null, logId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="logId">.</param>
		///<remarks>
		/// Return Type: <see cref="BprLogsActivity"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity GetByLogId(TransactionManager transactionManager, System.Int32 logId)
		{
			// Same full-range read as the no-transaction form, within the given transaction.
			int count = -1;
			return GetByLogId(transactionManager, logId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="logId">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="BprLogsActivity"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity GetByLogId(TransactionManager transactionManager, System.Int32 logId, int start, int pageLength)
		{
			// The out count is not returned to the caller.
			int count = -1;
			return GetByLogId(transactionManager, logId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BprLogsActivity&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="logId">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		///<remarks>
		/// Return Type: <see cref="BprLogsActivity"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity GetByLogId(System.Int32 logId, int start, int pageLength, out int count)
		{
			// The count passes through, with no transaction.
			return GetByLogId(null, logId, start, pageLength, out count);
		}
		
		#endregion "Get By Index Functions"
	
		/// <summary>
		/// Fills the list with the entities read from the data reader.
		/// </summary>
		/// <param name="reader">The Sql data reader to read data values from.</param>
		/// <param name="rows">The list of records to fill.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		public static TList<BprLogsActivity> Fill(IDataReader reader, TList<BprLogsActivity> rows, int start, int pageLength)
		{
			
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				// Skipped rows are discarded; running out before start returns the list unchanged.
				if (!reader.Read())
				{
					// Any rows the caller already put in the list remain.
					return rows; // not enough rows, just return
				}
			}
			// Adds at most pageLength rows; zero or negative adds none.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; // we are done
				// Stays null when the entity factory is off, and that null is later stored as the
				// tracking key.
				string key = null;
				
				JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity c = null;
				// With the factory on, an already tracked instance with the same key is reused.
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The key is the type name plus the first column, for example
					// "BprLogsActivity|42" for a LogId of 42; a null first column gives
					// "BprLogsActivity|0", which could collide with a real LogId of 0.
					key = new System.Text.StringBuilder("BprLogsActivity")
					.Append("|").Append((reader.IsDBNull(0))?(int)0:(System.Int32)reader[0]).ToString();
					// Whether the located entity gets tracked follows the provider's tracking
					// setting.
					c = EntityManager.LocateOrCreate<BprLogsActivity>(
					key.ToString(), // EntityTrackingKey
					"BprLogsActivity",  //Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?
				}
				else
				{
					// A new instance is untracked and always passes the check below.
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity();
				} // if
				
				// A tracked entity holding local edits is repopulated only when the load policy
				// permits; otherwise it is listed unchanged.
				if (!DataRepository.Provider.EnableEntityTracking ||
				c.EntityState == EntityState.Added ||
				(
				DataRepository.Provider.EnableEntityTracking &&
				DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges &&
				c.EntityState == EntityState.Unchanged
				)
				||
				(
				DataRepository.Provider.EnableEntityTracking &&
				DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges &&
				(c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed || c.EntityState == EntityState.Deleted)
				)
				)
				{
					// suppress EntityBase events while we are filling entities
					c.SuppressEntityEvents = true;

					// Non-nullable columns are cast directly, so a DBNull in any of them throws.
					c.LogId = (System.Int32)reader["LogId"];
					c.UsrId = (System.String)reader["UsrId"];
					c.PngId = (System.Int32)reader["PngId"];
					c.ProId = (System.Int32)reader["ProId"];
					// ActId, SttId, AtrLogs, InsOrigin and InsIdParent are the nullable columns,
					// and DBNull maps to null.
					c.ActId = (reader.IsDBNull(reader.GetOrdinal("ActId")))?null:(System.Int32?)reader["ActId"];
					c.SttId = (reader.IsDBNull(reader.GetOrdinal("SttId")))?null:(System.Int32?)reader["SttId"];
					c.VersionId = (System.Int32)reader["VersionId"];
					c.InsId = (System.Int32)reader["InsId"];
					c.PngInsId = (System.Int32)reader["PngInsId"];
					c.LogAction = (System.Int32)reader["LogAction"];
					// Reads LogDate as a DateTime exactly as stored, with no time zone conversion.
					c.LogDate = (System.DateTime)reader["LogDate"];
					// The binary columns are assigned as the byte arrays the reader returns.
					c.AtrLogs = (reader.IsDBNull(reader.GetOrdinal("AtrLogs")))?null:(System.Byte[])reader["AtrLogs"];
					c.InsOrigin = (reader.IsDBNull(reader.GetOrdinal("InsOrigin")))?null:(System.Byte[])reader["InsOrigin"];
					c.InsIdParent = (reader.IsDBNull(reader.GetOrdinal("InsIdParent")))?null:(System.Int32?)reader["InsIdParent"];
					// Stores the key built above, which is null when the factory is off.
					c.EntityTrackingKey = key;
					// Marks the loaded state as unchanged so the entity is not treated as dirty.
					c.AcceptChanges();
					// restore EntityBase events
					c.SuppressEntityEvents = false;
				}
				// Added even when it was not refreshed, so a reused entity keeps its pending edits
				// in the result.
				rows.Add(c);
			} // for
			// The list that was passed in is returned.
			return rows;
		} //Fill
		
		/// <summary>
		/// Refreshes the <see cref="BprLogsActivity"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader"><see cref="IDataReader"/> to read the row from.</param>
		/// <param name="entity">BprLogsActivity object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity entity)
		{
			// No row means the entity keeps its current values.
			if (!reader.Read())
			return;

			// Unlike Fill, the reader path sets no tracking key and does not suppress entity
			// events.
			entity.LogId = (System.Int32)reader["LogId"];
			entity.UsrId = (System.String)reader["UsrId"];
			entity.PngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.ActId = (reader.IsDBNull(reader.GetOrdinal("ActId")))?null:(System.Int32?)reader["ActId"];
			entity.SttId = (reader.IsDBNull(reader.GetOrdinal("SttId")))?null:(System.Int32?)reader["SttId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.InsId = (System.Int32)reader["InsId"];
			entity.PngInsId = (System.Int32)reader["PngInsId"];
			entity.LogAction = (System.Int32)reader["LogAction"];
			entity.LogDate = (System.DateTime)reader["LogDate"];
			entity.AtrLogs = (reader.IsDBNull(reader.GetOrdinal("AtrLogs")))?null:(System.Byte[])reader["AtrLogs"];
			entity.InsOrigin = (reader.IsDBNull(reader.GetOrdinal("InsOrigin")))?null:(System.Byte[])reader["InsOrigin"];
			entity.InsIdParent = (reader.IsDBNull(reader.GetOrdinal("InsIdParent")))?null:(System.Int32?)reader["InsIdParent"];
			// Only the first reader row is consumed; any further rows are left unread.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="BprLogsActivity"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="DataSet"/> instance to read from.</param>
		/// <param name="entity">BprLogsActivity object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity entity)
		{
			// Only the first row of the first table is used; an empty table throws here.
			DataRow row = dataSet.Tables[0].Rows[0];
			
			entity.LogId = (System.Int32)row["LogId"];
			entity.UsrId = (System.String)row["UsrId"];
			entity.PngId = (System.Int32)row["PngId"];
			entity.ProId = (System.Int32)row["ProId"];
			// Nullable columns are tested for DBNull before the cast, because DataRow never yields
			// a plain null.
			entity.ActId = Convert.IsDBNull(row["ActId"]) ? (System.Int32?)null : (System.Int32?)row["ActId"];
			entity.SttId = Convert.IsDBNull(row["SttId"]) ? (System.Int32?)null : (System.Int32?)row["SttId"];
			entity.VersionId = (System.Int32)row["VersionId"];
			entity.InsId = (System.Int32)row["InsId"];
			entity.PngInsId = (System.Int32)row["PngInsId"];
			entity.LogAction = (System.Int32)row["LogAction"];
			entity.LogDate = (System.DateTime)row["LogDate"];
			// Byte columns follow the same DBNull check as the integer columns.
			entity.AtrLogs = Convert.IsDBNull(row["AtrLogs"]) ? (System.Byte[])null : (System.Byte[])row["AtrLogs"];
			entity.InsOrigin = Convert.IsDBNull(row["InsOrigin"]) ? (System.Byte[])null : (System.Byte[])row["InsOrigin"];
			entity.InsIdParent = Convert.IsDBNull(row["InsIdParent"]) ? (System.Int32?)null : (System.Int32?)row["InsIdParent"];
			// Leaves the entity in the unchanged state after the refresh.
			entity.AcceptChanges();
		}
		#region DeepLoad Methods
		
		/// <summary>
		/// Deep Loads the <see cref=" IEntity"/> object with criteria based of the child
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType"/>.
		/// </summary>
		/// <remarks>
		/// Use this method to load the child property collections in the <see cref=" IEntity"/> object.
		/// 
		/// <para>
		/// It works by walking the property collections of the supplied <see cref="IEntity"/> object and calling
		/// the corresponding DataAccessObject for each property collection.
		/// </para>
		/// 
		/// <para>
		/// Use the <see cref="DeepLoadType"/> enumeration to specify whether to "shallow load" using
		/// only the keys contained in child property collections or do a complete "deep load" of 
		/// <see cref="IEntity"/> objects.
		/// </para>
		/// </remarks>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="IEntity"/> object to load.</param>
		/// <param name="deep">Boolean. True if you wish to perform a deep load; false to perform a shallow load, only loading the primary key properties of child property collections..</param>
		/// <param name="deepLoadType">Type of deepload <see cref="DeepLoadType"/> if deep is true, the deepLoadType will be ignored and treated as if it is an Exhaustive deep load.</param>
		/// <param name="childTypes">Type <see cref="System.Array"/> containing a list of child types that should be loaded.  If deep is true, and no child types are supplied, all child types will be loaded.</param>
		/// <param name="innerList">A collection of all child types that have previously been loaded.</param>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// Null input is silently ignored.
			if (entity == null)
				return;
				 	
			#region Pre-fetch


			#endregion Pre-fetch
	
			// Load Parent Key(s)
			#region Load Parent Key(s)
			#endregion Load Parent Key(s)
			
			#region Load Children
			#endregion
		
			#region Post-fetch
			// Invoke the queued deep load handlers
			Dictionary<string, KeyValuePair<System.Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<System.Delegate, object>>();
			// The dictionary was just created empty, so no handlers run.
			foreach (KeyValuePair<System.Delegate, object> handle in deepHandles.Values)
			{
				handle.Key.DynamicInvoke((object[])handle.Value);
			}
			#endregion Post-fetch
			
			#region Source Source Fetch
			
			#endregion Source Source Fetch
		}
		#endregion End DeepLoad Methods
		
		#region DeepSave Methods
		
		#region DeepSave
		
		/// <summary>
		/// Deep Save the entire object graph of the BprLogsActivity object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType"/>.
		/// </summary>
		/// <remarks>
		/// Use this method to save all of the <see cref="IEntity"/> objects in object graph.
		/// This method starts by calling Save(transaction, entity) method the associated data Source. and then 
		/// walking through all of the child property collections.  It calls the collections deep save method which
		/// will call its save and then it's property collection deep save method...etc.. N Levels Deep based on the 
		/// <see cref="DeepSaveType"/> specified.
		/// 
		/// <para>
		/// Use the <see cref="DeepSaveType"/> enumeration to specify whether to "shallow save" using
		/// only the keys contained in child property collections or do a complete "deep save" of 
		/// child <see cref="IEntity"/> objects.
		/// </para>
		/// </remarks>
		/// <param name="transactionManager"><see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity"/> instance.</param>
		/// <param name="deepSaveType">Type of deepsave <see cref="DeepSaveType"/></param>
		/// <param name="childTypes">Type <see cref="System.Array"/> containing a list of child types that should be loaded.  If none supplied, all child types will be saved.</param>
		/// <param name="innerList">A collection of all child types that have previously been saved.</param>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprLogsActivity entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// Returns false only for a null entity.
			if (entity == null)
				return false;
			#region Save Source
			// Inserts and updates happen before the hierarchy step.
			if (!(entity.IsDeleted))
			{
				Save(transactionManager, entity);
			}
			#endregion
			
			#region Parent Hierarchy
			// Process all parent hierarchies
			Dictionary<System.Delegate, object> deep = new Dictionary<Delegate, object>();
			
			// Empty dictionary, so nothing is committed here.
			foreach(KeyValuePair<System.Delegate, object> kvp in deep)
			{
				// Call the delegate to commit the hierarchy.
				kvp.Key.DynamicInvoke((object[])kvp.Value);
			}
			#endregion
								
			#region Save Source
			// Deletes are saved last, after the hierarchy step.
			if (entity.IsDeleted)
			{
				Save(transactionManager, entity);
			}
			#endregion
			
			#region Post Save
			
			#endregion
			
			// The result of Save is not checked.
			return true;
		}
		#endregion
	
		#endregion	
		
	} // end class
} // end namespace
