namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
	/// Represents a record of the '<c>BprInstAttributes</c>' table.
	/// </summary>
    public interface IBprInstAttributes
	{
        /// <summary> Gets or sets the value for the '<c>PngInsId</c>' field. </summary>
        int PngInsId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>PngInsId</c>' field. </summary>
        int OriginalPngInsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>AtrId</c>' field. </summary>
        string AtrId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>AtrId</c>' field. </summary>
        string OriginalAtrId {get;set;}

        /// <summary> Gets or sets the value for the '<c>AtrValue</c>' field. </summary>
        string AtrValue {get;set;}

        /// <summary> Gets or sets the original value for the '<c>AtrValue</c>' field. </summary>
        string OriginalAtrValue {get;set;}

        /// <summary> Gets or sets the value for the '<c>AtrExtendedValue</c>' field. </summary>
        byte[] AtrExtendedValue {get;set;}

        /// <summary> Gets or sets the value for the '<c>UsrId</c>' field. </summary>
        string UsrId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprInstAttributes"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprInstAttributes"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
