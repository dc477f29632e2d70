namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
	/// Represents a record of the '<c>BprInstSubProState</c>' table.
	/// </summary>
    public interface IBprInstSubProState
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

        /// <summary> Gets or sets the value for the '<c>SttId</c>' field. </summary>
        int SttId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>SttId</c>' field. </summary>
        int OriginalSttId {get;set;}

        /// <summary> Gets or sets the value for the '<c>SttCondition</c>' field. </summary>
        int SttCondition {get;set;}

        /// <summary> Gets or sets the original value for the '<c>SttCondition</c>' field. </summary>
        int OriginalSttCondition {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>VersionId</c>' field. </summary>
        int OriginalVersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>SttToken</c>' field. </summary>
        int SttToken {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprInstSubProState"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprInstSubProState"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
