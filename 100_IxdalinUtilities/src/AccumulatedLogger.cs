using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using log4net;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Simplifies tracing of complex message statements especially when accumulating multiple issues against same statement.
    /// </summary>
    public class AccumulatedLogger : IAccumulatedLogger
    {
        private readonly TraceAccumulator traceAccumulator;
        /// <summary>
        /// Default repeat window used by the prefix constructor; the time-based constructor
        /// overwrites it after chaining.
        /// </summary>
        private readonly TimeSpan traceAccumulatingTimeoutMinutes = TimeSpan.FromMinutes(5);
        private readonly string traceIdPrefix;

        private ILog Logger { get; }

        /// <summary>
        /// Constructor of AccumulatedLogger which to be use to log messages within and across a single process space.
        /// Use this constructor if you are want to base recurring accumulation on time.
        /// </summary>
        /// <param name="Logger">Instance of logger used to log the trace messages.</param>       
        /// <param name="traceAccumulator">Instance of TraceAccumulator to be used to log messages within and across a single process space.</param>
        /// <param name="allowedRepeatRate">The time to wait before outputting the same trace message ID repeatedly.</param>
        public AccumulatedLogger(ILog Logger, TraceAccumulator traceAccumulator, TimeSpan allowedRepeatRate)
            : this(Logger, traceAccumulator, string.Empty)
        {
            // Runs after the chained constructor, so the window replaces the five-minute default
            // while the prefix stays empty.
            this.traceAccumulatingTimeoutMinutes = allowedRepeatRate;
        }

        /// <summary>
        /// Constructor of AccumulatedLogger which to be use to log messages within and across a single process space.
        /// Use this constructor if you are want to base recurring accumulation on a trace id prefix.
        /// </summary>
        /// <param name="Logger">Instance of logger used to log the trace messages.</param>       
        /// <param name="traceAccumulator">Instance of TraceAccumulator to be used to log messages within and across a single process space.</param>
        /// <param name="traceIdPrefix">The prefix to apply to  the traceId.</param>
        public AccumulatedLogger(ILog Logger, TraceAccumulator traceAccumulator, string traceIdPrefix)
        {
            this.Logger = Logger;
            this.traceAccumulator = traceAccumulator;
            this.traceIdPrefix = traceIdPrefix;

            // Captured once at construction, so later changes to the logger's level are not
            // reflected unless the property is set again.
            this.IsDebugEnabled = Logger.IsDebugEnabled;
        }

        #region Tracing

        /// <summary>
        /// Traces the error.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        public void TraceError(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "")
        {
            // The accumulator is consulted before logging, so a suppressed error is dropped along
            // with its exception.
            if (this.CheckTraceAccumulator(traceId, out string messageSuffix))
            {
                this.Logger.Error($"[{callerMember}] - {message}{messageSuffix}", ex);
            }
        }

        /// <summary>
        /// Traces the warning.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Warning message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        public void TraceWarning(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "")
        {
            if (this.CheckTraceAccumulator(traceId, out string messageSuffix))
            {
                this.Logger.Warn($"[{callerMember}] - {message}{messageSuffix}", ex);
            }
        }

        /// <summary>
        /// Traces the information.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Information message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        public void TraceInfo(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "")
        {
            if (this.CheckTraceAccumulator(traceId, out string messageSuffix))
            {
                this.Logger.Info($"[{callerMember}] - {message}{messageSuffix}", ex);
            }
        }

        /// <summary>
        /// Returns true when the message should be written now; the suffix is filled only when
        /// earlier calls were held back.
        /// </summary>
        private bool CheckTraceAccumulator(string traceId, out string messageSuffix)
        {
            messageSuffix = string.Empty;

            // The prefix is joined to the id, so two loggers sharing one accumulator keep separate
            // counts only when their prefixes differ. A false result from the accumulator means
            // the message is not being held back.
            if (!this.traceAccumulator.AccumulateTrace($"{this.traceIdPrefix}{traceId}", this.traceAccumulatingTimeoutMinutes, out int accumulatedCount))
            {
                // If true a message should be displayed
                if (accumulatedCount > 0)
                {
                    // For example, with three suppressed repeats since the last write, the suffix
                    // reads " (Issue occurred 3 times since last trace)".
                    messageSuffix = $" (Issue occurred {accumulatedCount} times since last trace)";
                }

                return true;
            }

            // Suppressed calls are not logged; the accumulator is expected to count them toward
            // the next written suffix.
            return false;
        }

        public void ClearTraceAccumulator()
        {
            // Resets suppression for every id in the shared accumulator, including those used by
            // other loggers.
            this.traceAccumulator.Clear();
        }
        #endregion
        public bool IsDebugEnabled { get; set; }
    }
}
