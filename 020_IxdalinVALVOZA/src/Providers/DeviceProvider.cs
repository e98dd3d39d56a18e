/*
 * Wraps the device client manager for stored devices, using AutoMapper to turn application models
 * into client models and back. Device operations first build connection options in
 * CreateDeviceOptionsAsync, which rejects null or non-secure devices and adds the configured
 * response timeout, then call the client and map the result. On any failure, HandleUnsecureDevice
 * checks for a ThumbprintException and, if it finds one, marks the stored device unsecure and
 * saves it, after which the original exception is rethrown. GetCertificateThumbprintAsync and
 * GetDeviceInformationAsync take raw address data instead of a Device, so they skip both the
 * secure check and that failure handling.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Client.ApiClient;
using Ixdalin.VALVOZA.MAP5000.Client.Exceptions;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Devices;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Domain.Services;

namespace Ixdalin.VALVOZA.Providers
{
    internal sealed class DeviceProvider : IDeviceProvider
    {
        /// <summary>
        /// Static, so the single permit is shared by every DeviceProvider instance in the process.
        /// Concurrent failures therefore load, mark and save devices one after another instead of
        /// interleaving their repository updates.
        /// </summary>
        private static readonly SemaphoreSlim _lockHandleUnsecureDevice = new(1, 1);

        private readonly IDeviceRepository _deviceRepository;
        private readonly ISynchronizationConfigurationService _syncConfigurationService;
        private readonly ILogger<DeviceProvider> _logger;
        private readonly IMapper _mapper;
        private readonly IMap5000ClientManager _mapClientManager;

        public DeviceProvider(
            IDeviceRepository deviceRepository,
            ISynchronizationConfigurationService syncConfigurationService,
            ILogger<DeviceProvider> logger,
            IMapper mapper,
            IMap5000ClientManager mapClientManager)
        {
            _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
            _syncConfigurationService = syncConfigurationService ?? throw new ArgumentNullException(nameof(syncConfigurationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _mapClientManager = mapClientManager ?? throw new ArgumentNullException(nameof(mapClientManager));
        }

        /// <summary>
        /// Takes no Device, so there is no secure check and a failure propagates without unsecure
        /// handling. Only the configured timeout is added to the caller's address and port.
        /// </summary>
        public async Task<string> GetCertificateThumbprintAsync(string ipAddress, ushort port, CancellationToken cancellationToken)
        {
            var timeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);
            var thumbprint = await _mapClientManager.GetCertificateThumbprintAsync(ipAddress, port, timeout, cancellationToken);

            return thumbprint;
        }

        /// <summary>
        /// Options come straight from the caller's model, including the supplied thumbprint,
        /// instead of from a stored Device, so the Secure check in CreateDeviceOptionsAsync does
        /// not apply. The last options argument is passed as null.
        /// </summary>
        public async Task<DeviceConfig> GetDeviceInformationAsync(GetDeviceInformationModel getDeviceInformationModel, CancellationToken cancellationToken)
        {
            var timeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);
            var deviceOptions = new MAP5000.Client.Models.DeviceOptions(
                    getDeviceInformationModel.IPV4,
                    getDeviceInformationModel.Port,
                    getDeviceInformationModel.Username,
                    getDeviceInformationModel.Passcode,
                    getDeviceInformationModel.Thumbprint,
                    timeout,
                    null);
            var deviceConfigModel = await _mapClientManager.GetDeviceDescriptionAsync(deviceOptions, cancellationToken);

            return _mapper.Map<DeviceConfig>(deviceConfigModel);
        }

        public async Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var deviceUserIds = await _mapClientManager.GetAllDeviceUserIdsAsync(deviceOptions, cancellationToken);

                // A null result from the client becomes an empty read-only list, so callers can
                // enumerate the result without checking for null.
                return deviceUserIds ?? new List<string>(0).AsReadOnly();
            }
            catch (Exception ex)
            {
                // Errors raised inside the handler after it takes the lock are logged, not thrown,
                // so the bare throw below re-raises the original exception with its stack trace. A
                // cancelled wait on the lock is the exception: that cancellation escapes in its
                // place.
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        /// <summary>
        /// The optional timeout is handed to the client call separately from the configured timeout
        /// already built into the options.
        /// </summary>
        public async Task<MapSynchronizationIDsModel> GetSyncStatusAsync(Device device, CancellationToken cancellationToken, TimeSpan? timeout = null)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var syncIDs = await _mapClientManager.GetSyncStatusAsync(deviceOptions, cancellationToken, timeout);

                return _mapper.Map<MapSynchronizationIDsModel>(syncIDs);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapUserModelSyncIDModel> CreateUserAsync(Device device, MapUserModelPost createUserModel, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var createdUser = await _mapClientManager.CreateUserAsync(deviceOptions, _mapper.Map<MAP5000.Client.UserModelPost>(createUserModel), cancellationToken);

                return _mapper.Map<MapUserModelSyncIDModel>(createdUser);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapUserModelSyncIDModel> UpdateUserAsync(Device device, MapUserModelPost updateUserModel, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var updatedUser = await _mapClientManager.UpdateUserAsync(deviceOptions, _mapper.Map<MAP5000.Client.UserModelPost>(updateUserModel), cancellationToken);

                return _mapper.Map<MapUserModelSyncIDModel>(updatedUser);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapUserModelSyncIDModel> DeleteUserAsync(Device device, MapDeleteUserModel deleteUserModel, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                // The delete model is mapped to the same client type that create and update send.
                var deletedUserResult = await _mapClientManager.DeleteUserAsync(deviceOptions, _mapper.Map<MAP5000.Client.UserModelPost>(deleteUserModel), cancellationToken);

                return _mapper.Map<MapUserModelSyncIDModel>(deletedUserResult);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapUserModelList> GetAllDeviceUsersFromUserModelListAsync(Device device, TimeSpan? timeout, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var deviceUsers = await _mapClientManager.GetAllDeviceUsersFromUserModelListAsync(deviceOptions, cancellationToken, timeout);

                return _mapper.Map<MapUserModelList>(deviceUsers);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        /// <summary>
        /// syncId goes to the client with the request for user changes. Unlike
        /// GetAllDeviceUsersFromUserModelListAsync, the timeout here is required.
        /// </summary>
        public async Task<MapUserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(Device device, long syncId, TimeSpan timeout, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var deviceUsers = await _mapClientManager.GetAllDeviceUsersChangesFromUserModelListAsync(deviceOptions, syncId, cancellationToken, timeout);

                return _mapper.Map<MapUserModelList>(deviceUsers);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapAccessModelList> GetAllAccessProfilesAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var accessProfiles = await _mapClientManager.GetAllAccessProfilesAsync(deviceOptions, cancellationToken);

                return _mapper.Map<MapAccessModelList>(accessProfiles);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapSmartkeyModelList> GetAllSmartKeyProfilesAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var smartKeyProfiles = await _mapClientManager.GetAllSmartKeyProfilesAsync(deviceOptions, cancellationToken);

                return _mapper.Map<MapSmartkeyModelList>(smartKeyProfiles);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapMultiDeviceUserRange> GetAllMultiDeviceUserRangesAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var multiDeviceRanges = await _mapClientManager.GetAllMultiDeviceUserRangesAsync(deviceOptions, cancellationToken);

                return _mapper.Map<MapMultiDeviceUserRange>(multiDeviceRanges);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task UpdateMultiDeviceUserRangesAsync(Device device, IReadOnlyCollection<MultiUserRange> multiUserRanges, long valvozaUserGroupSyncID, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                // The group sync ID travels with the ranges in one payload. An empty
                // multiUserRanges sends an empty UserIds list.
                var multiDeviceUserRanges = new MAP5000.Client.Mumusergroup_mixarray
                {
                    MumusergroupSyncID1 = valvozaUserGroupSyncID,
                    UserIds = new List<object>()
                };
                // A range with a FinalValue becomes a two-element int array, so 100 to 199 gives
                // [100, 199]. A range without one becomes its bare InitialValue, so 42 gives 42.
                // Both shapes sit in the same object list.
                foreach (var userRange in multiUserRanges)
                {
                    if (userRange.FinalValue is not null)
                    {
                        multiDeviceUserRanges.UserIds.Add(new[] { (int)userRange.InitialValue, (int)userRange.FinalValue.Value });
                    }
                    else
                    {
                        multiDeviceUserRanges.UserIds.Add(userRange.InitialValue);
                    }
                }

                await _mapClientManager.UpdateMultiDeviceUserRangesAsync(deviceOptions, multiDeviceUserRanges, cancellationToken);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task SynchronizeDateTimeAsync(Device device, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var time = new MAP5000.Client.Time_in
                {
                    Cmd = MAP5000.Client.Time_inCmd.Set,
                    UtcDateTime = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                };

                await _mapClientManager.SetDateTimeAsync(deviceOptions, time, cancellationToken);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        public async Task<MapUserModelListModel> GetDeviceUserAsync(Device device, string loginID, CancellationToken cancellationToken)
        {
            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken);
                var deviceUser = await _mapClientManager.GetDeviceUserAsync(deviceOptions, loginID, cancellationToken);

                return _mapper.Map<MapUserModelListModel>(deviceUser);
            }
            catch (Exception ex)
            {
                await HandleUnsecureDevice(ex, cancellationToken);
                throw;
            }
        }

        /// <summary>
        /// Always returns normally except when the wait is cancelled, so each catch block can
        /// follow it with a bare throw.
        /// </summary>
        private async Task HandleUnsecureDevice(Exception exception, CancellationToken cancellationToken)
        {
            // The wait sits outside the try, so a cancelled wait never reaches the finally and
            // never releases a permit it did not acquire.
            await _lockHandleUnsecureDevice.WaitAsync(cancellationToken);
            try
            {
                // Only the exception itself or its direct InnerException is checked. A
                // ThumbprintException nested two or more levels deep is not found, and the device
                // stays as it is.
                var thumbprintException = (exception is ThumbprintException ?
                    exception
                    : exception.InnerException)
                    as ThumbprintException;

                if (thumbprintException is not null)
                {
                    // The device is loaded by the ID carried in the exception, not taken from the
                    // caller's Device, so the change is based on the repository's current copy.
                    var device = await _deviceRepository.GetAsync(thumbprintException.DeviceId, cancellationToken);

                    // If no device with that ID exists, nothing is changed and nothing is logged.
                    if (device is not null)
                    {
                        device.ChangeToUnsecure();
                        // The loaded RowVersion is passed with the update, and SaveEntitiesAsync
                        // then commits it. Without the save the unsecure flag would not be
                        // persisted.
                        await _deviceRepository.UpdateAsync(device, device.RowVersion, cancellationToken);
                        await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

                        _logger.LogInformation("Device {Name} checked as unsecure.", device.Name);
                    }
                }
            }
            catch (Exception exceptionThumbprint)
            {
                // Logging and swallowing this exception keeps it from replacing the device
                // exception that the caller is about to rethrow.
                _logger.LogError(exceptionThumbprint, "{Provider} failed.", nameof(DeviceProvider));
            }
            finally
            {
                // Runs whenever the wait succeeded, including after a failed lookup or save, so
                // later failures are not blocked.
                _lockHandleUnsecureDevice.Release();
            }
        }

        private async Task<MAP5000.Client.Models.DeviceOptions> CreateDeviceOptionsAsync(Device device, CancellationToken cancellationToken)
        {
            if (device is null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            // The check happens before any network call. The DeviceNotSecuredException is raised
            // inside each caller's try, so it also passes through HandleUnsecureDevice, which
            // ignores it because it is not a ThumbprintException, and is then rethrown.
            if (!device.Secure)
            {
                throw new DeviceNotSecuredException($"Device {device.NetworkAddress.IPV4}:{device.NetworkAddress.Port} is not secured.");
            }

            var timeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);

            return device.AsDeviceOptions(timeout);
        }

        private async Task<TimeSpan> GetCurrentConfiguredTimeoutAsync(CancellationToken cancellationToken)
        {
            var syncConfiguration = await _syncConfigurationService.GetAsync(cancellationToken);

            // DeviceMaxResponseTime is read as seconds, so a value of 30 gives a 30-second
            // TimeSpan. The configuration is fetched on every call and not cached in this class.
            return TimeSpan.FromSeconds(syncConfiguration.Item1.DeviceMaxResponseTime);
        }
    }
}
