using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.SpecificMapper;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using Xunit;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Tests
{
    /// <summary>
    /// An AMS stand-in with the shipped site on a free port of this machine, and the connector as the
    /// video system creates it.
    /// </summary>
    public sealed class AmsSite : IDisposable
    {
        public AmsSite()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Stubs.AmsServer.AmsServer($"http://127.0.0.1:{port}/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.json"));
            Server.Start();
        }

        public Stubs.AmsServer.AmsServer Server { get; }

        public List<ProxyConnectionState> States { get; } = new List<ProxyConnectionState>();

        public async Task<ISubsystemProxy> ConnectAsync(string password = "admin")
        {
            var connector = new AcsConnector(new AceMappingProvider(), new AcsServiceFactory(), new ClientFactory());
            var proxy = await connector.ConnectAsync(Server.Url, "admin", password, "site", (s, e) => { lock (States) States.Add(e.NewState); }, null, CancellationToken.None);
            ((AmsClient)((IAcsProxyInternal)proxy).AccessClient).SubscriptionPollingInterval = TimeSpan.FromMilliseconds(100);
            return proxy;
        }

        public static T Service<T>(ISubsystemProxy proxy)
        {
            Assert.True(proxy.ServiceProvider.TryGetService(out T service));
            return service;
        }

        public void WaitForState(ProxyConnectionState state)
        {
            Assert.True(SpinWait.SpinUntil(() => { lock (States) return States.Contains(state); }, TimeSpan.FromSeconds(10)), "state " + state);
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>
    /// Collects what the proxy delivers.
    /// </summary>
    public sealed class Receiver : IAcsEventReceiver, IAcsStateReceiver
    {
        private readonly BlockingCollection<IAcsEvent> received = new BlockingCollection<IAcsEvent>();

        public void OnEvent(List<IAcsEvent> events) => events.ForEach(received.Add);

        public void OnStateChangedEvent(List<IAcsEvent> events) => events.ForEach(received.Add);

        public T Next<T>() where T : IAcsEvent
        {
            while (received.TryTake(out var next, TimeSpan.FromSeconds(10)))
            {
                if (next is T wanted)
                {
                    return wanted;
                }
            }
            throw new TimeoutException("No " + typeof(T).Name);
        }
    }
}
