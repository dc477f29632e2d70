#region Using Directives

using System;
using System.Xml.Serialization;

using JALREVIK.BPMSuite.Services.BPService.Entities;
#endregion

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
	/// <summary>
	/// The data structure representation of the 'BPE_InsState' table.
	/// </summary>
	[CLSCompliant(true)]
	[Serializable()]
	
	public class BpeInsState : BpeInsStateBase
	{
		#region Singleton Constructors

		/// <summary>
		/// 	Initializes a new instance of the <see cref="BpeInsState"/> class.
		/// </summary>
		public BpeInsState() {}

		#endregion
	}//End Class

} // end namespace
