/*
 * Creates missing device assignments for reference panel users, based on the current panel data
 * carried by the command. It loads every person flagged as a reference panel user together with
 * their existing assignments. Each panel whose user list contains that person's login ID, but
 * which has no matching assignment, gets a new one from the assignment service. Per-person work is
 * saved through the assignment repository's unit of work, one person at a time. Failures after the
 * argument check are logged rather than thrown, so callers receive whatever was saved before the
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    /// <summary>
    /// Handler for the <see cref="CreateAutomaticDeviceAssignmentsCommand"/>.
    /// </summary>
    internal sealed class CreateAutomaticDeviceAssignmentsCommandHandler :
        IRequestHandler<CreateAutomaticDeviceAssignmentsCommand, IEnumerable<DeviceAssignment>>
    {
        private readonly ILogger<CreateAutomaticDeviceAssignmentsCommandHandler> _logger;
        /// <summary>
        /// Used only for its unit of work, which persists the assignments the service creates;
        /// reading persons goes through the person repository.
        /// </summary>
        private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
        private readonly IPersonRepository _personRepository;
        private readonly IDeviceAssignmentService _deviceAssignmentService;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAutomaticDeviceAssignmentsCommandHandler"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="deviceAssignmentRepository">Repository to retrieve <see cref="DeviceAssignment"/>s.</param>
        /// <param name="personRepository">Repository to retrieve <see cref="Person"/>s.</param>
        /// <param name="deviceAssignmentService">The device assignment service.</param>
        public CreateAutomaticDeviceAssignmentsCommandHandler(ILogger<CreateAutomaticDeviceAssignmentsCommandHandler> logger,
                                                              IDeviceAssignmentRepository deviceAssignmentRepository,
                                                              IPersonRepository personRepository,
                                                              IDeviceAssignmentService deviceAssignmentService)
        {
            // Each dependency is checked here, so a missing registration fails when the handler is
            // built rather than partway through a synchronization.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
            _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
            _deviceAssignmentService = deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));
        }

        /// <inheritdoc />
        public async Task<IEnumerable<DeviceAssignment>> Handle(CreateAutomaticDeviceAssignmentsCommand request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Called Handle for {Handler}", nameof(CreateAutomaticDeviceAssignmentsCommandHandler));
            // This check sits outside the try block, so a null request is the only failure thrown
            // to the caller; later errors are swallowed by the catch.
            ArgumentNullException.ThrowIfNull(request);

            // Collects only assignments whose save succeeded; it is returned from both the normal
            // and the exception path.
            List<DeviceAssignment> createdDeviceAssignments = new List<DeviceAssignment>();

            try
            {
                // Builds a dictionary with every reference person and all the device assignments they have.
                Dictionary<Person, List<DeviceAssignment>> referencePersons =
                    await _personRepository.AllPersons
                        .AsNoTracking()
                        .Include(x => x.DeviceAssignments)
                            .ThenInclude(x => x.AssignmentType)
                        .Include(x => x.DeviceAssignments)
                            .ThenInclude(x => x.DeviceGroup)
                        .Include(x => x.DeviceAssignments)
                            .ThenInclude(x => x.Device)
                        .Where(x => x.IsReferencePanelUser)
                        .Select(x => new KeyValuePair<Person, List<DeviceAssignment>>(x, x.DeviceAssignments.ToList()))
                        .ToDictionaryAsync(x => x.Key, x => x.Value, cancellationToken);

                // With no reference persons the panel data is never inspected and an empty list is
                // returned.
                if (referencePersons.Count <= 0)
                {
                    // Nothing to do here
                    return createdDeviceAssignments;
                }

                // Populate with current information from the MAP5000 system
                Task<IEnumerable<DeviceAssignment>>[] referencePersonTasks =
                    referencePersons.Select(person => CreateAssignmentsForPerson(person, request.PanelsCurrentData, cancellationToken)).ToArray();

                // Select with ToArray starts every per-person task before the first is awaited, so
                // their work may overlap; results are still consumed and saved in dictionary
                // order.
                foreach (Task<IEnumerable<DeviceAssignment>> referencePersonTask in referencePersonTasks)
                {
                    // A cancellation here throws OperationCanceledException, which the catch below
                    // logs like any other error, returning the assignments already saved.
                    cancellationToken.ThrowIfCancellationRequested();
                    IEnumerable<DeviceAssignment>? creationResult = await referencePersonTask;

                    // Persons with nothing to create skip the save, so no empty unit-of-work
                    // commit is issued for them.
                    if (creationResult is { } && creationResult.Any())
                    {
                        // Save changes on device assignments
                        var saveResult = await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

                        // If saving fails, that person's new assignments are left out of the
                        // returned list, but the loop continues with the next person.
                        if (saveResult.Successful)
                        {
                            createdDeviceAssignments.AddRange(creationResult);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the caller cannot tell a partial result from a complete
                // one by exceptions alone.
                _logger.LogError(ex, "{Handler} failed", nameof(CreateAutomaticDeviceAssignmentsCommandHandler));
            }

            return createdDeviceAssignments;
        }

        /// <summary>
        /// Creates <see cref="DeviceAssignment"/>s for the given person,
        /// based on the device's user list that is retrieved from the field panel.
        /// </summary>
        /// <returns> The created <see cref="DeviceAssignment"/>s.</returns>
        private async Task<IEnumerable<DeviceAssignment>> CreateAssignmentsForPerson(KeyValuePair<Person, List<DeviceAssignment>> person,
                                                                                      IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
                                                                                      CancellationToken cancellationToken)
        {
            // Delegates the panel comparison; this wrapper only normalises an empty list into an
            // empty enumerable.
            List<DeviceAssignment> deviceAssignmentsToCreate = await GetDeviceAssignmentsToCreate(panelsCurrentData,
                                                                                                  person,
                                                                                                  cancellationToken);
            if (deviceAssignmentsToCreate.Count <= 0)
            {
                // An empty result makes the caller's Any() check false, so no save happens for
                // this person.
                return Enumerable.Empty<DeviceAssignment>();
            }

            return deviceAssignmentsToCreate;
        }

        /// <summary>
        /// Cycles through the current field panels and detects which ones are missing assignments for the given reference person.
        /// </summary>
        /// <returns> A list of new <see cref="DeviceAssignment"/>s that need to be created. </returns>
        private async Task<List<DeviceAssignment>> GetDeviceAssignmentsToCreate(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
                                                                                KeyValuePair<Person, List<DeviceAssignment>> referencePerson,
                                                                                CancellationToken cancellationToken)
        {
            // Stays empty, and is returned as is, when the person cannot be matched against any
            // panel user list.
            var assignmentsToCreate = new List<DeviceAssignment>();

            // Check if the reference person has a login ID
            if (referencePerson.Key.Access == null || string.IsNullOrWhiteSpace(referencePerson.Key.Access.LoginID))
            {
                // Without an Access record or with a blank login ID there is no key to look up in
                // panel user lists, so no panel is checked.
                return assignmentsToCreate;
            }

            // Example: login "op1", panel A lists "op1" and the person only has an assignment for
            // panel B, so one assignment is requested for A. Panel B is skipped because an
            // existing assignment's Device equals it. A panel whose Users is null is also skipped.
            foreach (var device in panelsCurrentData)
            {
                // Field panel is synced with the referenced editor and it doesn't have an assignment associated
                if ((device.Value.UserData.Users is { } && device.Value.UserData.Users.ContainsKey(referencePerson.Key.Access.LoginID)) &&
                    referencePerson.Value.Find(p => p.Device is { } && p.Device.Equals(device.Key)) is null)
                {
                    // Create a new device assignment
                    DeviceAssignment? newAssignment = await _deviceAssignmentService.CreateDeviceAssignmentAsync(referencePerson.Key,
                                                                                                                 device.Key,
                                                                                                                 false,
                                                                                                                 cancellationToken);

                    // A null from the service is treated as an already existing assignment: it is
                    // only logged and nothing is added.
                    if (newAssignment is { })
                    {
                        assignmentsToCreate.Add(newAssignment);
                    }
                    else
                    {
                        _logger.LogInformation(
                            "Device assignment for loginID {loginID} and device {deviceIP} - {deviceProductId} already exists, no assignment was created.",
                            referencePerson.Key.Access.LoginID,
                            device.Key.NetworkAddress.IPV4,
                            device.Key.ProductId);
                    }
                }
            }
            // Holds the service-created assignments for the panels that matched; the caller saves
            // them through the unit of work.
            return assignmentsToCreate;
        }
    }
}
