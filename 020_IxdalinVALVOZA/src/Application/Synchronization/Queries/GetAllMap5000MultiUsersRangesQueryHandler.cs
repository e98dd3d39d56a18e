/*
 * Produces, for each device in the query, its multi-device user ranges paired with a read-device
 * synchronization result. Handle reuses a cached panel's ranges when they are still current and
 * otherwise starts a provider read through GetDeviceUserRangesAsync. All reads run concurrently
 * and are awaited together. A read failure becomes a flag rather than an exception, and Handle
 * turns that flag into a failed result with null ranges, so one unreachable device does not abort
 * the batch.
 */
namespace Ixdalin.VALVOZA.Application.Synchronization.Queries
{
    using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
    using Ixdalin.VALVOZA.Domain.Events.Synchronization;
    using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
    using Ixdalin.VALVOZA.Models.Maps;
    using Ixdalin.VALVOZA.Providers;
    using MediatR;
    using Microsoft.Extensions.Logging;

    /// <summary>
    /// Combines requests and makes a tuple of <see cref="Device"/> and <see cref="MapMultiDeviceUserRange"/>.
    /// </summary>
    internal sealed record GetAllMap5000MultiUsersRangesQueryHandler : IRequestHandler<GetAllMap5000MultiUsersRangesQuery, IReadOnlyDictionary<Device, (MapMultiDeviceUserRange Ranges, SynchronizationResult Result)>>
    {
        private readonly ILogger<GetAllMap5000MultiUsersRangesQueryHandler> _logger;
        private readonly IDeviceProvider _deviceProvider;
        private readonly IPanelCache _panelCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAllMap5000MultiUsersRangesQueryHandler"/> class.
        /// </summary>
        /// <param name="logger">Instance of <see cref="ILogger{GetAllMap5000MultiUsersRangesQueryHandler}"/>.</param>
        /// <param name="deviceProvider">Instance of <see cref="IDeviceProvider"/>.</param>
        /// <param name="panelCache">Instance of <see cref="IPanelCache"/>.</param>
        public GetAllMap5000MultiUsersRangesQueryHandler(ILogger<GetAllMap5000MultiUsersRangesQueryHandler> logger, IDeviceProvider deviceProvider, IPanelCache panelCache)
        {
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this._deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
            this._panelCache = panelCache ?? throw new ArgumentNullException(nameof(panelCache));
        }

        /// <inheritdoc/>
        public async Task<IReadOnlyDictionary<Device, (MapMultiDeviceUserRange Ranges, SynchronizationResult Result)>> Handle(GetAllMap5000MultiUsersRangesQuery request, CancellationToken cancellationToken)
        {
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllMap5000MultiUsersRangesQueryHandler));

            // One success result instance is shared by every successful entry, whether it came
            // from the cache or from the panel.
            var succesSyncResult = SynchronizationResult.Success(SynchronizationAction.ReadDevice);
            var ranges = new Dictionary<Device, (MapMultiDeviceUserRange Ranges, SynchronizationResult Result)>();

            var tasks = new List<Task<(bool, KeyValuePair<Device, MapMultiDeviceUserRange>)>>();

            foreach (var deviceAndSyncId in request.DevicesAndSyncIds)
            {

                var cachedPanel = _panelCache.Get(deviceAndSyncId.Key);

                // If the cache model does not exist we either encounter the first request or the panel was restarted, we need to call the panel.
                if (cachedPanel is null || deviceAndSyncId.Value != null && deviceAndSyncId.Value.MumusergroupSyncID != cachedPanel.RangeData.MultiDeviceUserRangeSyncID)
                {
                    // The task is started but not awaited here, so reads to different devices
                    // overlap instead of running one after another.
                    tasks.Add(GetDeviceUserRangesAsync(deviceAndSyncId.Key, cancellationToken));
                }
                else
                {
                    // Read Ranges from the cache model.
                    ranges.Add(deviceAndSyncId.Key, (cachedPanel.RangeData, succesSyncResult));
                }
            }

            // These tasks do not fault on provider errors because GetDeviceUserRangesAsync catches
            // them. Results come back in the order the tasks were added.
            var results = await Task.WhenAll(tasks);
            foreach (var result in results)
            {
                if (result.Item1)
                {
                    ranges.Add(result.Item2.Key, (result.Item2.Value, succesSyncResult));
                }
                else
                {
                    // The empty range object returned on failure is discarded, and null is stored
                    // in its place.
                    ranges.Add(result.Item2.Key, (null, SynchronizationResult.Failed(SynchronizationAction.ReadDevice, SynchronizationErrorType.CommunicationFailure, new DeviceFailedToRequestRangesFromPanelException())));
                }
            }

            return ranges;
        }

        private async Task<(bool, KeyValuePair<Device, MapMultiDeviceUserRange>)> GetDeviceUserRangesAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceToReturn = device;
                var multiDeviceUserRange = await _deviceProvider.GetAllMultiDeviceUserRangesAsync(device, cancellationToken);
                return (true, new KeyValuePair<Device, MapMultiDeviceUserRange>(deviceToReturn, multiDeviceUserRange));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Failed to connect to device {Device}.", device.Name);
                // This catches every exception, cancellation included, so a cancelled read is
                // reported as a communication failure. The device is still returned so Handle can
                // key the failed entry.
                return (false, new KeyValuePair<Device, MapMultiDeviceUserRange>(device, new MapMultiDeviceUserRange()));
            }
        }
    }
}
