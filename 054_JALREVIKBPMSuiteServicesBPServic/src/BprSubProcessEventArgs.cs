namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprSubProcess</c> class.
    /// </summary>
	public delegate void BprSubProcessEventHandler(object sender, BprSubProcessEventArgs e);
}
