using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// A description of the credential holder class.
	/// </summary>
	public class PersonClass
	{
		/// <summary>
		/// Every member is optional and may be null.
		/// </summary>
		public string Id { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
	}
}
