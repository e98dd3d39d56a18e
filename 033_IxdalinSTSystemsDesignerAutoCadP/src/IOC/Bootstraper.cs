/*
 * Builds a single Autofac container in the static constructor, the first time any member of
 * Bootstraper is used. It registers each service, component, view and view model against its
 * interface, most of them as single instances. The Resolve overloads hand out instances from this
 * root scope, and Stop disposes it.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Business;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Gateway;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.IOC
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend", "ND1602:MethodsRefactoredShouldBeTested",
        Target =
            "Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components",
        Justification = "This is IOC and therefore cannot be tested.")]
    public static class Bootstraper
    {
        /// <summary>
        /// Disposes the root scope and with it the single instances it owns. The field keeps its
        /// reference afterwards, so later Resolve calls go to the disposed scope and do not throw
        /// BootstraperNotStartedException.
        /// </summary>
        public static void Stop() => _RootScope?.Dispose();

        /// <summary>
        /// Throws BootstraperNotStartedException when there is no root scope; otherwise resolves T
        /// from the root scope.
        /// </summary>
        public static T Resolve<T>() =>
            _RootScope == null
                ? throw new BootstraperNotStartedException("Bootstrapper not started.")
                : _RootScope.Resolve<T>();

        /// <summary>
        /// Same as the overload above, but passes Autofac parameters through to the resolve, so
        /// constructor arguments can be supplied per call.
        /// </summary>
        public static T Resolve<T>(Autofac.Core.Parameter[] parameters) =>
            _RootScope == null
                ? throw new BootstraperNotStartedException("Bootstrapper no started.")
                : _RootScope.Resolve<T>(parameters);

        static Bootstraper()
        {
            var builder = new ContainerBuilder();

            // Business Logic Layer Plugin
            builder.RegisterType<SystemInfoService>().As<ISystemInfo>().SingleInstance();

            // Supplies three NLog loggers as named constructor parameters: the current class
            // logger, the user actions log and the startup log. The names must match LogService's
            // constructor parameter names, or Autofac will not use them.
            builder.RegisterType<LogService>()
                .WithParameter("logger", NLog.LogManager.GetCurrentClassLogger())
                .WithParameter("loggerActions", NLog.LogManager.GetLogger(LogService.UserActionsLog))
                .WithParameter("startupLogger", NLog.LogManager.GetLogger(LogService.StartupLog))
                .As<ILogService>().SingleInstance();
            builder.RegisterType<GatewayService>().As<IGatewayService>().SingleInstance();
            // Without SingleInstance, Autofac creates a new WebClientService for each resolve.
            builder.RegisterType<WebClientService>().As<IWebClientService>();
            builder.RegisterType<DownloadService>().As<IDownloadService>().SingleInstance();
            builder.RegisterType<LanguageComponent>().As<ILanguageService>().SingleInstance();
            builder.RegisterType<AutoCadCommandService>().As<IAutoCadCommandService>().SingleInstance();
            builder.RegisterType<AutoCadService>().As<IAutoCadService>().SingleInstance();
            builder.RegisterType<LayerService>().As<ILayerService>().SingleInstance();
            builder.RegisterType<LibraryService>().As<ILibraryService>().SingleInstance();
            builder.RegisterType<BlockService>().As<IBlockService>().SingleInstance();
            builder.RegisterType<PaletteService>().As<IPaletteService>().SingleInstance();
            builder.RegisterType<RibbonService>().As<IRibbonService>().SingleInstance();
            builder.RegisterType<FileService>().As<IFileService>().SingleInstance();
            builder.RegisterType<ThemeService>().As<IThemeService>().SingleInstance();

            // AttributeService
            builder.RegisterType<AttributeService>().As<IAttributeService>().SingleInstance();

            builder.RegisterType<ContextMenuComponent>().As<IContextMenu>().SingleInstance();
            builder.RegisterType<ContextMenuService>().As<IContextMenuService>().SingleInstance();

            // GUI Component / Views / ViewModels
            builder.RegisterType<DialogComponent>().As<IDialogService>().SingleInstance();
            // As a single instance, the toolbar keeps one set of generated ribbon ids and one set
            // of event subscriptions for the container's lifetime.
            builder.RegisterType<ToolbarComponent>().As<IToolbarService>().SingleInstance();
            builder.RegisterType<DeviceHandlerComponent>().As<IDeviceHandler>().SingleInstance();
            builder.RegisterType<CustomCommandComponent>().As<ICustomCommandComponent>().SingleInstance();
            // The about view and view model are not single instances, so each resolve builds a
            // fresh pair.
            builder.RegisterType<AboutView>().As<IAboutView>();
            builder.RegisterType<AboutViewModel>().As<IAboutViewModel>();
            builder.RegisterType<ProjectView>().As<IProjectView>().SingleInstance();
            builder.RegisterType<ProjectViewModel>().As<IProjectViewModel>().SingleInstance();
            // Dialog views are created new on each resolve and are also exposed as IClosable,
            // while their view models are singletons, so view model state carries over between
            // openings of the dialog.
            builder.RegisterType<SelectPanelAndLoopView>().As<ISelectPanelAndLoopView>().As<IClosable>();
            builder.RegisterType<SelectPanelAndLoopViewModel>().As<ISelectPanelAndLoopViewModel>().SingleInstance();
            builder.RegisterType<ConfigureLibraryView>().As<IConfigureLibraryView>().As<IClosable>();
            builder.RegisterType<ConfigureLibraryViewModel>().As<IConfigureLibraryViewModel>().SingleInstance();
            builder.RegisterType<BlockViewModel>().As<IBlockViewModel>().SingleInstance();
            // Assigning the built container to the readonly field is the last step. Until Build
            // succeeds, no Resolve call can reach a scope.
            _RootScope = builder.Build();
        }

        private static readonly ILifetimeScope _RootScope;
    }
}
