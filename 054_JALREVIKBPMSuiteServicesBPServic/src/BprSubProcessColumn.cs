namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprSubProcess</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprSubProcessColumn
	{
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngId = 1,
        
        /// <summary> Represents the column '<c>ProId</c>'. </summary>
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ProId = 2,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 3,
        
        /// <summary> Represents the column '<c>ProDescription</c>'. </summary>
		[EnumTextValue("ProDescription")]
		[ColumnEnum("ProDescription", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 250)]
		ProDescription = 4,
        
        /// <summary> Represents the column '<c>ProDefinition</c>'. </summary>
		[EnumTextValue("ProDefinition")]
		[ColumnEnum("ProDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, false)]
		ProDefinition = 5,
	}
}
