namespace Ixdalin.MessageBroker.Contracts.Payloads
{
	/// <summary>
	/// Key value message context.
	/// </summary>
	public class KeyValueContext
    {
		/// <summary>
		/// All values are optional and may stay null when no user or workstation context is known.
		/// </summary>
		public KeyValueContext(
			string userName = null,
			string workstationName = null,
			string application = null)
		{
			this.UserName = userName;
			this.WorkstationName = workstationName;
			this.Application = application;
		}

		/// <summary>
		/// The name of the user.
		/// </summary>
		public string UserName { get; }

		/// <summary>
		/// The name of the workstation.
		/// </summary>
		public string WorkstationName { get; }

		/// <summary>
		/// The application that executed the change.
		/// </summary>
		public string Application { get; }
	}
}
