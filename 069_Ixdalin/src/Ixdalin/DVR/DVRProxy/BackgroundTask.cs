using System;
using System.Threading;

namespace Ixdalin.DVR.DVRProxy
{
    /// <summary>
    /// A callback queued on a BackgroundThread. Two tasks are equal when they run the same
    /// callback, so a queued command is not queued twice; a task with an expiration is dropped
    /// when it is executed later than that span after it was created.
    /// </summary>
    public class BackgroundTask
    {
        private readonly WaitCallback proc;
        private readonly object state;
        private readonly bool highPriority;
        private readonly TimeSpan expiration;
        private readonly DateTime created = DateTime.UtcNow;

        public BackgroundTask(WaitCallback proc, object state, bool highPriority)
            : this(proc, state, highPriority, TimeSpan.Zero)
        {
        }

        public BackgroundTask(WaitCallback proc, object state, bool highPriority, TimeSpan expiration)
        {
            this.proc = proc;
            this.state = state;
            this.highPriority = highPriority;
            this.expiration = expiration;
        }

        public bool HighPriority
        {
            get { return highPriority; }
        }

        public bool IsExpired
        {
            get { return expiration > TimeSpan.Zero && DateTime.UtcNow - created > expiration; }
        }

        public void Execute()
        {
            if (!IsExpired)
            {
                proc(state);
            }
        }

        public override bool Equals(object obj)
        {
            BackgroundTask other = obj as BackgroundTask;
            return !ReferenceEquals(other, null) && Equals(proc, other.proc);
        }

        public override int GetHashCode()
        {
            return proc == null ? 0 : proc.GetHashCode();
        }

        public static bool operator ==(BackgroundTask a, BackgroundTask b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(BackgroundTask a, BackgroundTask b)
        {
            return !(a == b);
        }
    }
}
