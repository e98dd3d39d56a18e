using System;
using System.ServiceModel;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.VersionInformation;
using Xunit;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Tests
{
    public class SessionTests
    {
        private sealed class VersionService : IVersionInformationService
        {
            public Func<Version> Version { get; set; } = () => new Version(7, 5);

            public Version GetServerVersion() => Version();

            public ServiceDescription[] GetAvailableServices() => new[] { new ServiceDescription { Name = "Alarm", Version = Version() } };
        }

        [Fact]
        public void A_communication_failure_renews_the_channel_and_a_declared_fault_keeps_it()
        {
            var calls = 0;
            var source = new ChannelSource<IVersionInformationService>(() => new VersionService
            {
                Version = () => ++calls == 1 ? throw new CommunicationException("lost") : calls == 2 ? throw new FaultException("refused") : new Version(7, 5)
            });
            var session = new Client<IVersionInformationService>(source, false, "test").Session;

            Assert.False(session.TryCallOperation(p => p.GetServerVersion(), out _));
            var firstChannelId = session.ChannelId;
            Assert.Throws<FaultException>(() => session.CallOperation(p => p.GetServerVersion()));
            var renewedChannelId = session.ChannelId;
            Assert.Equal(new Version(7, 5), session.CallOperation(p => p.GetServerVersion()));

            Assert.Equal(2, source.Created);
            Assert.NotEqual(firstChannelId, renewedChannelId);
            Assert.Equal(renewedChannelId, session.ChannelId);
        }

        [Fact]
        public void A_disabled_client_refuses_calls_and_a_new_session_replaces_the_cached_one()
        {
            var client = new Client<IVersionInformationService>(new ChannelSource<IVersionInformationService>(() => new VersionService()), false, "test");
            var first = client.Session;
            client.IsClientEnabled = false;

            Assert.Throws<ClientDisabledException>(() => first.CallOperation(p => p.GetServerVersion()));
            Assert.False(first.TryCallOperation(p => p.GetServerVersion(), new Version(1, 0), out var result));
            Assert.Equal(new Version(1, 0), result);

            client.IsClientEnabled = true;
            client.RequestNewSession();
            Assert.False(first.IsSessionValid);
            Assert.NotSame(first, client.Session);
            Assert.Equal(new Version(7, 5), client.Session.CallOperation(p => p.GetServerVersion()));
        }

        [Fact]
        public void Version_information_is_retried_once_after_a_communication_failure()
        {
            var calls = 0;
            var source = new ChannelSource<IVersionInformationService>(() => new VersionService
            {
                Version = () => ++calls == 1 ? throw new CommunicationException("lost") : new Version(6, 0)
            });
            var client = new VersionInformationServiceClient(new ServerInfo(Guid.NewGuid()), new Client<IVersionInformationService>(source, false, "test"));

            var services = client.GetAvailableServices();

            Assert.Equal("Alarm", Assert.Single(services).Name);
            Assert.Equal(2, source.Created);
        }
    }
}
