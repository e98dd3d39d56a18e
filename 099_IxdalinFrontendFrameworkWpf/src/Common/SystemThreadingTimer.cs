using System;
using System.Threading;

namespace Ixdalin.Vms.Shared.Infrastructure.Timers
{
    /// <summary>
    /// A <see cref="Timer"/> that is created stopped and started later through <see cref="Change"/>.
    /// </summary>
    public sealed class SystemThreadingTimer : IDisposable
    {
        private readonly Timer timer;

        public SystemThreadingTimer(TimerCallback callback)
        {
            timer = new Timer(callback, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Times in milliseconds; -1 (<see cref="Timeout.Infinite"/>) as period fires once.
        /// </summary>
        public bool Change(int dueTime, int period)
        {
            return timer.Change(dueTime, period);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
