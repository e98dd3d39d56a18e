/*
 * Looks up a person-to-sync entry by its AcePersonId through the injected service and wraps the
 * outcome in a result model. A missing entry is returned as a not-found failure result, while any
 * exception from the lookup is logged and then rethrown rather than turned into a failure result.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Common.Models;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Queries;

internal sealed class GetPersonToSyncQueryHandler : IRequestHandler<GetPersonToSyncQuery, ResultModel<PersonToSyncModel>>
{
    private readonly ILogger<GetPersonToSyncQueryHandler> _logger;
    private readonly IPersonToSyncService _service; // Das IPersonToSyncService muss hier injiziert werden

    public GetPersonToSyncQueryHandler(ILogger<GetPersonToSyncQueryHandler> logger, IPersonToSyncService service)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    public async Task<ResultModel<PersonToSyncModel>> Handle(GetPersonToSyncQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            // This throw sits outside the try block, so a null request is neither logged nor
            // caught.
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetPersonToSyncQueryHandler));

        try
        {
            var person = await _service.GetAsync(request.AcePersonId, cancellationToken);
            // A null lookup result becomes a not-found failure; otherwise only ACEPersonId is
            // copied into the returned model.
            return person is null ?
                ResultModel<PersonToSyncModel>.FailureModelResultNotFound(new PersonToSyncNoEntryForPersonExistsException()) :
                ResultModel<PersonToSyncModel>.SuccessModelResult(new PersonToSyncModel
                {
                    ACEPersonId = person.ACEPersonId
                });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetPersonToSyncQueryHandler));
            // Unlike the command handlers above, this rethrows, so callers receive the exception
            // rather than a failure result.
            throw;
        }
    }
}
