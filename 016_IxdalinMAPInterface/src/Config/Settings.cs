using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using log4net;

namespace Ixdalin.MAP.Interface.Config
{
    /// <summary>
    /// Settings of the MAP interface, read once from the settings section of the start-parameters file
    /// (app setting "startParameters"; a bare file name lies beside this assembly), as
    /// &lt;mapopc&gt;&lt;settings&gt;&lt;setting name="use tree view" value="True"/&gt;. A setting missing
    /// from the file keeps its default.
    /// </summary>
    public class Settings
    {
        private static readonly object InstanceLock = new object();
        private static Settings instance;

        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private Settings(string startParametersFile)
        {
            var logger = LogManager.GetLogger(typeof(Settings));
            if (string.IsNullOrEmpty(startParametersFile) || !File.Exists(startParametersFile))
            {
                logger.WarnFormat("Start parameters file {0} not found, using default settings", startParametersFile);
                return;
            }

            var doc = new XmlDocument();
            doc.Load(startParametersFile);
            foreach (XmlNode node in doc.SelectNodes("mapopc/settings/setting"))
            {
                values[node.Attributes["name"].Value] = node.Attributes["value"].Value;
            }
            logger.DebugFormat("Read {0} settings from {1}", values.Count, startParametersFile);
        }

        /// <summary>
        /// The settings of the start-parameters file named in the application configuration.
        /// </summary>
        public static Settings Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (instance == null)
                    {
                        instance = new Settings(GetStartParametersFile());
                    }
                    return instance;
                }
            }
        }

        /// <summary>Requests go through the request queue of the panel connection.</summary>
        public bool UseQueue { get { return GetBool("use queue", true); } }

        /// <summary>Each panel runs the connection test after authentication instead of the first refresh.</summary>
        public bool ExecuteTest { get { return GetBool("execute test", false); } }

        /// <summary>State changes are written to the data access items; else they are fired as AE events.</summary>
        public bool UseDA { get { return GetBool("use da", true); } }

        /// <summary>The panel state is requested by single requests (bypass and block status separately).</summary>
        public bool UseSingleRequestForPanelState { get { return GetBool("use single request for panel state", false); } }

        /// <summary>Number of telegrams between two busy requests.</summary>
        public int SendBusyRequestBetweenTelegrams { get { return GetInt("send busy request between telegrams", 10); } }

        /// <summary>Arm-state and ready-to-set system devices are not created.</summary>
        public bool IgnoreSensibleDevices { get { return GetBool("ignore sensible devices", false); } }

        /// <summary>Areas are nodes holding their devices; else all items of a panel are on one level.</summary>
        public bool UseTreeView { get { return GetBool("use tree view", false); } }

        /// <summary>The panel is asked whether it is busy between telegrams.</summary>
        public bool UseBusyRequest { get { return GetBool("use busy request", false); } }

        /// <summary>Milliseconds after which an unanswered busy request is sent again.</summary>
        public int ResendBusyRequest { get { return GetInt("resend busy request", 5000); } }

        /// <summary>Failed poll cycles after which a panel is no longer reconnected; below 1 without limit.</summary>
        public int MaxNumberOfReconnects { get { return GetInt("max number of reconnects", 0); } }

        /// <summary>Failed poll cycles of a panel that are ignored before its error state is set.</summary>
        public int IgnoreValue { get { return GetInt("ignore value", 2); } }

        /// <summary>Milliseconds of a queued action after which the busy state is hidden again.</summary>
        public int HideBusy { get { return GetInt("hide busy", 1000); } }

        /// <summary>Milliseconds without heartbeat acknowledgement after which the connection counts as lost.</summary>
        public int HeartbeatTimeout { get { return GetInt("heartbeat timeout", 30000); } }

        /// <summary>Heartbeat period set on the panel (seconds).</summary>
        public uint HeartbeatPeriod { get { return (uint)GetInt("heartbeat period", 60); } }

        /// <summary>Milliseconds between two heartbeats.</summary>
        public int HeartbeatInterval { get { return GetInt("heartbeat interval", 20000); } }

        /// <summary>Milliseconds of a queued action after which the busy state is shown.</summary>
        public int DisplayBusy { get { return GetInt("display busy", 5000); } }

        /// <summary>Milliseconds between two polls of the panel connections.</summary>
        public int ConnectionPollingTime { get { return GetInt("connection polling time", 10000); } }

        private static string GetStartParametersFile()
        {
            var startParameters = ConfigurationManager.AppSettings["startParameters"];
            if (string.IsNullOrEmpty(startParameters))
            {
                return null;
            }
            return string.IsNullOrEmpty(Path.GetDirectoryName(startParameters))
                ? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), startParameters)
                : startParameters;
        }

        private bool GetBool(string name, bool defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? Convert.ToBoolean(value) : defaultValue;
        }

        private int GetInt(string name, int defaultValue)
        {
            string value;
            return values.TryGetValue(name, out value) ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
        }
    }
}
