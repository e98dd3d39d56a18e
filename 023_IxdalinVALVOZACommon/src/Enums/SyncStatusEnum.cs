/*
 * Defines sync states; InProgress is zero, so an unset value reads as InProgress.
 */
namespace Ixdalin.VALVOZA.Common.Enums;

public enum SyncStatusEnum
{
    InProgress = 0,
    Success = 1,
    Error = 2,
    Pending = 3
}
