namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>JalrevikCqFaileds</c>' table.
	/// </summary>
    public interface IJalrevikCqFaileds
	{
        /// <summary> Gets or sets the value for the '<c>pcqTrxId</c>' field. </summary>
        decimal PcqTrxId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>pcqTrxId</c>' field. </summary>
        decimal OriginalPcqTrxId {get;set;}

        /// <summary> Gets or sets the value for the '<c>pcqType</c>' field. </summary>
        string PcqType {get;set;}

        /// <summary> Gets or sets the value for the '<c>pcqDefinition</c>' field. </summary>
        byte[] PcqDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>pcqDate</c>' field. </summary>
        Nullable<DateTime> PcqDate {get;set;}

        /// <summary>
        /// Creates a new <see cref="IJalrevikCqFaileds"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IJalrevikCqFaileds"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
