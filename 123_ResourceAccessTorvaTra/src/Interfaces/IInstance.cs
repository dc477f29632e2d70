/*
 * Declares the operations an implementing class must supply for instances: insert, delete, lock or
 * unlock, state changes, duplication and lookups, with lookups returned as untyped DataSets whose
 * columns the interface does not fix.
 */
using System;

// BPMSuite Entities
using JALREVIK.BPMSuite.Services.BPService.Entities;
// DataSets
using System.Data;

namespace ResourceAccess.TorvaTra.Interfaces
{
    public interface IInstance
    {
        void USP_BPE_InsState_Insert(BpeInsState pBpeInsState);
        int InstanceDelOne(Int64 pInsId);
        /// <summary>
        /// The lock state, the locking user and the lock log arrive as an int, a string and a raw
        /// byte array; their encoding is left to the implementer.
        /// </summary>
        int InstanceLockUnLock(int pPngId, int pVersionId, int pSubProId, int pActId, int pInsId, int pISPALock, string pISPAUsrIdLock, byte[] pLockLog);
        DataSet InstanceSeriesGet(string pSQLFrom, Int64 pPngId, Int64 pVersionId);
        DataSet InstanceStateLogGetOne(Int64 pInsId);
        DataSet InstancePositionGetOne(Int64 pInsId,Int64 pISPAState);
        void InstanceISPAStateChange(Int64 pInsId, Int64 pISPAState);
        void InstanceISPAStateChangeByPosition(Int64 pInsId, Int64 pPngId, Int64 pVersionId, Int64 pProId, Int64 pActId, Int64 pISPAState);
        /// <summary>
        /// pInsStateLog is typed object, so any value compiles and the accepted shape depends on
        /// the implementer.
        /// </summary>
        void InstanceStateChange(Int64 pInsId, Int64 pInsState, object pInsStateLog);
        DataSet GetByInsId(Int64 plInsId);
        Int64 InstanceDuplicate(int pPngId, int pVersionId, int pSubProId, int pPngInsId, long pInsId);
    }
}
