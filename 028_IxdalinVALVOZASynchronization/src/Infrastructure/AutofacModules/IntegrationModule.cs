using System.Diagnostics.CodeAnalysis;
using Autofac;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Generators;
using Ixdalin.VALVOZA.Synchronization.Pipelines;
using Ixdalin.VALVOZA.Synchronization.Schedulers;
using Ixdalin.VALVOZA.Synchronization.Services;

namespace Ixdalin.VALVOZA.Synchronization.Infrastructure.AutofacModules;

/// <summary>
/// Wires the synchronization services, pipelines, determiners and this assembly's MediatR handlers.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class IntegrationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        // One lock for the whole process: the background run, the on-demand trigger and the status
        // query must see the same state.
        builder.RegisterType<SynchronizationLock>().As<ISynchronizationLock>().SingleInstance();
        builder.RegisterType<PanelCache>().As<IPanelCache>();
        builder.RegisterType<Scheduler>().As<IScheduler>();
        builder.RegisterType<SynchronizationContextBuilder>().As<ISynchronizationContextBuilder>();
        // Every run goes through both (the host resolves them as a collection): panels, and persons against AMS.
        builder.RegisterType<SynchronizationService>().As<ISynchronizationService>();
        builder.RegisterType<PersonSynchronizationService>().As<ISynchronizationService>();
        builder.RegisterType<AmsPersonSynchronizationService>().As<IPersonSynchronizationService>();
        builder.RegisterType<ProcessSyncResultsService>().As<IProcessSyncResultsService>();

        builder.RegisterType<ObtainValvozaDataPipeline>().As<IObtainValvozaDataPipeline>();
        builder.RegisterType<PrepareAndObtainSynchronizationDataPipeline>().As<IPrepareAndObtainSynchronizationDataPipeline>();
        builder.RegisterType<SynchronizeMultiDeviceUsersPipeline>().As<ISynchronizeMultiDeviceUsersPipeline>();
        builder.RegisterType<SynchronizeLocalUsersPipeline>().As<ISynchronizeLocalUsersPipeline>();
        builder.RegisterType<IdentifyPasscodeChangePipeline>().As<IIdentifyPasscodeChangePipeline>();
        builder.RegisterType<SynchronizeMultiDeviceUsersDataAndPasscodePipeline>().As<ISynchronizeMultiDeviceUsersDataAndPasscodePipeline>();

        builder.RegisterType<SynchronizationCreateUserActionDeterminer>().As<ISynchronizationCreateUserActionDeterminer>();
        builder.RegisterType<SynchronizationDeleteUserActionDeterminer>().As<ISynchronizationDeleteUserActionDeterminer>();
        builder.RegisterType<SynchronizationMultiDeviceUserDataActionDeterminer>().As<ISynchronizationMultiDeviceUserDataActionDeterminer>();
        builder.RegisterType<SynchronizationSetMultiDeviceUserRangeActionDeterminer>().As<ISynchronizationSetMultiDeviceUserRangeActionDeterminer>();
        builder.RegisterType<IdentifyPasscodeChangeActionDeterminer>().As<IIdentifyPasscodeChangeActionDeterminer>();

        // Handlers of this assembly (the host's MediatR registration scans only its own).
        builder.RegisterAssemblyTypes(ThisAssembly).AsClosedTypesOf(typeof(IRequestHandler<,>));
        builder.RegisterAssemblyTypes(ThisAssembly).AsClosedTypesOf(typeof(IRequestHandler<>));
        builder.RegisterAssemblyTypes(ThisAssembly).AsClosedTypesOf(typeof(INotificationHandler<>));
        builder.RegisterModule<AutoFacModule>();
    }
}
