/*
 * Finds devices whose panel user list contains a reference-panel person's login ID but for which
 * that person has no device assignment yet, and creates the missing assignments. Handle loads the
 * persons with their current assignments, starts one CreateAssignmentsForPerson task per person,
 * then awaits the tasks in order. After each person with new assignments it saves the unit of work
 * once. Only assignments from a successful save are returned. Any exception is logged and
 * swallowed, so the caller gets whatever was saved before the failure.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;
internal sealed class CreateAutomaticDeviceAssignmentsCommandHandler : IRequestHandler<CreateAutomaticDeviceAssignmentsCommand, IEnumerable<DeviceAssignment>>
{
    private readonly ILogger<CreateAutomaticDeviceAssignmentsCommandHandler> _logger;
    /// <summary>
    /// Only its UnitOfWork is used here, to save after each person's new assignments are created.
    /// </summary>
    private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;
    private readonly IPersonRepository _personRepository;
    private readonly IDeviceAssignmentService _deviceAssignmentService;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger">An instance of <see cref="ILogger"/> to be used in the handler for logging.</param>
    /// <param name="deviceAssignmentRepository">An instance of <see cref="IDeviceAssignmentRepository"/>.</param>
    /// <param name="personRepository">An instance of <see cref="IPersonRepository"/>.</param>
    /// <param name="deviceAssignmentService">An instance of <see cref="IDeviceAssignmentService"/>.</param>
    public CreateAutomaticDeviceAssignmentsCommandHandler(ILogger<CreateAutomaticDeviceAssignmentsCommandHandler> logger,
        IDeviceAssignmentRepository deviceAssignmentRepository,
        IPersonRepository personRepository,
        IDeviceAssignmentService deviceAssignmentService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _deviceAssignmentService = deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));
    }

    /// <inheritdoc/>
    public async Task<IEnumerable<DeviceAssignment>> Handle(CreateAutomaticDeviceAssignmentsCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}", nameof(CreateAutomaticDeviceAssignmentsCommandHandler));

        var createdDeviceAssignments = new List<DeviceAssignment>();

        try
        {
            // Loads persons untracked, with each assignment's type, group and device, keyed by
            // Person and valued with that person's current assignments.
            // GetDeviceAssignmentsToCreate later compares against these.
            var personToAssignments = await _personRepository.AllPersons.AsNoTracking()
                                                                        .Include(x => x.DeviceAssignments).ThenInclude(x => x.AssignmentType)
                                                                        .Include(x => x.DeviceAssignments).ThenInclude(x => x.DeviceGroup)
                                                                        .Include(x => x.DeviceAssignments).ThenInclude(x => x.Device)
                                                                        .Where(x => x.IsReferencePanelUser)
                                                                        .Select(x => new KeyValuePair<Person, List<DeviceAssignment>>(x, x.DeviceAssignments.ToList()))
                                                                        .ToDictionaryAsync(x => x.Key, x => x.Value, cancellationToken);

            // With no reference-panel persons, the panel data in the request is never examined.
            if (!personToAssignments.Any())
            {
                return createdDeviceAssignments;
            }

            // ToArray calls CreateAssignmentsForPerson for every person at once, so all tasks are
            // started before the loop awaits the first one.
            var personTasks = personToAssignments.Select(person => CreateAssignmentsForPerson(person, request.PanelsCurrentData, cancellationToken)).ToArray();

            foreach (var personTask in personTasks)
            {
                // A cancellation throws OperationCanceledException, which the catch below logs.
                // Assignments already saved are still returned.
                cancellationToken.ThrowIfCancellationRequested();
                var creationResult = await personTask;
                if (creationResult is not null && creationResult.Any())
                {
                    // A save runs once per person with a non-empty result. For example, if persons
                    // A, B and C yield 2, 0 and 1 new assignments, two saves run. If C's save is
                    // unsuccessful, the result holds only A's 2, and the loop continues.
                    var saveResponse = await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                    if (saveResponse.Successful)
                    {
                        createdDeviceAssignments.AddRange(creationResult);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Every exception is swallowed here, so callers cannot tell a failure from "nothing to
            // create" except by the log.
            _logger.LogError(e, "{Handler} failed", nameof(CreateAutomaticDeviceAssignmentsCommandHandler));
        }

        return createdDeviceAssignments;
    }

    /// <summary>
    /// Creates the missing device assignments for a person
    /// </summary>
    /// <param name="person">The person to create the missing device assignments for</param>
    /// <param name="panelsCurrentData">All the data that is used by all the requests.</param>
    /// <param name="cancellationToken">A token to cancel the operation</param>
    /// <returns>The created device assignments</returns>
    private async Task<IEnumerable<DeviceAssignment>> CreateAssignmentsForPerson(
        KeyValuePair<Person, List<DeviceAssignment>> person,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        CancellationToken cancellationToken)
    {
        // An empty list becomes Enumerable.Empty, and a non-empty list is returned as is. Either
        // way, Handle skips saving for this person when the result is empty.
        var assignmentsToCreate = await GetDeviceAssignmentsToCreate(panelsCurrentData, person, cancellationToken);
        if (!assignmentsToCreate.Any())
        {
            return Enumerable.Empty<DeviceAssignment>();
        }

        return assignmentsToCreate;
    }

    /// <summary>
    /// Determines the missing device assignments that need to be created.
    /// </summary>
    /// <param name="panelsCurrentData">All the data that is used by all the requests.</param>
    /// <param name="referencePerson">The reference person</param>
    /// <param name="cancellationToken">A token to cancel the operation</param>
    /// <returns><see cref="List{DeviceAssignment}"/></returns>
    private async Task<List<DeviceAssignment>> GetDeviceAssignmentsToCreate(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, KeyValuePair<Person, List<DeviceAssignment>> referencePerson, CancellationToken cancellationToken)
    {
        var assignmentsToCreate = new List<DeviceAssignment>();
        // Persons without Access or with a blank LoginID cannot be matched against panel users, so
        // they get no assignments.
        if (referencePerson.Key.Access is null || string.IsNullOrWhiteSpace(referencePerson.Key.Access.LoginID))
        {
            return assignmentsToCreate;
        }

        foreach (var device in panelsCurrentData)
        {
            // Creates an assignment only when the panel's Users dictionary has the person's login
            // ID as a key and none of the person's existing assignments has a Device equal to this
            // device. Assignments with a null Device never count as a match. For example, if the
            // person is listed on panels P1 and P2 and is assigned only to P2, only P1 gets a new
            // assignment.
            if (device.Value.UserData.Users is not null && device.Value.UserData.Users.ContainsKey(referencePerson.Key.Access.LoginID)
                && referencePerson.Value.FirstOrDefault(p => p.Device is not null && p.Device.Equals(device.Key)) is null)
            {
                // Assigns to the device directly rather than to a device group. A null result is
                // treated as an assignment that already exists.
                var assignmentCreated = await _deviceAssignmentService.CreateDeviceAssignmentAsync(referencePerson.Key, device.Key, assignToDeviceGroup: false, cancellationToken);
                if (assignmentCreated is not null)
                {
                    assignmentsToCreate.Add(assignmentCreated);
                }
                else
                {
                    // Logs the device by its IPv4 address and product ID so the skipped pair can
                    // be identified.
                    _logger.LogInformation("Device assignment for loginID {loginID} and device {deviceIP} - {deviceProductId} already exists, no assignment was created.", referencePerson.Key.Access.LoginID, device.Key.NetworkAddress.IPV4, device.Key.ProductId);
                }
            }
        }
        // Holds only the assignments the service actually returned. Skipped devices are absent.
        return assignmentsToCreate;
    }
}
