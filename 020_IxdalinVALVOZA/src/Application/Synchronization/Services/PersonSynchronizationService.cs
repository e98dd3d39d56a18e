/*
 * Runs one person synchronization pass by delegating the sync itself to an injected person
 * synchronization service. It then walks the returned result lists, grouped by person id, and for
 * each result it logs the outcome and publishes a domain event through MediatR. Results are
 * handled one at a time, each publish awaited before the next. Cancellation is checked before
 * every person and every result.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Synchronization;

using MediatR;

using Microsoft.Extensions.Logging;

using SynchronizationContext = Ixdalin.VALVOZA.Models.Synchronization.SynchronizationContext;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

internal sealed class PersonSynchronizationService : ISynchronizationService
{
    private readonly ILogger<PersonSynchronizationService> _logger;
    private readonly IPersonSynchronizationService _synchronizationService;
    private readonly IMediator _mediator;

    public PersonSynchronizationService(ILogger<PersonSynchronizationService> logger,
                                        IPersonSynchronizationService synchronizationService,
                                        IMediator mediator)
    {
        // Null dependencies are rejected here, so later calls need no further checks.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _synchronizationService = synchronizationService ?? throw new ArgumentNullException(nameof(synchronizationService));
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    public async Task SynchronizeAsync(SynchronizationContext context,
                                       CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(context);

        _logger.LogInformation($"Called {nameof(SynchronizeAsync)}() for {{Service}}.", nameof(PersonSynchronizationService));

        // The response may be null; ProcessSyncResultsAsync then returns without logging or
        // publishing anything.
        SynchronizationPersonResponse? result = await _synchronizationService.SynchronizeAsync(cancellationToken);

        await ProcessSyncResultsAsync(result, cancellationToken);
    }

    private async Task ProcessSyncResultsAsync(SynchronizationPersonResponse? response,
                                               CancellationToken cancellationToken)
    {
        if (response is null)
        {
            return;
        }

        foreach (AcePersonId acePersonId in response.SynchronizationResults.Keys)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The key comes from enumerating Keys, so this indexer lookup always finds an entry.
            IReadOnlyList<SynchronizationResult> syncResults = response.SynchronizationResults[acePersonId];

            foreach (SynchronizationResult syncResult in syncResults)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Logging comes before publishing, so a handler that throws still leaves this
                // result in the log.
                CreateLogMessage((string)acePersonId, syncResult);

                // A handler exception or cancellation here ends the loop, and no event is
                // published for the remaining results.
                await _mediator.Publish(new SynchronizationAcePersonDomainEvent((string)acePersonId, syncResult), cancellationToken);
            }
        }
    }

    private void CreateLogMessage(string acePersonId,
                                  SynchronizationResult syncResult)
    {
        // Successful results are logged at Information level and failures at Warning level. On
        // failure the status placeholder holds the exception message, or null when Error is null.
        if (syncResult.Successful)
        {
            _logger.LogInformation("Sync person {AcePersonId} with action of {SynchronizationResultAction}. " +
                                   "Sync successful: {SynchronizationResultStatus}.",
                                   acePersonId,
                                   syncResult.Action,
                                   syncResult.Successful);
        }
        else
        {
            _logger.LogWarning("Sync person {AcePersonId} with action of {SynchronizationResultAction}. " +
                               "Sync failed: {SynchronizationResultStatus}.",
                               acePersonId,
                               syncResult.Action,
                               syncResult.Error?.Exception.Message);
        }
    }
}
