/*
 * Tracks whether synchronization is running; Idle is 0, so it is the default value.
 */
namespace Ixdalin.VALVOZA.Domain.Events.Synchronization
{
    public enum SynchronizationProcessState
    {
        Idle,
        InProgress
    }
}
