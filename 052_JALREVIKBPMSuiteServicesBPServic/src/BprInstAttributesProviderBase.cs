using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using JALREVIK.BPMSuite.Services.BPService.Entities;


namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// This class is the base class for any <see cref="BprInstAttributesProviderBaseCore"/> implementation.
	/// It exposes methods to access all 
	/// the methods and all combinations of custom methods.
	///</summary>
	public abstract class BprInstAttributesProviderBaseCore : EntityProviderBase<BprInstAttributes, BprInstAttributesKey>
	{		
        #region Delete - Methods

        /// <summary>
		///	Deletes a row from the DataSource.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 pngInsId, System.String atrId, System.String atrValue);
		
		#endregion Delete - Methods

		#region Get By Index Functions
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public abstract BprInstAttributes GetByPngInsIdAtrIdAtrValue(TransactionManager transactionManager, System.Int32 pngInsId, System.String atrId, System.String atrValue, int start, int pageLength, out int count);

		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public abstract TList<BprInstAttributes> GetByPngIdPngInsId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 pngInsId, int start, int pageLength, out int count);

		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public abstract TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(TransactionManager transactionManager, System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId, int start, int pageLength, out int count);

		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public abstract TList<BprInstAttributes> GetByPngInsId(TransactionManager transactionManager, System.Int32 pngInsId, int start, int pageLength, out int count);

		
		/// <summary>
		/// 	Gets the quantity of instances holding the specified attribute.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns the quantity of instances.</returns>
		public abstract int GetQttyInInstancesByAttribute(TransactionManager transactionManager, System.Int32 pngInsId, System.String atrId, System.String atrValue);
		
		#endregion
		
			#region Helper Functions
	
		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <param name="key">The unique identifier of the row to delete.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public override bool Delete(TransactionManager transactionManager, BprInstAttributesKey key)
		{
			// Splits the composite key into its three parts.
			return Delete(transactionManager, key.PngInsId, key.AtrId, key.AtrValue);		
		}
		/// <summary>
		/// Deletes a row from the DataSource.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns true if operation suceeded.</returns>
		public bool Delete(System.Int32 pngInsId, System.String atrId, System.String atrValue)
		{
			// A null transaction manager is passed, so the delete runs without a caller-supplied
			// transaction.
			return Delete(null, pngInsId, atrId, atrValue);
		}

		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="key">The unique identifier of the row to retrieve.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of Entity class.</returns>
		public override BprInstAttributes Get(TransactionManager transactionManager, BprInstAttributesKey key, int start, int pageLength)
		{		
			// The page bounds are passed through and the row count is discarded.
			return GetByPngInsIdAtrIdAtrValue(transactionManager, key.PngInsId, key.AtrId, key.AtrValue, start, pageLength);
		}

		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public BprInstAttributes GetByPngInsIdAtrIdAtrValue(System.Int32 pngInsId, System.String atrId, System.String atrValue)
		{
			// Initial value only satisfies definite assignment; the callee overwrites it.
			int count = -1;
			// Start 0 with int.MaxValue reads every matching row; count is discarded.
			return GetByPngInsIdAtrIdAtrValue(null,pngInsId, atrId, atrValue, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public BprInstAttributes GetByPngInsIdAtrIdAtrValue(System.Int32 pngInsId, System.String atrId, System.String atrValue, int start, int pageLength)
		{
			int count = -1;
			return GetByPngInsIdAtrIdAtrValue(null, pngInsId, atrId, atrValue, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public BprInstAttributes GetByPngInsIdAtrIdAtrValue(TransactionManager transactionManager, System.Int32 pngInsId, System.String atrId, System.String atrValue)
		{
			int count = -1;
			return GetByPngInsIdAtrIdAtrValue(transactionManager, pngInsId, atrId, atrValue, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public BprInstAttributes GetByPngInsIdAtrIdAtrValue(TransactionManager transactionManager, System.Int32 pngInsId, System.String atrId, System.String atrValue, int start, int pageLength)
		{
			int count = -1;
			return GetByPngInsIdAtrIdAtrValue(transactionManager, pngInsId, atrId, atrValue, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets a row from the DataSource based on its primary key.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns an instance of <see cref="BprInstAttributes"/> class.</returns>
		public BprInstAttributes GetByPngInsIdAtrIdAtrValue(System.Int32 pngInsId, System.String atrId, System.String atrValue, int start, int pageLength, out int count)
		{
			return GetByPngInsIdAtrIdAtrValue(null, pngInsId, atrId, atrValue, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngIdPngInsId(System.Int32 pngId, System.Int32 pngInsId)
		{
			int count = -1;
			// Start 0 with int.MaxValue returns every row for this pngId and pngInsId.
			return GetByPngIdPngInsId(null, pngId, pngInsId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngIdPngInsId(System.Int32 pngId, System.Int32 pngInsId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdPngInsId(null, pngId, pngInsId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngIdPngInsId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 pngInsId)
		{
			int count = -1;
			return GetByPngIdPngInsId(transactionManager, pngId, pngInsId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngIdPngInsId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 pngInsId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngIdPngInsId(transactionManager, pngId, pngInsId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngId">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngIdPngInsId(System.Int32 pngId, System.Int32 pngInsId, int start, int pageLength, out int count)
		{
			return GetByPngIdPngInsId(null, pngId, pngInsId, start, pageLength, out count);
		}

		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId)
		{
			int count = -1;
			// Start 0 with int.MaxValue returns every matching row with no transaction manager.
			return GetByAtrIdAtrValuePngInsIdUsrId(null, atrId, atrValue, pngInsId, usrId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId, int start, int pageLength)
		{
			int count = -1;
			return GetByAtrIdAtrValuePngInsIdUsrId(null, atrId, atrValue, pngInsId, usrId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(TransactionManager transactionManager, System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId)
		{
			int count = -1;
			return GetByAtrIdAtrValuePngInsIdUsrId(transactionManager, atrId, atrValue, pngInsId, usrId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(TransactionManager transactionManager, System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId, int start, int pageLength)
		{
			int count = -1;
			return GetByAtrIdAtrValuePngInsIdUsrId(transactionManager, atrId, atrValue, pngInsId, usrId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="atrId">. Primary Key.</param>
		/// <param name="atrValue">. Primary Key.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="usrId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByAtrIdAtrValuePngInsIdUsrId(System.String atrId, System.String atrValue, System.Int32 pngInsId, System.String usrId, int start, int pageLength, out int count)
		{
			return GetByAtrIdAtrValuePngInsIdUsrId(null, atrId, atrValue, pngInsId, usrId, start, pageLength, out count);
		}

		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngInsId(System.Int32 pngInsId)
		{
			int count = -1;
			// Start 0 with int.MaxValue returns all attributes of the instance.
			return GetByPngInsId(null, pngInsId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngInsId(System.Int32 pngInsId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngInsId(null, pngInsId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngInsId(TransactionManager transactionManager, System.Int32 pngInsId)
		{
			int count = -1;
			return GetByPngInsId(transactionManager, pngInsId, 0, int.MaxValue, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngInsId(TransactionManager transactionManager, System.Int32 pngInsId, int start, int pageLength)
		{
			int count = -1;
			return GetByPngInsId(transactionManager, pngInsId, start, pageLength, out count);
		}
		
		/// <summary>
		/// 	Gets rows from the datasource based on the index specified.
		/// </summary>
		/// <param name="pngInsId">. Primary Key.</param>
		/// <param name="start">Row number at which to start reading.</param>
		/// <param name="pageLength">Number of rows to return.</param>
		/// <param name="count">Number of rows excluding the TOP clause or AbsoluteMaximum.</param>
		/// <returns>Returns a typed collection of <see cref="BprInstAttributes"/> class.</returns>
		public TList<BprInstAttributes> GetByPngInsId(System.Int32 pngInsId, int start, int pageLength, out int count)
		{
			return GetByPngInsId(null, pngInsId, start, pageLength, out count);
		}
		
		#endregion
		
		#region Fill Helper Method
		
		/// <summary>
		/// Fills a <see cref="TList{BprInstAttributes}"/> from a <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">The datasource from which to retrieve the data.</param>
		/// <param name="rows">The collection to fill.</param>
		/// <param name="start">The row to start from.</param>
		/// <param name="pageLength">Number of rows max to read.</param>
		/// <remarks>
		/// This function is intended to allow controlled usage of paged data.
		/// For example, retrieving records from 40 to 50 from a select that would typically return 1000s of rows.
		/// In this case you would pass in start = 40, pageLength = 10.
		/// Paging retrieval is always preferable to using a SqlDataAdapter.Fill(System.Data.DataTable) which has been
		/// known to in some cases cause System.Data.OutOfMemoryException . For instance when a large volume of rows is returned
		/// Using this, method could prevent the exceptions from occuring.
		/// </remarks>
		public static new TList<BprInstAttributes> Fill(IDataReader reader, TList<BprInstAttributes> rows, int start, int pageLength)
		{
			// advance to the starting row
			for (int i = 0; i < start; i++)
			{
				// Rows before start are read and discarded on the client, so paging cost grows
				// with start; if the reader runs out first, rows comes back unchanged.
				if (!reader.Read())
				{
					return rows; // not enough rows, just return
				}
			}
			// At most pageLength rows are added; with start 40 and pageLength 10, rows 41 to 50 of
			// the result are read.
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
				{
					// A short last page is not an error; rows simply holds fewer than pageLength
					// new items.
					break; // we are done
				}
				// Stays null unless the entity factory path builds it.
				string key = null;
				
				BprInstAttributes c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key is the type name plus the three primary key columns read by
					// ordinal 0, 1 and 2, so the select must return PngInsId, AtrId and AtrValue
					// first and in that order. A NULL int becomes 0 and a NULL string becomes
					// empty, so a row with pngInsId 7, atrId "A" and atrValue "X" yields
					// "BprInstAttributes|7|A|X".
					key = new System.Text.StringBuilder("BprInstAttributes")
					.Append("|").Append((reader.IsDBNull(0) ? 0 : (System.Int32)reader[0]).ToString())
					.Append("|").Append((reader.IsDBNull(1) ? string.Empty : (System.String)reader[1]).ToString())
					.Append("|").Append((reader.IsDBNull(2) ? string.Empty : (System.String)reader[2]).ToString()).ToString();
					// The same key returns the same tracked instance, so two reads of one row
					// share one object; the flag passed last decides whether a newly created
					// entity is registered for later lookups.
					c = EntityManager.LocateOrCreate<BprInstAttributes>(
					key.ToString(), // EntityTrackingKey
					"BprInstAttributes",	// Creational Type
					DataRepository.Provider.EntityCreationalFactoryType, // Factory used to create entity
					DataRepository.Provider.EnableEntityTracking // Track this entity?
					);
				}
				else
				{
					c = new BprInstAttributes();
				}
				
				// The row's values are copied into the entity only when tracking is off, the
				// entity is new, or the load policy permits overwriting it. Because && binds
				// tighter than ||, the DiscardChanges branch is evaluated without the
				// EnableEntityTracking check; regrouping the parentheses changes which tracked
				// entities get overwritten. An entity that fails the test is still added to rows
				// with its in-memory values intact.
				if (!DataRepository.Provider.EnableEntityTracking ||
				    c.EntityState == EntityState.Added ||
				    (DataRepository.Provider.EnableEntityTracking 
				     && (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges
				         && c.EntityState == EntityState.Unchanged)
				     || (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges
				         && (c.EntityState == EntityState.Unchanged
				             || c.EntityState == EntityState.Changed)))
				   )
				{
					// Events are suppressed while the fields are assigned so that loading from the
					// database does not look like user edits; they are turned back on after
					// AcceptChanges.
					c.SuppressEntityEvents = true;
					c.PngInsId = (System.Int32)reader["PngInsId"];
					// Each Original* value mirrors the key just read, so later updates and deletes
					// target the row as it was loaded even if the key properties are edited
					// afterwards.
					c.OriginalPngInsId = c.PngInsId;
					c.AtrId = (System.String)reader["AtrId"];
					c.OriginalAtrId = c.AtrId;
					c.AtrValue = (System.String)reader["AtrValue"];
					c.OriginalAtrValue = c.AtrValue;
					// Only AtrExtendedValue and UsrId are read as nullable; a NULL in any other
					// column makes its cast throw.
					c.AtrExtendedValue = (reader.IsDBNull(reader.GetOrdinal("AtrExtendedValue")))?null:(System.Byte[])reader["AtrExtendedValue"];
					c.UsrId = (reader.IsDBNull(reader.GetOrdinal("UsrId")))?null:(System.String)reader["UsrId"];
					c.PngId = (System.Int32)reader["PngId"];
					// The key is null when the entity factory is off, so entities built with new
					// carry no tracking key.
					c.EntityTrackingKey = key;
					// AcceptChanges marks the freshly loaded values as the unchanged baseline.
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				// The entity is added whether or not its fields were refreshed, so rows always
				// gets one item per row read.
				rows.Add(c);
			}
			
			return rows;
		}
		
		/// <summary>
		/// Refreshes the <see cref="BprInstAttributes"/> object from the <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="reader">The <see cref="IDataReader"/> to load from.</param>
		/// <param name="entity">The <see cref="BprInstAttributes"/> object to refresh.</param>
		public static void RefreshEntity(IDataReader reader, BprInstAttributes entity)
		{
			// Only the first row is read; with no rows the entity is left as it was.
			if (!reader.Read())
				return;
			
			entity.PngInsId = (System.Int32)reader["PngInsId"];
			// The original key values are read again from the reader rather than copied, so they
			// match the row just as the current values do.
			entity.OriginalPngInsId = (System.Int32)reader["PngInsId"];
			entity.AtrId = (System.String)reader["AtrId"];
			entity.OriginalAtrId = (System.String)reader["AtrId"];
			entity.AtrValue = (System.String)reader["AtrValue"];
			entity.OriginalAtrValue = (System.String)reader["AtrValue"];
			entity.AtrExtendedValue = (reader.IsDBNull(reader.GetOrdinal("AtrExtendedValue")))?null:(System.Byte[])reader["AtrExtendedValue"];
			entity.UsrId = (reader.IsDBNull(reader.GetOrdinal("UsrId")))?null:(System.String)reader["UsrId"];
			entity.PngId = (System.Int32)reader["PngId"];
			// Marks the refreshed values as the unchanged baseline.
			entity.AcceptChanges();
		}
		
		/// <summary>
		/// Refreshes the <see cref="BprInstAttributes"/> object.
		/// </summary>
		/// <param name="dataSet">The <see cref="System.Data.DataSet"/> to load from.</param>
		/// <param name="entity">The <see cref="BprInstAttributes"/> object to refresh.</param>
		public static void RefreshEntity(DataSet dataSet, BprInstAttributes entity)
		{
			// Only the first row of the first table is used; an empty table makes this indexer
			// throw.
			DataRow dataRow = dataSet.Tables[0].Rows[0];
			
			entity.PngInsId = (System.Int32)dataRow["PngInsId"];
			entity.OriginalPngInsId = (System.Int32)dataRow["PngInsId"];
			entity.AtrId = (System.String)dataRow["AtrId"];
			entity.OriginalAtrId = (System.String)dataRow["AtrId"];
			entity.AtrValue = (System.String)dataRow["AtrValue"];
			entity.OriginalAtrValue = (System.String)dataRow["AtrValue"];
			// DataRow holds NULL as DBNull, so Convert.IsDBNull is used in place of the reader's
			// IsDBNull.
			entity.AtrExtendedValue = Convert.IsDBNull(dataRow["AtrExtendedValue"]) ? null : (System.Byte[])dataRow["AtrExtendedValue"];
			entity.UsrId = Convert.IsDBNull(dataRow["UsrId"]) ? null : (System.String)dataRow["UsrId"];
			entity.PngId = (System.Int32)dataRow["PngId"];
			entity.AcceptChanges();
		}
		#endregion
		
		#region DeepLoad Methods
		
		/// <summary>
		/// Deep Loads the <see cref="IEntity"/> object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepLoadType"/>.
		/// </summary>
		/// <remarks>
		///  Use this method to load the 1st level of each property collections, this function 
		///  will recursively traverse through the entire object graph and load all nested child 
		///  property collections to the level specified by the <paramref name="deep"/>.
		/// </remarks>
		/// <param name="transactionManager">The <see cref="TransactionManager"/> object</param>
		/// <param name="entity">The <see cref="BprInstAttributes"/> object to load.</param>
		/// <param name="deep">Boolean flag to indicate whether to deep load the properties for all child levels.</param>
		/// <param name="deepLoadType">The <see cref="DeepLoadType"/> method to use.</param>
		/// <param name="childTypes">Default is <see cref="System.Type"/> array of null.</param>
		/// <param name="innerList">A collection of child types for easy access.</param>
		internal override void DeepLoad(TransactionManager transactionManager, BprInstAttributes entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity is silently skipped.
			if (entity == null)
			{
				return;
			}
			
			// No child loaders are registered here, so the loop that follows runs zero times.
			Dictionary<string, KeyValuePair<Delegate, object>> deepHandles = new Dictionary<string, KeyValuePair<Delegate, object>>();
			
			// fire all deep load items
			foreach (KeyValuePair<Delegate, object> pair in deepHandles.Values)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}
		}
	
		#endregion
		
		#region Deep Save

		/// <summary>
		/// Deep Save the entire object graph of the BprInstAttributes object with criteria based of the child 
		/// property collections only N Levels Deep based on the <see cref="DeepSaveType"/>.
		/// </summary>
		/// <remarks>
		/// This method will automatically save to the database all child, grandchild, and all nested collection
		/// properties from this object going down as many levels as specified by the deep parameter. Using the Deep Save 
		/// method and sub methods provides you with the dynamic ability to explicitly turn on/off certain object graph 
		/// properties to be deep saved. The <paramref name="childTypes"/> array parameter provides you with a way to specify 
		/// which properties to deep save during runtime without being explicit. The <see cref="DeepSaveType.Excludes"/> type is 
		/// useful when you just want to save the entire object gram except for 1 or 2 child property collections which you can 
		/// simple pass into the <paramref name="childTypes"/> array parameter.
		/// 
		/// Exmaple 1:
		///		this.DeepSave(transactionManager, 2, DeepSaveType.Includes, typeof(TList&lt;Order&gt;), typeof(Product));
		/// 
		/// The code above will deep save the Order and Product collection property of a Customer object. If there are other collection
		/// properties such as "HomeAddress" they will not be deep saved because we did not specify them.
		/// 
		/// Example 2:
		///		this.DeepSave(transactionManager, 2, DeepSaveType.Excludes, typeof(Product));
		/// 
		/// The code above will deep save all collection properties other than Product of a Customer object. If there are other collection
		/// properties such as "HomeAddress" they will also be deep saved because we did not specify them to be excluded.
		/// </remarks>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity">The <see cref="BprInstAttributes"/> instance to save.</param>
		/// <param name="deepSaveType">The <see cref="DeepSaveType"/> method to use.</param>
		/// <param name="childTypes">A <see cref="System.Type"/> Array of Types of Child classes that is to be deep saved.</param>
		/// <param name="innerList">A collection of child types for easy access.</param>
		internal override bool DeepSave(TransactionManager transactionManager, BprInstAttributes entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// A null entity returns false without touching the database.
			if (entity == null)
			{
				return false;
			}
			
			// Save the object
			if (!entity.IsDeleted)
			{
				// A live entity is saved before its children so any row they depend on exists
				// first.
				this.Save(transactionManager, entity);
			}

			// No child savers are registered here, so the loop that follows runs zero times.
			Dictionary<Delegate, object> deepHandles = new Dictionary<Delegate, object>();
			
			// fire all deep save items
			foreach (KeyValuePair<Delegate, object> pair in deepHandles)
			{
				pair.Key.DynamicInvoke((object[])pair.Value);
			}

			// A deleted entity is saved only after the children run, so dependent rows are handled
			// before the parent row is removed.
			if (entity.IsDeleted)
			{
				// it is deleted so we call Save after deep loading the property
				this.Save(transactionManager, entity);
			}
			// we are done
			return true;
		}

		#endregion	
	} // end class
	
	#region BprInstAttributesFilterBuilder
	
	/// <summary>
	/// Class derived from <see cref="SqlFilterBuilder{BprInstAttributesColumn}"/>
	/// that allows you to create a bunch of filters with friendly syntax.
	/// </summary>
	[System.CLSCompliant(true)]	
	public class BprInstAttributesFilterBuilder : SqlFilterBuilder<BprInstAttributesColumn>
	{		
		#region Constructors
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesFilterBuilder class.
		/// </summary>
		public BprInstAttributesFilterBuilder() : base() { }
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesFilterBuilder class.
		/// </summary>
		public BprInstAttributesFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesFilterBuilder class.
		/// </summary>
		public BprInstAttributesFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
		
		#endregion Constructors
	
	} // end class
	
	#endregion BprInstAttributesFilterBuilder

	#region BprInstAttributesParameterBuilder
	
	/// <summary>
	/// Class derived from <see cref="ParameterizedSqlFilterBuilder{BprInstAttributesColumn}"/>
	/// that allows you to create a bunch of parameterized filters with friendly syntax.
	/// </summary>
	[System.CLSCompliant(true)]	
	public class BprInstAttributesParameterBuilder : ParameterizedSqlFilterBuilder<BprInstAttributesColumn>
	{
		#region Constructors
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesParameterBuilder class.
		/// </summary>
		public BprInstAttributesParameterBuilder() : base() { }
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesParameterBuilder class.
		/// </summary>
		public BprInstAttributesParameterBuilder(bool ignoreCase) : base(ignoreCase) { }
		
		/// <summary>
		///  Initializes a new instance of the BprInstAttributesParameterBuilder class.
		/// </summary>
		public BprInstAttributesParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
		
		#endregion Constructors

	} // end class
	
	#endregion BprInstAttributesParameterBuilder	
} // end namespace
