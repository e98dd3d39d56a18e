// Plain stand-in for the VMS central server (a host this repository does not contain): it hosts the
// authentication, data-access, server-information, version-information, alarm and user-preference services
// over basicHttpBinding, which Mono's WCF can host (the real server's secured net.tcp/https bindings cannot run
// here). The services that need a signed-in user take HTTP Basic credentials (TransportCredentialOnly): the
// stand-in challenges, checks user and password against the account it was started with, and each session is
// the checked user. The licence verdict (IsFeatureLicensed) always refuses.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Text;
using Ixdalin.Vms.Shared.WebServices.Contracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
using Ixdalin.Vms.Shared.WebServices.Contracts.ServerInformation;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using Ixdalin.Vms.Shared.WebServices.Contracts.UserPreferences;
using Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation;
using ServiceCredentials = System.ServiceModel.Description.ServiceCredentials;

namespace VmsServer
{
    /// <summary>The state of one stand-in server run.</summary>
    public class ServerState
    {
        public ServerState(string userName, string password, string groupName, Version version)
        {
            UserName = userName;
            Password = password;
            GroupName = groupName;
            Version = version;
        }

        public Guid ServerId { get; } = Guid.NewGuid();
        public Guid SessionId { get; } = Guid.NewGuid();
        public Guid GroupId { get; } = Guid.NewGuid();
        public string UserName { get; }
        public string Password { get; }
        public string GroupName { get; }
        public Version Version { get; }
        public ConcurrentDictionary<Guid, AlarmStateRecord> Alarms { get; } = new ConcurrentDictionary<Guid, AlarmStateRecord>();
        public ConcurrentDictionary<Guid, string> AlarmComments { get; } = new ConcurrentDictionary<Guid, string>();
        public ConcurrentDictionary<string, byte[]> PreferenceFiles { get; } = new ConcurrentDictionary<string, byte[]>();
        public ConcurrentQueue<ClientInfo> ClientInfos { get; } = new ConcurrentQueue<ClientInfo>();

        public AlarmStateRecord RaiseAlarm(Guid id, int descriptorKey, string detailsText)
        {
            var alarm = new AlarmStateRecord
            {
                Id = id,
                AlarmDescriptorKey = descriptorKey,
                State = AlarmState.New,
                TriggeringEventTimeUtc = DateTime.UtcNow,
                TriggeringEventDetailsText = detailsText
            };
            Alarms[alarm.Id] = alarm;
            return alarm;
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class VmsServices : IAuthenticationService, IDataAccessService, IServerInformationService, IVersionInformationService, IAlarmService, IUserPreferenceService
    {
        private readonly ServerState state;
        private readonly Func<ServiceDescription[]> services;

        public VmsServices(ServerState state, Func<ServiceDescription[]> services)
        {
            this.state = state;
            this.services = services;
        }

        public Version GetVersion() => state.Version;

        public AuthenticationGroup GetAuthenticatedSessionGroup() => new AuthenticationGroup { Id = state.GroupId, Name = state.GroupName };

        public AuthenticatedSessionInfo GetAuthenticatedSessionInfo() => new AuthenticatedSessionInfo
        {
            SessionId = state.SessionId,
            UserName = SignedInUser(),
            GroupId = state.GroupId,
            GroupName = state.GroupName,
            ExpirationTimeUtc = DateTime.UtcNow.AddHours(8)
        };

        /// <summary>The user of this call: the name in its HTTP Basic credentials, which the validator has checked.</summary>
        private static string SignedInUser()
        {
            object property = null;
            OperationContext.Current?.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out property);
            var authorization = (property as HttpRequestMessageProperty)?.Headers[HttpRequestHeader.Authorization];
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            var userAndPassword = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            return userAndPassword.Substring(0, userAndPassword.IndexOf(':'));
        }

        public AuthenticationGroupEntity GetLoggedInUsersGroup() => new AuthenticationGroupEntity { Id = state.GroupId, Name = state.GroupName };

        public void SendClientInfo(ClientInfo clientInfo)
        {
            state.ClientInfos.Enqueue(clientInfo);
            Console.WriteLine("Client info: {0} ({1}), {2} {3}", clientInfo.ComputerName, clientInfo.CultureName, clientInfo.AssemblyInfo?.Name, clientInfo.AssemblyInfo?.Version);
        }

        public SessionNotification[] GetSessionNotifications() => new SessionNotification[0];

        public ValidationResult ValidateCredentials(Credentials credentials, int applicationType, int flags)
        {
            var valid = credentials != null && credentials.UserName == state.UserName && credentials.Password == state.Password;
            return new ValidationResult
            {
                Result = valid ? AuthenticationResult.Success : AuthenticationResult.CredentialsInvalid,
                GroupId = valid ? state.GroupId : Guid.Empty,
                PermissionGroupId = valid ? state.GroupId : Guid.Empty
            };
        }

        public DeviceTypeInfo[] GetDeviceTypeInfos(string[] deviceTypeIds) => new DeviceTypeInfo[0];

        public DeviceTypeInfo GetDeviceTypeInfoByDeviceId(Guid objectId) => null;

        public Entity[] GetEntitiesByLogicalNumbers(int[] logicalNumbers, int entityType) => new Entity[0];

        public Entity[] GetEntitiesByIds(Guid[] entityIds) => new Entity[0];

        public Guid[] GetIdsOfAssociatedLogicalTreeItems(Guid entityId) => new Guid[0];

        /// <summary>The stand-in holds no licence: every feature is refused.</summary>
        public bool IsFeatureLicensed(string featureName) => false;

        public CredentialHolderResult[] GetCredentialHolders(CredentialHolderQueryParameters[] queryParameters) => new CredentialHolderResult[0];

        public Guid GetServerId() => state.ServerId;

        public string GetSerializedTimeZoneInfo() => TimeZoneInfo.Local.ToSerializedString();

        public string GetSoftwareVersion() => state.Version.ToString();

        public string GetProductName() => "VMS stand-in server";

        public NetworkAdapterInfo GetVideoNetworkAdapterInfo()
        {
            var address = GetIpsForInterfaceName(null).FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
            return new NetworkAdapterInfo { Name = Dns.GetHostName(), IpAddress = address?.ToString() };
        }

        /// <summary>The unicast addresses of the named adapter (all adapters for null).</summary>
        public IPAddress[] GetIpsForInterfaceName(string interfaceName)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(n => interfaceName == null || n.Name == interfaceName)
                                   .SelectMany(n => n.GetIPProperties().UnicastAddresses.Select(a => a.Address))
                                   .ToArray();
        }

        public Version GetServerVersion() => state.Version;

        public ServiceDescription[] GetAvailableServices() => services();

        public void ChangeAlarmState(Guid alarmId, AlarmState requestedState)
        {
            if (!state.Alarms.TryGetValue(alarmId, out var alarm))
            {
                throw new FaultException<AlarmFault>(new AlarmFault { FaultType = AlarmFaultType.AlarmNotFound }, "Alarm not found: " + alarmId);
            }

            lock (alarm)
            {
                if (requestedState == AlarmState.New && alarm.State == AlarmState.New)
                {
                    throw new FaultException<AlarmFault>(new AlarmFault { FaultType = AlarmFaultType.CannotSetAlarmToNew }, "The alarm is new already.");
                }

                if (requestedState == AlarmState.Accepted && alarm.State == AlarmState.Accepted)
                {
                    throw new FaultException<AlarmFault>(new AlarmFault { FaultType = AlarmFaultType.AlarmAlreadyAccepted }, "The alarm is accepted already.");
                }

                alarm.State = requestedState;
            }

            Console.WriteLine("Alarm {0}: state {1}", alarmId, requestedState);
        }

        public void ChangeAlarmComment(Guid alarmId, string comment)
        {
            if (!state.Alarms.ContainsKey(alarmId))
            {
                throw new FaultException<AlarmFault>(new AlarmFault { FaultType = AlarmFaultType.AlarmNotFound }, "Alarm not found: " + alarmId);
            }

            state.AlarmComments[alarmId] = comment;
        }

        public byte[] GetUserPreferences() => GetFile(state.UserName);

        public void SetUserPreferences(byte[] data) => SetFile(state.UserName, data);

        public byte[] GetFile(string fileName)
        {
            if (fileName == null || !state.PreferenceFiles.TryGetValue(fileName, out var data))
            {
                throw new FaultException<UserPreferenceFault>(new UserPreferenceFault { Message = "No preferences stored" }, "No preferences stored for " + fileName);
            }

            return data;
        }

        public void SetFile(string fileName, byte[] data)
        {
            state.PreferenceFiles[fileName ?? throw new FaultException("No file name")] = data ?? new byte[0];
        }
    }

    /// <summary>Checks the HTTP Basic credentials against the account the server was started with.</summary>
    public class AccountValidator : UserNamePasswordValidator
    {
        private readonly ServerState state;

        public AccountValidator(ServerState state)
        {
            this.state = state;
        }

        public override void Validate(string userName, string password)
        {
            if (userName != state.UserName || password != state.Password)
            {
                Console.WriteLine("Sign-in of {0} refused", userName);
                throw new SecurityTokenException("Unknown user name or wrong password");
            }
        }
    }

    /// <summary>Hosts the services on http://host:port/&lt;ServiceName&gt;.</summary>
    public sealed class VmsServerHost : IDisposable
    {
        private static readonly (string Name, Type Contract, bool SignIn)[] Services =
        {
            ("AuthenticationService", typeof(IAuthenticationService), true),
            ("DataAccessService", typeof(IDataAccessService), true),
            ("ServerInformationService", typeof(IServerInformationService), false),
            ("VersionInformationService", typeof(IVersionInformationService), false),
            ("AlarmService", typeof(IAlarmService), true),
            ("UserPreferenceService", typeof(IUserPreferenceService), true)
        };

        private readonly ServiceHost host;

        public VmsServerHost(ServerState state, string host, int port)
        {
            State = state;
            var services = new VmsServices(state, () => new[]
            {
                new ServiceDescription { Name = "Authentication", Version = state.Version },
                new ServiceDescription { Name = "DataAccess", Version = state.Version },
                new ServiceDescription { Name = "ServerInformation", Version = state.Version },
                new ServiceDescription { Name = "VersionInformation", Version = state.Version },
                new ServiceDescription { Name = "Alarm", Version = state.Version },
                new ServiceDescription { Name = "UserPreference", Version = state.Version }
            });
            this.host = new ServiceHost(services, new Uri("http://" + host + ":" + port + "/"));
            // Mono's ServiceHost hands its channels only the credentials that stand among the service's behaviours.
            var credentials = this.host.Description.Behaviors.Find<ServiceCredentials>();
            if (credentials == null)
            {
                credentials = new ServiceCredentials();
                this.host.Description.Behaviors.Add(credentials);
            }

            credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new AccountValidator(state);
            foreach (var service in Services)
            {
                // One binding each: Mono's HTTP listener serves only the first endpoint of a shared Basic binding.
                var binding = new BasicHttpBinding(service.SignIn ? BasicHttpSecurityMode.TransportCredentialOnly : BasicHttpSecurityMode.None);
                binding.Security.Transport.ClientCredentialType = service.SignIn ? HttpClientCredentialType.Basic : HttpClientCredentialType.None;
                this.host.AddServiceEndpoint(service.Contract, binding, service.Name);
            }

            this.host.Open();
        }

        public ServerState State { get; }

        public void Dispose()
        {
            try
            {
                host.Close(TimeSpan.FromSeconds(2));
            }
            catch (CommunicationException)
            {
                host.Abort();
            }
            catch (TimeoutException)
            {
                host.Abort();
            }
        }
    }

    public static class Program
    {
        /// <summary>
        /// VmsServer.exe [--port 8750] [--user operator] [--password secret] [--group Operators] [--version 7.5] [--alarms 1] [--alarm-id guid-of-the-first-alarm]
        /// </summary>
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }

            string Option(string name, string defaultValue) => options.TryGetValue(name, out var value) ? value : defaultValue;

            var state = new ServerState(Option("user", "operator"), Option("password", "secret"), Option("group", "Operators"), new Version(Option("version", "7.5")));
            var alarmCount = int.Parse(Option("alarms", "1"));
            for (var i = 0; i < alarmCount; i++)
            {
                var alarm = state.RaiseAlarm(i == 0 && options.ContainsKey("alarm-id") ? Guid.Parse(options["alarm-id"]) : Guid.NewGuid(), i + 1, "Stand-in alarm " + (i + 1));
                Console.WriteLine("Alarm {0} raised", alarm.Id);
            }

            using (new VmsServerHost(state, "127.0.0.1", int.Parse(Option("port", "8750"))))
            {
                Console.WriteLine("VMS stand-in server {0} (version {1}) listening on port {2}; press Enter to stop.", state.ServerId, state.Version, Option("port", "8750"));
                if (Console.ReadLine() == null)
                {
                    // No console input (e.g. started with < /dev/null): serve until the process is ended.
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }

            return 0;
        }
    }
}
