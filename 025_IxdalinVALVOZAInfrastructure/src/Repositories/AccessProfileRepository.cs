/*
 * Reads and writes access profiles through the EF Core context. Add and AddMany only start
 * tracking the new profiles, and they are written when the caller saves through UnitOfWork, which
 * is the same context. DeleteAllProfiles is the only member that saves on its own.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class AccessProfileRepository : IAccessProfileRepository
{

    private readonly VALVOZAContext _context;

    public AccessProfileRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }


    public IQueryable<AccessProfile> AllAccessProfiles => _context.AccessProfiles;

    public IUnitOfWork UnitOfWork => _context;

    /// <summary>
    /// Returns null when no profile has this id.
    /// </summary>
    public Task<AccessProfile> GetByIdAsync(Guid guid, CancellationToken cancellationToken)
    {
        return _context.AccessProfiles.FirstOrDefaultAsync(x => x.Id == guid, cancellationToken);
    }

    /// <summary>
    /// The name match uses exact equality in the query. Returns null when no profile has this name.
    /// </summary>
    public Task<AccessProfile> GetByNameAsync(string name, CancellationToken cancellationToken)
    {
        return _context.AccessProfiles.FirstOrDefaultAsync(x => x.Name == name, cancellationToken);
    }

    public AccessProfile Add(AccessProfile profile)
    {
        ArgumentNullException.ThrowIfNull(profile);

        return _context.AccessProfiles.Add(profile).Entity;
    }

    /// <summary>
    /// Each item goes through Add, so a null item throws there. Items before it stay tracked.
    /// </summary>
    public void AddMany(IEnumerable<AccessProfile> accessProfiles)
    {
        ArgumentNullException.ThrowIfNull(accessProfiles);

        foreach (var ap in accessProfiles)
        {
            Add(ap);
        }
    }

    /// <summary>
    /// Loads every profile, marks each one as deleted, then saves straight away. Any other pending
    /// changes on the shared context are saved with these deletions.
    /// </summary>
    public void DeleteAllProfiles()
    {
        foreach (var ap in _context.AccessProfiles)
        {
            _context.AccessProfiles.Remove(ap);
        }
        _context.SaveChanges();
    }
}
