/*
 * Applies the outcomes of a synchronization run to stored data. ProcessAsync collects each
 * device's results from all mediator responses, updates the device's synchronization status and
 * writes one history row per result, then logs each result and publishes a domain event for it.
 * ResolvesPasscodeAndDataChanges reloads the device assignments touched by passcode or data
 * updates and marks them, and in some cases their persons, as updated before one save. Both
 * persisting paths log exceptions instead of rethrowing them. The history row for a failed result
 * stores an error type, a translation resource key and a message chosen by exception kind.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Models.Synchronization;
using SynchronizationResult = Ixdalin.VALVOZA.Domain.Events.Synchronization.SynchronizationResult;
using Ixdalin.VALVOZA.MAP5000.Client;
using Ixdalin.VALVOZA.MAP5000.Client.Extensions;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

internal sealed class ProcessSyncResultsService : IProcessSyncResultsService
{
    private readonly ILogger<ProcessSyncResultsService> _logger;
    private readonly IMediator _mediator;
    private readonly IPersonRepository _personRepository;
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDeviceHistoryRepository _deviceHistoryRepository;
    private readonly IExceptionTranslator _exceptionTranslator;

    /// <summary>
    /// Every dependency is required, and a null argument throws ArgumentNullException.
    /// </summary>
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

    public async Task ProcessAsync(IReadOnlyList<Device> devices, IReadOnlyList<SynchronizationMediatorResponse> mediatorResponses, CancellationToken cancellationToken)
    {
        foreach (var device in devices) // even if there's no sync results sending for devices and statuses will be updated accordingly
        {
            // Results are matched by equality between the device and each dictionary key, and the
            // matches from every response are concatenated. ToArray makes one snapshot that is
            // reused for the status update and the loop below.
            var syncResultsForDevice = mediatorResponses
                .SelectMany(mediatorResponse => mediatorResponse
                    .SynchronizationResults
                    .Where(x => x.Key.Equals(device))
                    .SelectMany(y => y.Value))
                .ToArray();

            // This runs before any event is published, even when the array is empty. An InProgress
            // device with no results therefore becomes Success. A failure inside this call is only
            // logged, so logging and publishing still go ahead.
            await UpdateDeviceStatusAsync(device, syncResultsForDevice, cancellationToken);

            foreach (var syncResult in syncResultsForDevice)
            {
                CreateLogMessage(device, syncResult);

                // Events are published one at a time, in result order, and each publish is awaited
                // before the next.
                await _mediator.Publish(new SynchronizationDeviceDomainEvent(device, syncResult), cancellationToken);
            }
        }
    }
    public async Task ResolvesPasscodeAndDataChanges(IReadOnlyList<SynchronizationResult> synchronizationResults, CancellationToken cancellationToken)
    {
        try
        {
            // Only passcode and data updates that reference an assignment count here, whether they
            // succeeded or failed.
            var updatePasscodeAndDataResults = synchronizationResults.Where(x => (x.Action == SynchronizationAction.PersonPasscodeUpdate || x.Action == SynchronizationAction.PersonDataUpdate) && x.DeviceAssignment != null).ToList();

            if (updatePasscodeAndDataResults == null || !updatePasscodeAndDataResults.Any())
            {
                // Returns without querying the database when no result qualifies.
                return;
            }

            // The assignments are loaded untracked, with their person graph, and filtered to those
            // equal to an assignment referenced by a qualifying result. Distinct avoids repeating
            // an assignment that appears in several results.
            var deviceAssignments = await _deviceAssignmentRepository
                .AllDeviceAssignments
                .AsNoTracking()
                .Include(x => x.AssignmentType)
                .Include(x => x.DeviceGroup)
                .Include(x => x.Device)
                .Include(x => x.Person)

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

            foreach (var deviceAssignment in deviceAssignments)
            {
                // Each loaded assignment is updated with its own RowVersion whatever its results
                // were.
                await _deviceAssignmentRepository.UpdateAsync(deviceAssignment, deviceAssignment.RowVersion, cancellationToken);

                // The person is updated if at least one result for this assignment Id succeeded.
                // For example, one failed passcode update plus one successful data update still
                // updates the person.
                if (updatePasscodeAndDataResults.Any(x => x.DeviceAssignment != null && x.DeviceAssignment.Id == deviceAssignment.Id && x.Successful))
                {
                    var person = deviceAssignment.Person;

                    await _personRepository.UpdateAsync(person, person.RowVersion, cancellationToken);
                }
            }

            // One save, through the assignment repository's unit of work, commits every assignment
            // and person update queued above.
            await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            // Any failure, including a failed save, is logged and swallowed, so the caller never
            // sees an exception.
            _logger.LogError(ex, "{Method}() for {Service} failed.", nameof(ResolvesPasscodeAndDataChanges), nameof(ProcessSyncResultsService));
        }
    }

    /// <summary>
    /// A success is logged as information. A failure is logged as a warning whose message depends
    /// on the exception type, and it is null when the result carries no Error or exception.
    /// </summary>
    private void CreateLogMessage(Device device, SynchronizationResult syncResult)
    {
        if (syncResult.Successful)
        {
            _logger.LogInformation("Sync device {deviceName} with action of {SynchronizationResultAction}. Sync successful: {SynchronizationResultStatus}.", device.Name, syncResult.Action, syncResult.Successful);
        }
        else
        {
            var errorMessage = syncResult.Error?.Exception switch
            {
                ApiException<Error400> ex => ex.ErrorMessage(),
                ApiException<Error409> ex => ex.ErrorMessage(),
                System.Exception ex => ex.Message,
                _ => default
            };
            _logger.LogWarning("Sync device {deviceName} with action of {SynchronizationResultAction}. Sync failed: {SynchronizationResultStatus}.", device.Name, syncResult.Action, errorMessage);
        }
    }

    /// <summary>
    /// Status transitions: InProgress becomes Error if any result failed and Success otherwise.
    /// Success becomes Error only when a result failed. Any other stored status is left unchanged.
    /// If the device is not found, no history is written either.
    /// </summary>
    private async Task UpdateDeviceStatusAsync(Device device, IReadOnlyList<SynchronizationResult> synchronizationResults, CancellationToken cancellationToken)
    {
        try
        {
            var deviceToUpdate = await _deviceRepository.GetAsync(device.Id, cancellationToken);
            if (deviceToUpdate == null)
            {
                return;
            }
            // An empty result list gives false here.
            var hasErrors = synchronizationResults.Any(x => !x.Successful);

            DeviceSynchronizationStatus? syncStatus = null;


            if (deviceToUpdate.SynchronizationStatus.Equals(DeviceSynchronizationStatus.InProgress))
            {
                syncStatus = hasErrors ? DeviceSynchronizationStatus.Error : DeviceSynchronizationStatus.Success;
            }
            if (deviceToUpdate.SynchronizationStatus.Equals(DeviceSynchronizationStatus.Success) && hasErrors)
            {
                syncStatus = DeviceSynchronizationStatus.Error;
            }

            if (syncStatus != null)
            {
                deviceToUpdate.ChangeSynchronizationStatus(syncStatus);
                await _deviceRepository.UpdateAsync(deviceToUpdate, deviceToUpdate.RowVersion, cancellationToken);
            }

            // History rows are added for every result, even when the status did not change.
            await _deviceHistoryRepository.AddAsync(synchronizationResults.Select(x => DeviceHistoryFactory(deviceToUpdate.Id, x)));
            // Status and history changes are committed together through the device repository's
            // unit of work.
            await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Method}() for {Service} failed.", nameof(UpdateDeviceStatusAsync), nameof(ProcessSyncResultsService));
        }
    }

    /// <summary>
    /// Each result is mapped to a success or failure row by its Successful flag.
    /// </summary>
    private DeviceHistory DeviceHistoryFactory(Guid deviceId, SynchronizationResult result)
    {
        return result.Successful
            ? DeviceHistorySuccessFactory(deviceId, result)
            : DeviceHistoryFailureFactory(deviceId, result);
    }

    private static DeviceHistory DeviceHistorySuccessFactory(Guid deviceId, SynchronizationResult result)
    {
        // A success row has the default error type and a null resource key and message.
        return new DeviceHistory(deviceId, result.CreationDate, result.Action, default, null, null);
    }

    private DeviceHistory DeviceHistoryFailureFactory(Guid deviceId, SynchronizationResult result)
    {
        // A failed result must carry an Error. Otherwise this throws, and the exception reaches
        // the catch in UpdateDeviceStatusAsync, which skips the save that follows.
        ArgumentNullException.ThrowIfNull(result.Error);
        var exception = result.Error.Exception;
        var errorResourceKey = _exceptionTranslator.GetTranslationResourceKey(exception);

        // Messages from 400 and 409 API errors come from their error bodies. Any other exception
        // keeps its Message only when no translation key exists. A null exception gives null.
        var errorMessage = exception switch
        {
            ApiException<Error400> ex => ex.ErrorMessage(),
            ApiException<Error409> ex => ex.ErrorMessage(),
            System.Exception ex => errorResourceKey == null ? ex.Message : null,
            _ => default
        };

        // When the translator returns no key, "NotLocalizableError" is stored so that the row
        // still has a resource key.
        return new DeviceHistory(deviceId, result.CreationDate, result.Action, result.Error.ErrorType, errorResourceKey ?? "NotLocalizableError",  errorMessage);
    }
}
