using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Models.Persons;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Processors
{
    /// <summary>
    /// Defines the <see cref="LocalUserProcessor" />
    /// </summary>
    internal sealed class LocalUserProcessor : ILocalUserProcessor
    {
        private readonly ILogger<LocalUserProcessor> _logger;
        private readonly IDeviceProvider _deviceProvider;
        private readonly IDeviceService _deviceService;
        private readonly IMapper _mapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalUserProcessor"/> class.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="deviceService"></param>
        /// <param name="deviceProvider"></param>
        /// <param name="mapper"></param>
        public LocalUserProcessor(
                ILogger<LocalUserProcessor> logger,
                IDeviceService deviceService,
                IDeviceProvider deviceProvider,
                IMapper mapper)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        public Task ResetPasscodeAsync(Device device, string loginID, string resetPasscode, CancellationToken cancellationToken)
        {
            // resetPasscode is not checked, so null or empty values are passed to the panel
            // unchanged.
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            ArgumentException.ThrowIfNullOrWhiteSpace(loginID, nameof(loginID));

            return UpdatePasscodeOnDeviceAsync(device, loginID, resetPasscode, cancellationToken);
        }

        public async Task DeleteOnDeviceAsync(Device device, string loginID, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(device, nameof(device));
            ArgumentException.ThrowIfNullOrWhiteSpace(loginID, nameof(loginID));

            var syncID = await GetSynchronizationIdAsync(device, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            var deleteUser = new MapDeleteUserModel
            {
                Id = loginID,
                UserModelSyncID = syncID.UserModelSyncID
            };

            await _deviceProvider.DeleteUserAsync(device, deleteUser, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        }

        public async Task CreateLocalUserAsync(MapAuthorizationModel mapAuthorization, Person user, string loginID, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(mapAuthorization, nameof(mapAuthorization));
            ArgumentNullException.ThrowIfNull(user, nameof(user));
            ArgumentException.ThrowIfNullOrWhiteSpace(loginID, nameof(loginID));

            // A null IsMultiDeviceUser is rejected as well, so only users explicitly marked
            // single-device get past this check.
            if (!user.IsMultiDeviceUser.HasValue || user.IsMultiDeviceUser.Value)
            {
                throw new InvalidOperationException("Cannot directly process multi device users.");
            }

            if (mapAuthorization.IsGroupAssignment)
            {
                throw new InvalidOperationException("Cannot process local users with group assignments.");
            }

            // Only the first assignment is looked at. If it exists, it must point at the
            // authorized device; otherwise the request fails before any panel call.
            var deviceAssignment = user.DeviceAssignments.FirstOrDefault();

            if (deviceAssignment != null)
            {
                if (deviceAssignment.Device == null || !deviceAssignment.Device.Id.Equals(mapAuthorization.DeviceOrDeviceGroupID))
                {
                    throw new InvalidOperationException("Cannot process request as user has corrupted assignments.");
                }
            }

            // Argument and assignment failures above are thrown without being logged; only
            // failures from here on reach the error log.
            try
            {
                // With no assignment yet, the authorization's target ID is used as the device ID;
                // group assignments were rejected above, so it names a device.
                var deviceId = deviceAssignment?.Device != null ? deviceAssignment.Device.Id : mapAuthorization.DeviceOrDeviceGroupID;
                var device = await _deviceService.GetDeviceAsync(deviceId, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                if (device == null)
                {
                    throw new DeviceNotFoundException(nameof(device));
                }

                // A 404 comes back as null, so a missing user is created and an existing one is
                // updated with the same mapped data.
                var existingUser = await TryGetPanelUserAsync(device, loginID, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                if (existingUser == null)
                {
                    await CreateOnPanelAsync(user, device, loginID, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    return;
                }

                // The sync ID is read from the panel right before each write and is never cached
                // between requests.
                var syncID = await GetSynchronizationIdAsync(device, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                var panelUser = _mapper.Map<MapUserModelPost>(user);

                // Id and sync ID are set after mapping, so they override anything the mapper
                // produced.
                panelUser.Id = loginID;
                panelUser.UserModelSyncID = syncID.UserModelSyncID;

                await _deviceProvider.UpdateUserAsync(device, panelUser, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Processor} failed at {update}", nameof(LocalUserProcessor), nameof(CreateLocalUserAsync));
                // A bare throw keeps the original exception and stack trace for callers.
                throw;
            }
        }

        private async Task<MapUserModelListModel?> TryGetPanelUserAsync(Device device, string loginID, CancellationToken cancellationToken)
        {
            try
            {
                return await _deviceProvider.GetDeviceUserAsync(device, loginID, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (MAP5000.Client.ApiException ex)
            {
                // Only 404 means absent; every other API status propagates.
                if (ex.StatusCode == 404) // Device user not found on device
                {
                    return null;
                }

                throw;
            }
        }

        private async Task CreateOnPanelAsync(Person user, Device device, string loginID, CancellationToken cancellationToken)
        {
            var syncID = await GetSynchronizationIdAsync(device, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            var panelUser = _mapper.Map<MapUserModelPost>(user);

            panelUser.Id = loginID;
            panelUser.UserModelSyncID = syncID.UserModelSyncID;

            await _deviceProvider.CreateUserAsync(device, panelUser, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task<MapSynchronizationIDsModel> GetSynchronizationIdAsync(Device device, CancellationToken cancellationToken)
        {
            var result = await _deviceProvider.GetSyncStatusAsync(device, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            // A null sync status is treated as the device being unreachable. Every create, update,
            // delete and passcode write goes through here, so none is sent without a sync ID.
            if (result != null)
            {
                return result;
            }

            _logger.LogInformation("{Handler} - Device {DeviceId} not available", nameof(LocalUserProcessor), device.Id);
            throw new DeviceNotAvailableException();
        }

        private async Task UpdatePasscodeOnDeviceAsync(Device device, string loginID, string passcode, CancellationToken cancellationToken)
        {
            var syncID = await GetSynchronizationIdAsync(device, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            // Only Id, sync ID and passcode are set; the rest of the user model is left at its
            // defaults.
            var postUser = new MapUserModelPost
            {
                Id = loginID,
                UserModelSyncID = syncID.UserModelSyncID,
                Passcode = passcode
            };

            await _deviceProvider.UpdateUserAsync(device, postUser, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
