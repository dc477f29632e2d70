namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
	/// Represents a record of the '<c>BprSubProcess</c>' table.
	/// </summary>
    public interface IBprSubProcess
	{
        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>PngId</c>' field. </summary>
        int OriginalPngId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProId</c>' field. </summary>
        int ProId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>ProId</c>' field. </summary>
        int OriginalProId {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>VersionId</c>' field. </summary>
        int OriginalVersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProDescription</c>' field. </summary>
        string ProDescription {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProDefinition</c>' field. </summary>
        byte[] ProDefinition {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprSubProcess"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprSubProcess"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
