namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprPackageRepository</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprPackageRepositoryColumn
	{
        /// <summary> Represents the column '<c>TrxId</c>'. </summary>
		[EnumTextValue("TrxId")]
		[ColumnEnum("TrxId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		TrxId = 1,
        
        /// <summary> Represents the column '<c>InstDefinition</c>'. </summary>
		[EnumTextValue("InstDefinition")]
		[ColumnEnum("InstDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		InstDefinition = 2,
        
        /// <summary> Represents the column '<c>TrxDate</c>'. </summary>
		[EnumTextValue("TrxDate")]
		[ColumnEnum("TrxDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, true)]
		TrxDate = 3,
	}
}
