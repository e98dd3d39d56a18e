/*
 * Keeps a process-wide list of weak references to weak event wrappers, so the list never keeps a
 * wrapper alive; a wrapper lives only while an event source holds its Handler. Each method copies
 * the list under SyncObject, walks the copy without the lock, and takes the lock again only to
 * remove a node, so unregister callbacks run outside the lock. Adding a wrapper first sweeps the
 * list: entries whose wrapper was collected are removed, and entries whose subscriber was
 * collected are unregistered and removed.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities.WeakEventHandler
{
    internal static class WeakEventHandlerManager
    {
        internal static readonly LinkedList<WeakReference> List = new LinkedList<WeakReference>();

        internal static readonly object SyncObject = new object();

        public static void AddWeakEventHandler<TEventArgs>(IWeakEventHandler<TEventArgs> handler) where TEventArgs : EventArgs
        {
            LinkedList<WeakReference> linkedList;
            lock (SyncObject)
            {
                linkedList = new LinkedList<WeakReference>(List);
            }

            var value = new WeakReference(handler);

            foreach (var item in linkedList)
            {
                // A collected wrapper leaves a null target, which fails this test, so the entry is
                // dropped.
                if (!(item.Target is ICleanableWeakEventHandler cleanableWeakEventHandler))
                {
                    lock (SyncObject)
                    {
                        List.Remove(item);
                        continue;
                    }
                }

                // Only entries whose CleanWeakReference actually unregistered are removed; entries
                // with live subscribers stay listed.
                if (!cleanableWeakEventHandler.CleanWeakReference())
                {
                    continue;
                }

                lock (SyncObject)
                {
                    // Removes the node by value from the live list. If another thread already
                    // removed it, the call simply returns false.
                    List.Remove(item);
                }
            }

            lock (SyncObject)
            {
                List.AddLast(value);
            }
        }

        public static void RemoveEventHandler<TEventArgs>(IWeakEventHandler<TEventArgs> handler) where TEventArgs : EventArgs
        {
            LinkedList<WeakReference> linkedList;
            lock (SyncObject)
            {
                linkedList = new LinkedList<WeakReference>(List);
            }

            foreach (var item in linkedList)
            {
                // Compares by identity with the wrapper, so at most one entry is removed.
                if (item.Target != handler)
                {
                    continue;
                }

                lock (SyncObject)
                {
                    List.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the wrapper created for a plain handler, so the caller can detach the delegate the
        /// source actually holds. If nothing matches, the original handler is returned unchanged.
        /// </summary>
        internal static EventHandler<TEventArgs> GetAndRemoveWeakEventHandler<TEventArgs>(EventHandler<TEventArgs> eventHandler) where TEventArgs : EventArgs
        {
            LinkedList<WeakReference> linkedList;
            lock (SyncObject)
            {
                linkedList = new LinkedList<WeakReference>(List);
            }

            foreach (var item in linkedList)
            {
                // Matches on the subscriber object and the method, so each of a subscriber's
                // handlers finds its own wrapper.
                if (!(item.Target is IWeakEventHandler<TEventArgs> weakEventHandler) || weakEventHandler.Target != eventHandler.Target || weakEventHandler.Method != eventHandler.Method)
                {
                    continue;
                }

                lock (SyncObject)
                {
                    List.Remove(item);
                }

                // Handler is the wrapper's Invoke delegate, which is the one attached to the event
                // source.
                return weakEventHandler.Handler;
            }

            return eventHandler;
        }
    }
}
