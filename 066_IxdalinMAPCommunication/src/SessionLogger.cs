/*
 * Logs session traffic to log4net at Info level, setting a MessageType global property to SEND or
 * RECEIVE before each message is written.
 */
using System.Reflection;
using log4net;

namespace Ixdalin.MAP.Communication
{
	public static class SessionLogger
	{
		private static readonly ILog m_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static void Log(string type, string message)
		{
			// GlobalContext is process-wide, so this tag stays set after the call, even when Info
			// logging is disabled.
			log4net.GlobalContext.Properties["MessageType"] = type;
			if (m_Logger.IsInfoEnabled)
				m_Logger.Info(message);
		}
		public static void LogSend(string message)
		{
			Log("SEND", message);
		}

		public static void LogReceive(string message)
		{
			Log("RECEIVE", message);
		}
	}
}
