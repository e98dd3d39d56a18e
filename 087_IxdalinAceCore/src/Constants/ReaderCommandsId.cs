namespace Ixdalin.Ace.Core.Constants
{
	/// <summary>
	/// Command types implemented at readers.
	/// </summary>
	public static class ReaderCommandsId
	{
		/// <summary>
		/// Grant access at a reader ("Funktionsaufruf").
		/// </summary>
		public const string GrantAccessNormal = "ReaderGrantAccessNormal";

		/// <summary>
		/// Grant extended access at a reader ("A/B-Taster").
		/// </summary>
		public const string GrantAccessExtended = "ReaderGrantAccessExtended";

		/// <summary>
		/// Reply to an access request with a positive answer.
		/// </summary>
		public const string ReplyAccessGranted = "ReaderReplyAccessGranted";

		/// <summary>
		/// Reply to an access request with a negative answer.
		/// </summary>
		public const string ReplyAccessDenied = "ReaderReplyAccessDenied";

		/// <summary>
		/// Enable access sequence monitoring.
		/// </summary>
		public const string EnableAccessSequenceMonitoring = "EnableAccessSequenceMonitoring";

		/// <summary>
		/// Disable access sequence monitoring.
		/// </summary>
		public const string DisableAccessSequenceMonitoring = "DisableAccessSequenceMonitoring";

		/// <summary>
		/// Set the reader to manual mode.
		/// </summary>
		public const string EnableManualMode = "EnableManualMode";

		/// <summary>
		/// Reset the reader from manual mode to normal mode.
		/// </summary>
		public const string DisableManualMode = "DisableManualMode";

		/// <summary>
		/// Block a reader.
		/// </summary>
		public const string Block = "ReaderBlock";

		/// <summary>
		/// Revert the reader to it's configured mode.
		/// </summary>
		public const string Unblock = "ReaderUnblock";

		/// <summary>
		/// Restore the configured mode (unlock, supervised, normal).
		/// </summary>
		public const string RestoreConfiguration = "ReaderRestoreConfiguration";

		/// <summary>
		/// Send a key to an OSDP reader.
		/// </summary>
		public const string OSDPSendKey = "OSDPSendKey";
	}
}
