/*
 * Adds ForEach extension methods that run an action on each element of a sequence in enumeration
 * order; one overload also passes a zero-based position.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{

    public static class EnumerableExtensions
    {
        /// <summary>
        /// For each action
        /// </summary>
        /// <typeparam name="T">Тип данных</typeparam>
        /// <param name="sequence">Перечисление</param>
        /// <param name="action">Действие</param>
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<int, T> action)
        {
            // Arguments are checked before enumeration starts, so a null sequence or action throws
            // ArgumentNullException before any element is visited.
            if (sequence == null)
            {
                throw new ArgumentNullException("sequence");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // The index counts items as they are handed to the action, starting at 0: a three-item
            // sequence gives calls with 0, 1 and 2.
            int i = 0;
            foreach (var item in sequence)
            {
                action(i++, item);
            }
        }

        /// <summary>
        /// For each action
        /// </summary>
        /// <typeparam name="T">Тип данных</typeparam>
        /// <param name="sequence">Перечисление</param>
        /// <param name="action">Действие</param>
        public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            if (sequence == null)
            {
                throw new ArgumentNullException("sequence");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            foreach (var item in sequence)
            {
                action(item);
            }
        }
    }
}
