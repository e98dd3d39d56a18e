/*
 * Wraps a List<T> so every operation locks the inner list. Add and Remove return the count after
 * the change, and enumeration walks a copy taken under the lock, so callers may iterate while
 * other threads add or remove items.
 */
using System.Collections.Generic;
using System.Collections;

namespace Ixdalin.DVR.DVRProxy
{
    class SyncList<T> : IEnumerable<T>
    {
        private List<T> list = new List<T>();

        public int Count
        {
            get
            {
                lock (list)
                {
                    return list.Count;
                }
            }
        }

        public int Add(T item)
        {
            lock (list)
            {
                list.Add(item);
                return list.Count;
            }
        }

        /// <summary>
        /// Removing an item that is not present leaves the list unchanged and still returns the
        /// current count.
        /// </summary>
        public int Remove(T item)
        {
            lock (list)
            {
                list.Remove(item);
                return list.Count;
            }
        }

        public void Clear()
        {
            lock (list)
            {
                list.Clear();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (list)
            {
                return new List<T>(list).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
