namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprInstSubProActivity</c> class.
    /// </summary>
	public delegate void BprInstSubProActivityEventHandler(object sender, BprInstSubProActivityEventArgs e);
}
