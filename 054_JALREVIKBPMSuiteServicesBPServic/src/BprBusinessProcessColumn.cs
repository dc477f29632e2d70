namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprBusinessProcess</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprBusinessProcessColumn
	{
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngId = 1,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 2,
        
        /// <summary> Represents the column '<c>PngDescription</c>'. </summary>
		[EnumTextValue("PngDescription")]
		[ColumnEnum("PngDescription", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 250)]
		PngDescription = 3,
        
        /// <summary> Represents the column '<c>PngDefinition</c>'. </summary>
		[EnumTextValue("PngDefinition")]
		[ColumnEnum("PngDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, false)]
		PngDefinition = 4,
        
        /// <summary> Represents the column '<c>PngAttributes</c>'. </summary>
		[EnumTextValue("PngAttributes")]
		[ColumnEnum("PngAttributes", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		PngAttributes = 5,
        
        /// <summary> Represents the column '<c>PngExtendedDescription</c>'. </summary>
		[EnumTextValue("PngExtendedDescription")]
		[ColumnEnum("PngExtendedDescription", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		PngExtendedDescription = 6,
        
        /// <summary> Represents the column '<c>VersionActive</c>'. </summary>
		[EnumTextValue("VersionActive")]
		[ColumnEnum("VersionActive", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		VersionActive = 7,
        
        /// <summary> Represents the column '<c>UploadDefinition</c>'. </summary>
		[EnumTextValue("UploadDefinition")]
		[ColumnEnum("UploadDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		UploadDefinition = 8,
        
        /// <summary> Represents the column '<c>PngDate</c>'. </summary>
		[EnumTextValue("PngDate")]
		[ColumnEnum("PngDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, true)]
		PngDate = 9,
	}
}
