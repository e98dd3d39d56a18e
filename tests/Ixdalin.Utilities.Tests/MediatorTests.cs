using System;
using System.Collections.Generic;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class MediatorTests
    {
        private class Ping : MediatorMessage
        {
            public string Text;
        }

        private class Pong : MediatorMessage
        {
        }

        private class Handler : IMessageHandler<Ping>, IMessageHandler<Pong>
        {
            public readonly List<string> Received = new List<string>();
            public bool Fail;

            public void HandleMessage(Ping message)
            {
                if (Fail)
                {
                    throw new InvalidOperationException("handler failed");
                }

                Received.Add(message.Text);
            }

            public void HandleMessage(Pong message) => Received.Add("pong");
        }

        [Fact]
        public void SubscribedObjectReceivesEveryMessageTypeItHandlesUntilItUnsubscribes()
        {
            var mediator = new Mediator();
            var handler = new Handler();
            var subscription = mediator.Subscribe(handler);

            mediator.Publish(new Ping { Text = "hello" });
            mediator.Publish(new Pong());
            subscription.Unsubscribe();
            mediator.Publish(new Ping { Text = "after" });

            Assert.Equal(new[] { "hello", "pong" }, handler.Received);
            GC.KeepAlive(handler);
        }

        [Fact]
        public void FailingHandlerGoesToTheExceptionHandlerAndOthersStillRun()
        {
            var mediator = new Mediator();
            var good = new Handler();
            var bad = new Handler { Fail = true };
            mediator.Subscribe<Ping>(good);
            mediator.Subscribe<Ping>(bad);
            var errors = new List<Exception>();

            mediator.Publish(new Ping { Text = "x" }, errors.Add);

            Assert.Equal(new[] { "x" }, good.Received);
            Assert.Single(errors);
            Assert.Throws<InvalidOperationException>(() => mediator.Publish(new Ping { Text = "y" }));
            GC.KeepAlive(good);
            GC.KeepAlive(bad);
        }

        [Fact]
        public void ObjectWithoutHandlerIsRefused()
        {
            Assert.Throws<ArgumentException>(() => new Mediator().Subscribe(new object()));
        }

        [Fact]
        public void SubscriberListNotifiesAndReportsWhenTheLastSubscriberLeaves()
        {
            var allRemoved = 0;
            var list = new SubscriberList<int>(() => allRemoved++);
            var values = new List<int>();
            var first = list.Subscribe(values.Add);
            var second = list.Subscribe(v => values.Add(v * 10));

            list.Notify(2);
            first.Unsubscribe();
            Assert.Equal(0, allRemoved);
            second.Dispose();
            list.Notify(3);

            Assert.Equal(new[] { 2, 20 }, values);
            Assert.Equal(1, allRemoved);
            Assert.False(list.HasSubscriptions);
        }
    }
}
