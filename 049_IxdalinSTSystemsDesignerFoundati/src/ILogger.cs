using System;
using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Provides an interface to log messages
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs error in the error collection
        /// </summary>
        /// <param name="message">error message</param>
        /// <returns>returns the logger</returns>
        ILogger Error(string message);

        /// <summary>
        /// Logs error in the error collection
        /// </summary>
        /// <param name="message">error message</param>
        /// <returns>returns the logger</returns>
        ILogger Error(Lazy<string> message);

        /// <summary>
        /// Logs an exception into the Error collection
        /// </summary>
        /// <param name="exception">Exception to be logged</param>
        /// <param name="message">Error message</param>
        /// <returns>returns the logger</returns>
        ILogger Error(Exception exception, [Localizable(false)] string message = "");

        /// <summary>
        /// Logs a warning in the warning collection
        /// </summary>
        /// <param name="message">Warning message</param>
        /// <returns>returns the logger</returns>
        ILogger Warn([Localizable(false)] string message);

        /// <summary>
        /// Logs an exception as warning into the Warning collection
        /// </summary>
        /// <param name="exception">Exception to be logged</param>
        /// <param name="message">Warning message</param>
        /// <returns>returns the logger</returns>
        ILogger Warn(Exception exception, [Localizable(false)] string message);

        /// <summary>
        /// Logs an Information into the information collection
        /// </summary>
        /// <param name="message">Information message</param>
        /// <returns>returns the logger</returns>
        ILogger Info([Localizable(false)] Lazy<string> message);

        /// <summary>
        /// Logs an Information into the information collection
        /// </summary>
        /// <param name="message">Information message</param>
        /// <returns>returns the logger</returns>
        ILogger Info([Localizable(false)] string message);

        /// <summary>
        /// Logs an exception as Information into the information collection
        /// </summary>
        /// <param name="exception">Exception to be logged</param>
        /// <param name="message">Information message</param>
        /// <returns>returns the logger</returns>
        ILogger Info(Exception exception, [Localizable(false)] string message);


        /// <summary>
        /// Logs a trace message in the log file collection
        /// This API will help to log and emit it in the log file
        /// </summary>
        /// <param name="message">Logger message</param>
        /// <returns>ILogger</returns>
        ILogger Trace([Localizable(false)] string message);

        /// <summary>
        /// Logs an exception as an trace
        /// This API will help to log and emit it in the log file
        /// </summary>
        /// <param name="exception">Exception object</param>
        /// <param name="message">Message</param>
        /// <returns>ILogger</returns>
        ILogger Trace(Exception exception, [Localizable(false)] string message);

        /// <summary>
        /// Logs a user action message in the log file collection
        /// This API will help to log and emit it in the log file
        /// </summary>
        /// <param name="message">Logger message</param>
        /// <returns>ILogger</returns>
        ILogger UserAction([Localizable(false)] string message);

        /// <summary>
        /// Logs a user action message in the log file collection
        /// This API will help to log and emit it in the log file
        /// </summary>
        /// <param name="message">Logger message</param>
        /// <returns>ILogger</returns>
        ILogger UserAction([Localizable(false)] Lazy<string> message);

        /// <summary>
        /// Write the performance data to the file.
        /// </summary>
        void WritePerformanceInfo();
    }
}
