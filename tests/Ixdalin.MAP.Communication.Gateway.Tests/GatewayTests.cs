using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core;
using MapPanel;
using Xunit;

namespace Ixdalin.MAP.Communication.Gateway.Tests
{
    /// <summary>
    /// The jobs through IConnection as 068 hosts it: CommManager, its sessions and the listener
    /// callbacks, against the stand-in panel.
    /// </summary>
    public class GatewayTests
    {
        internal static ConnectionInfo Info(PanelServer panel, string passcode)
        {
            ConnectionInfo info = new ConnectionInfo();
            info.Hostname = "127.0.0.1";
            info.UserID = "000001";
            info.Passcode = passcode;
            info.SetPort(SocketTypes.RealTime, panel.RealTimePort);
            info.SetPort(SocketTypes.UserDatabase, panel.UserDatabasePort);
            return info;
        }

        /// <summary>Starts a session and waits for the sign-in; returns its key.</summary>
        internal static string SignIn(IConnection gateway, RecordingListener listener, ConnectionInfo info)
        {
            string sessionKey = gateway.StartSession(listener, info);
            Assert.NotNull(listener.Next("OnAuthenticationSuccessful"));
            return sessionKey;
        }

        [Fact]
        public void StatusRequestsAndCommands_ResultingEventsReachTheListener()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                CommManager gateway = new CommManager();
                RecordingListener listener = new RecordingListener();
                string session = SignIn(gateway, listener, Info(panel, "123456"));

                gateway.RequestPanelStatus(session);
                Assert.Equal(PanelStatusTypes.RefreshRequestCompleted,
                    ((PanelStatusReceivedEventArgs)listener.Next("OnPanelStatusReceived")).Status);

                gateway.Arm(session, ArmConditionTypes.AllArmInstant, ConnectionTests.Area);
                ArmingStateChangeReceivedEventArgs armed = (ArmingStateChangeReceivedEventArgs)listener.Next("OnArmingStateChangeReceived");
                Assert.Equal(ArmingStateTypes.Instant, armed.Condition);
                Assert.Equal(ConnectionTests.Area, armed.AreaSIID);
                Assert.True(armed.ReadyToArmState.ReadyToDisarm);

                gateway.RequestAreaStatus(session, ConnectionTests.Area);
                Assert.Equal(ArmingStateTypes.Instant, ((AreaStatusReceivedEventArgs)listener.Next("OnAreaStatusReceived")).Status.ArmingState);

                gateway.BypassPoint(session, ConditionTypes.Bypass, ConnectionTests.Area, ConnectionTests.Point);
                EventMessageTwoSiidReceivedEventArgs bypass = (EventMessageTwoSiidReceivedEventArgs)listener.Next("OnEventMessageTwoSiidReceived");
                Assert.Equal(EventMessageTypes.Bypass, bypass.EventType);
                Assert.Equal(ConnectionTests.Point, bypass.SIID2);

                gateway.RequestBypassStatus(session, ConnectionTests.Area);
                BypassStatusReceivedEventArgs bypassed = (BypassStatusReceivedEventArgs)listener.Next("OnBypassStatusReceived");
                Assert.Equal(new[] { ConnectionTests.Point }, bypassed.BypassInfos.Select(b => b.SIID));

                gateway.ChangeOutputState(session, OutputPatternTypes.SteadyPattern, ConnectionTests.Output);
                EventMessageOneSiidReceivedEventArgs output = (EventMessageOneSiidReceivedEventArgs)listener.Next("OnEventMessageOneSiidReceived");
                Assert.Equal(EventMessageTypes.OutputState, output.EventType);
                Assert.Equal(ConnectionTests.Output, output.SIID);

                gateway.RequestOutputStatus(session, ConnectionTests.Output);
                Assert.Equal(OutputPatternTypes.SteadyPattern, ((OutputStatusReceivedEventArgs)listener.Next("OnOutputStatusReceived")).Status.OutputPattern);

                gateway.RequestPointStatus(session, ConnectionTests.Point);
                Assert.Equal(ConnectionTests.Point, ((PointStatusReceivedEventArgs)listener.Next("OnPointStatusReceived")).Status.SIID);

                // the panel keeps the time it is set to
                gateway.SetSystemTime(session, new DateTime(2026, 5, 1, 10, 0, 0));
                gateway.RequestSystemTime(session);
                Assert.InRange(((SystemTimeReceivedEventArgs)listener.Next("OnSystemTimeReceived")).Timestamp,
                    new DateTime(2026, 5, 1, 10, 0, 0), new DateTime(2026, 5, 1, 10, 1, 0));

                gateway.EndSession(session);
            }
        }

        [Fact]
        public void UserDatabase_AddReadModifyDelete_OIIIncluded()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                CommManager gateway = new CommManager();
                RecordingListener listener = new RecordingListener();
                string session = SignIn(gateway, listener, Info(panel, "123456"));
                User user = new User { Guid = Guid.NewGuid(), UserID = "42", LastName = "Smith", FirstName = "Ann", UserType = UserTypes.Installer, Language = "en" };
                User oii = new User { Guid = Guid.NewGuid(), UserID = "43", LastName = "Jones", FirstName = "Bob", UserType = UserTypes.Installer, Language = "en" };

                Assert.Equal(ResponseTypes.Success, gateway.AddUser(session, user));
                Assert.Equal(ResponseTypes.Success, gateway.AddUserforOII(session, oii));
                Assert.Equal("Smith", gateway.GetUser(session, user.Guid).LastName);

                user.LastName = "Smythe";
                oii.FirstName = "Rob";
                Assert.Equal(ResponseTypes.Success, gateway.ModifyUser(session, user));
                Assert.Equal(ResponseTypes.Success, gateway.ModifyUserforOII(session, oii));
                Assert.Equal(new[] { "Smythe/Ann", "Jones/Rob" }.OrderBy(n => n),
                    gateway.GetAllUsers(session).Select(u => u.LastName + "/" + u.FirstName).OrderBy(n => n));

                Assert.Equal(ResponseTypes.Success, gateway.DeleteUser(session, user.Guid));
                Assert.Null(gateway.GetUser(session, user.Guid));
                Assert.NotEqual(ResponseTypes.Success, gateway.DeleteUser(session, user.Guid));

                gateway.EndSession(session);
            }
        }

        [Fact]
        public void DownloadConfigurationFiles_ListenerGetsThePanelsFiles()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                CommManager gateway = new CommManager();
                RecordingListener listener = new RecordingListener();
                string session = SignIn(gateway, listener, Info(panel, "123456"));
                string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "mapsock-config-" + Guid.NewGuid().ToString("N"));

                gateway.DownloadConfigurationFiles(session, folder);

                List<FileInfoEventArgs> files = (List<FileInfoEventArgs>)listener.Next("OnConfigurationDownloadSuccess");
                Assert.Equal("panel.xml", files.Single().FileName);
                Assert.Contains(ConnectionTests.Output, System.Text.Encoding.UTF8.GetString(files.Single().Data));
                Assert.False(System.IO.Directory.Exists(folder));
                gateway.EndSession(session);
            }
        }

        [Fact]
        public void WrongPasscode_ListenerToldAndSessionEnded()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                CommManager gateway = new CommManager();
                RecordingListener listener = new RecordingListener();

                string session = gateway.StartSession(listener, Info(panel, "000000"));

                Assert.NotNull(listener.Next("OnAuthenticationFailed"));
                // the session ends right after the listener is told: its key is then unknown
                for (int i = 0; i < 50 && !(Record.Exception(() => gateway.RequestPanelStatus(session)) is ArgumentException); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Throws<ArgumentException>(() => gateway.RequestPanelStatus(session));
            }
        }
    }
}
