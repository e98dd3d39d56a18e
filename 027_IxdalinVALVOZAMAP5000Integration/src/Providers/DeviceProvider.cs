/*
 * Runs MAP5000 client operations against a stored Device and maps each client result into
 * integration models with AutoMapper. Every device-bound operation goes through an ExecuteAsync
 * helper, which refuses devices not flagged secure and builds connection options from the device
 * plus a response timeout read fresh from the synchronization configuration. When a call fails
 * with a ThumbprintException, whether thrown directly or wrapped one level deep, the stored device
 * is marked unsecure under a shared lock before the error reaches the caller. Thumbprint lookup
 * and device-information retrieval work from raw address data and skip both the secure check and
 * that exception handling.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Client.ApiClient;
using Ixdalin.VALVOZA.MAP5000.Client.Exceptions;
using Ixdalin.VALVOZA.MAP5000.Client.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Extensions;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Microsoft.Extensions.Logging;
using Device = Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate.Device;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Providers
{
    internal sealed class DeviceProvider : IDeviceProvider
    {
        private readonly IDeviceRepository _deviceRepository;
        private readonly ISynchronizationConfigurationService _syncConfigurationService;
        private readonly ILogger<DeviceProvider> _logger;
        private readonly IMapper _mapper;
        private readonly IMap5000ClientManager _mapClientManager;
        /// <summary>
        /// Used only with the fixed key nameof(DeviceProvider), so every unsecure-marking pass
        /// through this provider is serialized on one key, whichever device it concerns.
        /// </summary>
        private readonly ILock _lock;

        public DeviceProvider(
            IDeviceRepository deviceRepository,
            ISynchronizationConfigurationService syncConfigurationService,
            ILogger<DeviceProvider> logger,
            IMapper mapper,
            IMap5000ClientManager mapClientManager,
            ILock genericLock)
        {
            // Each dependency is checked here so a missing registration fails at construction
            // rather than on first use.
            _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
            _syncConfigurationService = syncConfigurationService ?? throw new ArgumentNullException(nameof(syncConfigurationService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _mapClientManager = mapClientManager ?? throw new ArgumentNullException(nameof(mapClientManager));
            _lock = genericLock ?? throw new ArgumentNullException(nameof(genericLock));
        }

        /// <summary>
        /// Takes no Device, so no secure check applies and a ThumbprintException from this call is
        /// not intercepted; only the configured timeout is added.
        /// </summary>
        public async Task<string> GetCertificateThumbprintAsync(string ipAddress, ushort port, CancellationToken cancellationToken)
        {
            var requestTimeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);

            return await _mapClientManager.GetCertificateThumbprintAsync(ipAddress, port, requestTimeout, cancellationToken);
        }

        /// <summary>
        /// Builds DeviceOptions straight from the caller's model, including the thumbprint it
        /// supplies, instead of going through CreateDeviceOptionsAsync, so it works for devices
        /// that are not marked secure.
        /// </summary>
        public async Task<DeviceInfo> GetDeviceInformationAsync(GetDeviceInformationModel getDeviceInformationModel, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(getDeviceInformationModel);

            var requestTimeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);

            var deviceOptions = new DeviceOptions(
                getDeviceInformationModel.IPV4,
                getDeviceInformationModel.Port,
                getDeviceInformationModel.Username,
                getDeviceInformationModel.Passcode,
                getDeviceInformationModel.Thumbprint, requestTimeout);

            var deviceDescription = await _mapClientManager.GetDeviceDescriptionAsync(deviceOptions, cancellationToken);

            return _mapper.Map<DeviceInfo>(deviceDescription);
        }

        public Task<IReadOnlyList<string>> GetAllDeviceUserIdsAsync(Device device, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceUsers = await _mapClientManager.GetAllDeviceUserIdsAsync(deviceOptions, cancellationToken);
                    // A null result from the client becomes an empty read-only list, so callers
                    // can enumerate without a null check.
                    if (deviceUsers is null)
                    {
                        return new List<string>().AsReadOnly();
                    }

                    return deviceUsers;
                },
                cancellationToken);
        }

        /// <summary>
        /// The optional timeout is passed to the client separately from deviceOptions, which
        /// already carry the configured timeout.
        /// </summary>
        public Task<MapSynchronizationIDsModel> GetSyncStatusAsync(Device device, CancellationToken cancellationToken, TimeSpan? timeout = null)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceSyncIDs = await _mapClientManager.GetSyncStatusAsync(deviceOptions, cancellationToken, timeout);
                    return _mapper.Map<MapSynchronizationIDsModel>(deviceSyncIDs);
                },
                cancellationToken);
        }

        public Task<MapUserModelSyncIDModel> CreateUserAsync(Device device, MapUserModelPost createUserModel, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var userModelSyncID = await _mapClientManager.CreateUserAsync(deviceOptions, _mapper.Map<UserModelPost>(createUserModel), cancellationToken);
                    return _mapper.Map<MapUserModelSyncIDModel>(userModelSyncID);
                },
                cancellationToken);
        }

        public Task<MapUserModelSyncIDModel> UpdateUserAsync(Device device, MapUserModelPost updateUserModel, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var userModelSyncID = await _mapClientManager.UpdateUserAsync(deviceOptions, _mapper.Map<UserModelPost>(updateUserModel), cancellationToken);
                    return _mapper.Map<MapUserModelSyncIDModel>(userModelSyncID);
                },
                cancellationToken);
        }

        public Task<MapUserModelSyncIDModel> DeleteUserAsync(Device device, MapDeleteUserModel deleteUserModel, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    // The delete model is mapped into the same UserModelPost type that create and
                    // update send.
                    var userModelSyncID = await _mapClientManager.DeleteUserAsync(deviceOptions, _mapper.Map<UserModelPost>(deleteUserModel), cancellationToken);
                    return _mapper.Map<MapUserModelSyncIDModel>(userModelSyncID);
                },
                cancellationToken);
        }

        public Task<MapUserModelList> GetAllDeviceUsersFromUserModelListAsync(Device device, TimeSpan? timeout, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceUsers = await _mapClientManager.GetAllDeviceUsersFromUserModelListAsync(deviceOptions, cancellationToken, timeout);
                    return _mapper.Map<MapUserModelList>(deviceUsers);
                },
                cancellationToken);
        }

        /// <summary>
        /// syncId is forwarded to the client together with the explicit timeout, alongside the
        /// configured timeout in deviceOptions.
        /// </summary>
        public Task<MapUserModelList> GetAllDeviceUsersChangesFromUserModelListAsync(Device device, long syncId, TimeSpan timeout, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceUsers = await _mapClientManager.GetAllDeviceUsersChangesFromUserModelListAsync(deviceOptions, syncId, cancellationToken, timeout);
                    return _mapper.Map<MapUserModelList>(deviceUsers);
                },
                cancellationToken);
        }

        public Task<MapAccessModelList> GetAllAccessProfilesAsync(Device device, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var accessModelList = await _mapClientManager.GetAllAccessProfilesAsync(deviceOptions, cancellationToken);
                    return _mapper.Map<MapAccessModelList>(accessModelList);
                },
                cancellationToken);
        }

        public Task<MapSmartkeyModelList> GetAllSmartKeyProfilesAsync(Device device, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var accessModelList = await _mapClientManager.GetAllSmartKeyProfilesAsync(deviceOptions, cancellationToken);
                    return _mapper.Map<MapSmartkeyModelList>(accessModelList);
                },
                cancellationToken);
        }

        public Task<MapMultiDeviceUserRange> GetAllMultiDeviceUserRangesAsync(Device device, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceMultiUserRange = await _mapClientManager.GetAllMultiDeviceUserRangesAsync(deviceOptions, cancellationToken);
                    return _mapper.Map<MapMultiDeviceUserRange>(deviceMultiUserRange);
                },
                cancellationToken);
        }

        public Task UpdateMultiDeviceUserRangesAsync(Device device, IReadOnlyCollection<MultiUserRange> multiUserRanges, long valvozaUserGroupSyncID, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    // UserIds is a list of object because it holds two kinds of entry: single ids
                    // and two-element [first, last] arrays.
                    var userRangeModel = new Mumusergroup_mixarray()
                    {
                        UserIds = new List<object>(),
                        MumusergroupSyncID1 = valvozaUserGroupSyncID
                    };

                    foreach (var multiUserRange in multiUserRanges)
                    {
                        // A range with both ends, for example 100 to 199, is added as int[] { 100,
                        // 199 }. A range with only InitialValue 5 is added as the bare value 5.
                        // The single value is added without the int cast used for pairs, so it is
                        // boxed in its own type.
                        if (multiUserRange.FinalValue.HasValue)
                        {
                            userRangeModel.UserIds.Add(new int[] { (int)multiUserRange.InitialValue, (int)multiUserRange.FinalValue.Value });
                        }
                        else
                        {
                            userRangeModel.UserIds.Add(multiUserRange.InitialValue);
                        }
                    }

                    await _mapClientManager.UpdateMultiDeviceUserRangesAsync(deviceOptions, userRangeModel, cancellationToken);
                },
                cancellationToken);
        }

        public Task SynchronizeDateTimeAsync(Device device, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    // UtcNow carries a zero offset, so zzz formats as +00:00, giving a string
                    // ending in, for example, T14:05:09+00:00.
                    var dateTimeModel = new Time_in()
                    {
                        Cmd = Time_inCmd.Item0,
                        UtcDateTime = DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:sszzz")
                    };

                    await _mapClientManager.SetDateTimeAsync(deviceOptions, dateTimeModel, cancellationToken);
                },
                cancellationToken);
        }

        public Task<MapUserModelListModel> GetDeviceUserAsync(Device device, string loginID, CancellationToken cancellationToken)
        {
            return ExecuteAsync(
                device,
                async deviceOptions =>
                {
                    var deviceUser = await _mapClientManager.GetDeviceUserAsync(deviceOptions, loginID, cancellationToken);
                    return _mapper.Map<MapUserModelListModel>(deviceUser);
                },
                cancellationToken);
        }

        /// <summary>
        /// Resolves the options, runs the operation, and on any exception lets HandleExceptionAsync
        /// act before rethrowing. A null options result becomes DeviceNotFoundException.
        /// DeviceNotSecuredException and cancellation also pass through the catch and, not being
        /// thumbprint errors, are rethrown unchanged with their stack.
        /// </summary>
        private async Task<TResult> ExecuteAsync<TResult>(Device device, Func<DeviceOptions, Task<TResult>> func, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(func);

            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken)
                    ?? throw new DeviceNotFoundException();

                return await func(deviceOptions);
            }
            catch (Exception ex)
            {
                // For a thumbprint error HandleExceptionAsync throws the ThumbprintException
                // itself, so the caller receives it rather than any wrapper and the bare throw
                // below is not reached. Otherwise the original exception is rethrown.
                await HandleExceptionAsync(ex, cancellationToken);
                throw;
            }
        }

        /// <summary>
        /// Counterpart for operations without a result; it follows the same option, secure-check
        /// and exception flow as the generic overload.
        /// </summary>
        private async Task ExecuteAsync(Device device, Func<DeviceOptions, Task> func, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(device);
            ArgumentNullException.ThrowIfNull(func);

            try
            {
                var deviceOptions = await CreateDeviceOptionsAsync(device, cancellationToken)
                    ?? throw new DeviceNotFoundException();

                await func(deviceOptions);
            }
            catch (Exception ex)
            {
                await HandleExceptionAsync(ex, cancellationToken);
                throw;
            }
        }

        private async Task HandleExceptionAsync(Exception ex, CancellationToken cancellationToken)
        {
            // Only the exception itself and its immediate InnerException are inspected; a
            // ThumbprintException nested deeper is not recognized and is rethrown as is.
            var thumbprintException = ex as ThumbprintException ?? ex.InnerException as ThumbprintException;
            if (thumbprintException is not null)
            {
                // The device is marked before the exception is rethrown, so by the time the caller
                // sees the error the stored device is already unsecure, unless the marking failed
                // and was only logged.
                await HandleUnsecureDeviceAsync(thumbprintException.DeviceId, cancellationToken);

                throw thumbprintException;
            }
        }

        private async Task HandleUnsecureDeviceAsync(Guid deviceId, CancellationToken cancellationToken)
        {
            // Acquired before the try block, so Release in finally runs only after a successful
            // acquire.
            await _lock.LockAsync(nameof(DeviceProvider), cancellationToken);

            try
            {
                // The device is reloaded by the id carried in the exception rather than taken from
                // the caller's instance, so the update works on current stored state and its
                // RowVersion. A device that no longer exists is skipped silently.
                var savedDevice = await _deviceRepository.GetAsync(deviceId, cancellationToken);
                if (savedDevice is not null)
                {
                    savedDevice.ChangeToUnsecure();

                    // Passes the RowVersion of the freshly loaded entity with the update, and
                    // SaveEntitiesAsync then commits it through the unit of work.
                    await _deviceRepository.UpdateAsync(savedDevice, savedDevice.RowVersion, cancellationToken);
                    await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

                    _logger.LogInformation("Device {Name} checked as unsecure.", savedDevice.Name);
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged and swallowed so that the ThumbprintException, not a
                // repository error, is what propagates to the caller.
                _logger.LogError(ex, "{Provider} failed.", nameof(DeviceProvider));
            }
            finally
            {
                _lock.Release(nameof(DeviceProvider));
            }
        }

        private async Task<DeviceOptions?> CreateDeviceOptionsAsync(Device device, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(device);

            // Checked before any network call, so no request is sent to a device flagged
            // non-secure.
            if (!device.Secure)
            {
                throw new DeviceNotSecuredException($"Device {device.NetworkAddress.IPV4}:{device.NetworkAddress.Port} is not secured.");
            }

            var requestTimeout = await GetCurrentConfiguredTimeoutAsync(cancellationToken);

            // AsDeviceOptions may yield null, which ExecuteAsync turns into
            // DeviceNotFoundException.
            return device.AsDeviceOptions(requestTimeout);
        }

        private async Task<TimeSpan> GetCurrentConfiguredTimeoutAsync(CancellationToken cancellationToken)
        {
            var result = await _syncConfigurationService.GetAsync(cancellationToken);

            // Read on every call, so configuration changes apply without recreating the provider.
            // DeviceMaxResponseTime is taken as seconds: a value of 30 gives a timeout of
            // 00:00:30.
            return TimeSpan.FromSeconds(result.Item1.DeviceMaxResponseTime);
        }
    }
}
