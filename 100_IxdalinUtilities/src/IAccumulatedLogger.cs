using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Supply method for trace accumulation for cross-component solutions
    /// </summary>
    public interface IAccumulatedLogger
    {
        /// <summary>
        /// Traces the error.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Error message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        void TraceError(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "");

        /// <summary>
        /// Traces the warning.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Warning message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        void TraceWarning(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "");

        /// <summary>
        /// Traces the information.
        /// </summary>
        /// <param name="traceId">Trace identifier for this type of error.</param>
        /// <param name="message">Information message.</param>
        /// <param name="ex">Exception that occurred (optional).</param>
        /// <param name="callerMember">Called member name (optional).</param>
        [Localizable(false)]
        void TraceInfo(string traceId, string message, Exception ex = null, [CallerMemberName] string callerMember = "");

        /// <summary>
        /// Provides ability to clear the TraceAccumulator.
        /// Useful when writing unit tests.
        /// </summary>
        void ClearTraceAccumulator();

        /// <summary>
        /// Gets a value indicating whether this instance is debug enabled.
        /// </summary>
        bool IsDebugEnabled { get; set; }
    }
}
