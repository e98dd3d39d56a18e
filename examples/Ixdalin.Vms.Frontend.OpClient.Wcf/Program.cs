// The operator client host's part: it creates the WCF clients of 054 for one server address and calls
// version information, authentication, data access, server information, alarms and user preferences.
// Start the stand-in server first: mono stubs/VmsServer/bin/Debug/net48/VmsServer.exe --port 8750 --alarm-id <guid>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.ServiceModel;
using Ixdalin.HostApplication.Api;
using Ixdalin.IoCServiceProvider;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.ServerManagementInterfaces;
using Ixdalin.Vms.Frontend.OpClient.Wcf;
using Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms;
using Ixdalin.Vms.Shared.Communication.WcfClient;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.ServerInformation;
using Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation;
using AuthenticationResult = Ixdalin.Vms.Core.AuthenticationResult;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Example
{
    /// <summary>What the host knows about the server it connects to.</summary>
    public class ServerProxyInfo : ICentralServerProxy, ICentralServerProxyInfoParent, ICredentialProvider
    {
        private readonly Dictionary<int, int> portMapping;
        private Dictionary<string, Version> serviceVersions = new Dictionary<string, Version>();

        public ServerProxyInfo(string serverName, int configuredPort, int port, UserCredentials credentials)
        {
            ServerName = serverName;
            Credentials = credentials;
            portMapping = new Dictionary<int, int> { { configuredPort, port } };
        }

        public string ServerName { get; }
        public string ServerDisplayName => ServerName;
        public string ServerNameForConnection => ServerName;
        public string ServerDirectoryName => ServerName.Replace(':', '_');
        public Guid ServerId { get; set; }
        public bool IsMainServer => true;
        public bool IsSshConnection => false;
        public bool IsSshClientConnected => false;
        public UserCredentials Credentials { get; }
        public ICredentialProvider CredentialProvider => this;
        public bool HasInvalidUserCredentials { get; set; }
        public ServerConnectionState ServerConnectionState { get; set; } = ServerConnectionState.CentralServerConnectionConnected;
        public ICentralServerProxyInfoParent Parent => this;
        public Guid MainServerId => ServerId;
        public ICentralServerProxyInfo MainServerInfo => this;

        public IReadOnlyDictionary<int, int> GetVmsServicePortMapping() => portMapping;

        public IEnumerable<Version> GetServiceVersions(string serviceName)
        {
            return serviceVersions.TryGetValue(serviceName, out var version) ? new[] { version } : new Version[0];
        }

        public void SetServices(IEnumerable<ServiceDescription> services)
        {
            serviceVersions = (services ?? Enumerable.Empty<ServiceDescription>()).ToDictionary(s => s.Name, s => s.Version);
        }
    }

    public class ProxyCacheManager : IProxyCacheManager
    {
        private readonly ConcurrentDictionary<string, UserPreferences> caches = new ConcurrentDictionary<string, UserPreferences>();

        public UserPreferences GetOrCreateCache(string[] keyPath) => caches.GetOrAdd(string.Join("/", keyPath), _ => new UserPreferences());

        public void Flush()
        {
        }
    }

    public class LocalFileHelper : ILocalFileHelper
    {
        private readonly string directory;

        public LocalFileHelper(string directory)
        {
            this.directory = directory;
        }

        public string BuildUserDataFileName(Guid userId, string serverDirectoryName) => Path.Combine(directory, serverDirectoryName, userId + ".xml");
    }

    /// <summary>An alarm as the host's alarm list holds it.</summary>
    public class AlarmListItem : IAlarmItem
    {
        public AlarmListItem(InstanceId id)
        {
            Id = id;
        }

        public InstanceId Id { get; }
        public int DescriptorKey => 0;
        public AlarmState State { get; set; }
        public DateTime TriggeringEventTimeUtc => DateTime.UtcNow;
        public int EventType => 0;
        public bool IsStateEvent => false;
        public string EventTypeId => string.Empty;
        public string EventOldState => null;
        public bool IsExternalDataAlarm => false;
        public AlarmConfigData Descriptor => new AlarmConfigData();
        public string EventDetailsText => string.Empty;
        public string EventUserName => string.Empty;
        public AdditionalDataEntry[] GetAdditionalData() => new AdditionalDataEntry[0];
        public string GetComment() => string.Empty;
        public DeviceDescriptor[] GetEventAssociatedDevices() => new DeviceDescriptor[0];
    }

    public static class Program
    {
        private const int ConfiguredPort = 8750;

        /// <summary>Example.exe [server 127.0.0.1] [port 8750] [user operator] [password secret] [alarm id]</summary>
        public static int Main(string[] args)
        {
            var server = args.Length > 0 ? args[0] : "127.0.0.1";
            var port = args.Length > 1 ? int.Parse(args[1]) : ConfiguredPort;
            var user = args.Length > 2 ? args[2] : "operator";
            var password = args.Length > 3 ? args[3] : "secret";
            var alarmId = args.Length > 4 ? Guid.Parse(args[4]) : Guid.Empty;

            var credentials = new UserCredentials(user, new NetworkCredential(string.Empty, password).SecurePassword);
            var info = new ServerProxyInfo(server, ConfiguredPort, port, credentials);
            var mapping = info.GetVmsServicePortMapping();
            ServiceProvider.Register("LocalFileHelper", new LocalFileHelper(Path.Combine(Path.GetTempPath(), "VmsOpClientExample")));

            var versionClient = new VersionInformationServiceClient(info, WcfClientFactory.CreateWcfClient<IVersionInformationService>("VersionInformationService", server, mapping, TimeSpan.Zero));
            var serverVersion = versionClient.GetServerVersion();
            Console.WriteLine("Server version: {0}", serverVersion);
            if (serverVersion == null)
            {
                Console.WriteLine("The server does not answer.");
                return 1;
            }

            var services = versionClient.GetAvailableServices();
            info.SetServices(services);
            Console.WriteLine("Services: {0}", string.Join(", ", services.Select(s => s.Name + " " + s.Version)));

            var authenticationClient = new AuthenticationServiceClient(info, WcfClientFactory.CreateAuthenticatedWcfClient<IAuthenticationService>(info, "AuthenticationService", server, mapping, TimeSpan.Zero));
            var session = authenticationClient.GetAuthenticatedSessionInfo(out AuthenticationResult authenticationResult);
            Console.WriteLine("Authentication: {0}, user {1}, group {2}", authenticationResult, session?.UserName, session?.GroupName);
            if (authenticationResult != AuthenticationResult.Success)
            {
                Console.WriteLine("Sign-in refused.");
                return 1;
            }

            var dataAccessClient = new DataAccessServiceClient(info, WcfClientFactory.CreateAuthenticatedWcfClient<IDataAccessServiceAsync>(info, "DataAccessService", server, mapping, TimeSpan.Zero));
            Console.WriteLine("Data access: {0}, group of the user: {1}", dataAccessClient.ConnectAndAuthenticate(), dataAccessClient.GetLoggedInUsersGroup()?.Name);
            Console.WriteLine("Feature 'Allegiant' licensed: {0}", dataAccessClient.IsFeatureLicensed("Allegiant"));

            var serverInformationClient = new ServerInformationClient(info, new ProxyCacheManager(), WcfClientFactory.CreateWcfClient<IServerInformationService>("ServerInformationService", server, mapping, TimeSpan.Zero), Guid.Empty);
            var refreshed = serverInformationClient.RefreshCache(out _);
            info.ServerId = serverInformationClient.GetServerId();
            Console.WriteLine("Server information: cached {0}, id {1}, time zone {2}, software {3}, product {4}",
                refreshed, info.ServerId, serverInformationClient.GetTimeZone().Id, serverInformationClient.GetSoftwareVersion(), serverInformationClient.GetProductName());

            if (alarmId != Guid.Empty)
            {
                var alarmClient = new AlarmStateControllerClient(info, WcfClientFactory.CreateAuthenticatedWcfClient<IAlarmServiceAsync>(info, "AlarmService", server, mapping, TimeSpan.Zero));
                alarmClient.SetServerConnectionState(info.ServerConnectionState);
                try
                {
                    Console.WriteLine("Alarm {0} accepted: {1}", alarmId, alarmClient.ChangeState(new AlarmListItem(new InstanceId(alarmId, info.ServerId)), AlarmState.Accepted));
                }
                catch (FaultException<AlarmFault> ex)
                {
                    Console.WriteLine("Alarm {0} not accepted: {1} ({2})", alarmId, ex.Message, ex.Detail.FaultType);
                    return 1;
                }
            }

            var preferencesClient = new UserPreferencesClient(info, null, WcfClientFactory.CreateAuthenticatedWcfClient<IUserPreferenceServiceAsync>(info, "UserPreferenceService", server, mapping, TimeSpan.Zero));
            var userId = session?.SessionId ?? Guid.NewGuid();
            var preferences = new UserPreferences();
            preferences.OfTypeString()["Layout"] = "2x2";
            var saved = preferencesClient.SaveUserData(userId, preferences, new Type[0]) && preferencesClient.SendDataToServer();
            var received = preferencesClient.ReceivePreferencesFromServer(userId, out var serverPreferences, new Type[0]);
            Console.WriteLine("User preferences: sent {0}, received {1}, Layout = {2}", saved, received, serverPreferences?.OfTypeString()["Layout", "?"]);
            return authenticationResult == AuthenticationResult.Success && received ? 0 : 1;
        }
    }
}
