/*
 * Registers the application shell, views, registration, update, startup and shortcut services with
 * the Autofac container. Registration-related services are registered twice, under the names
 * Simulator and RealInstance. Consumers get one or the other through resolved parameters, which
 * read the SimulationData configuration entry each time a matching constructor parameter is
 * resolved. Most components are single instances, so one object is shared by every consumer. Where
 * a type is exposed as several services, that one object also serves all of them.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using IConfiguration = Ixdalin.ST.SystemsDesigner.Foundation.IConfiguration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class Module : Autofac.Module
    {
        /// <summary>
        /// Constructor parameter types that are switched between the Simulator and RealInstance
        /// named registrations. A parameter is matched only when its declared type equals one of
        /// these exactly.
        /// </summary>
        private readonly HashSet<System.Type> _simulationConditionalTypes = new HashSet<System.Type>
        {
            typeof(IRegistrationServiceHost),
            typeof(IApplicationDataProvider),
            typeof(IInstallationSignatureProvider),
            typeof(IRegistrator),
            typeof(ICryptographyProvider)
        };

        /// <summary>
        /// Override to add registrations to the container.
        /// </summary>
        /// <remarks>Note that the ContainerBuilder parameter is unique to this module.</remarks>
        /// <param name="builder">The builder through which components can be
        /// registered.</param>
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ApplicationCloser>().As<IApplicationCloser>().SingleInstance();

            builder.RegisterType<Application>().As<IApplication>();
            builder.RegisterType<ApplicationWindow>();
            builder.RegisterType<ApplicationViewModel>();
            builder.RegisterType<StartViewModel>();
            // Side panel items are ranked by Order metadata, here 50 for About and 100 for
            // Updates.
            builder.RegisterType<AboutViewModel>().As<ISideContentItem>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order,50)).SingleInstance();
            builder.RegisterType<UpdatesViewModel>().As<ISideContentItem>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 100)).SingleInstance();
            builder.RegisterXaml(this, "ApplicationView.xaml");
            builder.RegisterXaml(this, "StartView.xaml");
            builder.RegisterXaml(this, "AboutView.xaml");
            builder.RegisterXaml(this, "Updates/UpdatesView.xaml");
            builder.RegisterXaml(this, "RegistrationView.xaml");

            // Each resource manager is wrapped in an already constructed ResourceRegistrator,
            // registered under its concrete type.
            builder.RegisterInstance(new ResourceRegistrator(TextResources.Resources.ResourceManager));
            builder.RegisterInstance(new ResourceRegistrator(Registration.TextResources.Countries.Countries.ResourceManager));

            builder.RegisterType<FileResourceMappingFactory>().As<IFileResourceMappingFactory>().SingleInstance();
            builder.RegisterType<LicenseResourceMapping>().As<IFileResourceMapping>();
            builder.RegisterType<DataProtectionNoticeResourceMapping>().As<IFileResourceMapping>();

            builder.RegisterType<RegistrationTermsProvider>().As<IRegistrationTermsProvider>().SingleInstance();
            builder.RegisterType<UserDataProvider>().As<IUsersDataProvider>().SingleInstance();

            builder.RegisterType<RegistrationFlowViewModel>().As<IRegistrationFlowUserInteraction>().SingleInstance();
            builder.RegisterType<UserInteractionWaitHandler>().As<IUserInteractionWaitHandler>().SingleInstance();

            builder.Register(c =>
                    new SystemInformationProvider())
                    .As<ISystemInformationProvider>()
                    .SingleInstance();

            // Builds one ResolvedParameter for each switched type. Example: when Registrator asks
            // for an IRegistrationServiceHost, the predicate matches and the SimulationData entry
            // is read from IConfiguration. IsSimulationMode then chooses between ResolveNamed
            // Simulator, which gives SimulationDataProvider, and ResolveNamed RealInstance, which
            // gives RegistrationServiceHost. The same array is used by every registration below
            // that calls WithParameters.
            var simulationConditionalResolvers = this._simulationConditionalTypes.Select(
                    type => new ResolvedParameter(
                        (pi, c) => pi.ParameterType == type,
                        (pi, c) => c.Resolve<IConfiguration>().Get<SimulationData>("SimulationData").IsSimulationMode
                            ? c.ResolveNamed("Simulator", pi.ParameterType) : c.ResolveNamed("RealInstance", pi.ParameterType)))
                .ToArray();

            // One SimulationDataProvider object backs all four Simulator services, because this
            // single-instance registration exposes several services.
            builder.RegisterType<SimulationDataProvider>()
                .Named<IRegistrationServiceHost>("Simulator")
                .Named<IApplicationDataProvider>("Simulator")
                .Named<IInstallationSignatureProvider>("Simulator")
                .Named<ICryptographyProvider>("Simulator")
                .SingleInstance();
            builder.RegisterType<SimulationRegistrator>()
                .Named<IRegistrator>("Simulator")
                .SingleInstance();
            // The same RealInstance object answers both IRegistrationServiceHost and
            // IApplicationDataProvider.
            builder.RegisterType<RegistrationServiceHost>()
                .Named<IRegistrationServiceHost>("RealInstance")
                .Named<IApplicationDataProvider>("RealInstance")
                .SingleInstance();
            // Its ICryptographyProvider parameter goes through the switch, while
            // ISystemInformationProvider is resolved normally from the registration above.
            builder.RegisterType<InstallationSignatureProvider>()
                .Named<IInstallationSignatureProvider>("RealInstance")
                .WithParameters(simulationConditionalResolvers)
                .SingleInstance();
            builder.RegisterType<Registrator>()
                .Named<IRegistrator>("RealInstance")
                .WithParameters(simulationConditionalResolvers)
                .SingleInstance();
            builder
                .RegisterType<CryptographyProvider>()
                .Named<ICryptographyProvider>("RealInstance")
                .SingleInstance();
            // RegistrationService has no named variants; only its constructor dependencies are
            // switched.
            builder.RegisterType<RegistrationService>()
                .As<IRegistrationService>()
                .WithParameters(simulationConditionalResolvers)
                .SingleInstance();


            // Order metadata of 50, 100 and 1000 ranks the three startup checkers relative to each
            // other.
            builder.RegisterType<RegistrationHandler>().As<IStartupChecker>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 50)).SingleInstance();
            builder.RegisterType<UpdateHandler>().As<IStartupChecker>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 100)).SingleInstance();
            // One TempFilesService object serves as the temp file service, the temp file provider
            // and a startup checker.
            builder.RegisterType<TempFilesService>().As<ITempFilesService>().As<ITempFileProvider>().As<IStartupChecker>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 1000)).SingleInstance();

            builder.RegisterType<UpdatesHost>().As<IUpdatesHost>().SingleInstance();
            builder.RegisterType<UpdatesLoader>().As<IUpdatesLoader>().SingleInstance();
            builder.RegisterType<UpdateService>().As<IUpdateService>().SingleInstance();
            builder.RegisterType<UpdatesFactory>().As<IUpdatesFactory>().SingleInstance();

            builder.RegisterType<EmailService>().As<IEmailService>().SingleInstance();

            // The same view model name is used both as Name metadata for lookup and as the
            // handler's context constructor argument.
            builder.RegisterType<PageShortcutHandler>()
                .As<IPageShortcutHandler>()
                .WithMetadata<NamedMetadata>(m => m.For(s => s.Name, nameof(StartViewModel)))
                .WithParameter("context", nameof(StartViewModel))
                .SingleInstance();

            base.Load(builder);
        }

    }
}
