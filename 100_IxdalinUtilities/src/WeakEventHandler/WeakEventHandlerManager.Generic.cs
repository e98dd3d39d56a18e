/*
 * Holds one static list of weak event handlers per event-args type; each add first removes entries
 * whose CleanWeakReference returns true, then appends the new handler under the lock that removal
 * also uses.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities.WeakEventHandler
{
    internal static class WeakEventHandlerManager<TEventArgs> where TEventArgs : EventArgs
    {
        /// <summary>
        /// Static fields are separate for each TEventArgs.
        /// </summary>
        private static readonly LinkedList<IWeakEventHandler<TEventArgs>> List = new LinkedList<IWeakEventHandler<TEventArgs>>();
        private static readonly object SyncObject = new object();

        public static void AddWeakEventHandler(IWeakEventHandler<TEventArgs> handler)
        {
            // Loops over a copy because RemoveEventHandler changes List mid-loop.
            var currentWeakEvents = new LinkedList<IWeakEventHandler<TEventArgs>>(List);
            foreach (var item in currentWeakEvents)
            {
                var clean = item.CleanWeakReference();
                if (clean)
                {
                    RemoveEventHandler(item);
                }
            }

            lock (SyncObject)
            {
                List.AddLast(handler);
            }
        }

        public static void RemoveEventHandler(IWeakEventHandler<TEventArgs> handler)
        {
            lock (SyncObject)
            {
                List.Remove(handler);
            }
        }
    }
}
