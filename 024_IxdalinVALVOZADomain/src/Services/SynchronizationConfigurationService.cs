using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Domain.Services;

/// <summary>
/// Stores the synchronization settings as one configuration row. Until they are first saved the
/// defaults are handed out with an empty concurrency token, which makes the first update add the
/// row.
/// </summary>
internal sealed class SynchronizationConfigurationService(
    IConfigurationRepository repository,
    IConfigurationSerializer serializer) : ISynchronizationConfigurationService
{
    private const string Key = "SynchronizationConfig";

    private readonly IConfigurationRepository _repository = repository ?? throw new ArgumentNullException(nameof(repository));

    private readonly IConfigurationSerializer _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

    public async Task<(SynchronizationConfiguration, byte[])> GetAsync(CancellationToken cancellationToken)
    {
        var configuration = await _repository.GetAsync(Key, cancellationToken);

        if (configuration is null
            || _serializer.Deserialize(configuration.Value, typeof(SynchronizationConfiguration)) is not SynchronizationConfiguration synchronizationConfiguration)
        {
            return (SynchronizationConfiguration.Default, Array.Empty<byte>());
        }

        return (synchronizationConfiguration, configuration.RowVersion);
    }

    public async Task<(DomainResponse, byte[])> UpdateAsync(SynchronizationConfiguration config, byte[] concurrencyToken, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(config);

        var value = _serializer.Serialize(config, typeof(SynchronizationConfiguration));
        var configuration = await _repository.GetAsync(Key, cancellationToken);

        if (configuration is null)
        {
            configuration = _repository.Add(new Configuration(Key, value));
        }
        else
        {
            configuration.Update(value);
            _repository.Update(configuration, concurrencyToken);
        }

        var response = await _repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        return (response, configuration.RowVersion);
    }
}
