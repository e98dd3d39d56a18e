/*
 * Two synchronization modes; Automatic is 0, so it is the enum's default value.
 */
namespace Ixdalin.VALVOZA.Common.Models.Synchronization.Enums
{
    public enum SynchronizationMode
    {
        Automatic = 0,
        OnDemand = 1
    }
}
