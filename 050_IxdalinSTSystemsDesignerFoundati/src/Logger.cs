/*
 * Forwards log messages to NLog and times each forwarding call, keeping running totals that
 * WritePerformanceInfo reports later. Construction writes an environment header through a separate
 * "Header" logger and resets the counters. Error, Warn, Info and Trace write to the class logger,
 * while UserAction writes at Info level to a logger named "UserActions". Every public logging
 * method returns the same instance, so calls can be chained.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using NLog;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class Logger : ILogger
    {
        /// <summary>
        /// Class logger that all level methods reach through GetLogger.
        /// </summary>
        private readonly NLog.ILogger _logger;
        /// <summary>
        /// A separately named logger, so NLog rules can send user actions to their own target.
        /// </summary>
        private readonly NLog.ILogger _loggerUserActions;

        /// <summary>
        /// Performance variables used to calculate the performance log after the application is closed.
        /// </summary>
        private double _totalAdditionalTime;
        /// <summary>
        /// Count of timed logging calls, used as the divisor for the average in
        /// WritePerformanceInfo.
        /// </summary>
        private long _actionsNumber;
        /// <summary>
        /// Message of the slowest call so far; it stays null until some call takes more than 0 ms.
        /// </summary>
        private string _actionSpentMoreTimeDescription;
        private double _actionSpentMoreTimeDuration;

        public Logger(IEnvironmentDescriptionProvider environmentDescriptionProvider)
        {
            _logger = LogManager.GetCurrentClassLogger();
            _loggerUserActions = LogManager.GetLogger("UserActions");
            // Header lines go straight to the header logger, so they are not counted in the
            // performance totals.
            LogStartup(environmentDescriptionProvider);
        }

        public ILogger Error(string message)
        {
            // The start time is taken before the NLog call, so the measured span covers the write
            // itself.
            var dateTime = DateTime.Now;
            this.GetLogger().Error(message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Error(Lazy<string> message)
        {
            ArgumentChecker.ThrowIfNullFast(message);
            var dateTime = DateTime.Now;
            // Value is read before logging, so the lazy message is built even when NLog has the
            // Error level disabled. Lazy caches the result, so the second read below does not
            // build it again.
            this.GetLogger().Error(message.Value);
            this.CalculatePerformanceInfo(dateTime, message.Value);

            return this;
        }

        /// <summary>
        /// An empty default message still counts the call, so the slowest-call description may be
        /// blank.
        /// </summary>
        public ILogger Error(Exception exception, [Localizable(false)]string message = "")
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Error(exception, message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Warn([Localizable(false)]string message)
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Warn(message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Warn(Exception exception, [Localizable(false)]string message = "")
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Warn(exception, message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Info([Localizable(false)]Lazy<string> message)
        {
            ArgumentChecker.ThrowIfNullFast(message);
            var dateTime = DateTime.Now;
            this.GetLogger().Info(message.Value);
            this.CalculatePerformanceInfo(dateTime, message.Value);
            return this;
        }

        public ILogger Info([Localizable(false)]string message)
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Info(message);
            this.CalculatePerformanceInfo(dateTime, message);
            return this;
        }

        public ILogger Info(Exception exception, [Localizable(false)]string message = "")
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Info(exception, message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Trace([Localizable(false)]string message)
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Trace(message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger Trace(Exception exception, [Localizable(false)]string message = "")
        {
            var dateTime = DateTime.Now;
            this.GetLogger().Trace(exception, message);
            this.CalculatePerformanceInfo(dateTime, message);

            return this;
        }

        public ILogger UserAction([Localizable(false)]string message)
        {
            var dateTime = DateTime.Now;
            // This is logged at Info level on the user-actions logger, but it is timed into the
            // same totals as ordinary log calls.
            _loggerUserActions.Info(message);
            this.CalculatePerformanceInfo(dateTime, message);
            return this;
        }

        public ILogger UserAction([Localizable(false)]Lazy<string> message)
        {
            ArgumentChecker.ThrowIfNullFast(message);
            var dateTime = DateTime.Now;
            _loggerUserActions.Info(message.Value);
            this.CalculatePerformanceInfo(dateTime, message.Value);
            return this;
        }

        public void WritePerformanceInfo()
        {
            var perfInfo = new StringBuilder();
            // Example: calls of 2, 5 and 3 ms give 0.01 seconds in total, 3 actions, an average of
            // 3.33 ms, and a slowest action of 5 ms with that call's message.
            perfInfo.AppendFormat("\nLogs actions spent in total {0} Seconds. ", Math.Round(TimeSpan.FromMilliseconds(_totalAdditionalTime).TotalSeconds, 2));
            perfInfo.AppendFormat("\nNumber of logs actions: {0}. ", _actionsNumber);
            // With no counted calls the divisor falls back to 1, so the average prints 0 instead
            // of dividing by zero.
            perfInfo.AppendFormat("\nLogs actions average : {0} Milliseconds. ", Math.Round(_totalAdditionalTime / ((this._actionsNumber > 0) ? this._actionsNumber : 1), 2));
            perfInfo.AppendFormat("\nAction with the biggest duration was '{0}' and spent {1} Milliseconds. ", this._actionSpentMoreTimeDescription, Math.Round(_actionSpentMoreTimeDuration, 2));
            // The report goes through Info, so it is counted too, but only after its totals have
            // been formatted.
            Info(perfInfo.ToString());
        }

        private void LogStartup(IEnvironmentDescriptionProvider environmentDescriptionProvider)
        {
            var headerLogger = LogManager.GetLogger("Header");
            headerLogger.Info(new string('-', 50));

            // Writes one header line per provider entry, with the key and value separated by a
            // space.
            environmentDescriptionProvider.RetrieveValues().Select(s => s.Key + ' ' + s.Value).ForEach(s => headerLogger.Info(s));

            headerLogger.Info(new string('-', 50));

            this.InitializePerformanceVariables();
        }

        private NLog.ILogger GetLogger()
        {
            return _logger;
        }

        private void InitializePerformanceVariables()
        {
            // Clears the totals and the slowest duration, but leaves the slowest description
            // unchanged.
            this._totalAdditionalTime = 0;
            this._actionsNumber = 0;
            this._actionSpentMoreTimeDuration = 0;
        }

        private void CalculatePerformanceInfo(DateTime initialTime, string action)
        {
            // The span comes from DateTime.Now, so the figures are only as fine as the system
            // clock and include any time the NLog call spent blocking.
            var endTime = DateTime.Now.Subtract(initialTime);
            var milliseconds = endTime.TotalMilliseconds;
            this._totalAdditionalTime += milliseconds;
            this._actionsNumber++;
            // The strict comparison keeps the first of several equally slow calls.
            if (milliseconds > _actionSpentMoreTimeDuration)
            {
                this._actionSpentMoreTimeDuration = milliseconds;
                this._actionSpentMoreTimeDescription = action;
            }
        }
    }
}
