/*
 * Runs one synchronization over all scheduled device batches in two passes. It stops early when no
 * multi-user ranges are configured; otherwise it gets the batches and the VALVOZA data once, then
 * for each batch prepares synchronization data, runs the multi-device and local user pipelines,
 * checks passcode changes against the data gathered so far and processes the mediator responses.
 * The second pass reuses each batch's stored data to run the data-and-passcode pipeline, then all
 * of its results are resolved together. Cancellation reverts the synchronization status before
 * being rethrown.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Models.Pipelines;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Pipelines;
using Ixdalin.VALVOZA.Synchronization.Schedulers;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal sealed class SynchronizationService : ISynchronizationService
{
    private readonly ILogger<SynchronizationService> _logger;
    private readonly ISynchronizeLocalUsersPipeline _synchronizeLocalUsersPipeline;
    private readonly ISynchronizeMultiDeviceUsersPipeline _synchronizeMultiDeviceUsersPipeline;
    private readonly IPrepareAndObtainSynchronizationDataPipeline _prepareAndObtainSynchronizationDataPipeline;
    private readonly IIdentifyPasscodeChangePipeline _identifyPasscodeChangePipeline;
    private readonly ISynchronizeMultiDeviceUsersDataAndPasscodePipeline _synchronizeMultiDeviceUsersDataAndPasscodePipeline;
    private readonly IObtainValvozaDataPipeline _obtainValvozaDataPipeline;
    private readonly IScheduler _scheduler;
    private readonly IProcessSyncResultsService _processSyncResultsService;

    public SynchronizationService(
        ILogger<SynchronizationService> logger,
        ISynchronizeLocalUsersPipeline synchronizeLocalUsersPipeline,
        ISynchronizeMultiDeviceUsersPipeline synchronizeMultiDeviceUsersPipeline,
        IPrepareAndObtainSynchronizationDataPipeline prepareAndObtainSynchronizationDataPipeline,
        IIdentifyPasscodeChangePipeline identifyPasscodeChangePipeline,
        ISynchronizeMultiDeviceUsersDataAndPasscodePipeline synchronizeMultiDeviceUsersDataAndPasscodePipeline,
        IObtainValvozaDataPipeline obtainValvozaDataPipeline,
        IScheduler scheduler,
        IProcessSyncResultsService processSyncResultsService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _synchronizeLocalUsersPipeline = synchronizeLocalUsersPipeline ?? throw new ArgumentNullException(nameof(synchronizeLocalUsersPipeline));
        _synchronizeMultiDeviceUsersPipeline = synchronizeMultiDeviceUsersPipeline ?? throw new ArgumentNullException(nameof(synchronizeMultiDeviceUsersPipeline));
        _prepareAndObtainSynchronizationDataPipeline = prepareAndObtainSynchronizationDataPipeline ?? throw new ArgumentNullException(nameof(prepareAndObtainSynchronizationDataPipeline));
        _identifyPasscodeChangePipeline = identifyPasscodeChangePipeline ?? throw new ArgumentNullException(nameof(identifyPasscodeChangePipeline));
        _synchronizeMultiDeviceUsersDataAndPasscodePipeline = synchronizeMultiDeviceUsersDataAndPasscodePipeline ?? throw new ArgumentNullException(nameof(synchronizeMultiDeviceUsersDataAndPasscodePipeline));
        _obtainValvozaDataPipeline = obtainValvozaDataPipeline ?? throw new ArgumentNullException(nameof(obtainValvozaDataPipeline));
        _scheduler = scheduler ?? throw new ArgumentNullException(nameof(scheduler));
        _processSyncResultsService = processSyncResultsService ?? throw new ArgumentNullException(nameof(processSyncResultsService));
    }
    
    /// <inheritdoc />
    public Task SynchronizeAsync(SynchronizationContext context, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(SynchronizeAsync), nameof(SynchronizationService));

        // The check runs synchronously and returns a completed task, so nothing is scheduled or
        // loaded when ranges are missing or empty.
        if (context.MultiUserRanges == null || context.MultiUserRanges.Count <= 0)
        {
            _logger.LogInformation("Multi Device User Ranges are not configured. The synchronization cannot initialize.");
            return Task.CompletedTask;
        }

        return InitializeSynchronization(context, cancellationToken);
    }

    private async Task InitializeSynchronization(SynchronizationContext context, CancellationToken cancellationToken)
    {
        // batches is enumerated three times (Count and two loops), so each enumeration must
        // produce the same batches in the same order; chunking a loaded list does.
        var batches = await _scheduler.ScheduleBatchesAsync(context.BatchDeviceQuantity, cancellationToken);
        var batchesCount = batches.Count();
        // Loaded once and shared by every batch instead of being fetched per batch.
        var valvozaData = await _obtainValvozaDataPipeline.ExecuteAsync(context, cancellationToken);
        // Keyed by the first device of each batch so the second pass can find that batch's data
        // again.
        var listOfSynchronizationData = new Dictionary<Device, SynchronizationData>();
        var count = 0;

        try
        {
            foreach (var devices in batches)
            {
                _logger.LogInformation("Started the synchronization batch number {BatchNo}/{TotalBatches}.", ++count, batchesCount);
                
                var syncExecutionData = new SyncExecutionData([..devices], context, valvozaData);
                var prepareDataPipelineResponse = await _prepareAndObtainSynchronizationDataPipeline.ExecuteAsync(syncExecutionData, cancellationToken);
                var synchronizationData = prepareDataPipelineResponse.SynchronizationData;
                // Add throws if two batches start with an equal device, and First throws on an
                // empty batch.
                listOfSynchronizationData.Add(devices.First(), synchronizationData);
                var results = new List<IReadOnlyCollection<SynchronizationMediatorResponse>>();
                
                results.Add(prepareDataPipelineResponse.MediatorResponses);
                results.Add(await _synchronizeMultiDeviceUsersPipeline.ExecuteAsync(synchronizationData, cancellationToken));
                results.Add(await _synchronizeLocalUsersPipeline.ExecuteAsync(synchronizationData, cancellationToken));

                // Passes the current batch's data plus everything stored so far, so batch 3 is
                // compared against batches 1 to 3 only, not later ones.
                await _identifyPasscodeChangePipeline.ExecuteAsync(new(synchronizationData, listOfSynchronizationData.Values.ToList()), cancellationToken);
                
                // Responses from preparation, multi-device and local pipelines are flattened into
                // one list for this batch's devices.
                await _processSyncResultsService.ProcessAsync(devices.ToList(), results.SelectMany(x => x).ToList(), cancellationToken);
               
                _logger.LogInformation("Finished the synchronization for batch number {BatchNo}/{TotalBatches}.", count, batchesCount);
            }

            var syncResults = new List<SynchronizationResult>();
            // Resets the counter so the second pass logs batch numbers from 1 again.
            count = 0;

            foreach (var devices in batches)
            {
                _logger.LogInformation("Started the synchronization batch number {BatchNo}/{TotalBatches} batches.", ++count, batchesCount);

                var synchronizationData = listOfSynchronizationData.GetValueOrDefault(devices.First());

                // Skips a batch whose data was never stored, leaving its completion unlogged.
                if (synchronizationData != null)
                {
                    var response = await _synchronizeMultiDeviceUsersDataAndPasscodePipeline.ExecuteAsync(synchronizationData, cancellationToken);
                    syncResults.AddRange(response.SynchronizationResults.Values.SelectMany(x => x));
                    await _processSyncResultsService.ProcessAsync(devices.ToList(), [response], cancellationToken);
                    _logger.LogInformation("Finished the synchronization for batch number {BatchNo}/{TotalBatches}.", count, batchesCount);
                }
            }

            // Runs once, after every batch has finished both passes, over the results of all
            // batches together.
            await _processSyncResultsService.ResolvesPasscodeAndDataChanges(syncResults, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Uses CancellationToken.None because the run's token is already cancelled and would
            // abort the revert; other exception types skip the revert entirely.
            await _processSyncResultsService.RevertSynchronizationStatusDueToCancellationAsync(CancellationToken.None);
            throw;
        }
    }
}
