#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.ComponentModel;
using System.Text;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// This class is the Data Access Logic Component
	/// for the entity, like CodeSmith template do.  
	/// </summary>
	public abstract class BprSubProcessProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcessKey>
	{		
		#region Delete Methods

		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// 	There are no Delete methods with a many-to-many relationship.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcessKey key)
		{
			// The key's three parts are passed in the order PngId, ProId, VersionId, matching the
			// abstract overload.
			return Delete(transactionManager, key.PngId, key.ProId, key.VersionId);
		}
		
		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <remarks>
		/// 	There are no Delete methods with a many-to-many relationship.
		/// </remarks>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <returns>Returns true if operation is successful.</returns>
		public bool Delete(int pngId, int proId, int versionId)
		{
			// A null transaction manager lets the implementation run the delete outside any caller
			// transaction.
			return Delete(null, pngId, proId, versionId);
		}


		/// <summary>
		/// 	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="proId">. Primary Key.</param>
		/// <param name="versionId">. Primary Key.</param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation is successful.</returns>
		public abstract bool Delete(TransactionManager transactionManager, int pngId, int proId, int versionId);

		#endregion Delete Methods
		
		#region Get Methods
		
		/// <summary>
		/// Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">Primary Key.</param>
		/// <param name="start">Record number within the entity to seek to be first returned.</param>
		/// <param name="pageLength">Number of records of the entity to be returned.</param>
		/// <returns>Returns an instance of JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcessKey key, int start, int pageLength)
		{
			// Paging applies to the result of a primary-key lookup, so start 0 with any positive
			// pageLength returns the row.
			return GetByPngIdProIdVersionId(transactionManager, key.PngId, key.ProId, key.VersionId, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(int pngId, int proId, int versionId)
		{
			int count = -1;
			// With start 0 and pageLength int.MaxValue, the whole result is read. The count output
			// is thrown away.
			return GetByPngIdProIdVersionId(null,pngId, proId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(int pngId, int proId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(null, pngId, proId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(TransactionManager transactionManager, int pngId, int proId, int versionId)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(transactionManager, pngId, proId, versionId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(TransactionManager transactionManager, int pngId, int proId, int versionId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdProIdVersionId(transactionManager, pngId, proId, versionId, start, pageLength, out count);
		}
						
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(int pngId, int proId, int versionId, int start, int pageLength, out int count)
		{
			return GetByPngIdProIdVersionId(null, pngId, proId, versionId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key.
		/// </summary>
		/// <returns>Returns an instance of <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> class.</returns>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess GetByPngIdProIdVersionId(TransactionManager transactionManager, int pngId, int proId, int versionId, int start, int pageLength, out int count);
						
		#endregion Get Methods
	
		#region Helper Functions
		/// <summary>
		/// 	Fill a TList&lt;BprSubProcess&gt; From a SqlDataReader
		/// </summary>
		/// <param name="reader">A <see cref="IDataReader" /> instance which is not yet closed. <see cref="System.Data.IDataReader"/>.</param>
		/// <param name="rows">A TList&lt;BprSubProcess&gt; instance.</param>
		/// <param name="start">Start position.</param>
		/// <param name="pageLength">The size of the page to fill.</param>
		public static TList<BprSubProcess> Fill(IDataReader reader, TList<BprSubProcess> rows, int start, int pageLength)
		{			
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				if (!reader.Read())
					return rows;    // not enough rows, just return
			}//end for

			// At most pageLength rows are appended, and an exhausted reader ends the page early.
			// Rows go onto the caller's list, after anything already in it.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; // we are done
				
				string key = null;

				BprSubProcess c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name and the first three columns joined by
					// pipes, for example "BprSubProcess|4|17|2". A null column becomes 0. This
					// relies on the select list putting the key columns first, in the order PngId,
					// ProId, VersionId.
					key = new System.Text.StringBuilder("BprSubProcess")
					.Append("|").Append((reader.IsDBNull(0)) ? 0 : (System.Int32)reader[0])
					.Append("|").Append((reader.IsDBNull(1)) ? 0 : (System.Int32)reader[1])
					.Append("|").Append((reader.IsDBNull(2)) ? 0 : (System.Int32)reader[2])
					.ToString();
					// Under entity tracking, a row with the same three-part key resolves to the
					// same instance, so repeated loads share one object.
					c = EntityManager.LocateOrCreate<BprSubProcess>(
					key.ToString(), // EntityTrackingKey
					"BprSubProcess",  //Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?
				}
				else
				{
					c = new BprSubProcess();
				}
				
				// Rows are written into the entity only when tracking is off, the entity is newly
				// added, or the load policy allows it. PreserveChanges overwrites only Unchanged
				// entities, so local edits survive a reload. DiscardChanges overwrites Unchanged
				// and Changed ones. Any other state, such as a deleted entity, is added to the
				// list as it stands.
				if(!DataRepository.Provider.EnableEntityTracking || 
					c.EntityState == EntityState.Added ||
					(DataRepository.Provider.EnableEntityTracking &&
					  ((DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges &&  c.EntityState == EntityState.Unchanged)
					   ||
				          (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && 
		   	                      (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))
					)
				  )
				{
					// Entity events stay off while the columns are copied, so loading from the
					// reader does not raise per-property change notifications.
					c.SuppressEntityEvents = true;
					c.PngId = (System.Int32)reader["PngId"];
					// Each Original key value is set to match the loaded one, so a later key
					// change can still find the stored row by its old key.
					c.OriginalPngId = c.PngId;
					c.ProId = (System.Int32)reader["ProId"];
					c.OriginalProId = c.ProId;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					c.ProDescription = (System.String)reader["ProDescription"];
					// The casts fail on a DBNull value, so ProDescription and ProDefinition must
					// be non-null in the result.
					c.ProDefinition = (System.Byte[])reader["ProDefinition"];
					// The key stays null when the entity factory is off. That entity then carries
					// no tracking key.
					c.EntityTrackingKey = key;
					// AcceptChanges marks the freshly loaded values as the clean baseline. Without
					// it, the entity would look modified right after the load.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				
				// The entity is appended even when the load policy skipped the overwrite, so the
				// page always holds one entry per row read.
				rows.Add(c);				
			} // end for			
			return rows;
		}

		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">A <see cref="IDataReader" /> instance which is not yet closed. <see cref="System.Data.IDataReader"/>.</param>
		/// <param name="entity">A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> object.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess entity)
		{			
			// This reads exactly one row. An empty reader leaves the entity untouched and raises
			// no error.
			if (!reader.Read())
				return;

			entity.PngId = (System.Int32)reader["PngId"];
			entity.OriginalPngId = (System.Int32)reader["PngId"];
			entity.ProId = (System.Int32)reader["ProId"];
			entity.OriginalProId = (System.Int32)reader["ProId"];
			entity.VersionId = (System.Int32)reader["VersionId"];
			entity.OriginalVersionId = (System.Int32)reader["VersionId"];
			entity.ProDescription = (System.String)reader["ProDescription"];
			entity.ProDefinition = (System.Byte[])reader["ProDefinition"];
			// After a refresh, the entity counts as unchanged against the stored row.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet">A <see cref="DataSet"/> instance.</param>
		/// <param name="entity">A <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> object.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess entity)
		{
			// Only the first row of the first table is used. An empty table throws instead of
			// returning.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.PngId = (System.Int32)dataRow["PngId"];
			entity.OriginalPngId = (System.Int32)dataRow["PngId"];
			entity.ProId = (System.Int32)dataRow["ProId"];
			entity.OriginalProId = (System.Int32)dataRow["ProId"];
			entity.VersionId = (System.Int32)dataRow["VersionId"];
			entity.OriginalVersionId = (System.Int32)dataRow["VersionId"];
			entity.ProDescription = (System.String)dataRow["ProDescription"];
			entity.ProDefinition = (System.Byte[])dataRow["ProDefinition"];
			entity.AcceptChanges();
		}
		#endregion 
		
		#region DeepLoad Methods
		/// <summary>
		/// Deep Loads the <see cref="IDeepLoadable" /> object to the specified level.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> object to load.</param>
		/// <param name="deep">true to save the entire object graph to the specified <paramref name="deepLoadType"/>.</param>
		/// <param name="deepLoadType">Type of the deep load.</param>
		/// <param name="childTypes">Type of child objects to include in the operation.</param>
		/// <param name="innerList">A collection of all processed objects to prevent circular references.</param>
		/// <remarks>Use this method you want to deep load this entity.</remarks>
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is a no-op, so callers walking an object graph can pass through empty
			// references.
			if (entity == null)
			{
				return;
			}

			// Dictionary of key value pairs for dynamically invoking load methods
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();

			
			// No load handlers are registered for this entity, so the loop runs over an empty
			// dictionary.
			foreach (KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
		#endregion
		

		#region DeepSave Methods
		/// <summary>
		/// Deep Save the entire object graph of the JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess object with criteria based of the child 
		/// Type property array.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess"/> instance.</param>
		/// <param name="deepSaveType">Type of the deep save.</param>
		/// <param name="childTypes">Type of child objects to include in the operation.</param>
		/// <param name="innerList">A collection of all processed objects to prevent circular references.</param>
		/// <remarks>Use this method when you want to deep save this entity.</remarks>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BprSubProcess entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			if (entity == null)
			{
				// A null entity reports false without touching the data source.
				return false;
			}
		
			// A live entity is saved before its children are processed, so dependent rows can
			// refer to it.
			if(entity.IsDeleted == false)
			{
				Save(transactionManager, entity);
			}
	
			Dictionary<Delegate, object> deepSaveHandles = new Dictionary<Delegate, object>();

			foreach (KeyValuePair<Delegate, object> pair in deepSaveHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}

			// A deleted entity is saved after its children, so dependent rows go first and the
			// parent row is removed last.
			if(entity.IsDeleted == true)
			{
				Save(transactionManager, entity);
			}
				
			return true;
		}
		#endregion	
	} // end class

	#region BprSubProcessFilterBuilder

	/// <summary>
	/// Class to aid in the creation of a SqlFilter object used to filter the results returned.
	/// </summary>
	[CLSCompliant(true)]
	public class BprSubProcessFilterBuilder : SqlFilterBuilder<BprSubProcessColumn>
	{		
		#region Constructors
		/// <summary>
		///	Initializes a new instance of the <see cref="BprSubProcessFilterBuilder"/> class.
		/// </summary>
		public BprSubProcessFilterBuilder() : base() { }
		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcessFilterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">If set to <c>true</c>, the case-sensitivity of the filter is ignored</param>
		public BprSubProcessFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcessFilterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">If set to <c>true</c>, the case-sensitivity of the filter is ignored.</param>
		/// <param name="useAnd">If set to <c>true</c> the filter is combined by 'AND' otherwise the filter is combined by 'OR'.</param>
		public BprSubProcessFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
		#endregion
		
	} // end BprSubProcessFilterBuilder

	#endregion
	
	#region BprSubProcessParameterBuilder
	
	/// <summary>
	/// Class to aid in the creation of a SqlParameter filter used to filter the results returned. 
	/// </summary>
	[CLSCompliant(true)]
	public class BprSubProcessParameterBuilder : ParameterizedSqlFilterBuilder<BprSubProcessColumn>
	{			
		#region Constructors
		/// <summary>
		///	Initializes a new instance of the <see cref="BprSubProcessParameterBuilder"/> class.
		/// </summary>
		public BprSubProcessParameterBuilder() : base() {}
	
		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcessParameterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">If set to <c>true</c>, the case-sensitivity of the filter is ignored.</param>
		public BprSubProcessParameterBuilder(bool ignoreCase) : base(ignoreCase) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="BprSubProcessParameterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">If set to <c>true</c>, the case-sensitivity of the filter is ignored.</param>
		/// <param name="useAnd">If set to <c>true</c> the filter is combined by 'AND' otherwise the filter is combined by 'OR'.</param>
		public BprSubProcessParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }		
		#endregion
		
	} // end BprSubProcessParameterBuilder
	#endregion
} // end namespace
