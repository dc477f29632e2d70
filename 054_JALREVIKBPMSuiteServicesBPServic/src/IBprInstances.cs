namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    using System;

    /// <summary>
	/// Represents a record of the '<c>BprInstances</c>' table.
	/// </summary>
    public interface IBprInstances
	{
        /// <summary> Gets or sets the value for the '<c>InsId</c>' field. </summary>
        int InsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngInsId</c>' field. </summary>
        int PngInsId {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngId</c>' field. </summary>
        int PngId {get;set;}

        /// <summary> Gets or sets the value for the '<c>ProId</c>' field. </summary>
        int ProId {get;set;}

        /// <summary> Gets or sets the value for the '<c>VersionId</c>' field. </summary>
        int VersionId {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsDate</c>' field. </summary>
        DateTime InsDate {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsOrigin</c>' field. </summary>
        byte[] InsOrigin {get;set;}

        /// <summary> Gets or sets the value for the '<c>PngInsIdMonoInst</c>' field. </summary>
        Nullable<int> PngInsIdMonoInst {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsIdParent</c>' field. </summary>
        Nullable<int> InsIdParent {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsState</c>' field. </summary>
        Nullable<int> InsState {get;set;}

        /// <summary> Gets or sets the value for the '<c>InsStateLog</c>' field. </summary>
        byte[] InsStateLog {get;set;}

        /// <summary>
        /// Creates a new <see cref="IBprInstances"/> object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new <see cref="IBprInstances"/> object that is a copy of this instance.</returns>
        object Clone();
	}
}
