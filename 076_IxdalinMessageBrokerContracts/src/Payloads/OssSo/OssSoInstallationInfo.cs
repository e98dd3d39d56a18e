using Bond;

namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// The installation information for the OSS system.
	/// </summary>
	[Schema]
	public sealed class OssSoInstallationInfo
	{
		/// <summary>
		///  The number of doors in the OSS system.
		/// </summary>
		[Id(0)]
		public int NumberOfDoors { get; set; }
	}
}
