/*
 * Stores items in the first _size slots of a growable array. Items are kept in comparer order by
 * binary search on each add, or in insertion order when the comparer is null. Lookups use binary
 * search with a comparer and a linear scan without one. The index setter and CopyTo throw, so
 * positions change only through add, insert and remove. SetComparer re-sorts the existing items so
 * that later binary searches stay valid.
 */
using System.Collections;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ProjectionSortedCollection<T> : IList<T>
    {
        public IComparer<T> Comparer => _comparer;

        /// <summary>
        /// Only slots below _size are live; Clear leaves older references in the later slots.
        /// </summary>
        private T[] _values;

        private int _size;

        private IComparer<T> _comparer;

        public ProjectionSortedCollection(IComparer<T> comparer)
        {
            _comparer = comparer;
            _values = new T[(16)];
        }

        #region IList<T> Members

        public int Count => _size;

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get => _values[index];
            set => throw new System.InvalidOperationException();
        }

        public void Add(T item)
        {
            if (_comparer != null)
            {
                var index = System.Array.BinarySearch(_values, 0, _size, item, _comparer);
                // Assumes no equal item is present: a miss whose insert point is 2 returns -3, and
                // ~(-3) gives 2.
                Insert(~index, item);
            }
            else
            {
                Insert(_size, item);
            }
        }

        public int AddWithoutCollision(T item)
        {
            if (_comparer != null)
            {
                // Same precondition as Add; returns the insert position, or the old count when
                // appending unsorted.
                var index = ~System.Array.BinarySearch(_values, 0, _size, item, _comparer);
                Insert(index, item);
                return index;
            }
            else
            {
                var index = _size;
                Insert(index, item);
                return index;
            }
        }

        public T AddWithCollision(T item, out int index)
        {
            if (_comparer != null)
            {
                index = System.Array.BinarySearch(_values, 0, _size, item, _comparer);
                if (index >= 0)
                {
                    // An equal item is already present, so it is returned with its index and
                    // nothing is inserted.
                    return _values[index];
                }
                else
                {
                    index = ~index;
                    Insert(index, item);
                }
            }
            else
            {
                index = _size;
                Insert(_size, item);
            }
            // A default return means the item was inserted at index; without a comparer there is
            // no collision check.
            return default;
        }

        public void SetComparer(IComparer<T> comparer)
        {
            _comparer = comparer;
            // Array.Sort is unstable, so equal items may swap places; a null comparer sorts by the
            // default ordering, but later adds then append.
            System.Array.Sort(_values, 0, _size, _comparer);
        }

        public void Clear()
        {
            _size = 0;
        }

        public bool Contains(T item)
        {
            // Binary search relies on the comparer; with no comparer the insertion-ordered items
            // are searched one by one.
            return IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new System.InvalidOperationException();
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < _size; i++)
            {
                yield return _values[i];
            }
        }

        /// <summary>
        /// With a comparer, returns a negative complement of the insert point when the item is
        /// absent, not -1; with no comparer, returns -1 when absent.
        /// </summary>
        public int IndexOf(T item)
        {
            if (_comparer == null)
            {
                // Linear scan by default equality, giving -1 on a miss.
                return System.Array.IndexOf(_values, item, 0, _size);
            }
            return System.Array.BinarySearch(_values, 0, _size, item, _comparer);
        }

        public void Insert(int index, T item)
        {
            if (_size == _values.Length)
            {
                EnsureCapacity(_size + 1);
            }
            if (index < _size)
            {
                // Shifts the tail right by one to free the slot; with a comparer, the caller must
                // pass the sorted position or later binary searches become unreliable.
                System.Array.Copy(_values, index, _values, index + 1, _size - index);
            }
            _values[index] = item;
            _size++;
        }

        public int RemoveWithIndex(T item)
        {
            var index = IndexOf(item);
            if(index >= 0)
            {
                RemoveAt(index);
            }
            // Negative when absent: -1 without a comparer, or an insert-point complement with one.
            return index;
        }

        public bool Remove(T item)
        {
            var index = IndexOf(item);
            if (index >= 0)
            {
                RemoveAt(index);
                return true;
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            // Decrementing first makes _size the index of the last live item before the tail
            // shifts left.
            _size--;
            if (index < _size)
            {
                System.Array.Copy(_values, index + 1, _values, index, _size - index);
            }
            // Clears the vacated slot so it no longer holds a reference.
            _values[_size] = default;
        }

        #endregion IList<T> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            for (var i = 0; i < _size; i++)
            {
                yield return _values[i];
            }
        }

        #endregion IEnumerable Members

        private void EnsureCapacity(int newCount)
        {
            if (newCount > _values.Length)
            {
                // Grows to one and a half times the needed count: a full 16-slot array asked for
                // 17 gets 17 + 8 = 25.
                newCount += (newCount >> 1);
                var newValues = new T[newCount];
                if (_size > 0)
                {
                    System.Array.Copy(_values, 0, newValues, 0, _size);
                }
                _values = newValues;
            }
        }
    }
}
