/*
 * Declares storage for configuration entries, addressed by key, with synchronous adds and updates
 * and an asynchronous delete that needs a row version.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate
{
    public interface IConfigurationRepository : IRepository
    {
	    IQueryable<Configuration> AllConfigurations { get; }

	    Task<Configuration> GetAsync(string key, CancellationToken cancellationToken);

	    Configuration Add(Configuration configuration);

	    void AddMany(IEnumerable<Configuration> configurations);

	    /// <summary>
	    /// Takes the caller's row version alongside the entity and returns a Configuration.
	    /// </summary>
	    Configuration Update(Configuration configuration, byte[] rowVersion);

	    /// <summary>
	    /// Deletion is by key rather than by entity, and still requires the row version.
	    /// </summary>
	    Task DeleteAsync(string key, byte[] rowVersion, CancellationToken cancellationToken);
    }
}
