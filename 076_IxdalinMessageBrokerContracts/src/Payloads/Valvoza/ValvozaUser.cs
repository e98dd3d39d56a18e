namespace Ixdalin.MessageBroker.Contracts.Payloads.Valvoza
{
    /// <summary>
    /// Marks whether the person with this id is a Valvoza user.
    /// </summary>
    public sealed class ValvozaUser
	{
		public string PersonId { get; set; }

		public bool IsValvozaUser { get; set; }
	}
}
