/*
 * Declares an internal asynchronous contract for purging device history, given a number of days
 * and a cancellation token.
 */
namespace Ixdalin.VALVOZA.Application.DeviceHistories.Services
{
    internal interface IDeviceHistoryPurgingService
    {
        Task<int> PurgeHistoryAsync(int days, CancellationToken cancellationToken);
    }
}
