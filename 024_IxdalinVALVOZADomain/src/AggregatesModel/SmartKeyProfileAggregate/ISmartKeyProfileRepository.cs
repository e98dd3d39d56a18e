/*
 * Declares storage for SmartKeyProfile aggregates with the same members as the access profile
 * repository: a queryable set, lookups by id or name, synchronous adds and a bulk delete.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate
{
    public interface ISmartKeyProfileRepository : IRepository
    {
        IQueryable<SmartKeyProfile> AllSmartKeyProfiles { get; }
        Task<SmartKeyProfile> GetByIdAsync(Guid guid, CancellationToken cancellationToken);
        Task<SmartKeyProfile> GetByNameAsync(string name, CancellationToken cancellationToken);
        SmartKeyProfile Add(SmartKeyProfile profile);
        void AddMany(IEnumerable<SmartKeyProfile> smartKeyProfiles);
        /// <summary>
        /// Takes no filter, so it addresses every smart key profile.
        /// </summary>
        void DeleteAllProfiles();
    }
}
