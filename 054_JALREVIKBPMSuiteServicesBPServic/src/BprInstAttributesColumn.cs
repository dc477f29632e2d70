namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprInstAttributes</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprInstAttributesColumn
	{
        /// <summary> Represents the column '<c>PngInsId</c>'. </summary>
		[EnumTextValue("PngInsId")]
		[ColumnEnum("PngInsId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngInsId = 1,
        
        /// <summary> Represents the column '<c>AtrId</c>'. </summary>
		[EnumTextValue("AtrId")]
		[ColumnEnum("AtrId", typeof(System.String), System.Data.DbType.AnsiString, true, false, false, 30)]
		AtrId = 2,
        
        /// <summary> Represents the column '<c>AtrValue</c>'. </summary>
		[EnumTextValue("AtrValue")]
		[ColumnEnum("AtrValue", typeof(System.String), System.Data.DbType.AnsiString, true, false, false, 250)]
		AtrValue = 3,
        
        /// <summary> Represents the column '<c>AtrExtendedValue</c>'. </summary>
		[EnumTextValue("AtrExtendedValue")]
		[ColumnEnum("AtrExtendedValue", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		AtrExtendedValue = 4,
        
        /// <summary> Represents the column '<c>UsrId</c>'. </summary>
		[EnumTextValue("UsrId")]
		[ColumnEnum("UsrId", typeof(System.String), System.Data.DbType.AnsiString, false, false, true, 25)]
		UsrId = 5,
        
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		PngId = 6,
	}
}
