/*
 * Lists the steps a synchronization run can carry out, including NoOperation for a step that does
 * nothing.
 */
namespace Ixdalin.VALVOZA.Domain.Events.Synchronization
{
    /// <summary>
    /// Values are implicit, from 0 for GetSyncID to 14 for UpdateUser, so reordering members shifts
    /// their numbers.
    /// </summary>
    public enum SynchronizationAction
    {
        GetSyncID,
        GetRanges,
        UpdateDateTime,
        CreateUser,
        DeleteUser,
        UpdatePasscode,
        CreatePerson,
        UpdatePerson,
        DeletePerson,
        UpdateAmsPerson,
        UpdateMultiDeviceRange,
        NoOperation,
        DeleteLocalUser,
        ImportLocalUser,
        UpdateUser
    }
}
