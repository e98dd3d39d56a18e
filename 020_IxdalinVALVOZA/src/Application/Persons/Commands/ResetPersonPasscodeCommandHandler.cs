/*
 * Resets a person's passcode to the fixed value "000000". The person and their device assignments
 * are updated first. For a person explicitly marked as not a multi-device user, the new passcode
 * is then pushed to the device of the first returned assignment; if that push fails, the stored
 * passcode is restored and the error is rethrown. Afterwards an audit event is published, and the
 * person is read again so the response can carry the new row version. Every exception inside
 * Handle is logged and returned as a failure result.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Processors;


namespace Ixdalin.VALVOZA.Application.Persons.Commands;

/// <summary>
/// Handles the reset person passcode command.
/// </summary>
internal sealed class ResetPersonPasscodeCommandHandler : IRequestHandler<ResetPersonPasscodeCommand, ResultModel<ResetPersonPasscodeResponse>>
{
    private readonly ILogger<ResetPersonPasscodeCommandHandler> _logger;
    private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService;
    private readonly IDeviceService _deviceService;
    private readonly ILocalUserProcessor _localUserProcessor;
    private readonly IAuditTrailService _auditTrailService;

    /// <summary>
    /// Initializes a new instance of the <see cref="ResetPersonPasscodeCommandHandler" /> class.
    /// </summary>
    /// <param name="logger">The logger instance.</param>
    /// <param name="personDeviceAssignmentService">The person device assignment service instance.</param>
    /// <param name="deviceService">The device service instance.</param>
    /// <param name="auditTrailService">The audit trail service instance.</param>
    /// <param name="localUserProcessor">The local user processor instance.</param>
    public ResetPersonPasscodeCommandHandler(
        ILogger<ResetPersonPasscodeCommandHandler> logger,
        IPersonDeviceAssignmentService personDeviceAssignmentService,
        IDeviceService deviceService,
        IAuditTrailService auditTrailService,
        ILocalUserProcessor localUserProcessor)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));
        _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
        _auditTrailService = auditTrailService ?? throw new ArgumentNullException(nameof(auditTrailService));
        _localUserProcessor = localUserProcessor ?? throw new ArgumentNullException(nameof(localUserProcessor));
    }

    /// <inheritdoc />
    public async Task<ResultModel<ResetPersonPasscodeResponse>> Handle(ResetPersonPasscodeCommand request, CancellationToken cancellationToken)
    {
        // This runs outside the try block, so a null request throws rather than returning a
        // failure result.
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            var existingPerson = await _personDeviceAssignmentService.GetValvozaPersonAsync(request.PersonID,
                cancellationToken);

            if (existingPerson is null)
            {
                return ResultModel<ResetPersonPasscodeResponse>.FailureModelResultNotFound(
                    new PersonNotFoundException());
            }

            // Keep the stored passcode so a failed device step can restore it.
            string? originalPasscode = existingPerson.Passcode?.Value;

            // Update person and associated device assignments
            IReadOnlyList<Domain.AggregatesModel.DeviceAssignmentAggregate.DeviceAssignment> updatedDeviceAssignments =
                await _personDeviceAssignmentService.UpdatePersonAndDeviceAssignmentsAsync(
                    person: existingPerson,
                    concurrencyToken: request.ConcurrencyToken,
                    passcode: "000000",
                    cancellationToken: cancellationToken);

            // A null IsMultiDeviceUser skips the device step just as true does. Only the first
            // assignment in the returned list is used.
            if (updatedDeviceAssignments.Count > 0 && existingPerson.IsMultiDeviceUser is not null &&
                !existingPerson.IsMultiDeviceUser.Value)
            {
                var assignment = updatedDeviceAssignments[0];

                // The device is looked up only when the assignment names one. The lookup result
                // only confirms that the device exists; the push below is given assignment.Device.
                var device = assignment.Device is null
                    ? null
                    : await _deviceService.GetDeviceAsync(assignment.Device.Id, cancellationToken);

                if (assignment.Device is null)
                {
                    return ResultModel<ResetPersonPasscodeResponse>.FailureModelResult(new DeviceAssignmentBadDeviceException());
                }

                if (device is null)
                {
                    return ResultModel<ResetPersonPasscodeResponse>.FailureModelResultNotFound(new DeviceNotFoundException());
                }

                // The device push needs a login id. Without one, or without a stored passcode or
                // access record, only the database change is kept and no device is contacted.
                if (existingPerson.Passcode is not null && assignment.Person.Access is not null
                    && !string.IsNullOrWhiteSpace(assignment.Person.Access.LoginID))
                {
                    // The pair carries the person id and the passcode to restore. It prefers
                    // originalPasscode and falls back to existingPerson.Passcode.Value when that
                    // is null.
                    await UpdatePasscodeOnDeviceAsync(
                        assignment.Device,
                        assignment.Person.Access.LoginID,
                        "000000",
                        new KeyValuePair<Guid, string>(existingPerson.Id, originalPasscode ?? existingPerson.Passcode.Value),
                        cancellationToken);
                }
            }

            // This runs only after the device step succeeded or was skipped, because a device
            // failure rethrows into the catch below.
            await SendAuditTrailEventAsync(existingPerson, cancellationToken);

            // The person is reloaded because the updates above change the stored row. The response
            // must return its current RowVersion for the caller's next concurrency check.
            var updatePerson = await _personDeviceAssignmentService.GetValvozaPersonAsync(request.PersonID,
                cancellationToken);

            if (updatePerson is null)
            {
                throw new InvalidOperationException("Failure to retrieve person after passcode has been reset.");
            }

            var response = new ResetPersonPasscodeResponse
            {
                NewConcurrencyToken = updatePerson.RowVersion
            };

            return ResultModel<ResetPersonPasscodeResponse>.SuccessModelResult(response);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(ResetPersonPasscodeCommandHandler));
            return ResultModel<ResetPersonPasscodeResponse>.FailureModelResult(ex);
        }
    }

    /// <summary>
    /// Pushes the passcode to the device through the local user processor. On failure it logs,
    /// reloads the person by the id in personInformation, restores that pair's passcode, and
    /// rethrows the original exception. If the person can no longer be found, nothing is restored.
    /// If the restore throws, that exception propagates instead of the original one.
    /// </summary>
    private async Task UpdatePasscodeOnDeviceAsync(Domain.AggregatesModel.DeviceAggregate.Device device,
        string loginID,
        string passcode,
        KeyValuePair<Guid, string> personInformation,
        CancellationToken cancellationToken)
    {
        try
        {
            await _localUserProcessor.ResetPasscodeAsync(device, loginID, passcode, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed", nameof(ResetPersonPasscodeCommandHandler));

            Person? person = await _personDeviceAssignmentService.GetValvozaPersonAsync(personInformation.Key, cancellationToken);
            if (person is not null)
            {
                await RollbackPersonChanges(person, personInformation.Value, cancellationToken);
            }

            throw;
        }
    }

    /// <summary>
    /// Reuses the same update call as the reset but passes the reloaded person's RowVersion. The
    /// request token was already spent by the first update.
    /// </summary>
    private Task RollbackPersonChanges(Person person, string originalPasscode, CancellationToken cancellationToken) =>
        _personDeviceAssignmentService.UpdatePersonAndDeviceAssignmentsAsync(
            person: person,
            concurrencyToken: person.RowVersion,
            passcode: originalPasscode,
            cancellationToken: cancellationToken);



    /// <summary>
    /// Builds the audit event from the person's last name, first name and ACE person id, leaves the
    /// two other slots null, and publishes it.
    /// </summary>
    private Task SendAuditTrailEventAsync(Person person, CancellationToken cancellationToken)
    {
        var eventSpecification = new EventSpecificationBuilder("MUMPERSON.EV.PASSCODEUPDATED")
            .WithPerson(person.Name.LastName, person.Name.FirstName, null, person.ACEPersonId, null);

        return _auditTrailService.PublishAsync(eventSpecification, cancellationToken);
    }
}
