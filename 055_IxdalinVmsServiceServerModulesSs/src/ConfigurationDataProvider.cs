/*
 * Builds the SSH server's configuration snapshot from two object brokers: devices come from the
 * current broker, and the config version stamp comes from the latest one. Each device from
 * PortMappingManager has its address trimmed and, when the address contains a colon, split into
 * host and port. Entries with an empty host, an address that cannot be parsed or an out-of-range
 * port are skipped with a warning. The remaining devices become NetworkDevice records whose port
 * list comes from the device's supported routed ports or from its resolved private port. Read
 * keeps no state, so each call queries the brokers again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Net;
using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;
using Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.PortMapping;
using log4net;
using ObjectRepository;
using ObjectRepository.Packages.Core;
using ObjectRepository.Packages.Network;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider
{
    /// <summary>
    /// Provides the configuration data for the SSH server.
    /// </summary>
    internal class ConfigurationDataProvider : IConfigurationDataProvider
    {
        private static readonly ILog Logger =
            LogManager.GetLogger(typeof (SshServerConfigProviderModule));

        private readonly IObjectBroker currentBroker;
        private readonly IObjectBroker latestBroker;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigurationDataProvider" /> class.
        /// </summary>
        /// <param name="currentBroker">An instance of IObjectBroker containing ObjectRepository objects of the current Management.dll.</param>
        /// <param name="latestBroker">An instance of IObjectBroker containing ObjectRepository objects of the latest Management.dll.</param>
        public ConfigurationDataProvider(IObjectBroker currentBroker, IObjectBroker latestBroker)
        {
            this.currentBroker = currentBroker ?? throw new ArgumentNullException(nameof(currentBroker));
            this.latestBroker = latestBroker ?? throw new ArgumentNullException(nameof(latestBroker));
        }

        /// <summary>
        /// Reads the configuration data.
        /// </summary>
        /// <returns>An instance of <see cref="ConfigurationData"/> containing the configuration data.</returns>
        public ConfigurationData Read()
        {
            var networkDevices = new List<NetworkDevice>();
            // The list arrives already deduplicated by exact address string and sorted by address,
            // so NetworkDevices keeps that order, minus any skipped entries.
            var applicationAreasList = PortMappingManager.GetRelevantNetworkDevices(currentBroker);
            foreach (var deviceInformation in applicationAreasList)
            {
                // This is a hard cast: a device that is not a CoreDataObject throws
                // InvalidCastException, which ends the whole Read instead of skipping that one
                // device.
                var networkDevice = (CoreDataObject)deviceInformation.Device;
                var address = deviceInformation.Address?.Trim();
                if (string.IsNullOrEmpty(address))
                {
                    Logger.WarnFormat("Skipping device with empty address: Type: {0}; Id: {1}; DisplayName: \"{2}\".",
                        networkDevice.GetType().Name, networkDevice.Id, networkDevice.DisplayName);
                    continue;
                }

                int? portFromNetworkAddress = null;
                // Any colon, including those in an IPv6 literal, sends the address through
                // FullNetworkAddress parsing; an address without a colon keeps its trimmed text
                // and carries no port of its own.
                if (address.IndexOf(':') >= 0)
                {
                    if (!FullNetworkAddress.TryParse(address, -1, out FullNetworkAddress networkAddress))
                    {
                        Logger.WarnFormat(
                            "Skipping device with invalid address: Type: {0}; Id: {1}; DisplayName: \"{2}\"; Address: {3}.",
                            networkDevice.GetType().Name, networkDevice.Id, networkDevice.DisplayName, address);
                        continue;
                    }

                    // From here on, address holds only the host, so later warnings and
                    // NetworkAddress show the host without its port.
                    address = networkAddress.Host;
                    portFromNetworkAddress = networkAddress.Port;

                    if (string.IsNullOrEmpty(address))
                    {
                        Logger.WarnFormat(
                            "Skipping device with empty address: Type: {0}; Id: {1}; DisplayName: \"{2}\".",
                            networkDevice.GetType().Name, networkDevice.Id, networkDevice.DisplayName);
                        continue;
                    }
                }

                // Only ports 1 to 65535 are accepted: a parsed port of 0 or 65536 skips the
                // device, while 8080 passes.
                if (portFromNetworkAddress.HasValue && ((portFromNetworkAddress <= 0) || (portFromNetworkAddress >= 65536)))
                {
                    Logger.WarnFormat(
                        "Skipping device with invalid port-number in address: Type: {0}; Id: {1}; DisplayName: \"{2}\"; Address: {3}.",
                        networkDevice.GetType().Name, networkDevice.Id, networkDevice.DisplayName, address);
                    continue;
                }

                var mapped = deviceInformation.Device as IExtendedMappableNetworkDevice;
                // An extended device contributes every supported routed port with its own
                // protocol; any other device gets the single private port and protocol that
                // PortMappingManager resolved, which falls back to 443 and https when nothing else
                // is known.
                var ports = mapped != null
                    ? mapped.SupportedRoutedAccessPorts.Select(pAndP => new PortInfo(pAndP.Port, ConvertToString(pAndP.Protocol))).ToList()
                    : new List<PortInfo> { new PortInfo(deviceInformation.PrivatePort, ConvertToString(deviceInformation.Protocol)) };

                // A port from the address that the device's list lacks is appended with an empty
                // protocol: ports (443, "https") plus an address port of 8443 become (443,
                // "https"), (8443, "").
                if (portFromNetworkAddress.HasValue && ports.All(pi => pi.Port != portFromNetworkAddress.Value))
                {
                    ports.Add(new PortInfo(portFromNetworkAddress.Value, string.Empty));

                    Logger.WarnFormat("Adding port-number from device address" +
                                      " - Type: {0}; Id: {1}; DisplayName: \"{2}\"; Address: {3}; Port: {4}.",
                        networkDevice.GetType().Name, networkDevice.Id, networkDevice.DisplayName, deviceInformation.Address, portFromNetworkAddress);
                }

                var newNetworkDevice = new NetworkDevice()
                {
                    Id = networkDevice.Id,
                    DisplayName = networkDevice.DisplayName,
                    NetworkAddress = address,
                    Ports = ports.ToArray()
                };
                networkDevices.Add(newNetworkDevice);

                if (Logger.IsDebugEnabled)
                {
                    var portsAsString = string.Join(", ", newNetworkDevice.Ports.Select(p => $"({p.Port}, \"{p.Protocol}\")"));
                    Logger.DebugFormat(
                        "Adding NetworkDevice with Id: {0}, NetworkAddress '{1}', Ports: ({2}), DisplayName: \"{3}\".",
                        newNetworkDevice.Id, newNetworkDevice.NetworkAddress, portsAsString,
                        newNetworkDevice.DisplayName);
                }
            }

            // The version stamp is read from the latest broker, not the current one; if GetFirst
            // yields null or an object of another type, currentConfigVersion is null and the
            // defaults below apply.
            var currentConfigVersion = latestBroker[typeof(CurrentConfigVersion)].GetFirst() as CurrentConfigVersion;

            // Without a version object, the data carries Guid.Empty, version 0 and
            // DateTime.MinValue; otherwise the timestamp is converted to UTC.
            var configurationData = new ConfigurationData()
            {
                ConfigActivationId = currentConfigVersion?.ActivationId ?? Guid.Empty,
                ConfigVersionNumber = currentConfigVersion?.VersionNumber ?? 0,
                ConfigTimeStampUtc = currentConfigVersion != null ? currentConfigVersion.TimeStamp.ToUniversalTime() : DateTime.MinValue,

                NetworkDevices = networkDevices.ToArray()
            };
            return configurationData;
        }

        private static string ConvertToString(Protocol protocol)
        {
            // Unknown maps to an empty string, and any other value becomes its lower-cased enum
            // name, so Https gives "https".
            return ((protocol != Protocol.Unknown) ? protocol.ToString() : string.Empty).ToLower();
        }
    }
}
