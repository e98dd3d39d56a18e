namespace Ixdalin.VALVOZA.Providers;

using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Models.Persons;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
///  Interface for ACE provider.
/// </summary>
public interface IAceProvider
{
    /// <summary>
    /// Gets the person from Ace.
    /// </summary>
    /// <param name="acePersonIds">The collections of AceIds.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns> Returns the list of Ace person model.</returns>
    public Task<IReadOnlyCollection<AcePersonModel>> GetPersonListAsync(
        IReadOnlyCollection<AcePersonId> acePersonIds,
        CancellationToken cancellationToken);

    /// <summary>
    /// Gets the person from Ace.
    /// </summary>
    /// <param name="acePersonId">The Ace Id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns> Returns the Ace person model.</returns>
    public Task<AcePersonModel> GetPersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken);

    /// <summary>
    /// Post a person to Ace.
    /// </summary>
    /// <param name="model">Person model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns> Returns the Ace person model.</returns>
    public Task<AcePersonModel> CreatePersonAsync(AcePersonModel model, CancellationToken cancellationToken);

    /// <summary>
    /// Update a person to Ace.
    /// </summary>
    /// <param name="model">Person model.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns> Returns the Ace person model.</returns>
    public Task<AcePersonModel> UpdatePersonAsync(AcePersonModel model, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes the person from Ace.
    /// </summary>
    /// <param name="acePersonId">The Ace Id.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns> Returns whether the person was deleted.</returns>
    public Task<bool> DeletePersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken);
}
