/*
 * Registers the foundation services with Autofac. Most are single shared instances, while scope
 * handlers and view model collections are created on each resolve. Three configuration providers
 * share one service and carry order metadata, and every component registration gets a
 * configuration middleware added to its resolve pipeline. The data storage package folder is read
 * from the current user's registry once, while the module loads.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation.IO;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO.IFC;
using Microsoft.Win32;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    public class Module : Autofac.Module
    {
        /// <summary>
        /// Name of the user environment variable read by GetPackageFromEnvironmentVariable.
        /// </summary>
        private static readonly string SafetyDesignerEnvironmentVariable = "SSD_InstallPath";

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that holds the install path.
        /// </summary>
        private static readonly string SafetyDesignerInstallRegistryKey = @"Software\Ixdalin\SystemsDesigner";

        private static readonly string SafetyDesignerInstallKey = "InstallPath";

        private static readonly string SafetyDesignerInstallFolder = "Safety Systems Designer";

        /// <summary>
        /// Passed to BackgroundThreadService as its int constructor parameter.
        /// </summary>
        private const int BackgroundThreadServiceCapacity = 1;

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<JsonSerializer>().As<ISerializer>().SingleInstance();
            builder.RegisterType<StreamSerializer>().As<IStreamSerializer>().SingleInstance();
            builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            builder.RegisterType<ShortcutService>().As<IShortcutService>().SingleInstance();
            // Registered per dependency, so each consumer opens its own child lifetime scope and
            // must dispose of it.
            builder.RegisterType<LifetimeScopeHandler>().As<ILifetimeScopeHandler>().InstancePerDependency();
            // The package path is computed here, when the module loads, and set on the
            // PackageFolder property. If the registry entry is missing, the property is set to an
            // empty string.
            builder.RegisterType<DataStorage>().As<IDataStorage>().WithProperty("PackageFolder", GetPackagePath()).SingleInstance();
            // One ErrorRegistry instance serves all three interfaces.
            builder.RegisterType<ErrorRegistry>().As<IErrorRegistry>().As<IErrorProvider>().As<IStartupLogProvider>().SingleInstance();
            builder.RegisterType<Logger>().As<ILogger>().SingleInstance();
            builder.RegisterType<EnvironmentDescriptionProvider>().As<IEnvironmentDescriptionProvider>().SingleInstance();
            builder.RegisterType<IsolatedStorageService>().As<IFileService>().SingleInstance();
            builder.RegisterType<PopupManager>().As<IPopupManager>().SingleInstance();
            builder.RegisterType<UserOptionsAccessor>().As<IUserOptionsAccessor>().SingleInstance();
            builder.RegisterType<Configuration>().As<IConfiguration>().SingleInstance();
            // Order metadata of 30, 20 and 10 for the file, user preference and command-line
            // providers lets consumers of OrderedMetadata sort them. The file provider is also
            // exposed as IConfigurationFile.
            builder.RegisterType<ConfigurationFileProvider>().As<IConfigurationProvider>()
                .WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 30)).As<IConfigurationFile>().SingleInstance();
            builder.RegisterType<UserPreferences>().As<IConfigurationProvider>()
                .WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 20)).As<IUserPreferences>().SingleInstance()
                .OnRelease(e => e.Close());
            builder.RegisterType<CommandLineConfigurationProvider>().As<IConfigurationProvider>()
                .WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 10)).SingleInstance();
            // TypedParameter matches the constructor parameter by its int type, not by its name.
            builder.RegisterType<BackgroundThreadService>().As<IBackgroundThreadService>().WithParameter(new TypedParameter(typeof(int), BackgroundThreadServiceCapacity)).SingleInstance();
            builder.RegisterCollection<ErrorEntry>("ErrorsCollection");
            // This is an open generic registration, so each closed IModelCollectionFactory<T> gets
            // its own single instance.
            builder.RegisterGeneric(typeof(ModelCollectionFactory<>)).As(typeof(IModelCollectionFactory<>)).SingleInstance();
            builder.RegisterGeneric(typeof(ViewModelCollection<,>)).InstancePerDependency();
            builder.RegisterGeneric(typeof(ViewModelDispatchedCollection<,>)).InstancePerDependency();
            builder.RegisterGeneric(typeof(ViewModelCollectionFactory<,>)).SingleInstance();
            builder.RegisterType<DispatcherWrapper>().As<IDispatcherWrapper>().SingleInstance();
            builder.RegisterType<ExcelReader>().As<IExcelReader>().SingleInstance();

            // The instance is built once, when the module loads.
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));

            builder.RegisterType<IFCReader>()
            .As<IIFCReader>()
            .SingleInstance();

            builder.RegisterType<IFCWriter>()
            .As<IIFCWriter>()
            .SingleInstance();

            base.Load(builder);
        }

        protected override void AttachToComponentRegistration(Autofac.Core.Registration.IComponentRegistryBuilder componentRegistry, Autofac.Core.IComponentRegistration registration)
        {
            // Autofac calls this for every component registration in the container. When each
            // pipeline is built, the middleware is added at the end of its phase.
            registration.PipelineBuilding += (sender, pipeline) =>
            {
                pipeline.Use(new ConfigurationsMiddleware(), Autofac.Core.Resolving.Pipeline.MiddlewareInsertionMode.EndOfPhase);
            };
        }

        private static string GetPackagePathFromRegistry()
        {
            var registryPackagePath = string.Empty;
            // A missing key or a non-string value leaves the result as an empty string.
            using (var rKey = Registry.CurrentUser.OpenSubKey(SafetyDesignerInstallRegistryKey))
            {
                if (rKey != null)
                {
                    var path = rKey.GetValue(SafetyDesignerInstallKey) as string;
                    if (path != null)
                    {
                        // Example: an install path of D:\Tools gives D:\Tools\Safety Systems
                        // Designer\Resources.
                        registryPackagePath = Path.Combine(path, SafetyDesignerInstallFolder, "Resources");
                    }
                }
            }

            return registryPackagePath;
        }

        private static string GetPackageFromEnvironmentVariable()
        {
            // A missing variable gives the relative path ..\Resources.
            return Path.Combine(Environment.GetEnvironmentVariable(SafetyDesignerEnvironmentVariable, EnvironmentVariableTarget.User) ?? string.Empty, "..\\Resources");
        }

        private static string GetPackagePath()
        {
            // Only the registry is consulted for the package path.
            return GetPackagePathFromRegistry();
        }
    }
}
