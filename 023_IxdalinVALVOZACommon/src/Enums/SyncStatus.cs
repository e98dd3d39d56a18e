/*
 * Synchronization states; InProgress is 0 and so the default.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum SyncStatus
{
    InProgress,
    Success,
    Error,
    Pending
}
