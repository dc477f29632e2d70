namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprInstSubProState</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprInstSubProStateColumn
	{
        /// <summary> Represents the column '<c>InsId</c>'. </summary>
		[EnumTextValue("InsId")]
		[ColumnEnum("InsId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		InsId = 1,
        
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngId = 2,
        
        /// <summary> Represents the column '<c>ProId</c>'. </summary>
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ProId = 3,
        
        /// <summary> Represents the column '<c>SttId</c>'. </summary>
		[EnumTextValue("SttId")]
		[ColumnEnum("SttId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		SttId = 4,
        
        /// <summary> Represents the column '<c>SttCondition</c>'. </summary>
		[EnumTextValue("SttCondition")]
		[ColumnEnum("SttCondition", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		SttCondition = 5,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 6,
        
        /// <summary> Represents the column '<c>SttToken</c>'. </summary>
		[EnumTextValue("SttToken")]
		[ColumnEnum("SttToken", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		SttToken = 7,
	}
}
