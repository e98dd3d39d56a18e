namespace Ixdalin.Ace.CredentialManagement.Common.Enums
{
	/// <summary>
	/// Code for error messages
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// No error
		/// </summary>
		NoError = 0,
		
		/// <summary>
		/// Email template is incorrect
		/// </summary>
		EmailTemplateIncorrect = 1,
		/// <summary>
		/// Codes are grouped in numeric ranges with gaps, so new codes go into the free slots of
		/// their group.
		/// </summary>
		TemplatePlaceholderIncorrect = 2,

		/// <summary>
		/// Smtp errors
		/// </summary>
		SmtpIncorrect = 10,
		/// <summary>
		/// SMTP failures take 10 to 20; existing numbers stay fixed because results expose the
		/// number itself.
		/// </summary>
		NoSuchHostKnown = 11,
		AuthenticationInvalidCredentials = 12,
		EstablishSSLorTLSConnection = 13,
		SmtpProtocolIncorrect = 14,
		NotSupportAthentification = 15,
		InvalidAddress = 16,
		SocketTimeOut = 17,
		SocketGeneralException = 18,
		ConnectionRefused = 19,
		NotHavePermissionAsSender = 20,
		
		/// <summary>
		/// Invite link is incorrect
		/// </summary>
		InviteLinkIncorrect = 30,

		/// <summary>
		/// Not found token with status pending
		/// </summary>
		ErrorInviteToken = 31,

		/// <summary>
		/// Mobile Access is unavailable
		/// </summary>
		MobileAccessBackendUnavailable = 32,

		/// <summary>
		/// Mobile Access backend is not configured
		/// </summary>
		MobileBackendNotConfigured = 33,

		/// <summary>
		/// Not enough enough license
		/// </summary>
		ErrorLicenseMobile = 34,

		/// <summary>
		/// Not enough enough license
		/// </summary>
		ErrorLicenseMaxLicense = 35,
		
		/// <summary>
		/// Ace Api error
		/// </summary>
		AceApiError = 40,

		/// <summary>
		/// General error
		/// </summary>
		GeneralException = 50,

		/// <summary>
		/// Arguments is null
		/// </summary>
		ArgumentIsNull = 51,

		/// <summary>
		/// Item with specified id not found
		/// </summary>
		ItemNotFound = 52,

		/// <summary>
		/// Error sending email
		/// </summary>
		SendEmailError = 53,

		/// <summary>
		/// A error occured
		/// </summary>
		AnError = 54,

		/// <summary>
		/// Error License
		/// </summary>
		ErrorLicense = 55,

		/// <summary>
		/// Log Access Error
		/// </summary>
		ErrorLogAccess = 56,

		/// <summary>
		/// Error is general
		/// </summary>
		ErrorGeneral = 57,
		/// <summary>
		/// Authorization failures share the general range 50 to 60.
		/// </summary>
		Unauthorized = 58,
		AccessDenied = 59,

		/// <summary>
		/// If server data concurrent with client
		/// </summary>
		ConcurrentDataChange = 60,

		/// <summary>
		/// Person and card outcomes take 70 to 76.
		/// </summary>
		PersonHasBeenDeleted = 70,
		PersonNotFound = 71,
		CardNotFound = 72,
		CardAlreadyWasDeassigned = 73,
		AMSPersonNotFound = 74,
		AMS_NOT_AssignmentCards = 75,
		PersonCanNotAddToBlacklist = 76,

		/// <summary>
		/// File and bulk-delete outcomes take 100 to 105; BulkDeleteSuccessful and
		/// BulkDeleteWarning mark outcomes that are not failures.
		/// </summary>
		FileNotUploaded = 100,
		BulkDeleteNotFound = 101,
		BulkDeleteSuccessful = 102,
		BulkDeleteWarning = 103,
		BulkDeleteUnable = 104,
		FileCanNotBeEmpty = 105,
		
	}
}
