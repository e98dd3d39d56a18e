using System;
using System.IO;
using System.Linq;
using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;
using Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.PortMapping;
using Ixdalin.Vms.Service.Shared.Infrastructure.Services;
using ObjectRepository;
using ObjectRepository.Packages.Core;
using ObjectRepository.Packages.Network;
using ObjectRepository.Packages.VideoSDK;
using Xunit;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Tests
{
    public class SshServerConfigProviderTests
    {
        private static ExtendedMappableNetworkDevice Routed(string address, params PortAndProtocol[] ports)
        {
            var device = new ExtendedMappableNetworkDevice { DisplayName = address, NetworkAddress = address };
            device.SupportedRoutedAccessPorts.AddRange(ports);
            return device;
        }

        private static MappableNetworkDevice Plain(string address) =>
            new MappableNetworkDevice { DisplayName = address, NetworkAddress = address };

        private static NetworkDevice[] Read(params object[] objects)
        {
            var broker = new ObjectBroker(objects);
            return new ConfigurationDataProvider(broker, broker).Read().NetworkDevices;
        }

        [Fact]
        public void StartedModuleReadsTheDevicesPortMappingAndConfigVersion()
        {
            var activation = Guid.NewGuid();
            var broker = new ObjectBroker(
                Routed("10.0.0.10", new PortAndProtocol(443, Protocol.Https), new PortAndProtocol(1756, Protocol.Rcp)),
                Plain("10.0.0.2:80"),
                new CurrentConfigVersion { ActivationId = activation, VersionNumber = 7, TimeStamp = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc) });
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
            var module = new SshServerConfigProviderModule(broker, broker, path);

            ((IStartAware)module).InitializeModule();
            ((IStartAware)module).StartModule(new StartContext());

            var data = module.CurrentConfigurationData;
            Assert.Equal(activation, data.ConfigActivationId);
            Assert.Equal(7, data.ConfigVersionNumber);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), data.ConfigTimeStampUtc);
            Assert.Equal(new[] { "10.0.0.2", "10.0.0.10" }, data.NetworkDevices.Select(d => d.NetworkAddress));
            Assert.Equal(new[] { new PortInfo(80, "http") }, data.NetworkDevices[0].Ports);
            Assert.Equal(new[] { new PortInfo(443, "https"), new PortInfo(1756, "rcp") }, data.NetworkDevices[1].Ports);

            ((IStartAware)module).StopModule(new StartContext());
            Assert.Null(module.CurrentConfigurationData);
            File.Delete(path);
        }

        [Fact]
        public void RelevantDevicesAreUniqueByAddressWithAddressSortedNumericallyThenByName()
        {
            var first = Plain("10.0.0.9");
            var devices = PortMappingManager.GetRelevantNetworkDevices(new IMappableNetworkDevice[]
            {
                Plain("host-b"), first, Plain("10.0.0.10"), Plain(""), Plain("10.0.0.9"), Plain("host-a"),
            });

            Assert.Equal(new[] { "10.0.0.9", "10.0.0.10", "host-a", "host-b" }, devices.Select(d => d.Address));
            Assert.Same(first, devices[0].Device);
        }

        [Theory]
        [InlineData("10.0.0.1", 443, Protocol.Https)]
        [InlineData("10.0.0.1:80", 80, Protocol.Http)]
        [InlineData("10.0.0.1:1756", 1756, Protocol.Rcp)]
        [InlineData("10.0.0.1:8080", 8080, Protocol.Https)]
        public void PrivatePortComesFromTheAddressElse443AndTheProtocolFromThePort(string address, int port, Protocol protocol)
        {
            var device = PortMappingManager.GetRelevantNetworkDevices(new IMappableNetworkDevice[] { Plain(address) }).Single();

            Assert.Equal(port, device.PrivatePort);
            Assert.Equal(protocol, device.Protocol);
        }

        [Fact]
        public void RoutedPortsComeFirstAndVideoSdkDevicesUseTheirConnectionString()
        {
            var devices = PortMappingManager.GetRelevantNetworkDevices(new IMappableNetworkDevice[]
            {
                Routed("10.0.0.1:80", new PortAndProtocol(8443, Protocol.Unknown)),
                new VideoSDKConnectable { ConnectionString = "rcpp://user:secret@10.0.0.2:1756/path" },
            });

            Assert.Equal(8443, devices[0].PrivatePort);
            Assert.Equal(Protocol.Https, devices[0].Protocol);
            Assert.Equal("10.0.0.2:1756", devices[1].Address);
            Assert.Equal(Protocol.Rcp, devices[1].Protocol);
        }

        [Fact]
        public void PortOfTheAddressIsAddedWhenTheRoutedPortsLackIt()
        {
            var device = Read(Routed("10.0.0.1:8080", new PortAndProtocol(443, Protocol.Https), new PortAndProtocol(81, Protocol.Unknown))).Single();

            Assert.Equal("10.0.0.1", device.NetworkAddress);
            Assert.Equal(new[] { new PortInfo(443, "https"), new PortInfo(81, ""), new PortInfo(8080, "") }, device.Ports);
        }

        [Theory]
        [InlineData("10.0.0.1:0")]
        [InlineData("10.0.0.1:70000")]
        [InlineData("10.0.0.1:http")]
        [InlineData(":8080")]
        public void DevicesWithInvalidOrEmptyHostOrPortAreSkipped(string address)
        {
            Assert.Equal(new[] { "10.0.0.2" }, Read(Plain(address), Plain("10.0.0.2")).Select(d => d.NetworkAddress));
        }

        [Fact]
        public void MissingConfigVersionGivesEmptyDefaults()
        {
            var broker = new ObjectBroker();
            var data = new ConfigurationDataProvider(broker, broker).Read();

            Assert.Equal(Guid.Empty, data.ConfigActivationId);
            Assert.Equal(0, data.ConfigVersionNumber);
            Assert.Equal(DateTime.MinValue, data.ConfigTimeStampUtc);
            Assert.Empty(data.NetworkDevices);
        }
    }
}
