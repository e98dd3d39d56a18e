using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core;
using MapPanel;
using Xunit;

namespace Ixdalin.MAP.Communication.Gateway.Tests
{
    /// <summary>
    /// The remoting gateway: the 068 host program runs (its own config: CommManager on
    /// tcp://127.0.0.1:6790/CommManager.rem), a client obtains IConnection through
    /// CommunicationFactory and drives the jobs through it, with callbacks to its listener.
    /// </summary>
    public class RemotingTests
    {
        private const string Url = "tcp://127.0.0.1:6790/CommManager.rem";

        private static Process StartHost()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(RemotingTests).Assembly.CodeBase).LocalPath);
            string root = dir;
            while (!File.Exists(Path.Combine(root, "Backend.slnx")))
                root = Path.GetDirectoryName(root);
            string configuration = new DirectoryInfo(dir).Parent.Name;
            string exe = Path.Combine(root, "068_IxdalinMAPCommunicationRuntime", "bin", configuration, "net48", "Ixdalin.MAP.Communication.Runtime.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;

            ProcessStartInfo start = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "");
            start.WorkingDirectory = Path.GetDirectoryName(exe);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            Process host = Process.Start(start);
            host.OutputDataReceived += (s, e) => { };
            host.BeginOutputReadLine();

            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 6790))
                        return host;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            host.Kill();
            throw new TimeoutException("068 host did not start");
        }

        private static IConnection Client()
        {
            if (ChannelServices.GetChannel("client") == null)
            {
                // a channel of its own, for the gateway's callbacks to the listener
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
                server.TypeFilterLevel = TypeFilterLevel.Full;
                IDictionary properties = new Hashtable();
                properties["name"] = "client";
                properties["port"] = 0;
                properties["bindTo"] = "127.0.0.1";
                ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);
                RemotingConfiguration.RegisterWellKnownClientType(typeof(IConnection), Url);
            }
            return CommunicationFactory.CreateConnectionObject();
        }

        [Fact]
        public void ClientThroughRunningHost_SignsInCommandsAndGetsEvents()
        {
            using (PanelServer panel = new PanelServer(0, 0, "000001", "123456"))
            {
                Process host = StartHost();
                try
                {
                    IConnection gateway = Client();
                    RecordingListener listener = new RecordingListener();
                    string session = GatewayTests.SignIn(gateway, listener, GatewayTests.Info(panel, "123456"));

                    gateway.Arm(session, ArmConditionTypes.Full, ConnectionTests.Area);
                    Assert.Equal(ArmingStateTypes.Delayed,
                        ((ArmingStateChangeReceivedEventArgs)listener.Next("OnArmingStateChangeReceived")).Condition);

                    User user = new User { Guid = Guid.NewGuid(), UserID = "44", LastName = "Brown", FirstName = "Cy", UserType = UserTypes.Installer, Language = "en" };
                    Assert.Equal(ResponseTypes.Success, gateway.AddUser(session, user));
                    Assert.Equal("Brown", gateway.GetUser(session, user.Guid).LastName);

                    gateway.EndSession(session);
                }
                finally
                {
                    host.Kill();
                    host.WaitForExit(5000);
                }
            }
        }
    }
}
