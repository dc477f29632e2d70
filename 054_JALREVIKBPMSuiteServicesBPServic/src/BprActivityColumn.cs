using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	#region BprActivityColumn
	/// <summary>
	/// Enumerates the columns for the BprActivity object.
	/// This type is used by the <see cref="BprActivityBase.IsPropertyChanged"/> method
	/// and by the <see cref="BprActivityComparer"/> class.
	/// </summary>
	[Serializable]
	public enum BprActivityColumn
	{
		/// <remarks>
		/// Maps to database column PngId of type int
		/// </remarks>
		PngId,
		/// <remarks>
		/// Maps to database column ProId of type int
		/// </remarks>
		ProId,
		/// <remarks>
		/// Maps to database column ActId of type int
		/// </remarks>
		ActId,
		/// <remarks>
		/// Maps to database column VersionId of type int
		/// </remarks>
		VersionId,
		/// <remarks>
		/// Maps to database column ActDescription of type string
		/// </remarks>
		ActDescription,
		/// <remarks>
		/// Maps to database column ActDefinition of type byte[]
		/// </remarks>
		ActDefinition,
		/// <remarks>
		/// Maps to database column NetId of type int
		/// </remarks>
		NetId,
		/// <remarks>
		/// Maps to database column EndType of type int
		/// </remarks>
		EndType	}//End enum

	#endregion BprActivityColumn
	
} // end namespace
