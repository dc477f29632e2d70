/*
 * Concrete entity type for activity log rows that adds only a parameterless constructor to
 * BprLogsActivityBase.
 */
using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// Encapsulates the 'BPR_LOGS_ACTIVITY' table
	/// </summary>
	[Serializable]
	[System.CLSCompliant(true)]
	public class BprLogsActivity : BprLogsActivityBase
	{
		#region Constructors
		
		/// <summary>
		/// Runs only the base parameterless constructor and sets nothing of its own.
		/// </summary>
		public BprLogsActivity() : base ()
		{
		}
		#endregion
	}
}
