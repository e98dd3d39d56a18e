using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.Licenses
{
	/// <summary>
	/// The OPC feature of a license.
	/// </summary>
	[Schema]
	public class LicenseFeature
	{
		/// <summary>
		/// The device provides a license for this limit
		/// </summary>
		[Id(0)]
		public double LicenseLimit { get; set; }

		/// <summary>
		/// Name and version of the license
		/// </summary>
		[Id(1)]
		public string VendorInformation { get; set; }

		/// <summary>
		/// Start of restricted usage of the feature before a license is re-asserted by the network
		/// </summary>
		[Id(2)]
		public string ActivationBirthTime { get; set; }

		/// <summary>
		/// End of restricted usage of the feature before a license is re-asserted by the network
		/// </summary>
		[Id(3)]
		public string ActivationExpiryTime { get; set; }

		/// <summary>
		/// Start of grace term during which usage whith license is still permitted
		/// </summary>
		[Id(4)]
		public long BirthTime { get; set; }

		/// <summary>
		/// End of grace term when the license expires completely
		/// </summary>
		[Id(5)]
		public long DeathTime { get; set; }
	}
}
