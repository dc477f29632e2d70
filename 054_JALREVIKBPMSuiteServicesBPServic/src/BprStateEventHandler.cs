namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprState</c> class.
    /// </summary>
	public delegate void BprStateEventHandler(object sender, BprStateEventArgs e);
}
