using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprInstancesProviderBaseCore"/> implementation.
	/// It exposes methods to retrive, insert and deletes rows from the [dbo].[BPR_Instances] table.
	/// </summary>
	public abstract class BprInstancesProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesKey>
	{		
		#region Delete Methods

		///<summary>
		/// Deletes a row from the DataSource.
		///</summary>
		///<param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		///<param name="key">The unique identifier of the row to delete.</param>
		///<returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesKey key)
		{
			// The composite key is reduced to InsId, so Delete by key and Delete by id act on the
			// same row.
			return Delete(transactionManager, key.InsId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="insId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 insId)
		{
			// A null TransactionManager hands the transaction choice to the abstract overload.
			return Delete(null, insId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="pszConnectionString">Connection string that provides data access.</param>
		/// <returns>Returns true if operation suceeded.</returns>		
		public bool Delete(System.Int32 insId, string pszConnectionString)
		{
			return Delete((TransactionManager) null, insId, pszConnectionString);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 insId);

		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// Deletes based on the primary key(s).
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="pszConnectionString">Connection string that provides data access.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 insId, string pszConnectionString);

		#endregion Delete Methods

		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>
		/// Get rows using a key, if it exists go to memory instead to avoid a trip to the database.
		/// If the primary key is empty or null, the method returns all records.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstancesKey key, int start, int pageLength)
		{		
			// The key overload pages exactly like GetByInsId, so start and pageLength apply to a
			// primary-key lookup as well.
			return GetByInsId(transactionManager, key.InsId, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="insId">. Primary Key.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(System.Int32 insId)
		{
			int count = -1;
			// Start 0 and int.MaxValue read all rows. count is discarded, and -1 only satisfies
			// definite assignment.
			return GetByInsId(null,insId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(System.Int32 insId, int start, int pageLength)
		{
			int count = -1;
			return GetByInsId(null, insId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(TransactionManager transactionManager, System.Int32 insId)
		{
			int count = -1;
			return GetByInsId(transactionManager, insId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(TransactionManager transactionManager, System.Int32 insId, int start, int pageLength)
		{
			int count = -1;
			return GetByInsId(transactionManager, insId, start, pageLength, out count);
		}

		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks>
		/// Get rows using a key, if it exists go to memory instead to avoid a trip to the database.
		/// If the primary key is empty or null, the method returns all records.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(System.Int32 insId, int start, int pageLength, out int count)
		{
			return GetByInsId(null, insId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="insId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> class object.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances GetByInsId(TransactionManager transactionManager, System.Int32 insId, int start, int pageLength, out int count);
		
		#endregion Get By Index Functions
		
		#region GetByPngIdProIdVersionId

		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <remarks></remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 versionId)
		{
			int count = -1;
			// All three parts of the generation key must match. The overload without paging reads
			// every row from the first one.
			return GetByPngIdProIdVersionId(null,pngId, proId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks></remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(null, pngId, proId, versionId, start, pageLength, out count);
		}
		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <remarks></remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(transactionManager, pngId, proId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks></remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(transactionManager, pngId, proId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks></remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength, out int count)
		{
			return GetByPngIdProIdVersionId(null, pngId, proId, versionId, start, pageLength, out count);
		}
				
		/// <summary>
		/// 	Gets rows from the datasource based on the FK_BPR_Instances_BPR_Process_Generation_Instances key.
		///		FK_BPR_Instances_BPR_Process_Generation_Instances Description: 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="proId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="versionId"> A <see cref="System.Int32"/> instance.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		/// <remarks></remarks>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> GetByPngIdProIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 proId, System.Int32 versionId, int start, int pageLength, out int count);
		
		#endregion GetByPngIdProIdVersionId
		
		
		#region Custom Methods
		
		/// <summary>
		/// 	Duplica todos los registros de instancias y sus correlativos, dado una generación y sus instancias que se ejecutaron dentro de ella
		///		Solo devuelve el id de la instancia que se duplico 
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="plngPngId">. </param>
		/// <param name="plngVersionId">. </param>
		/// <param name="plngSubProId">. </param>
		/// <param name="plngPngInsId">. </param>
		/// <param name="plngInsId">. </param>
		/// <param name="plngInsIdDupl">. </param>
		/// <param name="pszConnectionString">. </param>
		/// <returns>int</returns>
		public abstract int InstanceDuplicate(TransactionManager transactionManager, int plngPngId, int plngVersionId, int plngSubProId, int plngPngInsId, int plngInsId, int plngInsIdDupl, string pszConnectionString);
		
		#endregion
		
		#region Helper Functions

		/// <summary>
		/// 	Fill a TList&lt;BprInstances&gt;
		/// </summary>
		/// <param name="rows">
		/// 	A <see cref="TList&lt;BprInstances&gt;"/> instance.
		/// </param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>
		/// Internal use only. Helper methods.
		/// </remarks>
		/// <returns>A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.TList&lt;BprInstances&gt;"/> instance.</returns>
		public static JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> Fill(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.TList<BprInstances> rows, int start, int pageLength)
		{
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				// Skipping rows one Read at a time means paging is done on the client, so every
				// row before start still crosses the wire. If the result ends before start, the
				// list comes back unchanged, with no rows added.
				if (!reader.Read())
					return rows; // not enough rows, just return
			}

			// A pageLength of 0 or less reads nothing. Callers pass int.MaxValue to mean every
			// remaining row.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; //  we are done
				string key = null;
	
				BprInstances c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
	            		// The tracking key is the type name plus the first column, for example
	            		// "BprInstances|42". This assumes InsId is column 0 of the query. A null
	            		// in that column gives the key "BprInstances|0".
	            		key = new System.Text.StringBuilder("BprInstances")
									.Append("|").Append((reader.IsDBNull(0) ? 0 : (System.Int32)reader[0]).ToString()).ToString();
					// With tracking on, a row whose key is already known returns the same
					// instance, so two reads of one InsId share one object.
					c = EntityManager.LocateOrCreate<BprInstances>(
					key.ToString(), // EntityTrackingKey
					"BprInstances",  //Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?						
				}
				else
				{
					// Without the factory, key stays null, so the entity is given a null
					// EntityTrackingKey below.
					c = new BprInstances();				
				}
				
				// A row overwrites the entity only if tracking is off, the entity is new, or the
				// load policy allows it. Under PreserveChanges only Unchanged entities are
				// refreshed, so local edits survive. Under DiscardChanges Changed entities are
				// overwritten too. Deleted entities are never overwritten but are still added to
				// the list.
				if (!DataRepository.Provider.EnableEntityTracking || 
					c.EntityState == EntityState.Added ||
					(DataRepository.Provider.EnableEntityTracking &&
					(DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && 
					c.EntityState == EntityState.Unchanged || 
					(DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && 
					(c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed))
					)))
				{
					// Events are suppressed while the columns are copied in, so listeners do not
					// see half-filled rows. AcceptChanges then marks the entity Unchanged before
					// events resume.
					c.SuppressEntityEvents = true;
					// These casts are unchecked. A DBNull in any of these first six columns throws
					// InvalidCastException, so the query must return them as not-null.
					c.InsId = (System.Int32)reader["InsId"];
					c.PngInsId = (System.Int32)reader["PngInsId"];
					c.PngId = (System.Int32)reader["PngId"];
					c.ProId = (System.Int32)reader["ProId"];
					c.VersionId = (System.Int32)reader["VersionId"];
					c.InsDate = (System.DateTime)reader["InsDate"];
					// Nullable columns are tested by ordinal before the cast, because casting
					// DBNull to byte[] or int? throws.
					c.InsOrigin = (reader.IsDBNull(reader.GetOrdinal("InsOrigin")))?null:(System.Byte[])reader["InsOrigin"];
					c.PngInsIdMonoInst = (reader.IsDBNull(reader.GetOrdinal("PngInsIdMonoInst")))?null:(System.Int32?)reader["PngInsIdMonoInst"];
					c.InsIdParent = (reader.IsDBNull(reader.GetOrdinal("InsIdParent")))?null:(System.Int32?)reader["InsIdParent"];
					c.InsState = (reader.IsDBNull(reader.GetOrdinal("InsState")))?null:(System.Int32?)reader["InsState"];
					c.InsStateLog = (reader.IsDBNull(reader.GetOrdinal("InsStateLog")))?null:(System.Byte[])reader["InsStateLog"];
					c.EntityTrackingKey = key;
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// The row is added even when the state check skipped the refresh, so the page
				// always holds one entry per row read.
				rows.Add(c);
			}
			return rows; 
		}

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">The <see cref="IDataReader"/> to read from.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances entity)
		{
			// Only the first row of the reader is used. An empty reader leaves the entity
			// untouched and does not call AcceptChanges.
			if (!reader.Read())
				return; 
				
			entity.InsId = (System.Int32)reader["InsId"];
			entity.PngInsId = (System.Int32)reader["PngInsId"];
			entity.PngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.InsDate = (System.DateTime)reader["InsDate"];
			entity.InsOrigin = (reader.IsDBNull(reader.GetOrdinal("InsOrigin")))?null:(System.Byte[])reader["InsOrigin"];
			entity.PngInsIdMonoInst = (reader.IsDBNull(reader.GetOrdinal("PngInsIdMonoInst")))?null:(System.Int32?)reader["PngInsIdMonoInst"];
			entity.InsIdParent = (reader.IsDBNull(reader.GetOrdinal("InsIdParent")))?null:(System.Int32?)reader["InsIdParent"];
			entity.InsState = (reader.IsDBNull(reader.GetOrdinal("InsState")))?null:(System.Int32?)reader["InsState"];
			entity.InsStateLog = (reader.IsDBNull(reader.GetOrdinal("InsStateLog")))?null:(System.Byte[])reader["InsStateLog"];
			// AcceptChanges marks the freshly read values as the saved state, so a later Save does
			// not treat them as edits.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet">The <see cref="DataSet"/> to read from.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances entity)
		{		
			// Only the first row of the first table is read. An empty DataSet throws
			// IndexOutOfRangeException here rather than returning.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.InsId = (System.Int32)dataRow["InsId"];
			entity.PngInsId = (System.Int32)dataRow["PngInsId"];
			entity.PngId = (System.Int32)dataRow["PngId"];
			entity.ProId = (System.Int32)dataRow["ProId"];
			entity.VersionId = (System.Int32)dataRow["VersionId"];
			entity.InsDate = (System.DateTime)dataRow["InsDate"];
			// Convert.IsDBNull is needed because DataRow returns DBNull.Value, not null, for a
			// null column.
			entity.InsOrigin = Convert.IsDBNull(dataRow["InsOrigin"]) ? null : (System.Byte[])dataRow["InsOrigin"];
			entity.PngInsIdMonoInst = Convert.IsDBNull(dataRow["PngInsIdMonoInst"]) ? null : (System.Int32?)dataRow["PngInsIdMonoInst"];
			entity.InsIdParent = Convert.IsDBNull(dataRow["InsIdParent"]) ? null : (System.Int32?)dataRow["InsIdParent"];
			entity.InsState = Convert.IsDBNull(dataRow["InsState"]) ? null : (System.Int32?)dataRow["InsState"];
			entity.InsStateLog = Convert.IsDBNull(dataRow["InsStateLog"]) ? null : (System.Byte[])dataRow["InsStateLog"];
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
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object to load.</param>
		/// <param name="deep">Boolean. True if we want all levels loaded, false otherwise.</param>
		/// <param name="deepLoadType">Includes all Or Exclude Collections(ML) from DeepLoad
		///  DeepLoad Type.
		/// </param>
		/// <param name="childTypes">Type Array of Child Types</param>
		/// <param name="innerList">A list of types that have been loaded.</param>		
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is a no-op, so callers can deep-load optional references without
			// checking them first.
			if (entity == null) 
			{
				return;
			}
			
			// Holds the DeepLoad delegates to fire
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();
			
			// Fire all DeepLoad items
			foreach (KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				// The dictionary is created empty just above, so this loop currently never runs.
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		#endregion
		
		#region DeepSave Methods
		
		/// <summary>
		/// Deep Save the entire object graph of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType"/>.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> instance.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances"/> object to save.</param>
		/// <returns>Returns true if operation suceeded.</returns	
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprInstances entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity returns false, not true, so callers can tell nothing was saved.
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
			// No handlers are registered in deepHandles, so nothing fires between the two Save
			// calls.
			foreach (KeyValuePair<Delegate, object> pair in deepHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
			
			// If this objects is being deleted, just delete it to satisfy parent/child constraints.
			if (entity.IsDeleted)
			{
				//This can be likely immplemented
				// Save Branch
				Save(transactionManager, entity);
			}
			
			// True is returned whenever the entity is not null. A failed Save surfaces as an
			// exception, not as false.
			return true;
		}
		#endregion	
	}
}
