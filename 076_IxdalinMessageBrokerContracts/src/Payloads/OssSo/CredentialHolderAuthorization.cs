using System;
using System.Collections.Generic;

namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// Describes the authorizations of a credential holder in the OSS-SO system.
	/// </summary>
	public class CredentialHolderAuthorization
	{
		public Guid Id { get; set; }

		public string CredentialHolderId { get; set; }

		/// <summary>
		/// Not initialized, so this may be null.
		/// </summary>
		public List<Guid> AuthorizationIds { get; set; }

		/// <summary>
		/// A null bound leaves that end of the validity period open.
		/// </summary>
		public DateTimeOffset? ValidFrom { get; set; }

		public DateTimeOffset? ValidUntil { get; set; }

		// Possible values 0 - 255
		public int CardValidityHours { get; set; }
	}
}
