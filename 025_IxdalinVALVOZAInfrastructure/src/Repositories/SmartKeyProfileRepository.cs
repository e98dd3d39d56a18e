using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

/// <summary>
/// The SmartKey repository.
/// </summary>
sealed class SmartKeyProfileRepository : ISmartKeyProfileRepository
{
    private readonly VALVOZAContext _context;

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartKeyProfileRepository"/> class.
    /// </summary>
    /// <param name="context">The <see cref="VALVOZAContext"/> instance.</param>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="context"/> is null.</exception>
    public SmartKeyProfileRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    #region ISmartKeyProfileRepository

    /// <inheritdoc/>
    public IQueryable<SmartKeyProfile> AllSmartKeyProfiles
        => _context.SmartKeyProfiles;

    #endregion

    #region IRepository

    /// <inheritdoc/>
    public IUnitOfWork UnitOfWork => _context;

    #endregion

    #region ISmartKeyProfileRepository

    /// <inheritdoc/>
    public Task<SmartKeyProfile?> GetByIdAsync(Guid guid, CancellationToken cancellationToken)
    {
        return _context.SmartKeyProfiles.FirstOrDefaultAsync(x => x.Id == guid, cancellationToken);
    }

    /// <inheritdoc/>
    public Task<SmartKeyProfile?> GetByNameAsync(string name, CancellationToken cancellationToken)
    {
        // Returns the first match only. Whether the comparison ignores case depends on the
        // database collation.
        return _context.SmartKeyProfiles.FirstOrDefaultAsync(x => x.Name == name, cancellationToken);
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="profile"/> is null.</exception>
    public SmartKeyProfile Add(SmartKeyProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);

        return _context.SmartKeyProfiles.Add(profile).Entity;
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">The parameter <paramref name="smartKeyProfiles"/> is null.</exception>
    public void AddMany(IEnumerable<SmartKeyProfile> smartKeyProfiles)
    {
        ArgumentNullException.ThrowIfNull(smartKeyProfiles);

        foreach (var person in smartKeyProfiles)
        {
            // A null element throws partway through, and the earlier profiles stay tracked as
            // added.
            Add(person);
        }
    }

    /// <inheritdoc/>
    public void DeleteAllProfiles()
    {
        // Loads every profile into the context so each can be marked deleted. With no profiles the
        // save still runs.
        foreach (SmartKeyProfile profile in _context.SmartKeyProfiles)
        {
            _context.SmartKeyProfiles.Remove(profile);
        }

        // Unlike Add and AddMany, this saves at once, so any other pending changes on the shared
        // context are committed in the same call.
        _context.SaveChanges();
    }

    #endregion
}
