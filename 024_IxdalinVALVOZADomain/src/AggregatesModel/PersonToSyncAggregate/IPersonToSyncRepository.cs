/*
 * Declares storage for PersonToSync records: a queryable set, single and bulk adds, deletion of a
 * given entity, and a lookup by ace id.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate
{
    public interface IPersonToSyncRepository : IRepository
    {
	    IQueryable<PersonToSync> AllPersons2Sync { get; } 

		Task<PersonToSync> AddAsync(PersonToSync person, CancellationToken cancellationToken);

		Task AddManyAsync(IEnumerable<PersonToSync> persons, CancellationToken cancellationToken);

		/// <summary>
		/// Deletes by the entity itself and takes no row version.
		/// </summary>
		Task DeleteAsync(PersonToSync person, CancellationToken cancellationToken);

		/// <summary>
		/// The lookup returns null when no record has the given ace id.
		/// </summary>
		Task<PersonToSync?> GetByAceIdAsync(string acePersonId, CancellationToken cancellationToken);        
    }
}
