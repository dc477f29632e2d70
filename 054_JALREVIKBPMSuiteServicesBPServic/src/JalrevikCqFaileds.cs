using System;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// An object representation of the 'JalrevikCQFaileds' table.
	/// </summary>
	[Serializable, CLSCompliant(true)]
	public class JalrevikCqFaileds : JalrevikCqFailedsBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JalrevikCqFaileds"/> class.
		/// </summary>
		public JalrevikCqFaileds()
		{
		}
	}
}
