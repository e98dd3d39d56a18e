/*
 * Declares the storage contract for AccessProfile aggregates: a queryable set of all profiles,
 * lookups by id or name, synchronous adds and a bulk delete.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate
{
    public interface IAccessProfileRepository : IRepository
    {
        IQueryable<AccessProfile> AllAccessProfiles { get; }
        Task<AccessProfile> GetByIdAsync(Guid guid, CancellationToken cancellationToken);
        Task<AccessProfile> GetByNameAsync(string name, CancellationToken cancellationToken);
        /// <summary>
        /// Add returns an AccessProfile, while AddMany returns nothing; neither takes a
        /// cancellation token.
        /// </summary>
        AccessProfile Add(AccessProfile profile);
        void AddMany(IEnumerable<AccessProfile> accessProfiles);
        /// <summary>
        /// Takes no filter, so it addresses every profile at once.
        /// </summary>
        void DeleteAllProfiles();
    }
}
