using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ixdalin.Vms.Shared.WebServices.Contracts.AlarmService;
using VmsServer;
using Xunit;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Tests
{
    /// <summary>
    /// The example does the host's part against the stand-in server: version information, authentication,
    /// data access, server information, alarms and user preferences over WCF.
    /// </summary>
    public class ExampleTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static (int ExitCode, string Output) RunExample(string arguments)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdalin.Vms.Frontend.OpClient.Wcf.Example.exe");
            var onMono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(onMono ? "mono" : exe, onMono ? "\"" + exe + "\" " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };

            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return (process.ExitCode, output);
            }
        }

        [Fact]
        public void The_example_uses_every_client_against_the_stand_in_server()
        {
            var state = new ServerState("operator", "secret", "Operators", new Version(7, 5));
            var alarm = state.RaiseAlarm(Guid.NewGuid(), 1, "door forced");
            var port = FreePort();
            using (new VmsServerHost(state, "127.0.0.1", port))
            {
                var (exitCode, output) = RunExample("127.0.0.1 " + port + " operator secret " + alarm.Id);
                Assert.True(exitCode == 0, output);
                Assert.Contains("Authentication: Success, user operator, group Operators", output);
                Assert.Contains("Data access: Success, group of the user: Operators", output);
                Assert.Contains("Feature 'Allegiant' licensed: False", output);
                Assert.Contains("Server information: cached True, id " + state.ServerId, output);
                Assert.Contains("User preferences: sent True, received True, Layout = 2x2", output);
                Assert.Equal(AlarmState.Accepted, state.Alarms[alarm.Id].State);
                Assert.Equal("Ixdalin.Vms.Frontend.OpClient.Wcf", state.ClientInfos.Single().AssemblyInfo.Name);
                Assert.True(state.PreferenceFiles.ContainsKey("operator"));
            }
        }

        [Fact]
        public void The_server_refuses_a_wrong_password()
        {
            var state = new ServerState("operator", "secret", "Operators", new Version(7, 5));
            var alarm = state.RaiseAlarm(Guid.NewGuid(), 1, "door forced");
            var port = FreePort();
            using (new VmsServerHost(state, "127.0.0.1", port))
            {
                var (exitCode, output) = RunExample("127.0.0.1 " + port + " operator wrong " + alarm.Id);
                Assert.True(exitCode == 1, output);
                Assert.Contains("Sign-in refused.", output);
                Assert.Empty(state.ClientInfos);
                Assert.Equal(AlarmState.New, state.Alarms[alarm.Id].State);
            }
        }
    }
}
