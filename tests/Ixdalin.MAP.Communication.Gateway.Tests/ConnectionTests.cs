using System;
using System.Linq;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using MapPanel;
using Xunit;

namespace Ixdalin.MAP.Communication.Gateway.Tests
{
    /// <summary>
    /// 066's Connection and RTSocket against the stand-in panel (plain TCP on 127.0.0.1).
    /// </summary>
    public class ConnectionTests
    {
        internal const string Area = "1.1.Area.000001.000";
        internal const string Point = "1.1.Point.000001.000";
        internal const string Output = "1.1.Output.000001.000";

        private static Connection NewConnection(PanelServer panel)
        {
            Connection connection = new Connection();
            connection.Hostname = "127.0.0.1";
            connection.IsSecure = false;
            connection.SetPort(SocketTypes.REALTIME, panel.RealTimePort);
            connection.SetPort(SocketTypes.USER_DATABASE, panel.UserDatabasePort);
            connection.HeartbeatIntervalMilliseconds = 200;
            connection.HeartbeatTimeoutMilliseconds = 1000;
            return connection;
        }

        private static void WaitSignedIn(Connection connection, string passcode)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            connection.AuthenticationSuccessful += (s, e) => done.Set();
            connection.Open("000001", passcode);
            Assert.True(done.WaitOne(5000), "not signed in");
        }

        [Fact]
        public void Open_Authenticates_ThenHeartbeatsAreAcknowledged()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = NewConnection(panel);
                ManualResetEvent acked = new ManualResetEvent(false);
                System.Collections.Concurrent.ConcurrentBag<DateTime> sent = new System.Collections.Concurrent.ConcurrentBag<DateTime>();
                DateTime ackSent = DateTime.MaxValue;
                connection.HeartbeatSent += (s, e) => sent.Add(e.SentTimestamp);
                connection.HeartbeatAckReceived += (s, e) => { ackSent = e.SentTimestamp; acked.Set(); };

                WaitSignedIn(connection, "123456");

                Assert.True(connection.IsAuthenticated);
                Assert.True(acked.WaitOne(5000));
                // the acknowledgement names the heartbeat it answers
                for (int i = 0; i < 20 && !sent.Contains(ackSent); i++)
                    Thread.Sleep(50);
                Assert.Contains(ackSent, sent);
                connection.Close();
            }
        }

        [Fact]
        public void Open_WrongPasscode_ReportsTheFailure()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = NewConnection(panel);
                AuthenticationResponseReceivedEventArgs failure = null;
                ManualResetEvent done = new ManualResetEvent(false);
                connection.AuthenticationFailed += (s, e) => { failure = e; done.Set(); };

                connection.Open("000001", "999999");

                Assert.True(done.WaitOne(5000));
                Assert.Equal(AckTypes.DNAK, failure.AckType);
                Assert.Equal(AuthenticationErrorCodeTypes.InvalidLogin, failure.AuthenticationErrorCodeType);
                Assert.False(connection.IsAuthenticated);
                connection.Close();
            }
        }

        [Fact]
        public void HistoryDatabaseDenied_TheReasonReachesTheMessage()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = NewConnection(panel);
                WaitSignedIn(connection, "123456");

                // this stand-in grants only the user database
                Exception denied = Assert.ThrowsAny<Exception>(() => connection.OpenHistoryDatabase("RPS1", 5000));
                Assert.Contains("Denied request to database error", denied.Message);
                connection.Close();
            }
        }

        [Fact]
        public void PanelDropsConnection_LossReported()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = NewConnection(panel);
                ManualResetEvent lost = new ManualResetEvent(false);
                connection.HeartbeatTimeout += (s, e) => lost.Set();
                WaitSignedIn(connection, "123456");

                panel.DropConnections();

                // the next heartbeat gets no answer
                Assert.True(lost.WaitOne(5000), "connection loss not reported");
                connection.Close();
            }
        }

        [Fact]
        public void EventDispatcherConnection_ExEventsRaisedOffTheReceiveThread()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = new Connection("MAP1", null);
                connection.Hostname = "127.0.0.1";
                connection.IsSecure = false;
                connection.SetPort(SocketTypes.REALTIME, panel.RealTimePort);
                WaitSignedIn(connection, "123456");
                RTSocketEx socket = (RTSocketEx)connection.RealTimeSocket;
                int receiveThread = 0, dispatchThread = 0;
                OutputStatusReceivedEventArgs status = null;
                ManualResetEvent done = new ManualResetEvent(false);
                socket.OutputStatusReceived += (s, e) => receiveThread = Thread.CurrentThread.ManagedThreadId;
                socket.OutputStatusReceivedEx += (s, e) => { dispatchThread = Thread.CurrentThread.ManagedThreadId; status = e; done.Set(); };

                socket.RequestOutputStatus(Output);

                Assert.True(done.WaitOne(5000));
                Assert.Equal(Output, status.Status.SIID);
                Assert.NotEqual(receiveThread, dispatchThread);
                connection.Close();
            }
        }

        [Fact]
        public void SystemUser_StateAndPasscode_RoundTrip()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Connection connection = NewConnection(panel);
                WaitSignedIn(connection, "123456");

                Assert.Equal(UserStateTypes.NotActive, connection.GetSystemUserState(SystemUserTypes.RPSUser, 5000));
                Assert.Equal(AckTypes.ACK, connection.SetSystemUserState(SystemUserTypes.RPSUser, ActiveStateTypes.Active, 5000));
                Assert.Equal(UserStateTypes.Active, connection.GetSystemUserState(SystemUserTypes.RPSUser, 5000));
                Assert.Equal(AckTypes.ACK, connection.SetSystemUserPasscode(SystemUserTypes.RPSUser, "654321", 5000));
                Assert.Equal("654321", connection.GetSystemUserPasscode(SystemUserTypes.RPSUser, 5000).Passcode);
                connection.Close();
            }
        }

        [Fact]
        public void BadData_UnknownOrShortReply_RaisesBadDataReceived()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                FedSocket socket = new FedSocket();
                System.Collections.Concurrent.BlockingCollection<Packet> bad = new System.Collections.Concurrent.BlockingCollection<Packet>();
                socket.BadDataReceived += (s, p) => bad.Add(p);
                PointStatusReceivedEventArgs point = null;
                socket.PointStatusReceived += (s, e) => point = e;
                socket.Open("127.0.0.1", panel.RealTimePort);

                // before sign-in the panel answers nothing but the authentication; an unknown point gets no reply
                socket.AuthenticatePasscode("000001", "123456");
                socket.RequestPointStatus("1.1.Point.000009.000");
                socket.RequestPointStatus(Point);
                Thread.Sleep(500);
                Assert.NotNull(point);
                Assert.Equal(Point, point.Status.SIID);
                Assert.Empty(bad);

                // a reply too short for its layout, and a code the protocol does not know
                socket.Feed(new Packet(0x8000 | (ushort)CommandTypes.RequestPointStatus, new byte[] { 1, 2, 3 }));
                socket.Feed(new Packet(0x8000 | 0x0FFF, new byte[0]));
                Assert.Equal(2, bad.Count);
            }
        }
    }

    /// <summary>An RTSocket that can be handed a packet as if it had been read.</summary>
    internal class FedSocket : RTSocket
    {
        internal void Feed(Packet packet)
        {
            RTSocket_DataReceived(this, new PacketReceivedEventArgs(packet));
        }
    }
}
