namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprPackageRepository</c>' table.
	/// </summary>
    public interface IBprPackageRepository
	{
        /// <summary> Gets or sets the value for the '<c>TrxId</c>' field. </summary>
        int TrxId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>TrxId</c>' field. </summary>
        int OriginalTrxId {get;set;}

        /// <summary> Gets or sets the value for the '<c>InstDefinition</c>' field. </summary>
        byte[] InstDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>TrxDate</c>' field. </summary>
        Nullable<DateTime> TrxDate {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprPackageRepository"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprPackageRepository"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
