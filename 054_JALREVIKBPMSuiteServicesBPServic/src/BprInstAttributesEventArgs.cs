namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprInstAttributes</c> class.
    /// </summary>
	public delegate void BprInstAttributesEventHandler(object sender, BprInstAttributesEventArgs e);
}
