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
	/// This class is the base class for any <see cref="BpeInsStateProviderBase"/> implementation.
	/// It exposes predefined query and save methods based on the table structure, including cascading methods.
	/// 
	/// In practice, base classes are usually defined for each database table and are inherited by 
	/// corresponding classes that may extend the functionality of the base. 
	/// </summary>	
	public abstract class BpeInsStateProviderBaseCore : EntityProviderBase<JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateKey>
	{		
		#region Custom Methods
		/// <summary>
		/// 	Delete a row in the BPE_INS_STATE table.
		/// </summary>
		/// <param name="bisGuid"></param>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.String bisGuid);
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>Based on primary key(s)</remarks>
		public abstract JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(TransactionManager transactionManager, System.String bisGuid, int start, int pageLength, out int count);
		
		#endregion
		
		#region Delete Methods
		/// <summary>
		/// 	Delete a row in the BPE_INS_STATE table.
		/// </summary>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <param name="_key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateKey _key)
		{
			// The composite key is reduced to its BisGuid part because that single column is the
			// whole primary key of BPE_INS_STATE.
			return Delete(transactionManager, _key.BisGuid);
		}
		
		/// <summary>
		/// 	Delete a row in the BPE_INS_STATE table.
		/// </summary>
		/// <remarks>Deletes based on primary key(s).</remarks>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.String bisGuid)
		{
			// A null transaction manager is passed, so the delete runs outside any caller
			// transaction.
			return Delete(null, bisGuid);
		}
		
		#endregion "Delete Methods"
		
		#region Get By Foreign Key Functions
		
		#endregion "Get By Foreign Key Functions"
		
		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <param name="_key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <remarks>GetByPrimaryKey based on PrimaryKey.</remarks>
		public override JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState Get(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsStateKey _key, int start, int pageLength)
		{
			// The four-argument overload is used, so the total row count is discarded.
			return GetByBisGuid(transactionManager, _key.BisGuid, start, pageLength);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		///<remarks>
		/// Return Type: <see cref="BpeInsState"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(System.String bisGuid)
		{
			// The variable only receives the out count and is ignored; start 0 with int.MaxValue
			// rows reads every row the query returns.
			int count = -1;
			return GetByBisGuid(null, bisGuid, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="BpeInsState"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(System.String bisGuid, int start, int pageLength)
		{
			// Receives the out count, which this overload throws away.
			int count = -1;
			return GetByBisGuid(null, bisGuid, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="bisGuid">.</param>
		///<remarks>
		/// Return Type: <see cref="BpeInsState"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(TransactionManager transactionManager, System.String bisGuid)
		{
			// Same full-range read as the parameterless form, but inside the given transaction.
			int count = -1;
			return GetByBisGuid(transactionManager, bisGuid, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="bisGuid">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		///<remarks>
		/// Return Type: <see cref="BpeInsState"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(TransactionManager transactionManager, System.String bisGuid, int start, int pageLength)
		{
			// The out count is discarded here.
			int count = -1;
			return GetByBisGuid(transactionManager, bisGuid, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the primary key values.
		///  Fill a <see cref="TList&lt;BpeInsState&gt;"/>
		///  class.
		/// </summary>
		/// <remarks>
		/// Based on primary key(s)
		///</remarks>
		/// <param name="bisGuid">.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">out parameter to get total records for query</param>
		///<remarks>
		/// Return Type: <see cref="BpeInsState"/>
		///</remarks>
		public JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState GetByBisGuid(System.String bisGuid, int start, int pageLength, out int count)
		{
			// Only the transaction is defaulted to null; the caller still gets the total count.
			return GetByBisGuid(null, bisGuid, start, pageLength, out count);
		}
		
		#endregion "Get By Index Functions"
	
		/// <summary>
		/// Fills the list with the entities read from the data reader.
		/// </summary>
		/// <param name="reader">The Sql data reader to read data values from.</param>
		/// <param name="rows">The list of records to fill.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		public static TList<BpeInsState> Fill(IDataReader reader, TList<BpeInsState> rows, int start, int pageLength)
		{
			
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				// Rows before start are consumed and thrown away; a start past the end returns the
				// list unchanged rather than failing.
				if (!reader.Read())
				{
					// Rows already in the list are kept, since the list is filled in place and
					// returned.
					return rows; // not enough rows, just return
				}
			}
			// At most pageLength rows are added; a pageLength of zero or less adds nothing after
			// the skip.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break; // we are done
				// The key stays null when the entity factory is off, and that null is later
				// written to EntityTrackingKey.
				string key = null;
				
				JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState c = null;
				// With the factory on, an entity already tracked under the same key is reused
				// instead of a new object being built.
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name plus the first column, for example
					// "BpeInsState|abc" for a bis_guid of abc; a null first column gives
					// "BpeInsState|", so every such row maps to one shared key.
					key = new System.Text.StringBuilder("BpeInsState")
					.Append("|").Append((reader.IsDBNull(0))?string.Empty:(System.String)reader[0]).ToString();
					c = EntityManager.LocateOrCreate<BpeInsState>(
					key.ToString(), // EntityTrackingKey
					"BpeInsState",  //Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking); // Track this entity?
				}
				else
				{
					// A fresh object is never tracked, so it is always populated by the block
					// below.
					c = new JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState();
				} // if
				
				// A tracked entity with local edits is overwritten only when the load policy
				// allows it; otherwise it is added to the list as it stands, keeping the pending
				// changes.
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

					// The cast throws if bis_guid is DBNull, so the column is treated as required.
					c.BisGuid = (System.String)reader["bis_guid"];
					// The original key is set to the loaded key so a later update can locate the
					// row even if BisGuid is edited.
					c.OriginalBisGuid = c.BisGuid;
					// bis_insId is the only nullable column here; DBNull becomes a null Int32.
					c.BisInsId = (reader.IsDBNull(reader.GetOrdinal("bis_insId")))?null:(System.Int32?)reader["bis_insId"];
					// A DBNull in bis_state makes this cast throw.
					c.BisState = (System.Boolean)reader["bis_state"];
					c.EntityTrackingKey = key;
					// Marks the freshly loaded values as unchanged, so they are not seen as
					// pending edits.
					c.AcceptChanges();
					// restore EntityBase events
					c.SuppressEntityEvents = false;
				}
				// The entity is added whether or not it was refreshed, so reused tracked entities
				// appear in the page too.
				rows.Add(c);
			} // for
			// The same list instance that was passed in is returned.
			return rows;
		} //Fill
		
		/// <summary>
		/// Refreshes the <see cref="BpeInsState"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader"><see cref="IDataReader"/> to read the row from.</param>
		/// <param name="entity">BpeInsState object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity)
		{
			// When the reader has no row the entity is left untouched and no error is raised.
			if (!reader.Read())
			return;

			// Unlike Fill, no tracking key is set and entity events are not suppressed here.
			entity.BisGuid = (System.String)reader["bis_guid"];
			entity.OriginalBisGuid = (System.String)reader["bis_guid"];
			entity.BisInsId = (reader.IsDBNull(reader.GetOrdinal("bis_insId")))?null:(System.Int32?)reader["bis_insId"];
			entity.BisState = (System.Boolean)reader["bis_state"];
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="BpeInsState"/> object from the <see cref="DataSet"/>.
		/// </summary>
		/// <param name="dataSet"><see cref="DataSet"/> instance to read from.</param>
		/// <param name="entity">BpeInsState object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity)
		{
			// Only the first row of the first table is read; an empty data set throws here.
			DataRow row = dataSet.Tables[0].Rows[0];
			
			entity.BisGuid = (System.String)row["bis_guid"];
			entity.OriginalBisGuid = (System.String)row["bis_guid"];
			// A DataRow holds DBNull rather than null, so it is tested before the nullable cast.
			entity.BisInsId = Convert.IsDBNull(row["bis_insId"]) ? (System.Int32?)null : (System.Int32?)row["bis_insId"];
			entity.BisState = (System.Boolean)row["bis_state"];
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
		internal override void DeepLoad(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is ignored rather than rejected.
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
			// The handler dictionary is created empty just above, so this loop runs no handlers.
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
		/// Deep Save the entire object graph of the BpeInsState object with criteria based of the child 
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
		/// <param name="entity"><see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState"/> instance.</param>
		/// <param name="deepSaveType">Type of deepsave <see cref="DeepSaveType"/></param>
		/// <param name="childTypes">Type <see cref="System.Array"/> containing a list of child types that should be loaded.  If none supplied, all child types will be saved.</param>
		/// <param name="innerList">A collection of all child types that have previously been saved.</param>
		internal override bool DeepSave(TransactionManager transactionManager, JALREVIK.BPMSuite.Services.BPService.Entities.BpeInsState entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity reports false; every other path reports true.
			if (entity == null)
				return false;
			#region Save Source
			// Entities not marked deleted are saved before the parent hierarchy step.
			if (!(entity.IsDeleted))
			{
				Save(transactionManager, entity);
			}
			#endregion
			
			#region Parent Hierarchy
			// Process all parent hierarchies
			Dictionary<System.Delegate, object> deep = new Dictionary<Delegate, object>();
			
			// The dictionary is empty, so no hierarchy delegates run.
			foreach(KeyValuePair<System.Delegate, object> kvp in deep)
			{
				// Call the delegate to commit the hierarchy.
				kvp.Key.DynamicInvoke((object[])kvp.Value);
			}
			#endregion
								
			#region Save Source
			// A deleted entity is saved after the hierarchy step, the reverse of inserts and
			// updates.
			if (entity.IsDeleted)
			{
				Save(transactionManager, entity);
			}
			#endregion
			
			#region Post Save
			
			#endregion
			
			// True is returned without checking the outcome of Save.
			return true;
		}
		#endregion
	
		#endregion	
		
	} // end class
	
	#region BpeInsStateFilterBuilder

	/// <summary>
	/// Represents a sql filter builder object used to create a Sql statement query for the BpeInsStateColumn class.
	/// </summary>
	[CLSCompliant(true)]
	public class BpeInsStateFilterBuilder : SqlFilterBuilder<BpeInsStateColumn>
	{
		#region Constructors
	
		/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateFilterBuilder"/> class.
		/// </summary>
		public BpeInsStateFilterBuilder() : base() { }
	
								/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateFilterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
		public BpeInsStateFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateFilterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
		/// <param name="useAnd">if set to <c>true</c> then use AND in the where clause; otherwise use OR</param>
		public BpeInsStateFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
		#endregion
	} // end class
		
	#endregion BpeInsStateFilterBuilder
	
	#region BpeInsStateParameterBuilder
	
	/// <summary>
	/// Represents a sql parameter builder object used to create an ADO.NET Parameterized query the BpeInsStateColumn class.
	/// </summary>
	[CLSCompliant(true)]
	public class BpeInsStateParameterBuilder : ParameterizedSqlFilterBuilder<BpeInsStateColumn>
	{	
		#region Constructors
	
				/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateParameterBuilder"/> class.
		/// </summary>
		public BpeInsStateParameterBuilder() : base() { }
	
								/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateParameterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">if set to <c>true</c> then ignore the case during the filter.</param>
		public BpeInsStateParameterBuilder(bool ignoreCase) : base(ignoreCase) { }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="BpeInsStateParameterBuilder"/> class.
		/// </summary>
		/// <param name="ignoreCase">if set to <c>true</c> then ignore the case during the filter.</param>
		/// <param name="useAnd">if set to <c>true</c> then a logical AND will be used in the Sql query; otherwise use a logical OR.</param>
		public BpeInsStateParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { } 
		#endregion
	} // end class
	
	#endregion BpeInsStateParameterBuilder
} // end namespace
