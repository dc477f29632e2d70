/*
 * Contract with a single parameterless operation; PackageDAC does not implement it.
 */
namespace ResourceAccess.BusinessProcess.Interfaces
{
	public interface IPackage
	{
		void PackageGetOne();

    }
}
