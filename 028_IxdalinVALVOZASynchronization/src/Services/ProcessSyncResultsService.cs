/*
 * Applies the results of a device synchronization run to stored data. ProcessAsync gathers every
 * result for each device across all mediator responses, updates the device's synchronization
 * status and writes one history row per result, then logs and publishes a domain event for each
 * result. ResolvesPasscodeAndDataChanges reloads the assignments named by passcode or user update
 * results and updates them, plus their persons when an update succeeded.
 * RevertSynchronizationStatusDueToCancellationAsync moves devices still InProgress back to
 * Pending. The two public persistence methods and the status update catch and log any exception
 * instead of rethrowing it.
 */
using System.Linq.Expressions;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Client.Extensions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal sealed class ProcessSyncResultsService : IProcessSyncResultsService
{
    private readonly ILogger<ProcessSyncResultsService> _logger;
    private readonly IMediator _mediator;
    private readonly IPersonRepository _personRepository;
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDeviceHistoryRepository _deviceHistoryRepository;
    /// <summary>
    /// Used only when building failure history, to get a translation resource key for the
    /// exception.
    /// </summary>
    private readonly IExceptionTranslator _exceptionTranslator;

    public ProcessSyncResultsService(
        ILogger<ProcessSyncResultsService> logger,
        IMediator mediator,
        IPersonRepository personRepository,
        IDeviceAssignmentRepository deviceAssignmentRepository,
        IDeviceRepository deviceRepository,
        IDeviceHistoryRepository deviceHistoryRepository,
        IExceptionTranslator exceptionTranslator)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _deviceHistoryRepository = deviceHistoryRepository ?? throw new ArgumentNullException(nameof(deviceHistoryRepository));
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
    }

    public async Task ProcessAsync(
        IReadOnlyList<Device> devices,
        IReadOnlyList<SynchronizationMediatorResponse> mediatorResponses,
        CancellationToken cancellationToken)
    {
        foreach (Device device in devices)
        {
            // Flattens the results from every response whose key equals this device. For example,
            // responses holding 2 and 1 results for it give an array of 3. When no response
            // mentions the device the array is empty.
            SynchronizationResult[] syncResultsForDevice = mediatorResponses
                .SelectMany(mediatorResponse => mediatorResponse.SynchronizationResults
                    .Where(x => x.Key.Equals(device))
                    .SelectMany(y => y.Value))
                .ToArray();

            // Runs before logging and publishing. Its own failures are caught and logged inside
            // it, so events are still published when the save fails.
            await UpdateDeviceStatusAsync(device, syncResultsForDevice, cancellationToken);

            // Each result is logged and published one at a time, in the order it was gathered.
            foreach (SynchronizationResult item in syncResultsForDevice)
            {
                CreateLogMessage(device, item);
                await _mediator.Publish(new SynchronizationDeviceDomainEvent(device, item), cancellationToken);
            }
        }
    }

    public async Task ResolvesPasscodeAndDataChanges(IReadOnlyList<SynchronizationResult> synchronizationResults, CancellationToken cancellationToken)
    {
        try
        {
            // Keeps only UpdatePasscode or UpdateUser results that carry an assignment. Results
            // for other actions are ignored here.
            List<SynchronizationResult> updatePasscodeAndDataResults = synchronizationResults
                .Where(x => x.Action is SynchronizationAction.UpdatePasscode or SynchronizationAction.UpdateUser && x.DeviceAssignment is not null)
                .ToList();
            // The list is never null after ToList, so this returns exactly when nothing matched
            // and skips the query.
            if (updatePasscodeAndDataResults?.Count <= 0)
            {
                return;
            }

            // Loads the referenced assignments untracked, together with the assignment type,
            // group, device and person graph. The Where limits them to the distinct assignments
            // named by the filtered results.
            List<DeviceAssignment> deviceAssignments = await _deviceAssignmentRepository.AllDeviceAssignments
                .AsNoTracking()
                .Include(x => x.AssignmentType)
                .Include(x => x.DeviceGroup)
                .Include(x => x.Device)
                .Include(x => x.Person)
                    .ThenInclude(x => x.SmartKey)
                        .ThenInclude(x => x.SmartKeyType)
                .Include(x => x.Person)
                    .ThenInclude(x => x.SmartKey)
                        .ThenInclude(x => x.Profile)
                .Include(x => x.Person)
                    .ThenInclude(x => x.Access)
                        .ThenInclude(x => x.AccessType)
                .Include(x => x.Person)
                    .ThenInclude(x => x.Access)
                        .ThenInclude(x => x.AccessProfile)
                .Include(x => x.Person)
                    .ThenInclude(x => x.Language)
                .Where(x => updatePasscodeAndDataResults.Select(y => y.DeviceAssignment).Distinct().Contains(x))
                .ToListAsync(cancellationToken);

            foreach (DeviceAssignment deviceAssignment in deviceAssignments)
            {
                // Every loaded assignment is passed to the repository update, whether its
                // synchronization succeeded or not.
                await _deviceAssignmentRepository.UpdateAsync(deviceAssignment, deviceAssignment.RowVersion, cancellationToken);

                // The person is updated only if at least one result for this assignment succeeded.
                // For example, a failed UpdateUser with a successful UpdatePasscode still updates
                // the person.
                if (updatePasscodeAndDataResults.Exists(x => x.DeviceAssignment is not null && x.DeviceAssignment.Id == deviceAssignment.Id && x.Successful))
                {
                    var person = deviceAssignment.Person;
                    await _personRepository.UpdateAsync(person, person.RowVersion, cancellationToken);
                }
            }

            // One save covers all assignment and person updates. On failure the error is logged
            // and the caller is not told.
            await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Method}() for {Service} failed.", nameof(ResolvesPasscodeAndDataChanges), nameof(ProcessSyncResultsService));
        }
    }

    public async Task RevertSynchronizationStatusDueToCancellationAsync(CancellationToken cancellationToken)
    {
        try
        {
            // The null check runs before Equals, so devices without a status are skipped.
            List<Device> devices = await _deviceRepository
                .AllDevices
                .Where(d => d.SynchronizationStatus != null && d.SynchronizationStatus.Equals(DeviceSynchronizationStatus.InProgress))
                .ToListAsync(cancellationToken);

            foreach (var device in devices)
            {
                // Devices that were InProgress become Pending again.
                device.ChangeSynchronizationStatus(DeviceSynchronizationStatus.Pending);
                await _deviceRepository.UpdateAsync(device, device.RowVersion, cancellationToken);
            }

            await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Method}() for {Service} failed.", nameof(RevertSynchronizationStatusDueToCancellationAsync), nameof(ProcessSyncResultsService));
        }
    }

    /// <summary>
    /// Successful results are logged as information and failed ones as a warning. For failures, the
    /// same placeholder that holds true on success carries the error text instead.
    /// </summary>
    private void CreateLogMessage(Device device, SynchronizationResult syncResult)
    {
        if (syncResult.Successful)
        {
            _logger.LogInformation(
                 "Sync device {deviceName} with action of {SynchronizationResultAction}. Sync successful: {SynchronizationResultStatus}.",
                device.Name,
                syncResult.Action,
                syncResult.Successful);
        }
        else
        {
            _logger.LogWarning(
                 "Sync device {deviceName} with action of {SynchronizationResultAction}. Sync failed: {SynchronizationResultStatus}.",
                device.Name,
                syncResult.Action,
                syncResult.Error?.Exception is null
                    ? null
                    : syncResult.Error?.Exception switch
                    {
                        MAP5000.Client.ApiException<MAP5000.Client.Error400> apiException400 => apiException400.ErrorMessage(),
                        MAP5000.Client.ApiException<MAP5000.Client.Error409> apiException409 => apiException409.ErrorMessage(),
                        var ex => ex?.Message,
                    });
        }
    }

    /// <summary>
    /// Reloads the device by id, so the status is judged from the stored state rather than the
    /// passed instance.
    /// </summary>
    private async Task UpdateDeviceStatusAsync(
        Device device,
        IReadOnlyList<SynchronizationResult> synchronizationResults,
        CancellationToken cancellationToken)
    {
        try
        {
            Device? deviceToUpdate = await _deviceRepository.GetAsync(device.Id, cancellationToken);

            if (deviceToUpdate is null)
            {
                return;
            }

            // An empty result list gives false here. An InProgress device with no results
            // therefore becomes Success.
            bool anyFailed = synchronizationResults.Any(x => !x.Successful);

            DeviceSynchronizationStatus? deviceSynchronizationStatus = null;

            // The rules are: InProgress becomes Error if any result failed, otherwise Success, and
            // Success becomes Error when any result failed. Every other combination, such as Error
            // or Pending, leaves the status unchanged.
            if (deviceToUpdate.SynchronizationStatus.Equals(DeviceSynchronizationStatus.InProgress))
            {
                deviceSynchronizationStatus = anyFailed ? DeviceSynchronizationStatus.Error : DeviceSynchronizationStatus.Success;
            }

            if (deviceToUpdate.SynchronizationStatus.Equals(DeviceSynchronizationStatus.Success) && anyFailed)
            {
                deviceSynchronizationStatus = DeviceSynchronizationStatus.Error;
            }

            // The device is only marked for update when a new status was chosen.
            if (deviceSynchronizationStatus is not null)
            {
                deviceToUpdate.ChangeSynchronizationStatus(deviceSynchronizationStatus);
                await _deviceRepository.UpdateAsync(deviceToUpdate, deviceToUpdate.RowVersion, cancellationToken);
            }

            // One history row is added per result, even when the status did not change.
            await _deviceHistoryRepository.AddAsync(synchronizationResults.Select(x => DeviceHistoryFactory(deviceToUpdate.Id, x)));

            // The status change and the history rows are saved together.
            await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Method}() for {Service} failed.", nameof(UpdateDeviceStatusAsync), nameof(ProcessSyncResultsService));
        }
    }

    private DeviceHistory DeviceHistoryFactory(Guid deviceId, SynchronizationResult result)
    {
        // Chooses the success or failure history shape from the result's Successful flag.
        return result.Successful ? DeviceHistorySuccessFactory(deviceId, result) : DeviceHistoryFailureFactory(deviceId, result);
    }

    private static DeviceHistory DeviceHistorySuccessFactory(Guid deviceId, SynchronizationResult result)
    {
        // Success rows carry no error type, resource key or message.
        return new DeviceHistory(deviceId, result.CreationDate, result.Action, null, null, null);
    }

    private DeviceHistory DeviceHistoryFailureFactory(Guid deviceId, SynchronizationResult result)
    {
        // A failed result must carry an Error, and a missing one throws here.
        ArgumentNullException.ThrowIfNull(result.Error);

        var exception = result.Error.Exception;

        // The resource key may be null when the translator knows no key for this exception.
        var errorMessageObject = _exceptionTranslator.GetTranslationResourceKey(exception);

        // API exception messages are always kept. For other exceptions the raw Message is stored
        // only when no resource key exists.
        var errorMessageString = exception switch
        {
            MAP5000.Client.ApiException<MAP5000.Client.Error400> apiException400 => apiException400.ErrorMessage(),
            MAP5000.Client.ApiException<MAP5000.Client.Error409> apiException409 => apiException409.ErrorMessage(),
            var ex => errorMessageObject is null ? ex?.Message : null,
        };

        // For example, an exception without a key is stored with the key "NotLocalizableError" and
        // its Message. One with a key is stored with that key and a null message.
        return new DeviceHistory(deviceId, result.CreationDate, result.Action, result.Error.ErrorType, errorMessageObject ?? "NotLocalizableError", errorMessageString);
    }
}
