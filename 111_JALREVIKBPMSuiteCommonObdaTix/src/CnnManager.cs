using System.Runtime.InteropServices;

namespace JALREVIK.BPMSuite.Common.ObdaTix
{
	/// <summary>
	/// The connection manager as the suite's components create it by its ProgID: an instance face of
	/// the static Engine.
	/// </summary>
	[ComVisible(true)]
	[ProgId("JalrevikCnnManager.Engine")]
	public class CnnManager
	{
		public string GetCnnString(string pszService)
		{
			return Engine.GetCnnString(pszService);
		}
	}
}
