using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.RcpProxy.Events;
using Ixdalin.RcpProxy.VsgDataStructures;
using VsgServer;
using Xunit;

namespace Ixdalin.RcpProxy.Tests
{
    public class VsgRcpManagerTests : IDisposable
    {
        private readonly VsgListener vsg = new VsgListener("service", "secret");
        private readonly RcpProxyFactory factory = new RcpProxyFactory();

        public void Dispose()
        {
            vsg.Dispose();
        }

        [Fact]
        public void LoginRegistersAndAcceptsASupportedVersion()
        {
            using (var manager = Manager("secret"))
            {
                var response = Call(manager.VerifyLogin);

                Assert.True(response.IsSuccess);
                Assert.Equal(new Version(7, 50, 0), response.Payload);
                Assert.True(manager.IsConnected);
            }
        }

        [Fact]
        public void LoginWithWrongPasswordIsRefused()
        {
            using (var manager = Manager("wrong"))
            {
                var response = Call(manager.VerifyLogin);

                Assert.False(response.IsSuccess);
                Assert.Equal(RcpStatusCode.RegistrationFailed, response.Status);
                Assert.False(manager.IsConnected);
            }
        }

        [Fact]
        public void LoginToAnOlderGatewayReportsItsVersion()
        {
            vsg.SoftwareVersion = "00000601";
            using (var manager = Manager("secret"))
            {
                var response = Call(manager.VerifyLogin);

                Assert.False(response.IsSuccess);
                Assert.Equal(RcpStatusCode.InvalidVersion, response.Status);
                Assert.Equal(new Version(6, 1, 0), response.Payload);
            }
        }

        [Fact]
        public void LoginWithoutGatewayFailsWithConnectionError()
        {
            vsg.Dispose();
            using (var manager = Manager("secret"))
            {
                var response = Call(manager.VerifyLogin);

                Assert.False(response.IsSuccess);
                Assert.Equal(RcpStatusCode.ConnectionError, response.Status);
            }
        }

        [Fact]
        public void RequestsBeforeLoginAnswerOffline()
        {
            using (var manager = Manager("secret"))
            {
                var response = Call(manager.GetVsgDeviceConfig);

                Assert.False(response.IsSuccess);
                Assert.Equal(RcpStatusCode.ConnectionError, response.Status);
            }
        }

        [Fact]
        public void DeviceConfigurationListsTheGatewaysOnvifEncoders()
        {
            vsg.LoadDevices(new[] { "2 Entrance http://127.0.0.1:8081/onvif/device_service 5=VideoSource_1=Lobby 1=DigitalInput_1" });

            using (var manager = LoggedIn())
            {
                var response = Call(manager.GetVsgDeviceConfig);

                Assert.True(response.IsSuccess, response.Message);
                var encoder = Assert.Single(((VcsStreamingGatewayDeviceConfig)response.Payload).Encoders);
                Assert.Equal(2, encoder.DeviceId);
                Assert.Equal(CameraProtocol.Onvif, encoder.CameraProtocol);
                Assert.Equal("http://127.0.0.1:8081/onvif/device_service", encoder.DeviceUrl);
                Assert.Equal("VideoSource_1", Assert.Single(encoder.Cameras).TokenName);
                Assert.Equal("DigitalInput_1", Assert.Single(encoder.Inputs).InputTokenName);
            }
        }

        [Fact]
        public void DeviceConfigurationThatFailsToParseIsReported()
        {
            vsg.DeviceConfig = new byte[] { 0x00, 0x02, 0x10, 0x00 };
            using (var manager = LoggedIn())
            {
                var response = Call(manager.GetVsgDeviceConfig);

                Assert.False(response.IsSuccess);
                Assert.Contains("parse failed", response.Message);
            }
        }

        [Fact]
        public void EventMappingWrittenToTheGatewayIsReadBack()
        {
            var map = new OnvifDeviceEventMap
            {
                DeviceId = 3,
                MappingTableName = "Entrance motion",
                Manufacturer = "Acme",
                Model = "C1",
                FileVersion = 2,
                SchemaVersion = 1
            };
            var motion = new LanlezoEvent { EventId = LanlezoEventId.MotionDetected, EventType = EventType.State };
            motion.Conditions.Add(new Condition { EventState = EventState.On, Name = "IsMotion", Type = OnvifDataType.Boolean, Value = "true" });
            var trigger = new Trigger { SourceTokenName = "$VIDEOSOURCETOKEN" };
            trigger.Sources.Add(new Source { Name = "VideoSourceConfigurationToken", Type = OnvifDataType.Text, Value = "$VIDEOSOURCETOKEN" });
            motion.Triggers.Add(trigger);
            var camera = new OnvifCamera { CameraId = 1 };
            camera.Topics.Add(new OnvifTopic { Name = "tns1:VideoSource/MotionAlarm", Events = new List<LanlezoEvent> { motion } });
            map.Cameras.Add(camera);

            using (var manager = LoggedIn())
            {
                Assert.True(Call(r => manager.SetEventMappingConfig(new EventMappingConfig { OnvifDeviceMaps = { map } }, r)).IsSuccess);
                var response = Call(r => manager.GetEventMappingConfig(r, 3));

                Assert.True(response.IsSuccess, response.Message);
                var read = Assert.Single(((EventMappingConfig)response.Payload).OnvifDeviceMaps);
                Assert.Equal("Entrance motion", read.MappingTableName);
                Assert.Equal(MappingFileType.Custom, read.MappingFileType);
                var topic = Assert.Single(Assert.Single(read.Cameras).Topics);
                Assert.Equal("tns1:VideoSource/MotionAlarm", topic.Name);
                var readEvent = Assert.Single(topic.Events);
                Assert.Equal(LanlezoEventId.MotionDetected, readEvent.EventId);
                Assert.Equal("true", Assert.Single(readEvent.Conditions).Value);
                Assert.Equal("$VIDEOSOURCETOKEN", Assert.Single(Assert.Single(readEvent.Triggers).Sources).Value);
            }
        }

        [Fact]
        public void CameraNameComesBackWithItsId()
        {
            vsg.CameraNames[2] = "Lobby";
            using (var manager = LoggedIn())
            {
                var answer = new TaskCompletionSource<Tuple<ushort, string>>();
                manager.GetCameraName((id, name) => answer.TrySetResult(Tuple.Create(id, name)), 2);

                Assert.True(answer.Task.Wait(5000));
                Assert.Equal(Tuple.Create((ushort)2, "Lobby"), answer.Task.Result);
            }
        }

        [Fact]
        public void InputMessagesArriveAsLanlezoEventsOnlyOnChange()
        {
            using (var manager = LoggedIn())
            {
                var received = new TaskCompletionSource<RcpEventArgs[]>();
                manager.LanlezoEventReceived += (s, e) => received.TrySetResult(e.ToArray());
                manager.SubscribeEvents();

                vsg.SendMessage(0x01C00030, 4, new byte[] { 1 });
                vsg.SendMessage(0x01C00030, 4, new byte[] { 1 });

                Assert.True(received.Task.Wait(5000));
                var message = Assert.Single(received.Task.Result);
                Assert.Equal(DeviceType.Input, message.DeviceType);
                Assert.Equal(4, message.LineId);
                var rcpEvent = Assert.Single(message.Events);
                Assert.Equal(LanlezoEventId.InputState, rcpEvent.Id);
                Assert.Equal(EventState.On, rcpEvent.State);
            }
        }

        [Fact]
        public void GatewayThatGoesAwayIsReportedOffline()
        {
            using (var manager = LoggedIn())
            {
                var changed = new TaskCompletionSource<ConnectionStateChangeArgs>();
                manager.ConnectionStateChanged += (s, e) => changed.TrySetResult(e);

                vsg.Dispose();

                Assert.True(changed.Task.Wait(15000));
                Assert.False(changed.Task.Result.IsOnline);
                Assert.Equal(RcpStatusCode.ConnectionError, changed.Task.Result.Status);
                Assert.False(manager.IsConnected);
            }
        }

        private IVsgRcpManager Manager(string password)
        {
            return factory.CreateVsgRcpManager(factory.CreateRcpClientProvider(vsg.Url(password)));
        }

        private IVsgRcpManager LoggedIn()
        {
            var manager = Manager("secret");
            Assert.True(Call(manager.VerifyLogin).IsSuccess);
            return manager;
        }

        private static RcpCallResponse Call(Action<Action<RcpCallResponse>> request)
        {
            var answer = new TaskCompletionSource<RcpCallResponse>();
            request(response => answer.TrySetResult(response));
            Assert.True(answer.Task.Wait(10000), "no answer");
            return answer.Task.Result;
        }
    }
}
