/*
 * Builds the Autofac container from the module list, then drives the application's startup and
 * forwards later activate, open and close requests to the resolved IApplication. Build must come
 * before Run, because Run and ActivateApplication use the container and error registry that Build
 * stores. Run attaches a logger to the error registry, validates the configuration, applies the
 * configured language and resolves IApplication with the given WPF Application. A
 * DependencyResolutionException in either step is written through CriticalLogger with any startup
 * log content and then rethrown.
 */
namespace Ixdalin.ST.SystemsDesigner.Runtime.Designer
{
    #region Using

    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using Autofac;
    using Autofac.Builder;
    using Autofac.Core;
    using Ixdalin.ST.SystemsDesigner.Common.Application;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    #endregion

    public class Bootstrapper
    {
        #region Fields

        /// <summary>
        /// Set by Build and disposed when the WPF application exits, so later ActivateApplication
        /// calls can still resolve from it.
        /// </summary>
        private IContainer _container;
        private IErrorRegistry _errorRegistry;
        /// <summary>
        /// Null until Run resolves it, so the forwarding methods below do nothing before then.
        /// </summary>
        private IApplication _application;

        #endregion

        #region Properties

        private const string LanguageConfigParamName = "Language";
        private const string DefaultLanguage = "en";

        #endregion

        #region API

        public IErrorRegistry Build()
        {
            var builder = new ContainerBuilder();
            var modules = new ModuleCollection();

            // Each module from ModuleCollection is registered in array order before the container
            // is built.
            modules.Modules.ForEach(s => builder.RegisterModule(s));

            // Declared outside the try so the catch can append startup log content; if the
            // container build itself fails, it stays null and an empty string is appended.
            IStartupLogProvider provider = null;
            try
            {
                _container = builder.Build(ContainerBuildOptions.None);
                provider = _container.Resolve<IStartupLogProvider>();
                _errorRegistry = _container.Resolve<IErrorRegistry>();
            }
            catch (DependencyResolutionException exception)
            {
                var content = provider == null ? "" : provider.Content;
                CriticalLogger.Write(exception.Message + exception.StackTrace + content);
                throw;
            }

            return _errorRegistry;
        }

        public void Run(string[] args, Application appInstance)
        {
            IStartupLogProvider provider = null;
            try
            {
                provider = _container.Resolve<IStartupLogProvider>();

                // The logger is attached here, so the Info call below is the first use of Log
                // after Build.
                _errorRegistry.Log = _container.Resolve<ILogger>();

                _errorRegistry.Log.Info("Starting");

                // do constructor verification ...
                var config = _container.Resolve<IConfiguration>();
                config.ValidateData();

                SetupLanguage(config);

                // DispatchToApplication finds this bootstrapper under this key through
                // Application.Current.
                appInstance.Properties["Bootstrapper"] = this;

                // TypedParameter hands the given Application instance to any constructor parameter
                // of type Application when IApplication is built.
                _application = _container.Resolve<IApplication>(new TypedParameter(typeof(Application), appInstance));

                _errorRegistry.Log.Info("Running");
                appInstance.Exit += (sender, e) =>
                {
                    _container.Dispose();
                };

                _application.Run(args);
            }
            catch (DependencyResolutionException exception)
            {
                var content = provider == null ? "" : provider.Content;
                CriticalLogger.Write(exception.Message + exception.StackTrace + content);
                throw;
            }
        }

        /// <summary>
        /// Applies the configured language again before activation, on whichever thread calls it.
        /// </summary>
        public void ActivateApplication(string[] args = null)
        {
            var config = _container.Resolve<IConfiguration>();
            SetupLanguage(config);

            _application?.Activate(args);
        }

        public void OpenProjectFromFile(string path)
        {
            _application?.OpenProjectFromFile(path);
        }

        public void CloseApplication()
        {
            _application?.CloseApplication();
        }

        /// <summary>
        /// Example: a configured value of "de" wrapped in quotes is trimmed to de, and a missing or
        /// empty value gives en. The culture from GetCultureInfo is read-only, so it is cloned
        /// before its NumberFormat is replaced with the current one, keeping number formatting
        /// while the language changes.
        /// </summary>
        private void SetupLanguage(IConfiguration config)
        {
            var language = config.GetValue<string>(LanguageConfigParamName);
            if (string.IsNullOrEmpty(language))
            {
                language = DefaultLanguage;
            }

            language = language.Trim('\"');

            var numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            var culture = (CultureInfo)CultureInfo.GetCultureInfo(language).Clone();
            culture.NumberFormat = numberFormat;
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        #endregion
    }
}
