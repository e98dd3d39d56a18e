/*
 * Runs an action on each item of a sequence, either with the item alone or with its position as
 * well. Both overloads throw ArgumentNullException before iterating if the sequence or the action
 * is null.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<int, T> action)
        {
            if (sequence == null)
                throw new ArgumentNullException(nameof(sequence));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            // The index starts at 0 and rises by one per item, so for items a and b the action
            // gets (0, a) and then (1, b).
            var counter = 0;
            foreach (var item in sequence)
                action(counter++, item);
        }

        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            if (sequence == null)
                throw new ArgumentNullException(nameof(sequence));
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            foreach (var item in sequence)
                action(item);
        }
    }
}
