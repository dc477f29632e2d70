namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprBusinessProcess</c>' table.
	/// </summary>
    public interface IBprBusinessProcess
	{
        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>PngId</c>' field. </summary>
        int OriginalPngId {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>VersionId</c>' field. </summary>
        int OriginalVersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngDescription</c>' field. </summary>
        string PngDescription {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngDefinition</c>' field. </summary>
        byte[] PngDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngAttributes</c>' field. </summary>
        byte[] PngAttributes {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngExtendedDescription</c>' field. </summary>
        byte[] PngExtendedDescription {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionActive</c>' field. </summary>
        int VersionActive {get;set;}

        /// <summary> Gets or sets the value for the '<c>UploadDefinition</c>' field. </summary>
        byte[] UploadDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngDate</c>' field. </summary>
        Nullable<DateTime> PngDate {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprBusinessProcess"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprBusinessProcess"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
