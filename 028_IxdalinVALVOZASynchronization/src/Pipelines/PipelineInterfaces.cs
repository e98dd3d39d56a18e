using Ixdalin.VALVOZA.Synchronization.Models.Pipelines;

namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

/// <summary>Reads persons with device assignments and device groups with devices from the database.</summary>
internal interface IObtainValvozaDataPipeline : IPipeline<SynchronizationContext, SynchronizationValvozaData>;

/// <summary>Finds passcode changes of multi-device users against the data of earlier batches.</summary>
internal interface IIdentifyPasscodeChangePipeline : IPipeline<(SynchronizationData processData, IReadOnlyList<SynchronizationData> deviceGroupData), Unit>;

/// <summary>Brings a batch's panels up to date (status, time, sync ids, ranges, user lists) and builds its synchronization data.</summary>
internal interface IPrepareAndObtainSynchronizationDataPipeline : IPipeline<SyncExecutionData, PrepareAndObtainSynchronizationDataResponse>;

/// <summary>Sets the multi-device user ranges, then creates and deletes users on the batch's panels.</summary>
internal interface ISynchronizeMultiDeviceUsersPipeline : IPipeline<SynchronizationData, IReadOnlyCollection<SynchronizationMediatorResponse>>;

/// <summary>Creates and deletes local (single-device) users on the batch's panels.</summary>
internal interface ISynchronizeLocalUsersPipeline : IPipeline<SynchronizationData, IReadOnlyCollection<SynchronizationMediatorResponse>>;

/// <summary>Sends changed data and passcodes of multi-device users to the batch's panels.</summary>
internal interface ISynchronizeMultiDeviceUsersDataAndPasscodePipeline : IPipeline<SynchronizationData, SynchronizationMediatorResponse>;
