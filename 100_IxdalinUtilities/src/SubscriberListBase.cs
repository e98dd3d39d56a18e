using Ixdalin.Infrastructure.ArgumentGuard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Thread safe base class for event aggregator.
    /// Note that the event and the subscribed callbacks are always called in the caller's thread,
    /// so exceptions may occur in the caller if the subscribed callbacks throws exceptions.
    /// </summary>
    /// <typeparam name="TCallback">Type of callback, e.g. Action&lt;string&gt;</typeparam>
    public class SubscriberListBase<TCallback>
    {
        /// <summary>
        /// Called each time the last subscriber leaves through a subscription or through Clear.
        /// </summary>
        private readonly Action allSubscribersRemoved;

        private readonly List<Entry<TCallback>> subscribers = new List<Entry<TCallback>>();

        private protected SubscriberListBase(Action allSubscribersRemoved)
        {
            this.allSubscribersRemoved = allSubscribersRemoved;
        }

        private protected SubscriberListBase()
        : this(() => { }) // Empty
        {
        }

        /// <summary>
        /// Indicates that the base class has subscribers,
        /// </summary>
        public bool HasSubscriptions
        {
            get
            {
                lock (subscribers)
                {
                    // The same lock guards all list access so HasSubscriptions and Callbacks see a
                    // consistent list.
                    return subscribers.Any();
                }
            }
        }

        /// <summary>
        /// Gets an array of the active callback. The array is a snapshot of the list of subscribers,
        /// so that the call to Callbacks is not blocked by a huge list of subscribers.
        /// The implementing subscriber class has to invoke the array.
        /// </summary>
        protected TCallback[] Callbacks
        {
            get
            {
                lock (subscribers)
                {
                    return subscribers.Select(e => e.Callback).ToArray();
                }
            }
        }

        /// <summary>
        /// Subscribes for event.
        /// </summary>
        /// <param name="callback">The callback action.</param>
        /// <returns>The subscription handle. When this is disposed or Unsubscribed,
        /// the callback is removed from the event list.</returns>
        public ISubscription Subscribe(TCallback callback)
        {
            ArgumentGuard.VerifyNullObject(callback, nameof(callback));

            // Each subscription gets its own entry, so the same callback subscribed twice is
            // removed one entry at a time.
            var entry = new Entry<TCallback> { Callback = callback };
            lock (subscribers)
            {
                subscribers.Add(entry);
            }

            return new Subscription(
                () =>
                {
                    lock (subscribers)
                    {
                        // Matching by entry reference removes exactly this subscription; a second
                        // unsubscribe finds nothing.
                        var index = subscribers.FindIndex(e => e == entry);
                        if (index >= 0)
                        {
                            subscribers.RemoveAt(index);
                        }
                    }

                    // This check runs outside the lock, so a concurrent Subscribe may add a
                    // subscriber before the callback fires.
                    if (!HasSubscriptions)
                    {
                        allSubscribersRemoved();
                    }
                });
        }

        /// <summary>
        /// Clears the list of subscribers, HasSubscriptions will return false.
        /// </summary>
        public void Clear()
        {
            // Skips the notification when the list is already empty, so Clear on an empty list
            // never calls allSubscribersRemoved.
            if (!HasSubscriptions)
            {
                return;
            }

            lock (subscribers)
            {
                subscribers.Clear();
            }

#pragma warning disable
            // Called outside the lock so the handler may call back into this list without
            // deadlocking.
            allSubscribersRemoved();
#pragma warning restore
        }

        private class Entry<TAction>
        {
            public TAction Callback;
        }
    }
}
