/*
 * Declares column enums for two tables, each member tagged with its text name and with column
 * metadata: name, CLR type, DbType, three boolean flags and, for string columns, a length. An
 * event handler delegate follows each enum.
 */
using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Values start at 1, so an uninitialized variable of this type, which holds 0, matches no
	/// column.
	/// </summary>
	[Serializable] 
	public enum BpeInsStateColumn
	{
		/// <summary>
		/// Only this member and ActDescription pass a trailing number after the flags; both are
		/// AnsiString columns, here 36 and there 250.
		/// </summary>
		[EnumTextValue("bis_guid")]
		[ColumnEnum("bis_guid", typeof(System.String), System.Data.DbType.AnsiString, true, false, false, 36)]
		BisGuid = 1, 
		
		[EnumTextValue("bis_insId")]
		[ColumnEnum("bis_insId", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		BisInsId = 2, 
		
		[EnumTextValue("bis_state")]
		[ColumnEnum("bis_state", typeof(System.Boolean), System.Data.DbType.Boolean, false, false, false)]
		BisState = 3
	}
	
	/// <summary>
	/// Follows the standard sender-plus-args event pattern, with BpeInsStateEventArgs as the
	/// payload.
	/// </summary>
	public delegate void BpeInsStateEventHandler(object sender, BpeInsStateEventArgs e);

	[Serializable] 
	public enum BprActivityColumn
	{
		/// <summary>
		/// The first four members share the flag set true, false, false, unlike the rest of this
		/// enum.
		/// </summary>
		[EnumTextValue("PngId")]
		[ColumnEnum("PngId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		PngId = 1, 
		
		[EnumTextValue("ProId")]
		[ColumnEnum("ProId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ProId = 2, 
		
		[EnumTextValue("ActId")]
		[ColumnEnum("ActId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		ActId = 3, 
		
		[EnumTextValue("VersionId")]
		[ColumnEnum("VersionId", typeof(System.Int32), System.Data.DbType.Int32, true, false, false)]
		VersionId = 4, 
		
		[EnumTextValue("ActDescription")]
		[ColumnEnum("ActDescription", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 250)]
		ActDescription = 5, 
		
		/// <summary>
		/// Byte array column mapped to DbType.Binary, with no length argument.
		/// </summary>
		[EnumTextValue("ActDefinition")]
		[ColumnEnum("ActDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, false)]
		ActDefinition = 6, 
		
		[EnumTextValue("NetId")]
		[ColumnEnum("NetId", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		NetId = 7, 
		
		[EnumTextValue("EndType")]
		[ColumnEnum("EndType", typeof(System.Int32), System.Data.DbType.Int32, false, false, true)]
		EndType = 8
	}
	
	public delegate void BprActivityEventHandler(object sender, BprActivityEventArgs e);

}
