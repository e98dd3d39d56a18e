/*
 * A lifecycle module that, on start, reads the SSH server configuration once and writes it to a
 * file encrypted with machine-scope data protection. StartModule times both steps, keeps the read
 * result in CurrentConfigurationData, and logs and swallows non-critical failures so that a failed
 * export does not abort the start. The other hooks only log, except StopModule, which clears the
 * cached data but leaves the written file in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using Ixdalin.Utilities;
using Ixdalin.Vms.Service.Shared.Infrastructure.Services;
using log4net;
using ObjectRepository;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider
{
    public class SshServerConfigProviderModule : IStartAware
    {
        /// <summary>
        /// Lifecycle messages go to a logger named after IStartAware plus ".Imp", which is separate
        /// from the module's own logger.
        /// </summary>
        private static readonly ILog LifeCycleLogger = LogManager.GetLogger(typeof(IStartAware).FullName + ".Imp");
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SshServerConfigProviderModule));
        private const string RootForFiles = @"Ixdalin\VMS";
        private const string ConfigFileName = @"SshServerConfig.dat";

        private readonly IConfigurationDataProvider configurationDataProvider;
        private readonly IConfigurationDataWriter configurationDataWriter;
        private readonly string configFilePath;

        /// <summary>
        /// On this path the config file lives under the common application data folder, and the
        /// chained constructor supplies the broker-backed reader and the encrypting writer before
        /// the path is set here.
        /// </summary>
        public SshServerConfigProviderModule(IObjectBroker currentBroker, IObjectBroker latestBroker)
            :this(new ConfigurationDataProvider(currentBroker, latestBroker), new EncryptedConfigurationDataFileWriter(DataProtectionScope.LocalMachine))
        {
            var commonApplicationDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Files land under the common application data folder, e.g.
            // C:\ProgramData\Ixdalin\VMS\SshServerConfig.dat.
            this.configFilePath = Path.Combine(Path.Combine(commonApplicationDataDirectory, RootForFiles), ConfigFileName);
        }

        /// <summary>
        /// Uses the same wiring as the public constructor, but with a file path chosen by the
        /// caller.
        /// </summary>
        internal SshServerConfigProviderModule(IObjectBroker currentBroker, IObjectBroker latestBroker, String configFilePath)
            : this(new ConfigurationDataProvider(currentBroker, latestBroker), new EncryptedConfigurationDataFileWriter(DataProtectionScope.LocalMachine))
        {
            this.configFilePath = configFilePath;
        }

        /// <summary>
        /// Takes the reader and writer directly and sets no file path, so configFilePath keeps its
        /// default unless a chaining constructor assigns it.
        /// </summary>
        internal SshServerConfigProviderModule(
            IConfigurationDataProvider configurationDataProvider,
            IConfigurationDataWriter configurationDataWriter)
        {
            this.configurationDataProvider = configurationDataProvider ?? throw new ArgumentNullException(nameof(configurationDataProvider));
            this.configurationDataWriter = configurationDataWriter ?? throw new ArgumentNullException(nameof(configurationDataWriter));
        }

        internal Backend.Shared.SshServerConfig.DomainModel.ConfigurationData CurrentConfigurationData { get; private set; }

        void IStartAware.InitializeModule()
        {
            LifeCycleLogger.Info($"Processing {nameof(IStartAware.InitializeModule)}: Doing nothing.");
        }

        void IStartAware.StartModule(StartContext context)
        {
            LifeCycleLogger.Info($"Processing {nameof(IStartAware.StartModule)}....");
            try
            {
                var stopwatch = new Stopwatch();

                stopwatch.Start();
                var configurationData = configurationDataProvider.Read();
                // The data is stored before writing, so it stays available even when the encrypted
                // write below fails.
                CurrentConfigurationData = configurationData;
                TimeSpan elapsed = stopwatch.Elapsed;
                Logger.InfoFormat("Retrieving the configuration data took {0}", elapsed);

                stopwatch.Restart();
                configurationDataWriter.Write(configurationData, configFilePath);
                elapsed = stopwatch.Elapsed;
                Logger.InfoFormat("Encrypting and writing the configuration data took {0}", elapsed);
            }
            catch (Exception e) when (!e.IsCritical())
            {
                Logger.Error("StartModule: export of configuration data for SSH-server into encrypted file failed - " + e.Message);
            }
            LifeCycleLogger.Info($"Processing {nameof(IStartAware.StartModule)} done.");
        }

        void IStartAware.StopModule(StartContext context)
        {
            LifeCycleLogger.Info($"Processing {nameof(IStartAware.StopModule)}: Doing nothing.");
            CurrentConfigurationData = null;
        }

        void IStartAware.ShutdownModule()
        {
            LifeCycleLogger.Info($"Processing {nameof(IStartAware.ShutdownModule)}: Doing nothing.");
        }
    }
}
