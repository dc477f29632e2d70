namespace JALREVIK.BPMSuite.Services.BPService.Data.Bases
{	
	///<summary>
	/// Provides the base <see langword="abstract"/> class for the strongly-typed datasource of the <see cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivity"/> entity. 
	///</summary>
	///<remarks>
	///</remarks>
	///<seealso cref="JALREVIK.BPMSuite.Services.BPService.Data.BprInstSubProActivityProviderBase"></seealso>
	///<seealso cref="JALREVIK.BPMSuite.Services.BPService.Entities.BprInstSubProActivityKey"></seealso>
	public abstract class BprInstSubProActivityProviderBase : BprInstSubProActivityProviderBaseCore
	{
	} // end class
} // end namespace
