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
		Success = 1
	}
}
