using System;
using System.Collections.Generic;
using Ixdalin.Utilities.WeakEventHandler;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class WeakEventHandlerTests
    {
        private class Subscriber
        {
            public readonly List<string> Calls = new List<string>();

            public void OnFirst(object sender, EventArgs e) => Calls.Add("first");

            public void OnSecond(object sender, EventArgs e) => Calls.Add("second");
        }

        private event EventHandler<EventArgs> Changed;

        [Fact]
        public void ClearingOneOfTwoWeakHandlersOfOneSubscriberDetachesThatHandler()
        {
            var subscriber = new Subscriber();
            Changed += new EventHandler<EventArgs>(subscriber.OnFirst).MakeWeak(h => Changed -= h);
            Changed += new EventHandler<EventArgs>(subscriber.OnSecond).MakeWeak(h => Changed -= h);

            Changed -= new EventHandler<EventArgs>(subscriber.OnSecond).ClearWeak();
            Changed?.Invoke(this, EventArgs.Empty);

            Assert.Equal(new[] { "first" }, subscriber.Calls);
        }
    }
}
