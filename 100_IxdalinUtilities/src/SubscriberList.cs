/*
 * Event lists for zero to three callback arguments, each built on SubscriberListBase, whose
 * Subscribe returns a handle that removes the callback. Notify runs the callbacks on the calling
 * thread in subscription order, iterating the snapshot array from Callbacks. Subscribing or
 * unsubscribing inside a callback therefore affects only later notifications. A throwing callback
 * stops the loop and its exception reaches the caller of Notify.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Event aggregator.
    /// Note that the event and the subscribed callbacks are always called in the caller's thread,
    /// so exceptions may occur in the caller if the subscribed callbacks throws exceptions.
    /// </summary>
    [ComVisible(false)]
    public class SubscriberList : SubscriberListBase<Action>
    {
        /// <summary>
        /// The given action runs whenever the last subscriber unsubscribes or Clear empties a
        /// non-empty list.
        /// </summary>
        public SubscriberList(Action allSubscribersRemoved)
        : base(allSubscribersRemoved)
        {
        }

        /// <summary>
        /// The base then uses an empty action when the list becomes empty.
        /// </summary>
        public SubscriberList()
        {
        }

        public void Notify()
        {
            foreach (var callback in Callbacks)
            {
                callback();
            }
        }
    }

    public class SubscriberList<T> : SubscriberListBase<Action<T>>
    {
        public SubscriberList(Action allSubscribersRemoved)
        : base(allSubscribersRemoved)
        {
        }

        public SubscriberList()
        {
        }

        public void Notify(T arg)
        {
            foreach (var callback in Callbacks)
            {
                callback(arg);
            }
        }
    }

    public class SubscriberList<T1, T2> : SubscriberListBase<Action<T1, T2>>
    {
        public SubscriberList(Action allSubscribersRemoved)
        : base(allSubscribersRemoved)
        {
        }

        public SubscriberList()
        {
        }

        public void Notify(T1 arg1, T2 arg2)
        {
            foreach (var callback in Callbacks)
            {
                callback(arg1, arg2);
            }
        }
    }

    public class SubscriberList<T1, T2, T3> : SubscriberListBase<Action<T1, T2, T3>>
    {
        public SubscriberList(Action allSubscribersRemoved)
        : base(allSubscribersRemoved)
        {
        }

        public SubscriberList()
        {
        }

        public void Notify(T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var callback in Callbacks)
            {
                callback(arg1, arg2, arg3);
            }
        }
    }
}
