namespace Ixdalin.MessageBroker.Contracts.Payloads.OssSo
{
	/// <summary>
	/// Describes information about the doors and door groups for the installation in the OSS-SO system.
	/// </summary>
	public class DoorsAndDoorGroupsForAuthorizationsInfo
	{
		/// <summary>
		/// Count of doors and door groups in the installation.
		/// </summary>
		public int NumberOfDoorsAndDoorGroups { get; set; }

		/// <summary>
		/// Upper bound on how many doors and door groups one card may hold.
		/// </summary>
		public int MaxNumberOfDoorsAndDoorGroupsPerCard { get; set; }
	}
}
