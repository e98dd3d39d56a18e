using System;
using Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider;
using Ixdalin.Vms.Service.Shared.Infrastructure.Services;
using ObjectRepository;
using ObjectRepository.Packages.Core;
using ObjectRepository.Packages.Network;
using ObjectRepository.Packages.VideoSDK;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Example
{
    /// <summary>
    /// Does the VMS server host's part for the SSH-server config module: fills a small object broker
    /// with network devices and the activated config version, then runs the module's life cycle
    /// (InitializeModule, StartModule, StopModule, ShutdownModule). The module logs each device with
    /// its mapped ports and writes %ProgramData%\Ixdalin\VMS\SshServerConfig.dat (DPAPI with the
    /// "IxdalinVms" machine certificate: Windows only; elsewhere it logs why the file was not written).
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            log4net.Config.BasicConfigurator.Configure();

            var routedCamera = new ExtendedMappableNetworkDevice { DisplayName = "Camera hall", NetworkAddress = "10.0.0.10" };
            routedCamera.SupportedRoutedAccessPorts.Add(new PortAndProtocol(443, Protocol.Https));
            routedCamera.SupportedRoutedAccessPorts.Add(new PortAndProtocol(1756, Protocol.Rcp));
            var broker = new ObjectBroker(
                routedCamera,
                new MappableNetworkDevice { DisplayName = "Decoder", NetworkAddress = "10.0.0.2:80" },
                new VideoSDKConnectable { DisplayName = "Encoder", ConnectionString = "rcpp://admin@10.0.0.7:1756" },
                new MappableNetworkDevice { DisplayName = "Workstation", NetworkAddress = "ws01.site.local:8443" },
                new CurrentConfigVersion { ActivationId = Guid.NewGuid(), TimeStamp = DateTime.Now, VersionNumber = 7 });

            IStartAware module = new SshServerConfigProviderModule(broker, broker);
            var context = new StartContext();
            module.InitializeModule();
            module.StartModule(context);
            module.StopModule(context);
            module.ShutdownModule();
        }
    }
}
