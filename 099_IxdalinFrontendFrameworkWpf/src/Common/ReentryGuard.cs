using System;
using System.Collections.Generic;

namespace Ixdalin.Diagnostics
{
    /// <summary>
    /// Marks a section for one target and key on the current thread. A guard created inside a
    /// section of the same target and key is active, which tells the code not to enter again.
    /// </summary>
    public sealed class ReentryGuard : IDisposable
    {
        [ThreadStatic]
        private static List<KeyValuePair<object, string>> entered;

        private readonly object target;
        private readonly string key;

        public ReentryGuard(object target, string key)
        {
            this.target = target;
            this.key = key;
            entered = entered ?? new List<KeyValuePair<object, string>>();
            IsActive = entered.Exists(e => ReferenceEquals(e.Key, target) && e.Value == key);
            if (!IsActive)
            {
                entered.Add(new KeyValuePair<object, string>(target, key));
            }
        }

        /// <summary>
        /// True when an outer guard for the same target and key is still open.
        /// </summary>
        public bool IsActive { get; }

        public void Dispose()
        {
            if (!IsActive)
            {
                entered.RemoveAll(e => ReferenceEquals(e.Key, target) && e.Value == key);
            }
        }
    }
}
