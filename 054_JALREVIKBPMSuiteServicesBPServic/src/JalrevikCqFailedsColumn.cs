namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;
	using System.Data;

    /// <summary>
	/// Represents the columns of the '<c>JalrevikCqFaileds</c>' table.
	/// </summary>
	[Serializable()]
	public enum JalrevikCqFailedsColumn
	{
        /// <summary> Represents the column '<c>pcqTrxId</c>'. </summary>
		[EnumTextValue("pcqTrxId")]
		[ColumnEnum("pcqTrxId", typeof(System.Decimal), System.Data.DbType.Decimal, true, false, false)]
		PcqTrxId = 1,
        
        /// <summary> Represents the column '<c>pcqType</c>'. </summary>
		[EnumTextValue("pcqType")]
		[ColumnEnum("pcqType", typeof(System.String), System.Data.DbType.AnsiString, false, false, false, 3)]
		PcqType = 2,
        
        /// <summary> Represents the column '<c>pcqDefinition</c>'. </summary>
		[EnumTextValue("pcqDefinition")]
		[ColumnEnum("pcqDefinition", typeof(System.Byte[]), System.Data.DbType.Binary, false, false, false)]
		PcqDefinition = 3,
        
        /// <summary> Represents the column '<c>pcqDate</c>'. </summary>
		[EnumTextValue("pcqDate")]
		[ColumnEnum("pcqDate", typeof(System.DateTime), System.Data.DbType.DateTime, false, false, true)]
		PcqDate = 4,
	}
}
