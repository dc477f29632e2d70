namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprInstSubProActivity</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprInstSubProActivityColumn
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
        
        /// <summary> Represents the column '<c>ActId</c>'. </summary>
		[EnumTextValue("ActId")]
		[ColumnEnum("ActId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ActId = 4,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 5,
        
        /// <summary> Represents the column '<c>ISPAState</c>'. </summary>
		[EnumTextValue("ISPAState")]
		[ColumnEnum("ISPAState", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		IspaState = 6,
        
        /// <summary> Represents the column '<c>UsrId</c>'. </summary>
		[EnumTextValue("UsrId")]
		[ColumnEnum("UsrId", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 25)]
		UsrId = 7,
        
        /// <summary> Represents the column '<c>ISPADate</c>'. </summary>
		[EnumTextValue("ISPADate")]
		[ColumnEnum("ISPADate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, false)]
		IspaDate = 8,
        
        /// <summary> Represents the column '<c>ISPALock</c>'. </summary>
		[EnumTextValue("ISPALock")]
		[ColumnEnum("ISPALock", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		IspaLock = 9,
        
        /// <summary> Represents the column '<c>ISPAUsrIdLock</c>'. </summary>
		[EnumTextValue("ISPAUsrIdLock")]
		[ColumnEnum("ISPAUsrIdLock", typeof(System.String), System.Data.DbType.AnsiString, false, false, true, 15)]
		IspaUsrIdLock = 10,
        
        /// <summary> Represents the column '<c>ISPADue</c>'. </summary>
		[EnumTextValue("ISPADue")]
		[ColumnEnum("ISPADue", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		IspaDue = 11,
        
        /// <summary> Represents the column '<c>LockLog</c>'. </summary>
		[EnumTextValue("LockLog")]
		[ColumnEnum("LockLog", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		LockLog = 12,
        
        /// <summary> Represents the column '<c>DueLog</c>'. </summary>
		[EnumTextValue("DueLog")]
		[ColumnEnum("DueLog", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		DueLog = 13,
	}
}
