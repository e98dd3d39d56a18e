/*
 * Keeps every logged RPC message in one shared static in-memory buffer and also sends each to
 * log4net at Info level. Clear empties the buffer, and Events hands out its current text as UTF-8.
 */
using System.IO;
using System.Reflection;
using System.Text;
using log4net;

namespace Ixdalin.MAP.Communication
{
	public static class RPCLogger
	{
		private static readonly ILog m_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static StringBuilder m_Events = new StringBuilder();

		public static void Clear()
		{
			m_Events.Length = 0;
		}

		/// <summary>
		/// Each read builds a new stream from a snapshot of the text, so later Log calls don't
		/// change a stream already taken.
		/// </summary>
		public static MemoryStream Events
			=> new MemoryStream(Encoding.UTF8.GetBytes(m_Events.ToString()));

		public static void Log(string message)
		{
			m_Events.AppendLine(message);
			if (m_Logger.IsInfoEnabled)
				m_Logger.Info(message);
		}
	}
}
