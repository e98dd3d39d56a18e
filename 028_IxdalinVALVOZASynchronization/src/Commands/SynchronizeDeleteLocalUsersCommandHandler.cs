using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Synchronization.Extensions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    /// <summary>
    /// When we also manage local users it can happen that we have to delete some local users through device assignments if they are no longer in the PanelCurrentData.
    /// </summary>
    internal sealed class SynchronizeDeleteLocalUsersCommandHandler
        : IRequestHandler<SynchronizeDeleteLocalUsersCommand, SynchronizationMediatorResponse>
    {
        private readonly ILogger<SynchronizeDeleteLocalUsersCommandHandler> _logger;
        private readonly IPersonRepository _personRepository;
        private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;

        /// <summary>
        /// Constructs a <see cref="SynchronizeDeleteLocalUsersCommandHandler"/> instance.
        /// </summary>
        /// <param name="logger">The injected <see cref="ILogger"/>.</param>
        public SynchronizeDeleteLocalUsersCommandHandler(ILogger<SynchronizeDeleteLocalUsersCommandHandler> logger,
            IPersonRepository personRepository, IDeviceAssignmentRepository deviceAssignmentRepository)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
            _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        }

        /// <summary>
        /// It finds all the local users defined on device assigments for each device and it deletes the device assignments and, if needed, the corresponding local users(persons).
        /// </summary>
        /// <returns>Returns a <see cref="SynchronizationMediatorResponse"/>.</returns>
        public async Task<SynchronizationMediatorResponse> Handle(SynchronizeDeleteLocalUsersCommand request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeDeleteLocalUsersCommandHandler));
            ArgumentNullException.ThrowIfNull(request, nameof(request));

            Dictionary<Device, List<SynchronizationResult>> results = [];

            try
            {
                // Only specific device assignments whose person is explicitly not a multi-device
                // user are loaded, so a null IsMultiDeviceUser never qualifies. The query runs
                // once, and every panel below filters this in-memory list.
                List<DeviceAssignment> deviceAssignmentsOfDevices = await _deviceAssignmentRepository
                    .AllDeviceAssignments
                    .AsNoTracking()
                    .Include(da => da.Device)
                    .Include(da => da.Person)
                    .ThenInclude(da => da.Access)
                    .Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment)
                        && x.Person.IsMultiDeviceUser.HasValue
                        && !x.Person.IsMultiDeviceUser.Value)
                    .ToListAsync(cancellationToken);

                // When no multi-user ranges are configured, the list is empty and no login ID is
                // excluded for being in a range.
                IReadOnlyList<int> multiDeviceUserRanges = request.SynchronizationData.Context.MultiUserRanges
                    ?.GetMultiUserIds() ?? [];

                //we iterate through all the device data
                foreach (KeyValuePair<Device, DeviceData> device in request.SynchronizationData.PanelsCurrentData)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    //if the device data doesn't contain any info about users we skip it, because we don't know what data was received from the panel.
                    if (device.Value.UserData.Users is null)
                        continue;

                    //Lists of device assignments per device.
                    IEnumerable<DeviceAssignment> deviceAssignments = deviceAssignmentsOfDevices
                        .Where(x => x.Device is not null
                            && x.Device.Id == device.Key.Id
                            && x.Person.Access is not null
                            && !string.IsNullOrWhiteSpace(x.Person.Access.LoginID)
                            && !multiDeviceUserRanges
                                .Select(p => p.ToString("000"))
                                .Contains(x.Person.Access.LoginID)
                            && !device.Value.UserData.Users.ContainsKey(x.Person.Access.LoginID));

                    // Panels with nothing to delete get no entry in the results.
                    if (deviceAssignments.Any() is false)
                        continue;

                    results.Add(device.Key, await DeletePersonsAndDeviceAssignments(deviceAssignments, device.Key, cancellationToken));
                }
            }
            catch (Exception ex)
            {
                // Every exception, cancellation included, is logged and swallowed here. Panels
                // already handled keep their results; the rest are missing from the response.
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeDeleteLocalUsersCommandHandler));
            }

            // The response is built even after a failure, so callers only get the partial results.
            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(results
                .ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }

        /// <summary>
        /// Deletes the issued device assignments and the person associated with them from the database.
        /// </summary>
        /// <param name="deviceAssignments">The device assignments to be deleted.</param>
        /// <param name="device">The device.</param>
        /// <returns>A <see cref="List{SynchronizationResult}"/> representing the result.</returns>
        private async Task<List<SynchronizationResult>> DeletePersonsAndDeviceAssignments(
            IEnumerable<DeviceAssignment> deviceAssignments, Device device,
            CancellationToken cancellationToken)
        {
            try
            {
                foreach (var deviceAssignment in deviceAssignments)
                {
                    // Each delete passes its RowVersion, so the delete is tied to the version of
                    // the row loaded above.
                    await _deviceAssignmentRepository.DeleteAsync(deviceAssignment.Id,
                        deviceAssignment.RowVersion, cancellationToken);
                    // The person is deleted together with each of its assignments on this panel.
                    await _personRepository.DeleteAsync(deviceAssignment.Person.Id,
                        deviceAssignment.Person.RowVersion, cancellationToken);

                    _logger.LogInformation(
                        "Deleting from VALVOZA the local user with login ID {LoginId} assigned on the panel {Panel}.",
                        deviceAssignment.Person.Access?.LoginID ?? string.Empty, device.Name);
                }

                // All deletions for one panel are saved in one unit of work. The panel's results
                // are therefore all success or all failure, never mixed.
                DomainResponse result = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                //In case we didn't fail to save the changes we return the sucess results, otherwise we return the failed
                //results with the exception.
                if (result.Successful)
                {
                    return [.. deviceAssignments.Select(x => SynchronizationResult.Success(
                        SynchronizationAction.DeleteLocalUser))];
                }

                // A failed save marks every assignment of this panel as failed, with the same
                // DomainResponse attached to each.
                return [.. deviceAssignments.Select(x => SynchronizationResult
                    .Failed(SynchronizationAction.DeleteLocalUser,
                    SynchronizationErrorType.DatabaseError, result))];
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeDeleteLocalUsersCommandHandler));
                // An exception here, whether during a delete or during the save, marks all
                // assignments of this panel as failed. Other panels are still processed, because
                // the exception is not rethrown.
                return [.. deviceAssignments.Select(x => SynchronizationResult
                    .Failed(SynchronizationAction.DeleteLocalUser,
                    SynchronizationErrorType.DatabaseError, ex))];
            }
        }
    }
}
