/*
 * Runs one person synchronization through the injected IPersonSynchronizationService and turns its
 * result into logs and domain events. The response maps each person id to a list of
 * SynchronizationResult values. For every result, in order, one log line is written (information
 * on success, warning on failure), and then a SynchronizationAcePersonDomainEvent is published
 * through MediatR and awaited before the next result is handled. A null response produces no logs
 * and no events.
 */
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Services;

/// <summary>
/// Represents service for person synchronization.
/// </summary>
/// <see cref="ISynchronizationService"/>
internal sealed class PersonSynchronizationService : ISynchronizationService
{
    private readonly ILogger<PersonSynchronizationService> _logger;
    private readonly IPersonSynchronizationService _synchronizationService;
    private readonly IMediator _mediator;

    /// <summary>
    /// Initializes a new instance of the <see cref="PersonSynchronizationService"/> class.
    /// </summary>
    /// <param name="logger"><see cref="ILogger"/></param>
    /// <param name="synchronizationService"><see cref="IPersonSynchronizationService"/></param>
    /// <param name="mediator"><see cref="IMediator"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public PersonSynchronizationService(ILogger<PersonSynchronizationService> logger,
                                        IPersonSynchronizationService synchronizationService,
                                        IMediator mediator)
    {
        ArgumentNullException.ThrowIfNull(logger, nameof(logger));
        ArgumentNullException.ThrowIfNull(synchronizationService, nameof(synchronizationService));
        ArgumentNullException.ThrowIfNull(mediator, nameof(mediator));

        _logger = logger;
        _synchronizationService = synchronizationService;
        _mediator = mediator;
    }

    /// <inheritdoc cref="ISynchronizationService.SynchronizeAsync(Models.Synchronization.SynchronizationContext, CancellationToken)"/>
    public async Task SynchronizeAsync(Models.Synchronization.SynchronizationContext context, CancellationToken cancellationToken)
    {
        // The context must be non-null even though the person sync call below does not receive it.
        ArgumentNullException.ThrowIfNull(context, nameof(context));

        _logger.LogInformation(
            "Called SynchronizeAsync() for {Service}.", nameof(PersonSynchronizationService));

        // The response may be null, which ProcessSyncResultsAsync treats as nothing to report.
        var response = await _synchronizationService.SynchronizeAsync(cancellationToken);

        await ProcessSyncResultsAsync(response, cancellationToken);
    }

    private async Task ProcessSyncResultsAsync(Models.Synchronization.SynchronizationPersonResponse? response, CancellationToken cancellationToken)
    {
        if (response is null)
        {
            return;
        }

        var synchronizationResults = response.SynchronizationResults;

        // Each key is looked up again in the dictionary to get its list of results, and persons
        // are handled one after another.
        foreach (var acePersonId in synchronizationResults.Keys)
        {
            // Cancellation is checked before each person and before each result, so events
            // published before cancellation stay published and the rest are skipped with an
            // OperationCanceledException.
            cancellationToken.ThrowIfCancellationRequested();

            var results = synchronizationResults[acePersonId];

            foreach (var syncResult in results)
            {
                cancellationToken.ThrowIfCancellationRequested();

                CreateLogMessage((string)acePersonId, syncResult);

                // Each publish is awaited, so the handlers for one result finish before the next
                // result is logged.
                await _mediator.Publish(
                    new SynchronizationAcePersonDomainEvent((string)acePersonId, syncResult),
                    cancellationToken);
            }
        }
    }

    /// <summary>
    /// On failure, the status placeholder receives the exception message instead of the boolean,
    /// and it is null when the result carries no Error.
    /// </summary>
    private void CreateLogMessage(string acePersonId, SynchronizationResult syncResult)
    {
        if (syncResult.Successful)
        {
            _logger.LogInformation("Sync person {AcePersonId} with action of {SynchronizationResultAction}. Sync successful: {SynchronizationResultStatus}.",
                acePersonId, syncResult.Action, syncResult.Successful);
        }
        else
        {
            _logger.LogWarning("Sync person {AcePersonId} with action of {SynchronizationResultAction}. Sync failed: {SynchronizationResultStatus}.",
                acePersonId, syncResult.Action, syncResult.Error?.Exception.Message);
        }
    }
}
