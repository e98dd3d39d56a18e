/*
 * Finds multi-device users whose passcode has changed and records the new passcode. Each user in
 * the current data's device assignments flagged as multi-device is passed to the determiner
 * together with the panel and device-group data. When the determiner returns an action, the new
 * passcode is persisted through the assignment service. Matching person entries in every previous
 * snapshot are then given the user's Passcode. Any exception is logged and swallowed, so callers
 * never see a failure.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    internal sealed class IdentifyPasscodeChangeCommandHandler : IRequestHandler<IdentifyPasscodeChangeCommand>
    {
        private readonly ILogger<IdentifyPasscodeChangeCommandHandler> _logger;
        private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService;
        private readonly IIdentifyPasscodeChangeActionDeterminer _synchronizationDeterminer;

        public IdentifyPasscodeChangeCommandHandler(
            ILogger<IdentifyPasscodeChangeCommandHandler> logger,
            IPersonDeviceAssignmentService personDeviceAssignmentService,
            IIdentifyPasscodeChangeActionDeterminer synchronizationDeterminer)
        {
            this._logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this._personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));
            this._synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
        }

        public async Task Handle(IdentifyPasscodeChangeCommand request, CancellationToken cancellationToken)
        {
            this._logger.LogInformation("Called Handle for {Handler}.", nameof(IdentifyPasscodeChangeCommandHandler));

            // Validate request.
            ArgumentNullException.ThrowIfNull(request, nameof(request));

            try
            {
                // A null IsMultiDeviceUser counts as not multi-device. The query is lazy and is
                // evaluated as the loop runs.
                var multiDeviceUsers = request.CurrentData.DeviceAssignments.Keys.Where(x => x.IsMultiDeviceUser.HasValue && x.IsMultiDeviceUser.Value);
                foreach (var user in multiDeviceUsers)
                {
                    // A null result means no passcode change was found for this user, so nothing
                    // is written.
                    var passcodeChangeAction = this._synchronizationDeterminer.DetermineAction(user, request.CurrentData.DeviceAssignments, request.CurrentData.PanelsCurrentData, request.CurrentData.DevicesOfDeviceGroups);
                    if (passcodeChangeAction is not null)
                    {
                        // Passes the RowVersion held in the current data snapshot alongside the
                        // new passcode.
                        await this._personDeviceAssignmentService.UpdatePersonAndDeviceAssignmentsAsync(user, user.RowVersion, passcodeChangeAction.NewPasscode, cancellationToken: cancellationToken);
                        // Runs only after the persist call completes; if that call throws, the
                        // previous data stays unchanged.
                        UpdatePasscodeInPreviousData(user, request.PreviousData);
                        // When Access is null, the logged login ID is empty rather than causing a
                        // null dereference.
                        _logger.LogInformation("New passcode detected for person with login ID {LoginId}", user.Access?.LoginID ?? string.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                // Catching here ends the loop, so users after the failing one are not processed in
                // this run.
                this._logger.LogError(e, "{Handler} failed", nameof(IdentifyPasscodeChangeCommandHandler));
            }
        }

        /// <summary>
        /// Matches entries by Id across all snapshots and skips entries with a null passcode or one
        /// equal to the person's. For example, with two snapshots holding that Id with passcodes
        /// "A" and null, only the first is updated.
        /// </summary>
        private static void UpdatePasscodeInPreviousData(Person person, IReadOnlyList<SynchronizationData> previousData)
        {
            // The query is deferred, so both Any and the foreach enumerate it.
            var personsWithSameLoginIdDifferentPasscode = previousData.SelectMany(x =>
                x.DeviceAssignments.Keys.Where(y =>
                    y.Id.Equals(person.Id) &&
                    y.Passcode is not null &&
                    !y.Passcode.Equals(person.Passcode)));
            if (!personsWithSameLoginIdDifferentPasscode.Any())
            {
                return;
            }

            foreach (var personToUpdate in personsWithSameLoginIdDifferentPasscode)
            {
                personToUpdate.UpdatePasscode(person.Passcode);
            }
        }
    }
}
