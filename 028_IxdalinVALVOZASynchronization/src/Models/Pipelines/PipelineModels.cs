using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

namespace Ixdalin.VALVOZA.Synchronization.Models.Pipelines;

/// <summary>
/// Input of the preparation pipeline for one batch: its devices, the run's context and the database data.
/// </summary>
internal sealed record SyncExecutionData(IReadOnlyList<Device> Devices, SynchronizationContext Context, SynchronizationValvozaData ValvozaData);

/// <summary>
/// Output of the preparation pipeline: the batch's synchronization data and the results of the preparation steps.
/// </summary>
internal sealed record PrepareAndObtainSynchronizationDataResponse(SynchronizationData SynchronizationData, IReadOnlyCollection<SynchronizationMediatorResponse> MediatorResponses);
