/*
 * Writes one BprInstSubProState row to SQL Server, either inserting it or updating it by its
 * six-part key. Both methods build a SqlDatabase from the class's connection string, get a command
 * from StoredProcedureProvider and add one Int32 parameter per column. The command runs in the
 * caller's TransactionManager when one is given, otherwise directly against the database. Each
 * method raises OnDataRequesting before executing and OnDataRequested afterwards, with the same
 * command and entity. Afterwards each copies the six key columns into the entity's Original fields
 * and calls AcceptChanges, so a later Update sends these as its @Original parameters.
 */
using System;
using System.Data;
using System.Data.Common;

using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using DataAccessLayer = JALREVIK.BPMSuite.Services.BPService;
using SqlClientEntityLayer = JALREVIK.BPMSuite.Services.BPService.Entities;
namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	public abstract partial class SqlBprInstSubProStateProviderBase : BprInstSubProStateProviderBase
	{
	
		#region Insert Methods

		/// <summary>	
		/// Inserts a <see cref="BprInstSubProState"/> object.
		/// </summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="BprInstSubProState"/> object to insert.</param>
		/// <returns>Returns true if operation is successful otherwise false.</returns>		
		public override bool Insert(TransactionManager transactionManager, BprInstSubProState entity)
		{
			// A new SqlDatabase is built from _connectionString on every call, and the
			// _useStoredProcedure flag is handed to GetCommandWrapper along with the procedure
			// name.
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Insert", _useStoredProcedure);			
				// Parameter names must match those expected by dbo.USP_BprInstSubProState_Insert;
				// SttToken is sent but is not one of the values copied to Original fields below.
				database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId);
			database.AddInParameter(commandWrapper, "@SttCondition", DbType.Int32, entity.SttCondition);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@SttToken", DbType.Int32, entity.SttToken);
			
			int results = 0;
			
			// Raised before execution, so handlers see the fully parameterised command.
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Insert", entity));
			
			// With a transaction manager the command joins its transaction; otherwise it runs on
			// its own against database.
			if (transactionManager != null)
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			else
				results = Utility.ExecuteNonQuery(database, commandWrapper);
			
			
			// Update the Original values in the DataSource.
			entity.OriginalInsId = entity.InsId;
			// These copies and AcceptChanges run whatever the affected-row count was, including 0.
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalSttId = entity.SttId;
			entity.OriginalSttCondition = entity.SttCondition;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Insert", entity));
				
			// The affected-row count becomes the result: 1 gives true, 0 gives false, and any
			// other nonzero count also gives true.
			return Convert.ToBoolean(results);
		}		
		#endregion
		
		
		#region Update Methods

		///<summary>
		/// Updates a single row in the DataSource using a <see cref="TransactionManager"/> object.
		///</summary>
		/// <param name="transactionManager">A <see cref="TransactionManager"/> object.</param>
		/// <param name="entity"><see cref="BprInstSubProState"/> object to update.</param>
		/// <returns>True if operation is successful else false.</returns>
		public override bool Update(TransactionManager transactionManager, BprInstSubProState entity)
		{
			Database database = new SqlDatabase(_connectionString);
			DbCommand commandWrapper = StoredProcedureProvider.GetCommandWrapper(database, "dbo.USP_BprInstSubProState_Update", _useStoredProcedure);
			// Each key column is sent twice, current value and Original value, so the procedure
			// receives both the new values and the key last saved by Insert or Update; SttToken
			// has no Original counterpart.
			database.AddInParameter(commandWrapper, "@InsId", DbType.Int32, entity.InsId);
			database.AddInParameter(commandWrapper, "@OriginalInsId", DbType.Int32, entity.OriginalInsId);
			database.AddInParameter(commandWrapper, "@PngId", DbType.Int32, entity.PngId);
			database.AddInParameter(commandWrapper, "@OriginalPngId", DbType.Int32, entity.OriginalPngId);
			database.AddInParameter(commandWrapper, "@ProId", DbType.Int32, entity.ProId);
			database.AddInParameter(commandWrapper, "@OriginalProId", DbType.Int32, entity.OriginalProId);
			database.AddInParameter(commandWrapper, "@SttId", DbType.Int32, entity.SttId);
			database.AddInParameter(commandWrapper, "@OriginalSttId", DbType.Int32, entity.OriginalSttId);
			database.AddInParameter(commandWrapper, "@SttCondition", DbType.Int32, entity.SttCondition);
			database.AddInParameter(commandWrapper, "@OriginalSttCondition", DbType.Int32, entity.OriginalSttCondition);
			database.AddInParameter(commandWrapper, "@VersionId", DbType.Int32, entity.VersionId);
			database.AddInParameter(commandWrapper, "@OriginalVersionId", DbType.Int32, entity.OriginalVersionId);
			database.AddInParameter(commandWrapper, "@SttToken", DbType.Int32, entity.SttToken);
			
			int results = 0;
			
			OnDataRequesting(new CommandEventArgs(commandWrapper, "Update", entity));
			
			if (transactionManager != null)
				results = Utility.ExecuteNonQuery(transactionManager, commandWrapper);
			else 
				results = Utility.ExecuteNonQuery(database, commandWrapper);
				
			// Tracking is stopped only when the repository's entity tracking is on, using the
			// entity's own tracking key, and before the Original fields are refreshed.
			if (DataRepository.Provider.EnableEntityTracking)
			{
				EntityManager.StopTracking(entity.EntityTrackingKey);
			}
			
			// Update the Original values in the DataSource.
			entity.OriginalInsId = entity.InsId;
			// Refreshing the Original fields makes the next Update send the values just saved as
			// its @Original parameters.
			entity.OriginalPngId = entity.PngId;
			entity.OriginalProId = entity.ProId;
			entity.OriginalSttId = entity.SttId;
			entity.OriginalSttCondition = entity.SttCondition;
			entity.OriginalVersionId = entity.VersionId;
			entity.AcceptChanges();
			
			OnDataRequested(new CommandEventArgs(commandWrapper, "Update", entity));
			
			// Same result rule as Insert: any nonzero count is true.
			return Convert.ToBoolean(results);
		}
		#endregion
		
        
        #region DeepSave Methods
		#endregion
	}
}
