namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprInstSubProState</c> class.
    /// </summary>
	public delegate void BprInstSubProStateEventHandler(object sender, BprInstSubProStateEventArgs e);
}
