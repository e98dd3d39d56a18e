/*
 * Exposes the system-settings service of one server (access level, clock, time zone, time servers,
 * computer name, network adapters and reboot) as plain method calls. The constructor builds an
 * authenticated WCF client from the parent proxy's credentials, connection name and port mapping.
 * Each single-setting method checks its arguments and then runs one operation through the client
 * session. SetTimeSettings and SetNetworkSettings group several of those calls in a fixed order.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.Communication.WcfClient;
using Ixdalin.Vms.Shared.WebServices.Contracts.SystemSettings;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class SystemSettingsClient : SingleSiteClient<ISystemSettingsService, ISystemSettingsClient>, ISystemSettingsClient
    {
        /// <summary>
        /// Endpoint configuration name handed to the WCF client factory.
        /// </summary>
        private const string SystemSettingsClientEndPointConfigName = "SystemSettingsClientEndPoint";

        /// <summary>
        /// Arguments run left to right, so the validators throw ArgumentNullException for a null
        /// parent before parent.GetVmsServicePortMapping() is reached.
        /// </summary>
        public SystemSettingsClient(ICentralServerProxyInfo parent)
            : base(parent, WcfClientFactory.CreateAuthenticatedWcfClient<ISystemSettingsService>(
                ValidateCredentialProvider(parent),
                SystemSettingsClientEndPointConfigName,
                ValidateServerNameForConnection(parent),
                parent.GetVmsServicePortMapping(),
                TimeSpan.Zero))
        {
        }

        /// <summary>
        /// Runs inside the base-constructor argument list, where a plain statement cannot go, so
        /// the null check happens before any member of parent is read.
        /// </summary>
        private static Core.ICredentialProvider ValidateCredentialProvider(ICentralServerProxyInfo parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            return parent.CredentialProvider;
        }

        private static string ValidateServerNameForConnection(ICentralServerProxyInfo parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            return parent.ServerNameForConnection;
        }
        public bool HasAccessLevel(SystemSettingsAccessLevel requiredAccessLevel)
        {
            // Relies on the numeric order of SystemSettingsAccessLevel: the check passes when the
            // server-reported level ranks at or above the required one.
            return Client.Session.CallOperation(proxy => proxy.GetAccessLevel()) >= requiredAccessLevel;
        }

        public DateTime GetSystemTimeUtc()
        {
            return Client.Session.CallOperation(proxy => proxy.GetSystemTimeUtc());
        }

        public void SetSystemTimeUtc(DateTime dt)
        {
            Client.Session.CallOperation(proxy => proxy.SetSystemTimeUtc(dt));
        }

        public TimeZoneInfo GetCurrentSystemTimeZone()
        {
            // The server sends the time zone as a serialized string, which is turned back into a
            // TimeZoneInfo on the client side.
            return TimeZoneInfo.FromSerializedString(Client.Session.CallOperation(proxy => proxy.GetSerializedCurrentSystemTimeZone()));
        }

        public TimeZoneInfo[] GetSystemTimeZones()
        {
            // Each serialized entry is deserialized separately, so an empty server array gives an
            // empty result.
            return Client.Session.CallOperation(proxy => proxy.GetSerializedSystemTimeZones()).Select(TimeZoneInfo.FromSerializedString).ToArray();
        }

        public void SetSystemTimeZone(string timeZoneId, bool disableDaylightSavingTimeAdjustments)
        {
            // An empty id is rejected with the same exception type as a null one.
            if (string.IsNullOrEmpty(timeZoneId))
            {
                throw new ArgumentNullException("timeZoneId");
            }

            Client.Session.CallOperation(proxy => proxy.SetSystemTimeZone(timeZoneId, disableDaylightSavingTimeAdjustments));
        }

        public string[] GetTimeServers()
        {
            return Client.Session.CallOperation(proxy => proxy.GetTimeServers());
        }

        public void SetTimeServers(string[] timeServers)
        {
            if (timeServers == null)
            {
                throw new ArgumentNullException("timeServers");
            }

            Client.Session.CallOperation(proxy => proxy.SetTimeServers(timeServers));
        }

        public void SynchronizeSystemTimeWithTimeServers()
        {
            Client.Session.CallOperation(proxy => proxy.SynchronizeSystemTimeWithTimeServers());
        }

        public string GetComputerName()
        {
            return Client.Session.CallOperation(proxy => proxy.GetComputerName());
        }

        public void SetComputerName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            Client.Session.CallOperation(proxy => proxy.SetComputerName(name));
        }

        public NetworkAdapterConfigurationData[] GetNetworkAdapterConfigurations()
        {
            return Client.Session.CallOperation(proxy => proxy.GetNetworkAdapterConfigurations());
        }

        public void SetNetworkAdapterConfiguration(string adapterName, NetworkAdapterConfigurationData newConfiguration)
        {
            if (string.IsNullOrEmpty(adapterName))
            {
                throw new ArgumentNullException("adapterName");
            }

            if (newConfiguration == null)
            {
                throw new ArgumentNullException("newConfiguration");
            }

            Client.Session.CallOperation(proxy => proxy.SetNetworkAdapterConfiguration(adapterName, newConfiguration));
        }

        /// <summary>
        /// The null check on timeServers comes first, so a null list changes nothing on the server.
        /// An empty or null timeZoneId throws inside SetSystemTimeZone, which is also before the
        /// clock or the servers are touched.
        /// </summary>
        public void SetTimeSettings(DateTime? systemTimeUtc, string timeZoneId, bool disableDaylightSavingTimeAdjustments, string[] timeServers)
        {
            if (timeServers == null)
            {
                throw new ArgumentNullException("timeServers");
            }

            SetSystemTimeZone(timeZoneId, disableDaylightSavingTimeAdjustments);
            // A null time leaves the clock unchanged, and only the zone and the time servers are
            // applied.
            if (systemTimeUtc != null)
            {
                SetSystemTimeUtc(systemTimeUtc.Value);
            }

            SetTimeServers(timeServers);
        }

        public void SetNetworkSettings(string applianceName, NetworkAdapterConfigurationData[] adapterConfigurations)
        {
            if (string.IsNullOrEmpty(applianceName))
            {
                throw new ArgumentNullException("applianceName");
            }

            if (adapterConfigurations == null)
            {
                throw new ArgumentNullException("adapterConfigurations");
            }

            // Sets the name first and then each adapter, keyed by its own Name. An empty array
            // sets only the name. An exception partway through leaves the earlier adapters already
            // applied.
            SetComputerName(applianceName);
            foreach (NetworkAdapterConfigurationData adapterConfiguration in adapterConfigurations)
            {
                SetNetworkAdapterConfiguration(adapterConfiguration.Name, adapterConfiguration);
            }
        }

        public void Reboot()
        {
            Client.Session.CallOperation(proxy => proxy.Reboot());
        }
    }
}
