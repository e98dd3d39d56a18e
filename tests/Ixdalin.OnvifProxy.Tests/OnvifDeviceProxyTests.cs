using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdalin.VideoSDK.Device;
using Xunit;

namespace Ixdalin.OnvifProxy.Tests
{
    public class OnvifDeviceProxyTests
    {
        private const string EventProperties =
            "<s:Envelope xmlns:s='http://www.w3.org/2003/05/soap-envelope' xmlns:tev='http://www.onvif.org/ver10/events/wsdl'" +
            " xmlns:wstop='http://docs.oasis-open.org/wsn/t-1' xmlns:tns1='http://www.onvif.org/ver10/topics' xmlns:tt='http://www.onvif.org/ver10/schema'>" +
            "<s:Body><tev:GetEventPropertiesResponse><wstop:TopicSet>" +
            "<tns1:RuleEngine><CellMotionDetector><Motion wstop:topic='true'><tt:MessageDescription IsProperty='true'>" +
            "<tt:Source><tt:SimpleItemDescription Name='VideoSourceConfigurationToken' Type='tt:ReferenceToken'/></tt:Source>" +
            "<tt:Data><tt:SimpleItemDescription Name='IsMotion' Type='xs:boolean'/></tt:Data>" +
            "</tt:MessageDescription></Motion></CellMotionDetector></tns1:RuleEngine>" +
            "<tns1:Device><Trigger wstop:topic='true'><DigitalInput wstop:topic='true'/></Trigger></tns1:Device>" +
            "</wstop:TopicSet></tev:GetEventPropertiesResponse></s:Body></s:Envelope>";

        private const string Notification =
            "<s:Envelope xmlns:s='http://www.w3.org/2003/05/soap-envelope' xmlns:tev='http://www.onvif.org/ver10/events/wsdl'" +
            " xmlns:wsnt='http://docs.oasis-open.org/wsn/b-2' xmlns:tt='http://www.onvif.org/ver10/schema'>" +
            "<s:Body><tev:PullMessagesResponse><tev:CurrentTime>2026-12-13T10:00:01Z</tev:CurrentTime>" +
            "<wsnt:NotificationMessage><wsnt:Topic>tns1:RuleEngine/CellMotionDetector/Motion</wsnt:Topic>" +
            "<wsnt:Message><tt:Message UtcTime='2026-12-13T10:00:00Z' PropertyOperation='Changed'>" +
            "<tt:Source><tt:SimpleItem Name='VideoSourceConfigurationToken' Value='vsc1'/></tt:Source>" +
            "<tt:Key><tt:SimpleItem Value='k'/></tt:Key>" +
            "<tt:Data><tt:SimpleItem Name='IsMotion' Value='true'/></tt:Data>" +
            "</tt:Message></wsnt:Message></wsnt:NotificationMessage>" +
            "</tev:PullMessagesResponse></s:Body></s:Envelope>";

        private static OnvifDeviceProxy Create(ConnectorFake connector)
        {
            connector.Device.Properties = EventProperties;
            return new OnvifDeviceProxy("https://192.0.2.40", OnvifDeviceProxy.OnvifDeviceProfile.ProfileS, connector);
        }

        [Fact]
        public void Connect_ReadsTheTopics_AndDeliversTheDevicesEvents()
        {
            var connector = new ConnectorFake();
            using (var proxy = Create(connector))
            {
                var connected = new List<DeviceConnectedEventArgs>();
                proxy.DeviceConnected += (s, e) => connected.Add(e);

                proxy.Connect();

                Assert.Equal(new[] { "https://192.0.2.40 GCA.ONVIF.DeviceProxy" }, connector.Calls);
                Assert.Equal(3000, connector.DefaultTimeout);
                Assert.True(connected.Single().IsSuccess);
                Assert.Equal(ConnectResult.Connected, connected.Single().Status);

                Assert.Equal(new[] { "tns1:RuleEngine/CellMotionDetector/Motion", "tns1:Device/Trigger", "tns1:Device/Trigger/DigitalInput" },
                    proxy.Topics.Select(t => t.TopicName));
                var motion = proxy.Topics[0];
                Assert.Equal("RuleEngine/CellMotionDetector/Motion", motion.TopicDisplayName);
                Assert.Equal("VideoSourceConfigurationToken", motion.Sources.Single().Name);
                Assert.Equal("tt:ReferenceToken", motion.Sources.Single().DataType);
                Assert.Equal("IsMotion", motion.Data.Single().Name);
                Assert.Empty(motion.Keys);

                var received = new List<OnvifEventMessage>();
                var done = new ManualResetEventSlim();
                proxy.EventMessageReceived += (s, e) => { received.AddRange(e.OnvifEventMessages); done.Set(); };
                connector.Device.RaiseEvent("not xml");
                connector.Device.RaiseEvent(Notification);

                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
                var message = received.Single();
                Assert.Equal("tns1:RuleEngine/CellMotionDetector/Motion", message.TopicName);
                Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc), message.DateTime.ToUniversalTime());
                Assert.Equal("vsc1", message.Sources.Single().Value);
                Assert.Equal(string.Empty, message.Keys.Single().Name);
                Assert.Equal("true", message.Data.Single(d => d.Name == "IsMotion").Value);
            }
        }

        [Fact]
        public void Connect_ReadsTheTopics_PastACommentInTheTopicSet()
        {
            var connector = new ConnectorFake();
            using (var proxy = Create(connector))
            {
                connector.Device.Properties = EventProperties.Replace("<tns1:Device>", "<!-- inputs --><tns1:Device>");
                proxy.Connect();

                Assert.Equal(3, proxy.Topics.Count);
            }
        }

        [Fact]
        public void FailedConnect_IsReported_AndLaterStateChangesOfTheDeviceFollow()
        {
            var refused = new ConnectorFake { Answer = ConnectResultEnum.creInvalidCredentials };
            using (var proxy = Create(refused))
            {
                DeviceConnectedEventArgs result = null;
                proxy.DeviceConnected += (s, e) => result = e;

                proxy.Connect();

                Assert.False(result.IsSuccess);
                Assert.Equal(ConnectResult.InvalidCredentials, result.Status);
                Assert.Empty(proxy.Topics);
            }

            var connector = new ConnectorFake();
            using (var proxy = Create(connector))
            {
                var states = new List<DeviceStateChangedEventArgs>();
                proxy.ConnectionStateChanged += (s, e) => states.Add(e);
                proxy.Connect();

                connector.Device.RaiseState(ConnectResultEnum.creConnectionLost);

                Assert.Equal(ConnectResult.ConnectionLost, states.Last().Current);
                Assert.Equal(ConnectResult.Connected, states.Last().Previous);
            }
        }

        [Fact]
        public void Dispose_DisconnectsTheDevice_AndRefusesFurtherConnects()
        {
            var connector = new ConnectorFake();
            var proxy = Create(connector);
            proxy.Connect();

            proxy.Dispose();

            Assert.True(connector.Device.IsDisconnected);
            Assert.False(connector.Device.HasSubscribers);
            Assert.True(connector.IsDisposed);
            Assert.Throws<ObjectDisposedException>(() => proxy.Connect());
        }
    }
}
