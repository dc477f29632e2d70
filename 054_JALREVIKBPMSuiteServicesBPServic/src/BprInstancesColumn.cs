namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;
	using Microsoft.Practices.EnterpriseLibrary.Caching;
	
    /// <summary>
	/// Represents the columns of the '<c>BprInstances</c>' table.
	/// </summary>
	[Serializable()]
	public enum BprInstancesColumn
	{
        /// <summary> Represents the column '<c>InsId</c>'. </summary>
		[EnumTextValue("InsId")]
		[ColumnEnum("InsId", typeof(System.Int32), System.Data.DbType.Int32, true, true, false)]
		InsId = 1,
        
        /// <summary> Represents the column '<c>PngInsId</c>'. </summary>
		[EnumTextValue("PngInsId")]
		[ColumnEnum("PngInsId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		PngInsId = 2,
        
        /// <summary> Represents the column '<c>PngId</c>'. </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		PngId = 3,
        
        /// <summary> Represents the column '<c>ProId</c>'. </summary>
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		ProId = 4,
        
        /// <summary> Represents the column '<c>VersionId</c>'. </summary>
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, false, false, false)]
		VersionId = 5,
        
        /// <summary> Represents the column '<c>InsDate</c>'. </summary>
		[EnumTextValue("InsDate")]
		[ColumnEnum("InsDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, false)]
		InsDate = 6,
        
        /// <summary> Represents the column '<c>InsOrigin</c>'. </summary>
		[EnumTextValue("InsOrigin")]
		[ColumnEnum("InsOrigin", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		InsOrigin = 7,
        
        /// <summary> Represents the column '<c>PngInsIdMonoInst</c>'. </summary>
		[EnumTextValue("PngInsIdMonoInst")]
		[ColumnEnum("PngInsIdMonoInst", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		PngInsIdMonoInst = 8,
        
        /// <summary> Represents the column '<c>InsIdParent</c>'. </summary>
		[EnumTextValue("InsIdParent")]
		[ColumnEnum("InsIdParent", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		InsIdParent = 9,
        
        /// <summary> Represents the column '<c>InsState</c>'. </summary>
		[EnumTextValue("InsState")]
		[ColumnEnum("InsState", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		InsState = 10,
        
        /// <summary> Represents the column '<c>InsStateLog</c>'. </summary>
		[EnumTextValue("InsStateLog")]
		[ColumnEnum("InsStateLog", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, true)]
		InsStateLog = 11,
	}
}
