namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprState</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprStateColumn
	{
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngId = 1,
        
        /// <summary> Represents the column '<c>ProId</c>'. </summary>
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ProId = 2,
        
        /// <summary> Represents the column '<c>SttId</c>'. </summary>
		[EnumTextValue("SttId")]
		[ColumnEnum("SttId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		SttId = 3,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 4,
        
        /// <summary> Represents the column '<c>SttDescription</c>'. </summary>
		[EnumTextValue("SttDescription")]
		[ColumnEnum("SttDescription", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 40)]
		SttDescription = 5,
        
        /// <summary> Represents the column '<c>SttDefinition</c>'. </summary>
		[EnumTextValue("SttDefinition")]
		[ColumnEnum("SttDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, false)]
		SttDefinition = 6,
        
        /// <summary> Represents the column '<c>NetId</c>'. </summary>
		[EnumTextValue("NetId")]
		[ColumnEnum("NetId", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		NetId = 7,
	}
}
