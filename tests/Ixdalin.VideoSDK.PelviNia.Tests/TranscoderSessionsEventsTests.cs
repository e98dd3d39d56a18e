using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.PelviNia;
using Ixdalin.VideoSDK.Tests;
using Xunit;

namespace Ixdalin.VideoSDK.PelviNia.Tests
{
    public class TranscoderSessionsEventsTests
    {
        /// <summary>
        /// The provider the runtime creates for a TranscoderSessions object, found as the runtime
        /// finds it: through the ComEventInterface attribute of the _Event interface.
        /// </summary>
        private static _ITranscoderSessionsEvents_Event CreateEvents(ConnectionPointContainerFake container)
        {
            var attribute = typeof(TranscoderSessions).GetInterfaces()
                .Select(i => i.GetCustomAttribute<ComEventInterfaceAttribute>())
                .Single(a => a != null);
            Assert.Equal(typeof(_ITranscoderSessionsEvents), attribute.SourceInterface);
            return (_ITranscoderSessionsEvents_Event)Activator.CreateInstance(attribute.EventProvider, container);
        }

        [Fact]
        public void AvailabilityChanged_ReachesEveryHandler_UntilItIsRemoved()
        {
            var container = new ConnectionPointContainerFake();
            var events = CreateEvents(container);
            var first = new List<TranscoderSessions>();
            var second = new List<TranscoderSessions>();
            _ITranscoderSessionsEvents_AvailabilityChangedEventHandler firstHandler = s => first.Add(s);

            events.AvailabilityChanged += firstHandler;
            events.AvailabilityChanged += s => second.Add(s);

            Assert.Equal(typeof(_ITranscoderSessionsEvents).GUID, container.RequestedIid);
            Assert.Equal(2, container.Point.Sinks.Count);
            foreach (_ITranscoderSessionsEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.AvailabilityChanged(null);
            }

            Assert.Single(first);
            Assert.Single(second);

            events.AvailabilityChanged -= firstHandler;
            Assert.Single(container.Point.Sinks);
            foreach (_ITranscoderSessionsEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.AvailabilityChanged(null);
            }

            Assert.Single(first);
            Assert.Equal(2, second.Count);
        }

        [Fact]
        public void Dispose_DetachesAllSinks()
        {
            var container = new ConnectionPointContainerFake();
            var events = CreateEvents(container);
            events.AvailabilityChanged += s => { };
            events.AvailabilityChanged += s => { };

            ((IDisposable)events).Dispose();

            Assert.Empty(container.Point.Sinks);
        }
    }
}
