using System.Threading;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Helper for waiting until a condition is met, or the CheckStatus method has been called a
    /// number of times.
    /// 
    /// For use with the waitHandle.WaitOne method. This is necessary to avoid the possibility of
    /// a forever blocking wait.
    /// </summary>
    public abstract class StatusChecker
    {
        public int InvokeCount
        {
            get; private set;
        }

        public int MaxCount
        {
            get; private set;
        }

        protected abstract bool Condition
        {
            get;
        }

        /// <summary>
        /// count is the number of CheckStatus calls after which the event is signaled even if
        /// Condition never holds.
        /// </summary>
        protected StatusChecker(int count)
        {
            InvokeCount = 0;
            MaxCount = count;
        }

        /// <summary>
        /// Reset the invoke count back to 0.
        /// </summary>
        public void Reset()
        {
            InvokeCount = 0;
        }

        /// <summary>
        /// Callback for the timer. If either the condition is met, or max count has been
        /// exceeded, then it will signal the given AutoResetEvent in the stateInfo.
        /// </summary>
        /// <param name="stateInfo"></param>
        public virtual void CheckStatus(object stateInfo)
        {
            // stateInfo must be an AutoResetEvent, otherwise the cast throws.
            AutoResetEvent autoEvent = (AutoResetEvent)stateInfo;
            ++InvokeCount;

            // This uses equality, not >=. Once MaxCount is passed, later calls signal only when
            // Condition holds, so call Reset before reuse. A count of 0 or less is never reached.
            if (Condition || InvokeCount == MaxCount)
            {
                autoEvent.Set();
            }
        }
    }
}
