namespace JALREVIK.BPMSuite.Services.BPService.Entities
{
    /// <summary>
    /// Represents the method that will handle events for the <c>BprPackageRepository</c> class.
    /// </summary>
	public delegate void BprPackageRepositoryEventHandler(object sender, BprPackageRepositoryEventArgs e);
}
