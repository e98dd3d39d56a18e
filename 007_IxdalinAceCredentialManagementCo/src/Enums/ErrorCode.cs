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

		/// <summary>
		/// Names the services and controllers use for codes defined above; each has the number of
		/// the code it names.
		/// </summary>
		Success = NoError,
		HostNotFound = NoSuchHostKnown,
		NotAuthenticateUsernamePassword = AuthenticationInvalidCredentials,
		NotSecureConnectError = EstablishSSLorTLSConnection,
		ServerNotSupportAuthentication = NotSupportAthentification,
		InvalidRecipientEmail = InvalidAddress,
		ConnectionTimedOut = SocketTimeOut,
		GeneralSocketException = SocketGeneralException,
		RegistrationServerIsNotAvailable = MobileAccessBackendUnavailable,
		MobileAccessNotConfigured = MobileBackendNotConfigured,
		MobileAccessLicenceNotActive = ErrorLicenseMobile,
		MobileAccessLimitExceeded = ErrorLicenseMaxLicense,
		GeneralError = ErrorGeneral,
		PersonWasChangedByOtherUser = ConcurrentDataChange,
		PersonDeletedInAMS = PersonHasBeenDeleted,
		PersonNotFoundError = PersonNotFound,
		PersonNotFoundInAMS = AMSPersonNotFound,
		NotFoundPersonsForBulkDelete = BulkDeleteNotFound,
		WasDeletedUsers = BulkDeleteSuccessful,
		WasDeletedSpecificUsers = BulkDeleteWarning,
		BulkDeletingUsers = BulkDeleteUnable,

		/// <summary>
		/// SMTP outcomes without a code above take 21 to 29.
		/// </summary>
		SmtpServerDrop = 21,
		MessageNotAccepted = 22,
		UnknowSmtpExchangeEx = 23,
		GeneralSentEmailException = 24,

		/// <summary>
		/// Mobile access outcomes take 36 to 39.
		/// </summary>
		MobileAccessGeneral = 36,
		SendMobileAccessFailed = 37,
		Identify = 38,
		AssignMobileEmptyEmailsParam = 39,

		/// <summary>
		/// Request and server failures take 61 to 69.
		/// </summary>
		General = 61,
		BadRequest = 62,
		InternalServerError = 63,
		ServerSideException = 64,
		UnhandledException = 65,
		UnexpectedError = 66,
		DBError = 67,
		DataBaseOperationFailed = 68,
		ModelIsNull = 69,

		/// <summary>
		/// Person and card outcomes of the access engine take 77 to 99.
		/// </summary>
		PersonIsNotFoundInACE = 77,
		PersonNotFoundInAceDb = 78,
		AceDataChangedOnExternalSite = 79,
		CouldNotModifyLockout = 80,
		CardDataMissing = 81,
		EmptyPersonModel = 82,
		EmptyDataNotSent = 83,
		ErrorWhenAssignmentCardsFromAceDb = 84,
		ErrorWhenDeassignmentCardsFromAceDb = 85,
		NoCardsForAssignmentWereFoundInAceDb = 86,
		NoCardsForDeassignmentWereFoundInAceDb = 87,
		SomeCardsForAssignmentWereNotFound = 88,

		/// <summary>
		/// File outcomes without a code above take 106 to 109.
		/// </summary>
		FileNotFoundError = 106,
		WrongFile = 107,

		/// <summary>
		/// A result whose outcome is not classified.
		/// </summary>
		Undefined = 110,

		
	}
}
