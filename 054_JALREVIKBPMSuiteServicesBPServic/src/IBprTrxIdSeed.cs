namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprTrxIdSeed</c>' table.
	/// </summary>
    public interface IBprTrxIdSeed
	{
        /// <summary> Gets or sets the value for the '<c>TrxId</c>' field. </summary>
        int TrxId {get;set;}

        /// <summary> Gets or sets the value for the '<c>TrxDate</c>' field. </summary>
        Nullable<DateTime> TrxDate {get;set;}

        /// <summary> Gets or sets the value for the '<c>UsrId</c>' field. </summary>
        string UsrId {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprTrxIdSeed"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprTrxIdSeed"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
