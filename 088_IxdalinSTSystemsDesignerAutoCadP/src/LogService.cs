/*
 * Replaces NLog's global configuration with three file targets that all write to one current log
 * file under LocalApplicationData, then wraps three injected loggers for errors, user actions and
 * startup details. Rules route records by logger name: "startup" and "user_actions" each go to
 * their own layout, and every other logger goes to the default layout. The constructor builds the
 * configuration before storing the loggers and then writes a startup banner, so every new instance
 * resets LogManager.Configuration and logs the system info again.
 */
using System;
using System.IO;
using System.Text;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using LoggingConfiguration = NLog.Config.LoggingConfiguration;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting
{
    public class LogService : ILogService
    {
        /// <summary>
        /// These names serve both as target names and as logger-name patterns in the rules, so an
        /// injected logger must be named exactly "startup" or "user_actions" to reach those
        /// layouts.
        /// </summary>
        public static readonly string StartupLog = "startup";
        public static readonly string UserActionsLog = "user_actions";
        public static readonly string Start = "START";
        public static readonly string Finish = "FINISH";

        private static readonly string ApplicationFolder = @"Ixdalin\Safety Systems Designer\Logs";
        private static readonly string LogFile = "autocad-plugin-current.log";
        
        private static readonly string DefaultAction = "ACTION";
        private static readonly string DefaultLog = "default";
        private static readonly string DefaultRule = "*";

        private readonly ILogger _logger;
        private readonly ILogger _loggerActions;
        private readonly ILogger _startUp;
        private readonly ISystemInfo _systemInfo;

        public LogService(ISystemInfo systemInfo,
            ILogger logger,
            ILogger loggerActions,
            ILogger startupLogger)
        {
            _systemInfo = systemInfo;
            // Runs before the loggers are stored and before LogStartup, so the banner already goes
            // through the new configuration.
            BuildConfig();

            _logger = logger;
            _loggerActions = loggerActions;
            _startUp = startupLogger;
            LogStartup();
        }

        private static void BuildConfig()
        {
            var config = new LoggingConfiguration();

            // For example, this resolves to "%LOCALAPPDATA%\Ixdalin\Safety Systems
            // Designer\Logs\autocad-plugin-current.log".
            var applicationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationFolder);
            var logPath = Path.Combine(applicationPath, LogFile);

            var fileTarget = new FileTarget
            {
                Name = DefaultLog,
                Layout = "${date} | ${level:uppercase=true} | [${callsite:skipFrames=1:includeSourcePath=false:includeNamespace=false}] ${message} ${exception:format=toString:maxInnerExceptionLevel=10}",
                FileName = logPath,
                Encoding = Encoding.UTF8
            };

            var actionsTarget = new FileTarget
            {
                Name = UserActionsLog,
                Layout = "${date} |  ${message} | [${callsite:skipFrames=1:includeSourcePath=false:includeNamespace=true}]",
                FileName = logPath,
                Encoding = Encoding.UTF8
            };

            // Only this target archives: when it opens the file at startup, the existing file is
            // renamed to "autocad-plugin-<date>.log", at most 15 archives are kept, and the date
            // format uses underscores because ':' is not allowed in Windows file names.
            var startUpTarget = new FileTarget
            {
                Name = StartupLog,
                Layout = "${date} | ${message}",
                FileName = logPath,
                ArchiveOldFileOnStartup = true,
                ArchiveFileName = applicationPath + @"\autocad-plugin-{#}.log",
                ArchiveNumbering = ArchiveNumberingMode.Date,
                ArchiveDateFormat = "yyyy-MM-dd HH_mm_ss",
                MaxArchiveFiles = 15,
                Encoding = Encoding.UTF8
            };

            // The final flag stops a matching logger from also reaching the "*" rule, so startup
            // and action lines are not written a second time in the default layout; this works
            // only because these rules come before the catch-all.
            config.AddRule(LogLevel.Info, LogLevel.Fatal, startUpTarget, StartupLog, true);
            config.AddRule(LogLevel.Info, LogLevel.Fatal, actionsTarget, UserActionsLog, true);
            // Every rule starts at Info, so Debug and Trace records are dropped for all loggers.
            config.AddRule(LogLevel.Info, LogLevel.Fatal, fileTarget, DefaultRule, false);

            LogManager.Configuration = config;
        }

        /// <summary>
        /// Each method returns the instance so calls can be chained, as in
        /// log.Info("a").LogAction("b").
        /// </summary>
        public ILogService Error(Exception exception, string message)
        {
            _logger.Error(exception, message);
            return this;
        }

        public ILogService Error(string message)
        {
            _logger.Error(message);
            return this;
        }

        public ILogService Info(string message)
        {
            _logger.Info(message);
            return this;
        }

        public ILogService Warning(string message)
        {
            _logger.Warn(message);
            return this;
        }

        public ILogService LogAction(string action)
        {
            _loggerActions.Info(action);
            return this;
        }

        /// <summary>
        /// With no text given, the action log records the literal "ACTION".
        /// </summary>
        public ILogService LogAction()
        {
            _loggerActions.Info(DefaultAction);
            return this;
        }

        void LogStartup()
        {
            var systemInfo = _systemInfo.GetSystemInfo();

            // Lines of 25 dashes bracket the four values, so each startup block stands out in the
            // shared file.
            _startUp.Info(new string('-', 25));
            _startUp.Info($"AutoCadVersion - {systemInfo.AutoCadVersion}");
            _startUp.Info($"DotNetVersion - {systemInfo.DotNetVersion}");
            _startUp.Info($"OperationSystem - {systemInfo.OperationSystem}");
            _startUp.Info($"PluginVersion - {systemInfo.PluginVersion}");
            _startUp.Info(new string('-', 25));
        }
    }
}
