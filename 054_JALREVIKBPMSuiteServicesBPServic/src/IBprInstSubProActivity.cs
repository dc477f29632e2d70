namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprInstSubProActivity</c>' table.
	/// </summary>
    public interface IBprInstSubProActivity
	{
        /// <summary> Gets or sets the value for the '<c>InsId</c>' field. </summary>
        int InsId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>InsId</c>' field. </summary>
        int OriginalInsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>PngId</c>' field. </summary>
        int OriginalPngId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProId</c>' field. </summary>
        int ProId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>ProId</c>' field. </summary>
        int OriginalProId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ActId</c>' field. </summary>
        int ActId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>ActId</c>' field. </summary>
        int OriginalActId {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>VersionId</c>' field. </summary>
        int OriginalVersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ISPAState</c>' field. </summary>
        int IspaState {get;set;}

        /// <summary> Gets or sets the value for the '<c>UsrId</c>' field. </summary>
        string UsrId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ISPADate</c>' field. </summary>
        DateTime IspaDate {get;set;}

        /// <summary> Gets or sets the value for the '<c>ISPALock</c>' field. </summary>
        int IspaLock {get;set;}

        /// <summary> Gets or sets the value for the '<c>ISPAUsrIdLock</c>' field. </summary>
        string IspaUsrIdLock {get;set;}

        /// <summary> Gets or sets the value for the '<c>ISPADue</c>' field. </summary>
        Nullable<int> IspaDue {get;set;}

        /// <summary> Gets or sets the value for the '<c>LockLog</c>' field. </summary>
        byte[] LockLog {get;set;}

        /// <summary> Gets or sets the value for the '<c>DueLog</c>' field. </summary>
        byte[] DueLog {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprInstSubProActivity"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprInstSubProActivity"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
