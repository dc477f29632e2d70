namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprLogsActivity</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprLogsActivityColumn
	{
        /// <summary> Represents the column '<c>LogId</c>'. </summary>
		[EnumTextValue("LogId")]
		[ColumnEnum("LogId", typeof(System.Int32), System.Data.DbType.Int32, true, true, false)]
		LogId = 1,
        
        /// <summary> Represents the column '<c>UsrId</c>'. </summary>
		[EnumTextValue("UsrId")]
		[ColumnEnum("UsrId", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 25)]
		UsrId = 2,
        
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		PngId = 3,
        
        /// <summary> Represents the column '<c>ProId</c>'. </summary>
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		ProId = 4,
        
        /// <summary> Represents the column '<c>ActId</c>'. </summary>
		[EnumTextValue("ActId")]
		[ColumnEnum("ActId", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		ActId = 5,
        
        /// <summary> Represents the column '<c>SttId</c>'. </summary>
		[EnumTextValue("SttId")]
		[ColumnEnum("SttId", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		SttId = 6,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		VersionId = 7,
        
        /// <summary> Represents the column '<c>InsId</c>'. </summary>
		[EnumTextValue("InsId")]
		[ColumnEnum("InsId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		InsId = 8,
        
        /// <summary> Represents the column '<c>PngInsId</c>'. </summary>
		[EnumTextValue("PngInsId")]
		[ColumnEnum("PngInsId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		PngInsId = 9,
        
        /// <summary> Represents the column '<c>LogAction</c>'. </summary>
		[EnumTextValue("LogAction")]
		[ColumnEnum("LogAction", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		LogAction = 10,
        
        /// <summary> Represents the column '<c>LogDate</c>'. </summary>
		[EnumTextValue("LogDate")]
		[ColumnEnum("LogDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, false)]
		LogDate = 11,
        
        /// <summary> Represents the column '<c>AtrLogs</c>'. </summary>
		[EnumTextValue("AtrLogs")]
		[ColumnEnum("AtrLogs", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		AtrLogs = 12,
        
        /// <summary> Represents the column '<c>InsOrigin</c>'. </summary>
		[EnumTextValue("InsOrigin")]
		[ColumnEnum("InsOrigin", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		InsOrigin = 13,
        
        /// <summary> Represents the column '<c>InsIdParent</c>'. </summary>
		[EnumTextValue("InsIdParent")]
		[ColumnEnum("InsIdParent", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		InsIdParent = 14,
	}
}
