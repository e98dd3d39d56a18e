/*
 * Declares a service that runs person synchronization and reports the outcome as a
 * SynchronizationPersonResponse.
 */
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal interface IPersonSynchronizationService
{
    Task<SynchronizationPersonResponse> SynchronizeAsync(CancellationToken cancellationToken);
}
