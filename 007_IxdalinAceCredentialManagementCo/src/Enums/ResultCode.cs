namespace Ixdalin.Ace.CredentialManagement.Common.Enums
{
	/// <summary>
	/// Result of operation
	/// </summary>
	public enum ResultCode
	{
		/// <summary>
		/// Operation is failure
		/// </summary>
		Failure = 0,

		/// <summary>
		/// Operation is success
		/// </summary>
		Success = 1,

		/// <summary>
		/// Other names the services use for the two outcomes
		/// </summary>
		Failed = Failure,
		Error = Failure,
		OK = Success,
		Ok = Success,
		ACE_OK = Success,

		/// <summary>
		/// Outcome not known yet
		/// </summary>
		Undefined = 2
	}
}
