namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprLogsActivity</c>' table.
	/// </summary>
    public interface IBprLogsActivity
	{
        /// <summary> Gets or sets the value for the '<c>LogId</c>' field. </summary>
        int LogId {get;set;}

        /// <summary> Gets or sets the value for the '<c>UsrId</c>' field. </summary>
        string UsrId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProId</c>' field. </summary>
        int ProId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ActId</c>' field. </summary>
        Nullable<int> ActId {get;set;}

        /// <summary> Gets or sets the value for the '<c>SttId</c>' field. </summary>
        Nullable<int> SttId {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsId</c>' field. </summary>
        int InsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngInsId</c>' field. </summary>
        int PngInsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>LogAction</c>' field. </summary>
        int LogAction {get;set;}

        /// <summary> Gets or sets the value for the '<c>LogDate</c>' field. </summary>
        DateTime LogDate {get;set;}

        /// <summary> Gets or sets the value for the '<c>AtrLogs</c>' field. </summary>
        byte[] AtrLogs {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsOrigin</c>' field. </summary>
        byte[] InsOrigin {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsIdParent</c>' field. </summary>
        Nullable<int> InsIdParent {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprLogsActivity"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprLogsActivity"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
