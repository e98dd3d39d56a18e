namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

using Ixdalin.VALVOZA.Models.Synchronization;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Interface for the Person synchronization.
/// </summary>
public interface IPersonSynchronizationService
{
    /// <summary>
    /// Synchronizes the Persons.
    /// </summary>
    Task<SynchronizationPersonResponse> SynchronizeAsync(CancellationToken cancellationToken);
}
