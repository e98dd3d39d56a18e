/*
 * Runs one full synchronization over batches of devices in two passes, unless no multi-user ranges
 * are configured. The first pass prepares each batch's data, runs the multi-device and local user
 * pipelines, identifies passcode changes and processes the results. It stores each batch's
 * SynchronizationData keyed by the batch's first device. The second pass walks the same batches
 * again, runs the multi-device data and passcode pipeline on the stored data, processes and
 * collects its results. After the second pass, the collected results are resolved as passcode and
 * data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Pipelines;
using Ixdalin.VALVOZA.Application.Synchronization.Schedulers;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Models.Pipelines;
using Ixdalin.VALVOZA.Models.Synchronization;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

internal sealed class SynchronizationService : ISynchronizationService {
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
    
    /// <summary>
    /// Not async: the range check runs synchronously, and an unconfigured run returns an already
    /// completed task without touching the scheduler.
    /// </summary>
    public Task SynchronizeAsync(SynchronizationContext context, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(SynchronizeAsync), nameof(SynchronizationService));

        // SynchronizationContextBuilder already turns an empty range set into null; the Any check
        // also covers contexts built elsewhere.
        if (context.MultiUserRanges is null || !context.MultiUserRanges.Any()) {
            _logger.LogInformation("Multi Device User Ranges are not configured. The synchronization cannot initialize.");
            return Task.CompletedTask;
        }

        return InitializeSynchronization(context, cancellationToken);
    }

    private async Task InitializeSynchronization(SynchronizationContext context, CancellationToken cancellationToken) {
        // Batches are enumerated three times: for the count, the first pass and the second pass.
        // The second pass finds its data only if each batch's first element matches the key stored
        // in the first pass.
        var batches = await _scheduler.ScheduleBatchesAsync(context.BatchDeviceQuantity, cancellationToken);
        var batchesCount = batches.Count();
        // Fetched once before the loop and shared by every batch.
        var valvozaData = await _obtainValvozaDataPipeline.ExecuteAsync(context, cancellationToken);
        var listOfSynchronizationData = new Dictionary<Device, SynchronizationData>();

        var count = 0;
        foreach (var devices in batches) {
            // The counter is used only for logging and numbers batches from 1.
            _logger.LogInformation("Started the synchronization batch number {BatchNo}/{TotalBatches}.", ++count, batchesCount);

            var data = new SyncExecutionData(
                devices.ToList(), // This cannot happen when constructing the SyncExecutionData because in case of empty batches, performing the 'ToList()' prompts the lazy loading query based on the request.
                context,
                valvozaData);

            PrepareDataPipelineResponse response = await _prepareAndObtainSynchronizationDataPipeline.ExecuteAsync(data, cancellationToken);
            
            SynchronizationData synchronizationData = response.SynchronizationData;
            // Keyed by the batch's first device; Add throws ArgumentException if two batches start
            // with the same device.
            listOfSynchronizationData.Add(devices.First(), synchronizationData);

            // The pipelines run one after another in this order, and their responses keep this
            // order for result processing.
            var results = new List<IReadOnlyCollection<SynchronizationMediatorResponse>> {
                response.MediatorResponses,
                await _synchronizeMultiDeviceUsersPipeline.ExecuteAsync(synchronizationData, cancellationToken),
                await _synchronizeLocalUsersPipeline.ExecuteAsync(synchronizationData, cancellationToken),
            };
            
            // Passes all data collected so far, including the current batch's; for example, at
            // batch 3 of 4 the list holds the data of batches 1 to 3.
            await _identifyPasscodeChangePipeline.ExecuteAsync((synchronizationData, listOfSynchronizationData.Values.ToList()), cancellationToken);
            // The responses of the batch's three steps are flattened into one list and processed
            // before the next batch starts.
            await _processSyncResultsService.ProcessAsync(
                devices.ToList(),
                results.SelectMany(x => x).ToList(),
                cancellationToken);

            _logger.LogInformation(
                "Finished the synchronization for batch number {BatchNo}/{TotalBatches}.",
                count, batchesCount);
        }
        
        // Collects results from every batch so that passcode and data changes are resolved once,
        // after the second pass.
        var syncResults = new List<SynchronizationResult>();

        count = 0;
        foreach (var devices in batches) {
            _logger.LogInformation("Started the synchronization batch number {BatchNo}/{TotalBatches} batches.", ++count, batchesCount);

            // A batch without stored data is skipped, so it takes no part in the second pass or
            // the final resolution.
            var synchronizationData = listOfSynchronizationData.GetValueOrDefault(devices.First());
            if (synchronizationData is null) continue;

            SynchronizationMediatorResponse response =
                await _synchronizeMultiDeviceUsersDataAndPasscodePipeline.ExecuteAsync(synchronizationData, cancellationToken);

            // The per-key result collections are flattened into one sequence.
            syncResults.AddRange(response.SynchronizationResults.Values.SelectMany(x => x));

            await _processSyncResultsService.ProcessAsync(
                devices.ToList(),
                new List<SynchronizationMediatorResponse> { response },
                cancellationToken);

            _logger.LogInformation(
                "Finished the synchronization for batch number {BatchNo}/{TotalBatches}.",
                count, batchesCount);
        }

        // Runs once, after the second pass has finished, on the combined results.
        await _processSyncResultsService.ResolvesPasscodeAndDataChanges(syncResults, cancellationToken);
    }
}
