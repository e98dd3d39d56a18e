using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// The License class for a license of the change event.
	/// </summary>
	[Schema]
	public class License
	{
		/// <summary>
		/// The Key of the license.
		/// </summary>
		[Id(0)]
		public string Key { get; set; }

		/// <summary>
		/// The Value of the license.
		/// </summary>
		[Id(1)]
		public string Value { get; set; }
	}
}
