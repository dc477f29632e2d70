namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprTrxIdSeed</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprTrxIdSeedColumn
	{
        /// <summary> Represents the column '<c>TrxId</c>'. </summary>
		[EnumTextValue("TrxId")]
		[ColumnEnum("TrxId", typeof(System.Int32), System.Data.DbType.Int32, true, true, false)]
		TrxId = 1,
        
        /// <summary> Represents the column '<c>TrxDate</c>'. </summary>
		[EnumTextValue("TrxDate")]
		[ColumnEnum("TrxDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, true)]
		TrxDate = 2,
        
        /// <summary> Represents the column '<c>UsrId</c>'. </summary>
		[EnumTextValue("UsrId")]
		[ColumnEnum("UsrId", typeof(System.String), System.Data.DbType.AnsiString, false, false, true, 25)]
		UsrId = 3,
	}
}
