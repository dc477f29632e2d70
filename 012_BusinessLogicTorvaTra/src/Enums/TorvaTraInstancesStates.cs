/*
 * Lists the three states an instance can be in: normal, finished or cancelled.
 */
namespace BusinessLogic.TorvaTra.Enums
{
    public enum TorvaTraInstancesStates { TorvaTraInstancesStates_Normal, TorvaTraInstancesStates_Finished, TorvaTraInstancesStates_Cancelled};
}
