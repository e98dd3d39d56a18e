using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.ONVIFLib;
using Ixdalin.VideoSDK.Tests;
using Xunit;

namespace Ixdalin.VideoSDK.ONVIFLib.Tests
{
    public class RawEventsTests
    {
        private static _IRawEvents_Event CreateEvents(ConnectionPointContainerFake container)
        {
            var attribute = typeof(_IRawEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(typeof(_IRawEvents), attribute.SourceInterface);
            return (_IRawEvents_Event)Activator.CreateInstance(attribute.EventProvider, container);
        }

        [Fact]
        public void EventReceived_PassesTheMessage_AndDisposeDetachesEverySink()
        {
            var container = new ConnectionPointContainerFake();
            var events = CreateEvents(container);
            var messages = new List<string>();
            events.EventReceived += (source, message) => messages.Add(message);
            events.EventReceived += (source, message) => messages.Add(message.ToUpperInvariant());

            Assert.Equal(typeof(_IRawEvents).GUID, container.RequestedIid);
            foreach (_IRawEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.EventReceived(null, "<msg/>");
            }

            ((IDisposable)events).Dispose();

            Assert.Equal(new[] { "<msg/>", "<MSG/>" }, messages);
            Assert.Empty(container.Point.Sinks);
        }
    }
}
