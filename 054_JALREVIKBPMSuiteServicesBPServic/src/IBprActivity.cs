namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprActivity</c>' table.
	/// </summary>
    public interface IBprActivity
	{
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

        /// <summary> Gets or sets the value for the '<c>ActDescription</c>' field. </summary>
        string ActDescription {get;set;}

        /// <summary> Gets or sets the value for the '<c>ActDefinition</c>' field. </summary>
        byte[] ActDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>NetId</c>' field. </summary>
        Nullable<int> NetId {get;set;}

        /// <summary> Gets or sets the value for the '<c>EndType</c>' field. </summary>
        Nullable<int> EndType {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprActivity"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprActivity"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
