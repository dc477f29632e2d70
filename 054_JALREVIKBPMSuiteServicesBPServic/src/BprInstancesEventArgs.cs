namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprInstances</c> class.
    /// </summary>
	public delegate void BprInstancesEventHandler(object sender, BprInstancesEventArgs e);
}
