/*
 * Declares storage for Person aggregates. A person can be found by id or by a string ace id, with
 * or without their assignments, and the nullable results allow null when nothing matches. Single
 * updates and deletes take a row version, while bulk deletes and adds take entities.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate
{
    public interface IPersonRepository : IRepository
    {
        Task<Person?> GetAsync(Guid id, CancellationToken cancellationToken);

        /// <summary>
        /// The lookup key here is a string, unlike the Guid used by GetAsync.
        /// </summary>
        Task<Person?> GetByAceIdAsync(string acePersonId, CancellationToken cancellationToken);

        Task<Person?> GetWithPersonAssignmentsAsync(Guid id, CancellationToken cancellationToken);

        IQueryable<Person> AllPersons { get; }

        /// <summary>
        /// Loads every person with their assignments into a read-only list, in contrast with the
        /// unmaterialized AllPersons queryable.
        /// </summary>
        Task<IReadOnlyList<Person>> GetAllWithPersonAssignmentsAsync(CancellationToken cancellationToken);

        Task UpdateAsync(Person person, byte[] rowVersion, CancellationToken cancellationToken);

        Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken);

        Task DeleteManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken);

        Task<Person> AddAsync(Person person, CancellationToken cancellationToken);

        Task AddManyAsync(IEnumerable<Person> persons, CancellationToken cancellationToken);

        /// <summary>
        /// Returns only whether the id exists, without returning the person.
        /// </summary>
        Task<bool> ExistsAsync(Guid personId, CancellationToken cancellationToken);

        /// <summary>
        /// Takes no filter argument; which persons count as dangling is left to the implementation.
        /// </summary>
        Task<IReadOnlyList<Person>> GetDanglingPersonsAsync(CancellationToken cancellationToken);
    }
}
