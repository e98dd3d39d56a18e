using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

/// <summary>
/// The PersonToSync repository.
/// </summary>
sealed class PersonToSyncRepository : IPersonToSyncRepository
{
    private readonly VALVOZAContext _context;

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonToSyncRepository"/> class.
    /// </summary>
    /// <param name="context">The <see cref="VALVOZAContext"/> instance.</param>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="context"/> is null.</exception>
    public PersonToSyncRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    #region IPersonToSyncRepository

    /// <inheritdoc/>
    public IQueryable<PersonToSync> AllPersons2Sync
        => _context.Persons2Sync;

    #endregion

    #region IRepository

    /// <inheritdoc/>
    public IUnitOfWork UnitOfWork => _context;

    #endregion

    #region IPersonToSyncRepository

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="person"/> is null.</exception>
    public Task<PersonToSync> AddAsync(PersonToSync person, CancellationToken cancellationToken)
    {
        if (person == null)
        {
            throw new ArgumentNullException(nameof(person));
        }

        // Only marks the entity as added in the context. Nothing reaches the database until
        // UnitOfWork saves, so no I/O is awaited and a completed task is returned.
        return Task.FromResult(_context.Persons2Sync.Add(person).Entity);
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="persons"/> is null.</exception>
    public async Task AddManyAsync(IEnumerable<PersonToSync> persons, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(persons);

        foreach (var person in persons)
        {
            // Adds one at a time. A null element throws partway through, and the earlier elements
            // stay tracked as added.
            await AddAsync(person, cancellationToken);
        }
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="person"/> is null.</exception>
    public async Task DeleteAsync(PersonToSync person, CancellationToken cancellationToken)
    {
        if (person == null)
        {
            throw new ArgumentNullException(nameof(person));
        }

        // Matches by Id instead of removing the given instance, so an untracked copy with the same
        // Id also works. When no row matches, nothing happens.
        var personToSync = await _context.Persons2Sync.FirstOrDefaultAsync(x => x.Id == person.Id, cancellationToken);

        if (personToSync != null)
        {
            _context.Persons2Sync.Remove(personToSync);
        }
    }

    /// <inheritdoc/>
    public Task<PersonToSync?> GetByAceIdAsync(string acePersonId, CancellationToken cancellationToken)
    {
        // A null or empty id returns null without querying.
        if (!String.IsNullOrEmpty(acePersonId))
        {
            return _context.Persons2Sync.FirstOrDefaultAsync(x => x.ACEPersonId == acePersonId, cancellationToken);
        }

        return Task.FromResult<PersonToSync?>(null);
    }

    #endregion
}
