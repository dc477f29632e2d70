namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprState</c>' table.
	/// </summary>
    public interface IBprState
	{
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

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the original value for the '<c>VersionId</c>' field. </summary>
        int OriginalVersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>SttDescription</c>' field. </summary>
        string SttDescription {get;set;}

        /// <summary> Gets or sets the value for the '<c>SttDefinition</c>' field. </summary>
        byte[] SttDefinition {get;set;}

        /// <summary> Gets or sets the value for the '<c>NetId</c>' field. </summary>
        Nullable<int> NetId {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprState"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprState"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
