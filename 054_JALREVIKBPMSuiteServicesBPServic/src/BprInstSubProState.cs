using System;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Services.BPService.Entities
{	
	///<summary>
	/// Represents a <see cref="BprInstSubProStateBase"/> object.
	///</summary>
	[Serializable]
	[CLSCompliant(true)]
	public class BprInstSubProState : BprInstSubProStateBase
	{
		///<summary>
		///Initializes a new instance of the <see cref="BprInstSubProState"/> class.
		///</summary>
		public BprInstSubProState():base()
		{
		}
	}
}
