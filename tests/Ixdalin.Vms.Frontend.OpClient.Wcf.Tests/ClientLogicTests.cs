using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.HostApplication.Api;
using Ixdalin.HostApplication.ApiHost;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms;
using Ixdalin.Vms.Frontend.Shared.ConnectionMonitoring;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.Communication.UserPreferencesClient;
using Ixdalin.Vms.Shared.LogbookWriter;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.ConfigActivationService;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using log4net;
using Xunit;
using AuthenticationResult = Ixdalin.Vms.Core.AuthenticationResult;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Tests
{
    public class ClientLogicTests
    {
        private sealed class AlarmService : IAlarmServiceAsync
        {
            public List<(Guid, AlarmState)> Changes { get; } = new List<(Guid, AlarmState)>();
            public AlarmFaultType? Fault { get; set; }
            public Version GetVersion() => new Version(7, 5);

            public void ChangeAlarmState(Guid alarmId, AlarmState requestedState)
            {
                if (Fault.HasValue)
                {
                    throw new FaultException<AlarmFault>(new AlarmFault { FaultType = Fault.Value });
                }

                Changes.Add((alarmId, requestedState));
            }

            public void ChangeAlarmComment(Guid alarmId, string comment) { }
            public Task ChangeAlarmStateAsync(Guid alarmId, AlarmState requestedState) => Task.Run(() => ChangeAlarmState(alarmId, requestedState));
            public Task ChangeAlarmCommentAsync(Guid alarmId, string comment) => Task.CompletedTask;
        }

        private sealed class Alarm : IAlarmItem
        {
            public Alarm(Guid serverId) { Id = new InstanceId(Guid.NewGuid(), serverId); }
            public InstanceId Id { get; }
            public int DescriptorKey => 1;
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

        private static AlarmStateControllerClient CreateAlarmClient(ServerInfo server, AlarmService service)
        {
            var client = new AlarmStateControllerClient(server, new Client<IAlarmServiceAsync>(new ChannelSource<IAlarmServiceAsync>(() => service), true, "alarms"));
            client.SetServerConnectionState(ServerConnectionState.CentralServerConnectionConnected);
            return client;
        }

        [Fact]
        public async Task Alarm_state_changes_reach_only_servers_whose_alarm_service_supports_them()
        {
            var oldService = new AlarmService();
            var newService = new AlarmService();
            var oldServer = new ServerInfo(Guid.NewGuid(), ("Alarm", "5.0"));
            var newServer = new ServerInfo(Guid.NewGuid(), ("Alarm", "7.5"));
            var alarm = new Alarm(newServer.ServerId);

            Assert.Equal(ChangeStateResult.Ok, CreateAlarmClient(oldServer, oldService).ChangeState(new Alarm(oldServer.ServerId), AlarmState.Accepted));
            Assert.Equal(ChangeStateResult.Ok, await CreateAlarmClient(newServer, newService).ChangeStateAsync(alarm, AlarmState.Accepted));

            Assert.Empty(oldService.Changes);
            Assert.Equal((alarm.Id.ObjectId, AlarmState.Accepted), Assert.Single(newService.Changes));
        }

        [Theory]
        [InlineData(AlarmFaultType.AlarmAlreadyAccepted, ChangeStateResult.NotAllowed)]
        [InlineData(AlarmFaultType.CannotSetAlarmToNew, ChangeStateResult.StateAlreadySet)]
        [InlineData(AlarmFaultType.AlarmNotFound, ChangeStateResult.NonExistingAlarm)]
        public async Task Alarm_faults_of_the_server_map_to_change_results(AlarmFaultType fault, ChangeStateResult expected)
        {
            var server = new ServerInfo(Guid.NewGuid(), ("Alarm", "7.5"));
            var client = CreateAlarmClient(server, new AlarmService { Fault = fault });

            Assert.Equal(expected, await client.TryChangeStateAsync(new Alarm(server.ServerId), AlarmState.Accepted));
        }

        private sealed class ConfigActivation : IConfigActivationServiceAsync
        {
            public Func<Guid, ConfigSyncResult> Answer { get; set; }

            public IAsyncResult BeginIsConfigSyncRequired(Guid clientConfigId, AsyncCallback callback, object state)
            {
                var task = Task.Run(() => Answer(clientConfigId));
                task.ContinueWith(t => callback?.Invoke(t));
                return task;
            }

            public ConfigSyncResult EndIsConfigSyncRequired(IAsyncResult result) => ((Task<ConfigSyncResult>)result).Result;
        }

        private sealed class Application : IApplication
        {
            public ApplicationStatus Status => ApplicationStatus.Started;
            public event EventHandler Started { add { } remove { } }
            public event EventHandler<ApplicationStopEventArgs> Stopping;
            public void Stop() => Stopping?.Invoke(this, new ApplicationStopEventArgs(false));
        }

        private sealed class RestartHandler : IConfigChangeRestartHandler
        {
            public int Questions { get; private set; }
            public string Info { get; private set; }
            public void ShowInfo(string message) { Info = message; }
            public bool IsRestartAllowed(ICentralServerProxyInfo server, string question) { Questions++; return false; }
            public void Restart(ICentralServerProxyInfo server, bool forceRestart, string message) { }
        }

        [Fact]
        public void The_config_change_poller_reports_a_new_server_configuration()
        {
            var serverConfigId = Guid.NewGuid();
            var service = new ConfigActivation
            {
                Answer = id => new ConfigSyncResult { ConfigSyncRequired = ConfigSyncRequired.YesNotConfirmed, ConfigId = serverConfigId, ServerVersion = new Version(5, 0) }
            };
            var application = new Application();
            var restartHandler = new RestartHandler();
            var changed = new ManualResetEventSlim();

            var poller = new ConfigChangePoller(new ServerInfo(Guid.NewGuid()), restartHandler, application, Guid.NewGuid(),
                new Client<IConfigActivationServiceAsync>(new ChannelSource<IConfigActivationServiceAsync>(() => service), true, "config"));
            poller.SyncStateChanged += (s, e) => changed.Set();
            try
            {
                Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
                Assert.False(poller.IsConfigurationInSync);
                Assert.Equal(new Version(5, 0), poller.ServerVersion);
                // A 5.0 server never triggers a restart.
                Assert.Equal(0, restartHandler.Questions);
            }
            finally
            {
                application.Stop();
            }
        }

        [Fact]
        public void A_network_server_newer_than_the_client_is_named_in_the_notice()
        {
            var service = new ConfigActivation
            {
                Answer = id => new ConfigSyncResult { ConfigSyncRequired = ConfigSyncRequired.YesNotConfirmed, ConfigId = Guid.NewGuid(), ServerVersion = new Version(99, 0) }
            };
            var server = new ServerInfo(Guid.NewGuid()) { MainServerId = Guid.NewGuid() };
            var application = new Application();
            var restartHandler = new RestartHandler();

            new ConfigChangePoller(server, restartHandler, application, Guid.NewGuid(),
                new Client<IConfigActivationServiceAsync>(new ChannelSource<IConfigActivationServiceAsync>(() => service), true, "config"));
            try
            {
                Assert.True(SpinWait.SpinUntil(() => restartHandler.Info != null, TimeSpan.FromSeconds(10)));
                Assert.Contains(server.ServerDisplayName, restartHandler.Info);
            }
            finally
            {
                application.Stop();
            }
        }

        private sealed class DataAccess : IDataAccessServiceAsync
        {
            public Func<AuthenticatedSessionInfo> SessionInfo { get; set; } = () => new AuthenticatedSessionInfo { UserName = "operator" };
            public Version GetVersion() => new Version(7, 5);
            public AuthenticatedSessionInfo GetAuthenticatedSessionInfo() => SessionInfo();
            public AuthenticationGroupEntity GetLoggedInUsersGroup() => new AuthenticationGroupEntity { Name = "Operators" };
            public void SendClientInfo(ClientInfo clientInfo) { }
            public SessionNotification[] GetSessionNotifications() => new SessionNotification[0];
            public ValidationResult ValidateCredentials(Credentials credentials, int applicationType, int flags) => null;
            public DeviceTypeInfo[] GetDeviceTypeInfos(string[] deviceTypeIds) => null;
            public DeviceTypeInfo GetDeviceTypeInfoByDeviceId(Guid objectId) => null;
            public Entity[] GetEntitiesByLogicalNumbers(int[] logicalNumbers, int entityType) => null;
            public Entity[] GetEntitiesByIds(Guid[] entityIds) => null;
            public Guid[] GetIdsOfAssociatedLogicalTreeItems(Guid entityId) => null;
            public bool IsFeatureLicensed(string featureName) => false;
            public CredentialHolderResult[] GetCredentialHolders(CredentialHolderQueryParameters[] queryParameters) => null;
            public Task<Version> GetVersionAsync() => Task.FromResult(GetVersion());
            public Task<AuthenticatedSessionInfo> GetAuthenticatedSessionInfoAsync() => Task.Run(SessionInfo);
            public Task SendClientInfoAsync(ClientInfo clientInfo) => Task.CompletedTask;
            public Task<SessionNotification[]> GetSessionNotificationsAsync() => Task.FromResult(GetSessionNotifications());
            public Task<CredentialHolderResult[]> GetCredentialHoldersAsync(CredentialHolderQueryParameters[] queryParameters) => Task.FromResult(new CredentialHolderResult[0]);
        }

        [Fact]
        public void The_data_access_client_signs_in_when_the_server_connects_and_then_polls_the_version()
        {
            var client = new DataAccessServiceClient(new ServerInfo(Guid.NewGuid()),
                new Client<IDataAccessServiceAsync>(new ChannelSource<IDataAccessServiceAsync>(() => new DataAccess()), true, "data"));
            try
            {
                client.SetServerConnectionState(ServerConnectionState.CentralServerConnectionConnected);

                Assert.True(SpinWait.SpinUntil(() => client.ServerVersion != null && client.ConnectionState == MonitoredConnectionState.Connected, TimeSpan.FromSeconds(10)));
                Assert.Equal(new Version(7, 5), client.ServerVersion);
            }
            finally
            {
                client.SetServerConnectionState(ServerConnectionState.CentralServerConnectionDisconnectedInitiatedByUser);
            }
        }

        [Fact]
        public void A_sign_in_that_the_server_refuses_reports_the_reason()
        {
            var service = new DataAccess { SessionInfo = () => throw new MessageSecurityException("refused", new Exception(nameof(Ixdalin.Vms.Shared.WebServices.Contracts.AuthenticationService.AuthenticationResult.UserLocked))) };
            var server = new ServerInfo(Guid.NewGuid());
            var client = new DataAccessServiceClient(server, new Client<IDataAccessServiceAsync>(new ChannelSource<IDataAccessServiceAsync>(() => service), true, "data"));

            Assert.Equal(AuthenticationResult.UserLocked, client.ConnectAndAuthenticate());
            Assert.False(client.IsAuthenticated);

            service.SessionInfo = () => throw new TimeoutException();
            Assert.Equal(AuthenticationResult.ConnectionFailed, client.ConnectAndAuthenticate());
        }

        private sealed class Logbook : ILogbookWriter, ISingleSiteClient
        {
            public List<string> Entries { get; } = new List<string>();
            public Type ClientType => typeof(ILogbookWriter);
            public ICentralServerProxyInfo Parent => null;
            public void SetServerConnectionState(ServerConnectionState serverConnectionState) { }
            public void CallupCamera(CameraItem camera) => Entries.Add("callup " + camera.Name);
            public void CloseCamera(CameraItem camera) { }
            public void PrintImage(CameraItem camera) { }
            public void SaveImage(CameraItem camera) { }
            public void DeleteVideo(IEnumerable<CameraItem> cameras, string message) => Entries.Add("delete " + string.Join(",", cameras.Select(c => c.Name)) + " " + message);
            public void ProtectVideo(IEnumerable<CameraItem> cameras, string message) { }
            public void UnprotectVideo(IEnumerable<CameraItem> cameras, string message) { }
            public void RestrictVideo(IEnumerable<CameraItem> cameras, string message) { }
            public void UnrestrictVideo(IEnumerable<CameraItem> cameras, string message) { }
            public void PtzAction(CameraItem camera, string threadSecurityContext) { }
            public void PtzSavePosition(CameraItem camera) { }
            public void ExecuteScript(Guid serverId, Guid scriptId, string scriptName) { }
            public void StartManualRecording(CameraItem camera) { }
            public void StopManualRecording(CameraItem camera) { }
            public void ExportVideoData(ExportInfo exportInfo) => Entries.Add("export " + string.Join(",", exportInfo.ExportedCameras.Select(c => c.Name)) + " " + exportInfo.Comment);
            public void CheckVideoAuthenticity(AuthenticityInfo authenticityInfo) { }
            public void SetReferenceImage(CameraItem camera, string message) { }
            public void RelayOpen(RelayItem relay) { }
            public void RelayClose(RelayItem relay) { }
            public void Logon(Guid serverId, string message) => Entries.Add("logon " + message);
            public void Logoff(Guid serverId, string message) { }
            public void AddSubject(SubjectItem subject) { }
            public void UpdateSubject(SubjectItem subject) { }
            public void RemoveSubject(SubjectItem subject) { }
            public void RenameSubject(SubjectItem subject) { }
            public void EraseDataFromLogbook(Guid serverId, string message) { }
        }

        [Fact]
        public void The_multisite_logbook_queue_splits_entries_by_server()
        {
            var serverA = new ServerInfo(Guid.NewGuid());
            var serverB = new ServerInfo(Guid.NewGuid());
            var logbookA = new Logbook();
            var logbookB = new Logbook();
            var queue = new MultisiteDurableEventQueue();
            queue.AddSingleSiteClient(serverA, logbookA);
            queue.AddSingleSiteClient(serverB, logbookB);
            var a1 = new CameraItem(Guid.NewGuid(), serverA.ServerId, "a1");
            var a2 = new CameraItem(Guid.NewGuid(), serverA.ServerId, "a2");
            var b1 = new CameraItem(Guid.NewGuid(), serverB.ServerId, "b1");
            var unknown = new CameraItem(Guid.NewGuid(), Guid.NewGuid(), "x");

            queue.DeleteVideo(new[] { a1, b1, a2, unknown }, "cleanup");
            var export = new ExportInfo(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow, "done", 100, "/tmp", null, "case 7");
            export.AddExportedCameras(new[] { b1, a1 });
            queue.ExportVideoData(export);
            queue.Logon(serverB.ServerId, "operator");
            queue.Logon(Guid.Empty, "nobody");
            queue.RemoveServiceProxy(serverB);
            queue.CallupCamera(b1);

            Assert.Equal(new[] { "delete a1,a2 cleanup", "export a1 case 7" }, logbookA.Entries);
            Assert.Equal(new[] { "delete b1 cleanup", "export b1 case 7", "logon operator" }, logbookB.Entries);
        }

        [Fact]
        public void User_preferences_accept_only_the_allowed_types()
        {
            var preferences = new UserPreferences();
            preferences.OfTypeString()["Layout"] = "2x2";
            preferences["TimeZone"] = new SerializableTimeZone(TimeZoneInfo.Utc);

            Assert.Throws<NotAllowedTypeSerializationException>(() => UserPreferencesHelper.EncodeUserPreferences(preferences, new Type[0]));

            var data = UserPreferencesHelper.EncodeUserPreferences(preferences, new[] { typeof(SerializableTimeZone) });
            var decoded = UserPreferencesHelper.DecodeUserPreferences(data, new[] { typeof(SerializableTimeZone) });
            Assert.Equal("2x2", decoded.OfTypeString()["Layout", null]);
            Assert.Equal(TimeZoneInfo.Utc.Id, decoded.OfTypeSerializableTimeZone()["TimeZone", null].TimeZone.Id);
            Assert.Throws<NotAllowedTypeSerializationException>(() => UserPreferencesHelper.DecodeUserPreferences(data, new Type[0]));
        }
    }
}
