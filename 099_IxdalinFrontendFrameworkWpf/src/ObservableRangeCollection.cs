/*
 * Lets an observable collection take whole batches of additions, removals or a full replacement
 * through its inner item list, so no per-item events are raised, then signals the batch once.
 * Reset clears the list and hands the new items to AddRange; AddRange and RemoveRange both call
 * AddRemoveRange.
 */
namespace Ixdalin.Frontend.Framework.Wpf
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// See <see href="https://codereview.stackexchange.com/questions/65146/observablecollection-with-addrange-method" />.
    /// </summary>
    /// <typeparam name="T">Type of the collection.</typeparam>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void Reset(IEnumerable<T> collection)
        {
            // Clearing the inner list raises no event, so the clear and the refill share the one
            // notification from AddRange.
            Items.Clear();
            AddRange(collection);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            AddRemoveRange(collection, null);
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            AddRemoveRange(null, collection);
        }

        public void AddRemoveRange(IEnumerable<T> addCollection, IEnumerable<T> removeCollection)
        {
            if (addCollection != null)
            {
                foreach (var i in addCollection)
                {
                    Items.Add(i);
                }
            }

            if (removeCollection != null)
            {
                // Removals run after additions, and each entry removes only the first equal item,
                // if any; for example [a,b] with add [c] and remove [a] becomes [b,c].
                foreach (var i in removeCollection)
                {
                    Items.Remove(i);
                }
            }

            // Notifications follow whenever either argument is non-null, even if both sequences
            // were empty and nothing changed.
            if (addCollection != null || removeCollection != null)
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                // A Reset action makes listeners re-read the whole list, because the batch is not
                // described item by item.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
