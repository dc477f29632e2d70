namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>JalrevikCqFaileds</c> class.
    /// </summary>
	public delegate void JalrevikCqFailedsEventHandler(object sender, JalrevikCqFailedsEventArgs e);
}
