using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// Represents an authorization in the OSS-SO system.
	/// </summary>
	public class AuthorizationInfo
	{
		/// <summary>
		/// Authorizations are identified by a Guid rather than a string id.
		/// </summary>
		public Guid Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }
	}
}
