namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprBusinessProcess</c> class.
    /// </summary>
	public delegate void BprBusinessProcessEventHandler(object sender, BprBusinessProcessEventArgs e);
}
