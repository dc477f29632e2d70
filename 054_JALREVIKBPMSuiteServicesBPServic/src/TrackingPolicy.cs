namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	using System;

    /// <summary>
    /// Indicates which entities are tracked.
    /// </summary>
	[Flags]
	public enum TrackingPolicy
	{
        /// <summary> Tracks entities that have not changed. </summary>
		TrackingUnchanged = 1,

        /// <summary> Tracks entities that have changed. </summary>
		TrackingChanged = 2,
	}
}
