using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Synchronization.Extensions
{
    /// <summary>
    /// Helpers on the configured multi-device user ranges.
    /// </summary>
    public static class MultiUserRangeExtensions
    {
        /// <summary>
        /// All user ids inside the ranges, as ints (a range without final value is its initial value alone).
        /// </summary>
        public static IReadOnlyList<int> GetMultiUserIds(this IEnumerable<MultiUserRange> ranges) =>
            (ranges ?? []).SelectMany(x => x.GetRange()).Select(x => (int)x).ToList();
    }
}

namespace Ixdalin.VALVOZA.Synchronization.Exceptions
{
    using Ixdalin.VALVOZA.Domain.Events.Synchronization;

    /// <summary>
    /// A person could not be synchronized between AMS and VALVOZA; carries the step that failed.
    /// </summary>
    public sealed class SynchronizationPersonException(SynchronizationAction action, string message, Exception innerException)
        : Exception(message, innerException)
    {
        public SynchronizationAction Action { get; } = action;
    }
}
