/*
 * Deletes a person. It loads the person with its device assignments and, for a local (non
 * multi-device) user, removes that login from each assigned device. It then deletes the person and
 * the assignments using the caller's concurrency token. Device removal runs first, so if any
 * device call throws, the catch returns a failure and the stored person is not deleted. Exceptions
 * become a failure ResultModel instead of propagating; only a null request throws.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Processors;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class DeletePersonCommandHandler : IRequestHandler<DeletePersonCommand, ResultModel>
{
    private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService;

    private readonly ILogger<DeletePersonCommandHandler> _logger;

    private readonly ILocalUserProcessor _localUserProcessor;

    public DeletePersonCommandHandler(ILogger<DeletePersonCommandHandler> logger,
                                      IPersonDeviceAssignmentService personDeviceAssignmentService,
                                      ILocalUserProcessor localUserProcessor)
    {
        _logger = logger ??
                  throw new ArgumentNullException(nameof(logger));
        _personDeviceAssignmentService = personDeviceAssignmentService ??
                                         throw new ArgumentNullException(nameof(personDeviceAssignmentService));
        _localUserProcessor = localUserProcessor ??
                              throw new ArgumentNullException(nameof(localUserProcessor));
    }

    public async Task<ResultModel> Handle(DeletePersonCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.",
                               nameof(DeletePersonCommandHandler));

        try
        {
            var person = await _personDeviceAssignmentService.GetValvozaPersonAsync(request.PersonId, cancellationToken);
            if (person is null)
            {
                // Must return a failure result here (no exception is thrown),
                // as the not found condition may be used for a proper
                // error handling by some consumers.
                return ResultModel.FailureResultNotFound(new PersonNotFoundException());
            }

            // Device cleanup needs at least one assignment. A null collection makes the
            // null-conditional comparison false, so cleanup is skipped and deletion goes straight
            // to the service call below.
            if (person.DeviceAssignments?.Count > 0)
            {
                // Try to delete the local user on all available devices that the person is assigned to.
                if (person.IsMultiDeviceUser.HasValue)
                {
                    // Both a null flag and true (multi-device) skip device cleanup entirely. Only
                    // an explicit false reaches the per-device deletion.
                    if (!(bool)person.IsMultiDeviceUser)
                    {
                        // Local user.
                        // Skip this step if there is no login id or the assignments are not known.
                        if ((person.Access is not null) &&
                            (!string.IsNullOrWhiteSpace(person.Access.LoginID)))
                        {
                            foreach (var deviceAssignment in person.DeviceAssignments)
                            {
                                // Null assignments and assignments without a loaded Device are
                                // skipped rather than failing the delete. Devices are handled one
                                // after another, each awaited before the next starts.
                                if (deviceAssignment?.Device is not null)
                                {
                                    await _localUserProcessor.DeleteOnDeviceAsync(deviceAssignment.Device,
                                        person.Access.LoginID,
                                        cancellationToken);
                                }
                            }
                        }
                    }
                }
            }

            // This is reached only after every device deletion returned without throwing. The
            // request's concurrency token is passed through to the service together with the
            // loaded person.
            await _personDeviceAssignmentService.DeletePersonAndDeviceAssignmentsAsync(person,
                request.ConcurrencyToken, cancellationToken);

            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(DeletePersonCommandHandler));

            // Any failure, including one raised by a device call, is logged and returned inside
            // the result, not rethrown.
            return ResultModel.FailureResult(ex);
        }
    }
}
