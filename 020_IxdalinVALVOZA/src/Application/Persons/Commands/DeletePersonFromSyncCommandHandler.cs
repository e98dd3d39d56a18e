/*
 * Removes the sync entry for one ACE person id through the person-to-sync service and maps the
 * outcome to a ResultModel. The outcome is success, a plain failure when the service reports
 * nothing deleted, or a failure wrapping any thrown exception once it has been logged. Only a null
 * request throws out of Handle.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class DeletePersonFromSyncCommandHandler : IRequestHandler<DeletePersonFromSyncCommand, ResultModel>
{
    private readonly ILogger<DeletePersonFromSyncCommandHandler> _logger;

    private readonly IPersonToSyncService _service;

    public DeletePersonFromSyncCommandHandler(ILogger<DeletePersonFromSyncCommandHandler> logger,
                                              IPersonToSyncService service)
    {
        _logger = logger ??
                  throw new ArgumentNullException(nameof(logger));
        _service = service ??
                   throw new ArgumentNullException((nameof(service)));
    }

    public async Task<ResultModel> Handle(DeletePersonFromSyncCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.",
                               nameof(DeletePersonFromSyncCommandHandler));

        try
        {
            // The raw string is converted to the domain AcePersonId type with an explicit cast
            // before the service call. If that conversion throws, the catch below turns it into a
            // failure result as well.
            var success = await _service.DeleteAsync((AcePersonId)request.AcePersonId, cancellationToken);
            // A false result means no sync entry existed for the id. It is reported as a failure
            // that is not a not-found result, not as an exception.
            return success
                       ? ResultModel.SuccessResult()
                       : ResultModel.FailureResult(
                           new PersonToSyncNoEntryForPersonExistsException(), isNotFound: false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(DeletePersonFromSyncCommandHandler));

            return ResultModel.FailureResult(ex);
        }
    }
}
