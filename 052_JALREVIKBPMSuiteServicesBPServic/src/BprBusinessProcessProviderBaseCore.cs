/*
 * Reads and writes BprBusinessProcess rows keyed by the pair PngId and VersionId. The key-based
 * Delete and Get overrides and the overloads without a transaction all lead to the abstract index
 * methods that a concrete provider implements. When no transaction is given, they pass null and
 * the full row range. Fill turns one page of a reader into entities, reusing tracked instances
 * when the repository's settings allow it. DeepSave falls back to the state-driven Save.
 */
#region Using directives
using System;
using System.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// The generated part of the BprBusinessProcess provider (missing from the first commit), in
	/// the shape of its neighbours: the index methods the SqlClient provider implements, their
	/// overloads, Fill, and the deep load/save.
	/// </summary>
	public abstract class BprBusinessProcessProviderBaseCore : EntityProviderBase<BprBusinessProcess, BprBusinessProcessKey>
	{
		#region Custom Methods
		public abstract bool Delete(TransactionManager transactionManager, System.Int32 pngId, System.Int32 versionId);
		public abstract BprBusinessProcess GetByPngIdVersionId(TransactionManager transactionManager, System.Int32 pngId, System.Int32 versionId, int start, int pageLength, out int count);
		public abstract TList<BprBusinessProcess> GetByPngIdVersionActive(TransactionManager transactionManager, System.Int32 pngId, System.Int32 versionActive, int start, int pageLength, out int count);
		#endregion

		#region Delete / Get
		/// <summary>
		/// Splits the composite key into its two parts, in the order PngId then VersionId that the
		/// abstract overload expects.
		/// </summary>
		public override bool Delete(TransactionManager transactionManager, BprBusinessProcessKey key)
		{
			return Delete(transactionManager, key.PngId, key.VersionId);
		}

		public override BprBusinessProcess Get(TransactionManager transactionManager, BprBusinessProcessKey key, int start, int pageLength)
		{
			int count;
			// The total row count reported by the index method is discarded; a caller that needs
			// it must call GetByPngIdVersionId directly.
			return GetByPngIdVersionId(transactionManager, key.PngId, key.VersionId, start, pageLength, out count);
		}

		public BprBusinessProcess GetByPngIdVersionId(System.Int32 pngId, System.Int32 versionId)
		{
			int count;
			// No transaction, start 0 and pageLength int.MaxValue, so every matching row is
			// considered.
			return GetByPngIdVersionId(null, pngId, versionId, 0, int.MaxValue, out count);
		}

		public TList<BprBusinessProcess> GetByPngIdVersionActive(System.Int32 pngId, System.Int32 versionActive)
		{
			int count;
			return GetByPngIdVersionActive(null, pngId, versionActive, 0, int.MaxValue, out count);
		}
		#endregion

		/// <summary> Reads rows start .. start+pageLength-1 of the reader into entities. </summary>
		public static TList<BprBusinessProcess> Fill(IDataReader reader, TList<BprBusinessProcess> rows, int start, int pageLength)
		{
			// Skips the first start rows; if the reader ends first, the list comes back unchanged.
			// With start 10 and pageLength 5, rows 10 to 14 (counted from zero) are read.
			for (int i = 0; i < start; i++)
			{
				if (!reader.Read())
					return rows;
			}
			for (int i = 0; i < pageLength; i++)
			{
				if (!reader.Read())
					break;
				string key = null;
				BprBusinessProcess c = null;
				// With the entity factory on, a key built from both primary key columns lets a
				// tracked instance be returned instead of a new one; otherwise key and
				// EntityTrackingKey stay null.
				if (DataRepository.Provider.UseEntityFactory)
				{
					key = EntityLocator.ConstructKeyFromPkItems(typeof(BprBusinessProcess), reader["PngId"], reader["VersionId"]);
					c = EntityManager.LocateOrCreate<BprBusinessProcess>(key, "BprBusinessProcess",
						DataRepository.Provider.EntityCreationalFactoryType, DataRepository.Provider.EnableEntityTracking);
				}
				else
				{
					c = new BprBusinessProcess();
				}
				// The row's values overwrite the instance when tracking is off or the instance is
				// Added. Under PreserveChanges only an Unchanged instance is refreshed, so local
				// edits survive; DiscardChanges also overwrites Changed ones. A tracked Deleted
				// instance is never refreshed, yet it is still added below.
				if (!DataRepository.Provider.EnableEntityTracking
					|| c.EntityState == EntityState.Added
					|| (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged)
					|| (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))
				{
					c.SuppressEntityEvents = true;
					c.PngId = (System.Int32)reader["PngId"];
					c.OriginalPngId = c.PngId;
					c.VersionId = (System.Int32)reader["VersionId"];
					c.OriginalVersionId = c.VersionId;
					c.PngDescription = (System.String)reader["PngDescription"];
					c.PngDefinition = (System.Byte[])reader["PngDefinition"];
					// PngAttributes, PngExtendedDescription, UploadDefinition and PngDate are the
					// only columns tested for NULL; the others are cast directly, and a NULL in
					// them makes the cast throw.
					c.PngAttributes = reader.IsDBNull(reader.GetOrdinal("PngAttributes")) ? null : (System.Byte[])reader["PngAttributes"];
					c.PngExtendedDescription = reader.IsDBNull(reader.GetOrdinal("PngExtendedDescription")) ? null : (System.Byte[])reader["PngExtendedDescription"];
					c.VersionActive = (System.Int32)reader["VersionActive"];
					c.UploadDefinition = reader.IsDBNull(reader.GetOrdinal("UploadDefinition")) ? null : (System.Byte[])reader["UploadDefinition"];
					c.PngDate = reader.IsDBNull(reader.GetOrdinal("PngDate")) ? null : (DateTime?)reader["PngDate"];
					c.EntityTrackingKey = key;
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				rows.Add(c);
			}
			return rows;
		}

		#region DeepLoad / DeepSave
		internal override void DeepLoad(TransactionManager transactionManager, BprBusinessProcess entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// The table has no relations to load.
		}

		internal override bool DeepSave(TransactionManager transactionManager, BprBusinessProcess entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// Returns false only for a null entity; an Unchanged one passes through Save untouched
			// but still yields true.
			if (entity == null)
				return false;
			Save(transactionManager, entity);
			return true;
		}
		#endregion
	}

	/// <summary>
	/// Binds the shared literal and parameterized filter builders to BprBusinessProcessColumn; by
	/// default they are case-sensitive and AND-joined.
	/// </summary>
	[CLSCompliant(true)]
	public class BprBusinessProcessFilterBuilder : SqlFilterBuilder<BprBusinessProcessColumn>
	{
		public BprBusinessProcessFilterBuilder() : base() { }
		public BprBusinessProcessFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		public BprBusinessProcessFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
	}

	[CLSCompliant(true)]
	public class BprBusinessProcessParameterBuilder : ParameterizedSqlFilterBuilder<BprBusinessProcessColumn>
	{
		public BprBusinessProcessParameterBuilder() : base() { }
		public BprBusinessProcessParameterBuilder(bool ignoreCase) : base(ignoreCase) { }
		public BprBusinessProcessParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
	}
}
