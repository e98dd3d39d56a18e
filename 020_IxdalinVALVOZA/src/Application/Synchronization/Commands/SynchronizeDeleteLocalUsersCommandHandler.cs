/*
 * Removes people from the application whose login ID is no longer on a panel's user list. Handle
 * loads specific-device assignments once, with their device, person and access data, for persons
 * flagged as single-device users. For each panel in the request's current data, it selects that
 * panel's assignments whose login ID is neither a reserved multi-user ID nor a key in the panel's
 * users. DeletePersonsAndDeviceAssignments deletes each matched assignment and its person, saves
 * once, and turns the outcome into one result per assignment. The results are returned keyed by
 * device.
 */
namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Synchronization;
using Ixdalin.VALVOZA.Extensions;

internal sealed class SynchronizeDeleteLocalUsersCommandHandler : IRequestHandler<SynchronizeDeleteLocalUsersCommand, SynchronizationMediatorResponse>
{
    private readonly ILogger<SynchronizeDeleteLocalUsersCommandHandler> _logger;
    private readonly IPersonRepository _personRepository;
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;

    public SynchronizeDeleteLocalUsersCommandHandler(ILogger<SynchronizeDeleteLocalUsersCommandHandler> logger, IPersonRepository personRepository, IDeviceAssignmentRepository deviceAssignmentRepository)
    {
        this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this._personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        this._deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
    }

    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeDeleteLocalUsersCommand request, CancellationToken cancellationToken)
    {
        this._logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeDeleteLocalUsersCommandHandler));

        if (request == null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        var result = new Dictionary<Device, List<SynchronizationResult>>();

        try
        {
            // Only rows where IsMultiDeviceUser is explicitly false pass the filter, so persons
            // with a null flag are never considered for deletion. The list is loaded once and
            // reused for every panel.
            var deviceAssignments = await _deviceAssignmentRepository
            .AllDeviceAssignments
            .AsNoTracking()
            .Include(da => da.Device)
            .Include(da => da.Person)
            .ThenInclude(da => da.Access)
            .Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && x.Person.IsMultiDeviceUser.HasValue && !x.Person.IsMultiDeviceUser.Value)
            .ToListAsync(cancellationToken);

            // Missing ranges give an empty list, so no login ID is exempt. Each ID is compared as
            // a three-digit string: 7 becomes "007" and 1234 stays "1234".
            var multiDeviceUserRanges = request.SynchronizationData.Context.MultiUserRanges?.GetMultiUserIds() ?? new List<int>();

            var panelsCurrentData = request.SynchronizationData.PanelsCurrentData;

            foreach (var device in panelsCurrentData)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // A panel without a user list is skipped rather than treated as empty. An empty
                // dictionary would instead match every eligible assignment on that panel.
                if (device.Value.UserData.Users is null)
                {
                    continue;
                }

                // This query is deferred. It is re-evaluated by Any, by the delete loop and by
                // each result mapping, all over the same in-memory list and panel data.
                var deviceAssignmentsToDelete = deviceAssignments.Where(x => x.Device?.Id == device.Key.Id &&
                                                                        x.Person.Access is not null &&
                                                                        !string.IsNullOrWhiteSpace(x.Person.Access.LoginID) &&
                                                                        !multiDeviceUserRanges.Select(d => d.ToString("000")).Contains(x.Person.Access.LoginID) &&
                                                                        !device.Value.UserData.Users.ContainsKey(x.Person.Access.LoginID));

                if (!deviceAssignmentsToDelete.Any())
                {
                    continue;
                }

                result.Add(device.Key, await DeletePersonsAndDeviceAssignments(deviceAssignmentsToDelete, device.Key, cancellationToken));
            }
        }
        catch (Exception ex)
        {
            // Cancellation and other errors are logged, not rethrown. The response then holds only
            // the panels finished before the failure.
            _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeDeleteLocalUsersCommandHandler));
        }

        // Each list is exposed as IReadOnlyList without copying its elements.
        return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(result.ToDictionary(x => x.Key, x => x.Value
        as IReadOnlyList<SynchronizationResult>)));
    }

    private async Task<List<SynchronizationResult>> DeletePersonsAndDeviceAssignments(IEnumerable<DeviceAssignment> deviceAssignments, Device device, CancellationToken cancellationToken)
    {
        try
        {
            foreach (var deviceAssignment in deviceAssignments)
            {
                // The assignment is deleted by Id and RowVersion before its person. Both calls are
                // awaited in turn, so one panel's deletions run sequentially.
                await _deviceAssignmentRepository.DeleteAsync(deviceAssignment.Id, deviceAssignment.RowVersion, cancellationToken);
                await _personRepository.DeleteAsync(deviceAssignment.Person.Id, deviceAssignment.Person.RowVersion, cancellationToken);

                this._logger.LogInformation(
                    "Deleting from VALVOZA the local user with login ID {LoginId} assigned on the panel {Panel}.",
                    deviceAssignment.Person.Access?.LoginID ?? string.Empty,
                    device.Name);
            }

            // A single save covers every deletion for this panel. All its assignments therefore
            // share one outcome: three assignments yield three successes or three failures.
            var result = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            if(result.Successful)
            {
                return new List<SynchronizationResult>(deviceAssignments.Select(x => SynchronizationResult.Success(SynchronizationAction.Delete)));
            }
            else
            {
                return new List<SynchronizationResult>(deviceAssignments.Select(x => SynchronizationResult.Failed(SynchronizationAction.Delete, SynchronizationErrorType.ChangesCouldNotBeSavedInValvoza, result)));
            }
            
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeDeleteLocalUsersCommandHandler));
            // If any delete or the save throws, every assignment of this panel is reported failed
            // with the exception. Later panels are still processed by Handle.
            return new List<SynchronizationResult>(deviceAssignments.Select(x => SynchronizationResult.Failed(SynchronizationAction.Delete, SynchronizationErrorType.ChangesCouldNotBeSavedInValvoza, ex)));
        }
    }
}
