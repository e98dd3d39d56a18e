using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

/// <summary>
///   Represents a query to get all sync IDs of Map 5000 maps.
/// </summary>
/// <remarks>
///   Represents the request object that is sent to the <c>GetAllMap5000SyncIdsQueryHandler</c>.
/// </remarks>
internal sealed record GetAllMap5000SyncIdsQuery :
    IRequest<IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>>
{
    /// <summary>
    ///   Initializes a new instance of the <c>GetAllMap5000SyncIdsQuery</c>.
    /// </summary>
    /// <param name="devices">The devices of the Map 5000 maps.</param>
    /// <param name="context">The context of the synchronization process.</param>
    public GetAllMap5000SyncIdsQuery(IReadOnlyList<Device> devices, SynchronizationContext context)
    {
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    ///   Gets the devices of the Map 5000 maps.
    /// </summary>
    public IReadOnlyList<Device> Devices { get; }

    /// <summary>
    ///   Gets the context of the synchronization process.
    /// </summary>
    public SynchronizationContext Context { get; }
}

/// <summary>
///   Represents the query handler for the <c>GetAllMap5000SyncIdsQuery</c>.
/// </summary>
/// <remarks>
///   Represents the request handler that is used to get all sync IDs of Map 5000 maps.
/// </remarks>
internal sealed record GetAllMap5000SyncIdsQueryHandler
    : IRequestHandler<GetAllMap5000SyncIdsQuery, IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>>
{
    private readonly ILogger<GetAllMap5000SyncIdsQueryHandler> _logger;

    private readonly IDeviceProvider _deviceProvider;

    /// <summary>
    ///   Initializes a new instance of the <c>GetAllMap5000SyncIdsQueryHandler</c>.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="deviceProvider">The provider to get device informations.</param>
    public GetAllMap5000SyncIdsQueryHandler(ILogger<GetAllMap5000SyncIdsQueryHandler> logger,
        IDeviceProvider deviceProvider)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
    }

    /// <inheritdoc />
    public async Task<IReadOnlyDictionary<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>> Handle(
        GetAllMap5000SyncIdsQuery request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllMap5000SyncIdsQueryHandler));

        // 1. Validate
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            // All per-device calls are started before any is awaited, so the panels are queried
            // concurrently and the total wait is about that of the slowest panel rather than the
            // sum.
            var tasks = new List<Task<KeyValuePair<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>>>();
            foreach (var device in request.Devices)
                tasks.Add(GetSyncIdAsync(device, request.Context.DeviceMaxResponseTime, cancellationToken));

            // Keys come straight from request.Devices, so a device listed twice makes ToDictionary
            // throw; an empty device list yields an empty dictionary.
            return (await Task.WhenAll(tasks))
                .ToDictionary(x => x.Key, x => x.Value);
        }
        catch (Exception ex)
        {
            // Per-device errors are absorbed in GetSyncIdAsync, so this is reached by errors
            // outside those calls, such as a duplicate device key, and rethrows after logging.
            _logger.LogError(ex, "{Handler} failed.", nameof(GetAllMap5000SyncIdsQueryHandler));
            throw;
        }
    }

    /// <summary>
    /// Does not throw for a single device: any exception becomes a null model with a
    /// ConnectionError result, so one unreachable panel does not fail the whole batch.
    /// </summary>
    private async Task<KeyValuePair<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>> GetSyncIdAsync(
        Device device, uint deviceMaxResponseTime, CancellationToken cancellation)
    {
        try
        {
            // deviceMaxResponseTime is taken as seconds; for example 30 gives this panel a
            // 30-second limit.
            return new KeyValuePair<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>(device,
                (await _deviceProvider.GetSyncStatusAsync(device, cancellation,
                    TimeSpan.FromSeconds(deviceMaxResponseTime)),  SynchronizationResult.Success(SynchronizationAction.GetSyncID)));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to connect to device {Device}.", device.Name);
            return new KeyValuePair<Device, (MapSynchronizationIDsModel?, SynchronizationResult)>(device,
                (null,
                    SynchronizationResult.Failed(default, SynchronizationErrorType.PanelRequestError, ex)));
        }
    }
}
