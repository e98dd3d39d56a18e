namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Describes a time model.
	/// </summary>
	public class TimeModel
	{
		/// <summary>
		/// Every member is optional and may be null.
		/// </summary>
		public string Id { get; set; }

		public string Name { get; set; }

		public string DivisionId { get; set; }
	}
}
