using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using Xunit;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Tests
{
    public class AcsProxyTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task ConnectsMapsTheSiteAndClosesTheConnection()
        {
            using (var site = new AmsSite())
            {
                var proxy = await site.ConnectAsync();
                Assert.Equal(ProxyConnectionState.Connected, proxy.ConnectionState);

                var system = await AmsSite.Service<IAcsEntityService>(proxy).GetEntityTreeAsync(None);

                var controller = Assert.IsType<AcsController>(Assert.Single(system.Children));
                Assert.Equal("5.5", system.Version);
                Assert.Equal(new[] { "ent1", "out1", "in1" }, controller.Children.Select(c => c.Id).OrderBy(id => id == "in1").ThenBy(id => id == "out1"));
                var entrance = controller.Children.OfType<AcsEntrance>().Single();
                Assert.IsType<AcsDoor>(entrance.Children.Single(c => c.Id == "door1"));
                Assert.True(entrance.Children.OfType<AcsReader>().Single(r => r.Id == "rdr1").HasCameraLink);
                Assert.False(entrance.Children.OfType<AcsReader>().Single(r => r.Id == "rdr2").HasCameraLink);
                Assert.IsType<AcsControllerRelay>(controller.Children.Single(c => c.Id == "out1"));

                proxy.CloseConnection();
                Assert.Equal(ProxyConnectionState.Disconnected, proxy.ConnectionState);
                site.WaitForState(ProxyConnectionState.Disconnected);
            }
        }

        [Fact]
        public async Task DoorCommandsChangeTheDoorStateThatTheSubscriptionReports()
        {
            using (var site = new AmsSite())
            {
                var proxy = await site.ConnectAsync();
                var receiver = new Receiver();
                var result = await AmsSite.Service<IAcsEventAndStatesService>(proxy).SubscribeStatesAsync(new List<string> { "door1", "nodevice" }, receiver, None);
                Assert.Equal(new[] { "nodevice" }, result.InvalidEntityIds);
                Assert.Equal(AcsDoorState.Access, receiver.Next<AcsDoorStateChangedEvent>().State);

                var commands = AmsSite.Service<IAcsCommandService>(proxy);
                Assert.True(await commands.ExecuteAsync(new AcsSecureDoorCommand("door1"), None));
                Assert.Equal(AcsDoorState.Locked, receiver.Next<AcsDoorStateChangedEvent>().State);
                Assert.True(await commands.ExecuteAsync(new AcsUnlockDoorCommand("door1"), None));
                Assert.Equal(AcsDoorState.Unlocked, receiver.Next<AcsDoorStateChangedEvent>().State);
                Assert.True(await commands.ExecuteAsync(new AcsLockDoorCommand("door1"), None));
                var locked = receiver.Next<AcsDoorStateChangedEvent>();
                Assert.Equal(AcsDoorState.Access, locked.State);
                Assert.Equal("door1", locked.DeviceId);
                proxy.Dispose();
            }
        }

        [Fact]
        public async Task AccessRequestAtAReaderIsAnsweredAndTheHolderLookedUp()
        {
            using (var site = new AmsSite())
            {
                var proxy = await site.ConnectAsync();
                var receiver = new Receiver();
                await AmsSite.Service<IAcsEventAndStatesService>(proxy).SubscribeEventsAsync(new List<string> { "rdr1" }, receiver, None);

                site.Server.PresentCredential("rdr2", "1001");
                site.Server.PresentCredential("rdr1", "1001");
                var request = receiver.Next<AcsCredentialEvent>();
                Assert.IsType<AcsAccessRequestedEvent>(request);
                Assert.Equal("cr1", request.CredentialId);

                var commands = AmsSite.Service<IAcsCommandService>(proxy);
                Assert.True(await commands.ExecuteAsync(new AcsReaderResponseGrantAccess("rdr1", request.CredentialId), None));
                var granted = receiver.Next<AcsAccessGrantedEvent>();
                Assert.Equal(new[] { "rdr1", "Ada", "Meyer" }, new[] { granted.DeviceId, granted.FirstName, granted.LastName });
                // The request is answered: a second answer finds none.
                Assert.False(await commands.ExecuteAsync(new AcsReaderResponseDenyAccess("rdr1", "cr1"), None));

                var holders = AmsSite.Service<IAcsCredentialHolderService>(proxy);
                var holder = await holders.GetCredentialHolderAsync("cr1", None);
                Assert.Equal(new[] { "Ada", "Meyer" }, new[] { holder.FirstName, holder.LastName });
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, (await holders.GetPhotoAsync("cr1", None)).Take(4));
                Assert.Empty(await holders.GetPhotoAsync("cr2", None));
                Assert.Null(await holders.GetCredentialHolderAsync("nocard", None));
                proxy.Dispose();
            }
        }

        [Fact]
        public async Task RelayCommandsAndCommandsTheDeviceDoesNotExecute()
        {
            using (var site = new AmsSite())
            {
                var proxy = await site.ConnectAsync();
                var commands = AmsSite.Service<IAcsCommandService>(proxy);

                Assert.True(await commands.ExecuteAsync(new AcsCloseRelayCommand("out1"), None));
                Assert.False(await commands.ExecuteAsync(new AcsOpenRelayCommand("door1"), None));
                await Assert.ThrowsAsync<ProxyCommunicationException>(() => commands.ExecuteAsync(new UnmappedCommand("door1"), None));
                proxy.Dispose();
            }
        }

        [Fact]
        public async Task WrongPasswordGivesWrongCredentials()
        {
            using (var site = new AmsSite())
            {
                await Assert.ThrowsAsync<ProxyCommunicationException>(() => site.ConnectAsync("wrong"));
                site.WaitForState(ProxyConnectionState.WrongCredentials);
            }
        }

        [Fact]
        public async Task ASubscriptionThatFailsDropsTheConnection()
        {
            var site = new AmsSite();
            var proxy = await site.ConnectAsync();
            await AmsSite.Service<IAcsEventAndStatesService>(proxy).SubscribeEventsAsync(new List<string> { "rdr1" }, new Receiver(), None);
            site.Dispose();

            // The state event is queued while the proxy disposes itself, and still reaches the subscriber.
            Assert.True(SpinWait.SpinUntil(() => proxy.ConnectionState == ProxyConnectionState.LostConnection, 10000));
            site.WaitForState(ProxyConnectionState.LostConnection);
            await Assert.ThrowsAsync<ProxyCommunicationException>(() => AmsSite.Service<IAcsEntityService>(proxy).GetEntityTreeAsync(None));
        }

        private class UnmappedCommand : AcsCommand
        {
            public UnmappedCommand(string targetEntityId) : base(targetEntityId)
            {
            }
        }
    }
}
