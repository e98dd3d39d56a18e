using Ixdalin.VALVOZA.Application.Synchronization.Determiners;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

/// <summary>
/// Handles IdentifyPasscodeChangeCommand for multi device users, saving the new passcode the
/// determiner reports and copying it into earlier snapshots. Errors are logged and swallowed.
/// </summary>
internal sealed class IdentifyPasscodeChangeCommandHandler : IRequestHandler<IdentifyPasscodeChangeCommand>
{
    private readonly ILogger<IdentifyPasscodeChangeCommandHandler> _logger;
    private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService;
    private readonly IIdentifyPasscodeChangeActionDeterminer _synchronizationDeterminer;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="logger">An instance of <see cref="ILogger"/> to be used in the handler for logging.</param>
    /// <param name="personDeviceAssignmentService">An instance of <see cref="IPersonDeviceAssignmentService"/>.</param>
    /// <param name="synchronizationDeterminer">A <see cref="IIdentifyPasscodeChangeActionDeterminer"/> for identifying the action that needs to be performed.</param>
    public IdentifyPasscodeChangeCommandHandler(ILogger<IdentifyPasscodeChangeCommandHandler> logger,
        IPersonDeviceAssignmentService personDeviceAssignmentService,
        IIdentifyPasscodeChangeActionDeterminer synchronizationDeterminer)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));
        _synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
    }

    /// <inheritdoc/>
    public async Task<Unit> Handle(IdentifyPasscodeChangeCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(IdentifyPasscodeChangeCommandHandler));

        try
        {
            // A null IsMultiDeviceUser counts as false, so only users explicitly marked as multi
            // device are checked.
            foreach (var person in request.CurrentData.DeviceAssignments.Keys.Where(x => x.IsMultiDeviceUser.HasValue && x.IsMultiDeviceUser.Value))
            {
                var synchronizationAction = _synchronizationDeterminer.DetermineAction(person,
                    request.CurrentData.DeviceAssignments,
                    request.CurrentData.PanelsCurrentData,
                    request.CurrentData.DevicesOfDeviceGroups);

                // A null action means no passcode change was found for this person.
                if (synchronizationAction is not null)
                {
                    // Saves before the snapshots are updated, so if the save throws, the previous
                    // data keeps its old passcode.
                    await _personDeviceAssignmentService.UpdatePersonAndDeviceAssignmentsAsync(person, rowVersion: person.RowVersion, passcode: synchronizationAction.NewPasscode, cancellationToken: cancellationToken);
                    // Snapshot updates happen in memory only; they are not persisted here.
                    UpdatePasscodeInPreviousData(person, request.PreviousData);
                    _logger.LogInformation("New passcode detected for person with login ID {LoginId}", person.Access?.LoginID ?? string.Empty);
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed", nameof(IdentifyPasscodeChangeCommandHandler));
        }

        return Unit.Value;
    }

    /// <summary>
    /// Updates the passcode in Previous Data for the provided person.
    /// </summary>
    /// <param name="person">A <see cref="Person"/> instance.</param>
    /// <param name="previousData"><see cref="IReadOnlyList{SynchronizationData}"/> representing the previous state of the data in eSM.</param>
    private static void UpdatePasscodeInPreviousData(Person person, IReadOnlyList<SynchronizationData> previousData)
    {
        // Selects that person's entries in the earlier snapshots whose passcode differs from the
        // person's current passcode. Entries with a null passcode are skipped. The query is lazy,
        // so it runs again in the loop below.
        var personUsers = previousData.SelectMany(x => x.DeviceAssignments.Keys.Where(y => y.Id.Equals(person.Id) && y.Passcode is not null && !y.Passcode.Equals(person.Passcode)));

        if (!personUsers.Any())
        {
            return;
        }

        foreach (var personUser in personUsers)
        {
            // Each matching entry gets the person's passcode in place, so later checks against the
            // previous data see the same value.
            personUser.UpdatePasscode(person.Passcode);
        }
    }
}
