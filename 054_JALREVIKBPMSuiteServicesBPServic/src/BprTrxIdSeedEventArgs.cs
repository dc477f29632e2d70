namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprTrxIdSeed</c> class.
    /// </summary>
	public delegate void BprTrxIdSeedEventHandler(object sender, BprTrxIdSeedEventArgs e);
}
