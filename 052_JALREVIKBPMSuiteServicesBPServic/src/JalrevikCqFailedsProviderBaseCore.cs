/*
 * Reads and writes JalrevikCqFaileds rows, keyed by the single decimal pcqTrxId. Key-based Delete
 * and Get forward to the abstract index methods a concrete provider implements. Fill maps one page
 * of a reader into entities under the repository's tracking and load-policy settings. DeepSave
 * reduces to the state-driven Save, since nothing is deep-loaded.
 */
#region Using directives
using System;
using System.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{
	/// <summary>
	/// The generated part of the JalrevikCqFaileds provider (missing from the first commit), in
	/// the shape of its neighbours.
	/// </summary>
	public abstract class JalrevikCqFailedsProviderBaseCore : EntityProviderBase<JalrevikCqFaileds, JalrevikCqFailedsKey>
	{
		#region Custom Methods
		public abstract bool Delete(TransactionManager transactionManager, System.Decimal pcqTrxId);
		public abstract JalrevikCqFaileds GetByPcqTrxId(TransactionManager transactionManager, System.Decimal pcqTrxId, int start, int pageLength, out int count);
		#endregion

		public override bool Delete(TransactionManager transactionManager, JalrevikCqFailedsKey key)
		{
			return Delete(transactionManager, key.PcqTrxId);
		}

		public override JalrevikCqFaileds Get(TransactionManager transactionManager, JalrevikCqFailedsKey key, int start, int pageLength)
		{
			int count;
			// The row count from the index method is dropped.
			return GetByPcqTrxId(transactionManager, key.PcqTrxId, start, pageLength, out count);
		}

		/// <summary> Reads rows start .. start+pageLength-1 of the reader into entities. </summary>
		public static TList<JalrevikCqFaileds> Fill(IDataReader reader, TList<JalrevikCqFaileds> rows, int start, int pageLength)
		{
			// Skips start rows and returns the list as is if the reader runs out. The next loop
			// then adds at most pageLength rows, so start 0 with pageLength int.MaxValue takes
			// every remaining row.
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
				JalrevikCqFaileds c = null;
				if (DataRepository.Provider.UseEntityFactory)
				{
					// The tracking key comes from pcqTrxId alone; the reader columns are read by
					// lowercase names, unlike the entity properties.
					key = EntityLocator.ConstructKeyFromPkItems(typeof(JalrevikCqFaileds), reader["pcqTrxId"]);
					c = EntityManager.LocateOrCreate<JalrevikCqFaileds>(key, "JalrevikCqFaileds",
						DataRepository.Provider.EntityCreationalFactoryType, DataRepository.Provider.EnableEntityTracking);
				}
				else
				{
					c = new JalrevikCqFaileds();
				}
				// The same refresh rule as in the BprBusinessProcess provider applies. Tracked
				// entities with local changes keep them under PreserveChanges, and a tracked
				// Deleted entity is never refreshed but is still returned.
				if (!DataRepository.Provider.EnableEntityTracking
					|| c.EntityState == EntityState.Added
					|| (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.PreserveChanges && c.EntityState == EntityState.Unchanged)
					|| (DataRepository.Provider.CurrentLoadPolicy == LoadPolicy.DiscardChanges && (c.EntityState == EntityState.Unchanged || c.EntityState == EntityState.Changed)))
				{
					c.SuppressEntityEvents = true;
					c.PcqTrxId = (System.Decimal)reader["pcqTrxId"];
					c.OriginalPcqTrxId = c.PcqTrxId;
					c.PcqType = (System.String)reader["pcqType"];
					c.PcqDefinition = (System.Byte[])reader["pcqDefinition"];
					// pcqDate is the only column tested for NULL; pcqType and pcqDefinition are
					// cast directly and must hold values, or the cast throws.
					c.PcqDate = reader.IsDBNull(reader.GetOrdinal("pcqDate")) ? null : (DateTime?)reader["pcqDate"];
					c.EntityTrackingKey = key;
					c.AcceptChanges();
					c.SuppressEntityEvents = false;
				}
				rows.Add(c);
			}
			return rows;
		}

		internal override void DeepLoad(TransactionManager transactionManager, JalrevikCqFaileds entity, bool deep, DeepLoadType deepLoadType, System.Type[] childTypes, DeepSession innerList)
		{
			// The table has no relations to load.
		}

		internal override bool DeepSave(TransactionManager transactionManager, JalrevikCqFaileds entity, DeepSaveType deepSaveType, System.Type[] childTypes, DeepSession innerList)
		{
			// Returns false only for a null entity; an Unchanged one is left untouched by Save but
			// still reports true.
			if (entity == null)
				return false;
			Save(transactionManager, entity);
			return true;
		}
	}

	/// <summary>
	/// The filter builders only bind the shared builders to JalrevikCqFailedsColumn; by default
	/// they are case-sensitive and join terms with AND.
	/// </summary>
	[CLSCompliant(true)]
	public class JalrevikCqFailedsFilterBuilder : SqlFilterBuilder<JalrevikCqFailedsColumn>
	{
		public JalrevikCqFailedsFilterBuilder() : base() { }
		public JalrevikCqFailedsFilterBuilder(bool ignoreCase) : base(ignoreCase) { }
		public JalrevikCqFailedsFilterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
	}

	[CLSCompliant(true)]
	public class JalrevikCqFailedsParameterBuilder : ParameterizedSqlFilterBuilder<JalrevikCqFailedsColumn>
	{
		public JalrevikCqFailedsParameterBuilder() : base() { }
		public JalrevikCqFailedsParameterBuilder(bool ignoreCase) : base(ignoreCase) { }
		public JalrevikCqFailedsParameterBuilder(bool ignoreCase, bool useAnd) : base(ignoreCase, useAnd) { }
	}
}
