/*
 * Declares reading and updating the synchronization configuration, where GetAsync returns a byte
 * array token that UpdateAsync takes back.
 */
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Domain.Services;

public interface ISynchronizationConfigurationService
{
    Task<(SynchronizationConfiguration, byte[])> GetAsync(
        CancellationToken cancellationToken);

    /// <summary>
    /// An update returns a DomainResponse paired with a byte array.
    /// </summary>
    Task<(DomainResponse, byte[])> UpdateAsync(
        SynchronizationConfiguration config,
        byte[] concurrencyToken,
        CancellationToken cancellationToken);
}
