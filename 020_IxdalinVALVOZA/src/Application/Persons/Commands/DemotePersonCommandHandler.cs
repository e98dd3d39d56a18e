/*
 * Demotes a person by removing the person's ACE association. The person is looked up by ACE person
 * id, and a missing person yields a not-found failure. Otherwise the person service drops the
 * association under the caller's concurrency token. Any other failure is logged and returned as a
 * failure result instead of being thrown; only a null request throws.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed class DemotePersonCommandHandler : IRequestHandler<DemotePersonCommand, ResultModel>
{
    private readonly ILogger<DemotePersonCommandHandler> _logger;

    private readonly IPersonService _personService;

    public DemotePersonCommandHandler(ILogger<DemotePersonCommandHandler> logger, IPersonService personService)
    {
        _logger = logger ??
                  throw new ArgumentNullException(nameof(logger));
        _personService = personService ??
                         throw new ArgumentNullException(nameof(personService));
    }

    public async Task<ResultModel> Handle(DemotePersonCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.",
                               nameof(DemotePersonCommandHandler));

        try
        {
            // The id is passed as the raw string here, unlike the sync deletion, which casts it to
            // AcePersonId first.
            var person = await _personService.GetAcePersonAsync(request.AcePersonId, cancellationToken);
            if (person is null)
            {
                // Must return a failure result here (no exception is thrown),
                // as the not found condition may be used for a proper
                // error handling by some consumers.
                return ResultModel.FailureResultNotFound(new PersonNotFoundInAmsException());
            }

            // The service receives the loaded person object rather than the id, so it works on the
            // entity that was just confirmed to exist.
            await _personService.RemoveAceAssociationAsync(person, request.ConcurrencyToken, cancellationToken);

            return ResultModel.SuccessResult();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(DemotePersonCommandHandler));

            return ResultModel.FailureResult(ex);
        }
    }
}
