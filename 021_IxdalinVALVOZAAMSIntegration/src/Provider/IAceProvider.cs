using Ixdalin.VALVOZA.Common.Models.Persons;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;

namespace Ixdalin.VALVOZA.AMS.Integration.Provider;

/// <summary>
/// Provides access to the IXDALIN ACE services/client library.
/// </summary>
public interface IAceProvider
{
    /// <summary>
    /// Gets a person list based on the given list of <see cref="AcePersonId"/>s.
    /// </summary>
    /// <param name="acePersonIds">A List of <see cref="AcePersonId"/>s.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a collection of <see cref="AcePersonModel"/>s.</returns>
    Task<IReadOnlyCollection<AcePersonModel>> GetPersonListAsync(IReadOnlyCollection<AcePersonId> acePersonIds, CancellationToken cancellationToken);

    /// <summary>
    /// Gets a <see cref="AcePersonModel"/> based on the given <see cref="AcePersonId"/>.
    /// </summary>
    /// <param name="acePersonId">A <see cref="AcePersonId"/> object.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the requested <see cref="AcePersonModel"/> model.</returns>
    Task<AcePersonModel> GetPersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken);

    /// <summary>
    /// Creates a <see cref="AcePersonModel"/> and returns it.
    /// </summary>
    /// <param name="model">A <see cref="AcePersonModel"/> object, that contains all the data for creation..</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the created <see cref="AcePersonModel"/> model.</returns>
    Task<AcePersonModel> CreatePersonAsync(AcePersonModel model, CancellationToken cancellationToken);

    /// <summary>
    /// Updates a <see cref="AcePersonModel"/> and returns them.
    /// </summary>
    /// <param name="model">A <see cref="AcePersonModel"/> object, that contains all the data for update.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the updated <see cref="AcePersonModel"/> model.</returns>
    Task<AcePersonModel> UpdatePersonAsync(AcePersonModel model, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a <see cref="AcePersonModel"/> based on the given <see cref="AcePersonId"/> and returns the result.
    /// </summary>
    /// <param name="acePersonId">A <see cref="AcePersonId"/> object.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the selected boolean value of the deleted <see cref="AcePersonModel"/>.</returns>
    Task<bool> DeletePersonAsync(AcePersonId acePersonId, CancellationToken cancellationToken);
}
