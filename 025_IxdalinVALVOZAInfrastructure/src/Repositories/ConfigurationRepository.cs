/*
 * Manages configuration entries looked up by string key. Every create, update and delete attaches
 * a ConfigurationChangedDomainEvent that carries the matching action, then changes the context's
 * tracking. Nothing is written until the caller saves through UnitOfWork, which is the same
 * context. Update and delete take the caller's row version, so the save is checked against the
 * version the caller last read.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class ConfigurationRepository : IConfigurationRepository
{
    private readonly VALVOZAContext _context;

    public ConfigurationRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IUnitOfWork UnitOfWork => _context;

    public IQueryable<Configuration> AllConfigurations => _context.Configurations;

    /// <summary>
    /// Throws for a null, empty or whitespace key. Returns null when no entry has the key.
    /// </summary>
    public Task<Configuration> GetAsync(string key, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(key);

        return _context.Configurations.FirstOrDefaultAsync(x => x.Key == key, cancellationToken);
    }

    public Configuration Add(Configuration configuration)
    {
        ArgumentNullException.ThrowIfNull(configuration);

        configuration.AddDomainEvent(new ConfigurationChangedDomainEvent(configuration, EntityActions.Created));

        return _context.Configurations.Add(configuration).Entity;
    }

    /// <summary>
    /// Each entry goes through Add, so each one gets its own Created event.
    /// </summary>
    public void AddMany(IEnumerable<Configuration> configurations)
    {
        ArgumentNullException.ThrowIfNull(configurations);

        foreach (var configuration in configurations)
        {
            Add(configuration);
        }
    }

    /// <summary>
    /// Attaches the configuration without loading it and marks every property modified. The
    /// supplied rowVersion becomes the original value that EF Core compares when saving.
    /// </summary>
    public Configuration Update(Configuration configuration, byte[] rowVersion)
    {
        ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));
        ArgumentNullException.ThrowIfNull(rowVersion, nameof(rowVersion));

        configuration.AddDomainEvent(new ConfigurationChangedDomainEvent(configuration, EntityActions.Updated));

        _context.Entry(configuration).State = EntityState.Modified;
        _context.Entry(configuration).OriginalValues[nameof(configuration.RowVersion)] = rowVersion;
        return configuration;
    }

    /// <summary>
    /// A key with no matching entry does nothing and raises no event. The entry is loaded first, so
    /// that Remove has a tracked entity to delete.
    /// </summary>
    public async Task DeleteAsync(string key, byte[] rowVersion, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(key);
        ArgumentNullException.ThrowIfNull(rowVersion);

        var configuration = await _context.Configurations.FirstOrDefaultAsync(x => x.Key == key, cancellationToken);
        if (configuration != null)
        {
            configuration.AddDomainEvent(new ConfigurationChangedDomainEvent(configuration, EntityActions.Deleted));
            // Replaces the loaded RowVersion with the caller's version, so the delete is checked
            // against what the caller last read.
            _context.Entry(configuration).OriginalValues[nameof(configuration.RowVersion)] = rowVersion;
            _context.Configurations.Remove(configuration);
        }
    }
}
