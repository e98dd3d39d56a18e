using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Ixdalin.VideoSDK.CameoLib;
using Ixdalin.VideoSDK.Tests;
using Xunit;

namespace Ixdalin.VideoSDK.CameoLib.Tests
{
    public class ObjectTrackerEventsTests
    {
        [Fact]
        public void EachEvent_ReachesOnlyItsOwnHandler_UntilRemoved()
        {
            var container = new ConnectionPointContainerFake();
            var attribute = typeof(_IObjectTrackerEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(typeof(_IObjectTrackerEvents), attribute.SourceInterface);
            var events = (_IObjectTrackerEvents_Event)Activator.CreateInstance(attribute.EventProvider, container);
            var seen = new List<string>();
            _IObjectTrackerEvents_ObjectTrackedEventHandler tracked = o => seen.Add("tracked");
            events.ObjectTracked += tracked;
            events.ObjectUntracked += o => seen.Add("untracked");
            events.ObjectLost += o => seen.Add("lost");

            Assert.Equal(typeof(_IObjectTrackerEvents).GUID, container.RequestedIid);
            foreach (_IObjectTrackerEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.ObjectLost(null);
                sink.ObjectTracked(null);
            }

            events.ObjectTracked -= tracked;
            foreach (_IObjectTrackerEvents sink in container.Point.Sinks.Values.ToList())
            {
                sink.ObjectTracked(null);
                sink.ObjectUntracked(null);
            }

            Assert.Equal(new[] { "lost", "tracked", "untracked" }, seen.OrderBy(s => s));
            Assert.Equal(2, container.Point.Sinks.Count);
        }
    }
}
