using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// Desribes information about a site in the OSS-SO system.
	/// </summary>
	public class SiteInfo
	{
		/// <summary>
		/// Identified by a Guid.
		/// </summary>
		public Guid Id { get; set; }

		// Possible values 0 - 255
		public int CardValidityHours { get; set; }

		/// <summary>
		/// False until the site has been configured.
		/// </summary>
		public bool IsConfigured { get; set; }
	}
}
