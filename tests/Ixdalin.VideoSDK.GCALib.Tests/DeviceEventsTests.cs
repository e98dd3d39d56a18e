using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.GCALib;
using Ixdalin.VideoSDK.Tests;
using Xunit;

namespace Ixdalin.VideoSDK.GCALib.Tests
{
    public class DeviceEventsTests
    {
        /// <summary>
        /// The provider the runtime creates for a coclass's _Event interface, found through its
        /// ComEventInterface attribute.
        /// </summary>
        private static T CreateEvents<T>(Type sourceInterface, ConnectionPointContainerFake container)
        {
            var attribute = typeof(T).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(sourceInterface, attribute.SourceInterface);
            return (T)Activator.CreateInstance(attribute.EventProvider, container);
        }

        [Fact]
        public void DeviceConnector_ConnectResult_ReachesHandler_AndRemoveUnadvises()
        {
            var container = new ConnectionPointContainerFake();
            var events = CreateEvents<_IDeviceConnectorEvents_Event>(typeof(_IDeviceConnectorEvents), container);
            var results = new List<Tuple<ConnectResultEnum, string>>();
            _IDeviceConnectorEvents_ConnectResultEventHandler handler = (r, url, proxy) => results.Add(Tuple.Create(r, url));
            _IDeviceConnectorEvents_ConnectResultEventHandler other = (r, url, proxy) => { };

            events.ConnectResult += handler;
            events.ConnectResult += other;
            Assert.Equal(typeof(_IDeviceConnectorEvents).GUID, container.RequestedIid);
            foreach (_IDeviceConnectorEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.ConnectResult(ConnectResultEnum.creTimedOut, "rcpp://192.0.2.1", null);
            }

            events.ConnectResult -= handler;

            Assert.Equal(new[] { Tuple.Create(ConnectResultEnum.creTimedOut, "rcpp://192.0.2.1") }, results);
            Assert.Single(container.Point.Sinks);
        }

        [Fact]
        public void DeviceFinder_DeviceDetected_ReachesEveryHandler_AndDisposeUnadvisesAll()
        {
            var container = new ConnectionPointContainerFake();
            var events = CreateEvents<_IDeviceFinderEvents_Event>(typeof(_IDeviceFinderEvents), container);
            int calls = 0;
            events.DeviceDetected += info => calls++;
            events.DeviceDetected += info => calls++;

            foreach (_IDeviceFinderEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.DeviceDetected(null);
            }

            ((IDisposable)events).Dispose();

            Assert.Equal(2, calls);
            Assert.Empty(container.Point.Sinks);
        }
    }
}
