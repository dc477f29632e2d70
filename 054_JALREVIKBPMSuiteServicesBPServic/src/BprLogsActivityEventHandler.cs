namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprLogsActivity</c> class.
    /// </summary>
	public delegate void BprLogsActivityEventHandler(object sender, BprLogsActivityEventArgs e);
}
