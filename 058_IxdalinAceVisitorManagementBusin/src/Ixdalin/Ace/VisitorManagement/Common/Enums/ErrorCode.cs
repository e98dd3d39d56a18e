/*
 * Numeric result codes grouped by source into ranges, with every value assigned explicitly, so
 * each number stays fixed when members are added or reordered. The ranges leave unused numbers
 * (3–9, 21–29, 42–49, 62–69, 77–99). The mobile access range that starts at 32 runs straight on
 * from the visitor range that ends at 31.
 */
namespace Ixdalin.Ace.VisitorManagement.Common.Enums
{
    public enum ErrorCode
    {
        #region General code
        /// <summary>
        /// Zero is also the value of default(ErrorCode), so an unset field reads as NoError.
        /// </summary>
        NoError = 0,

        #endregion

        #region SmtpClientWrapper code error from 1

        EmailTemplateIncorrect = 1,

        TemplatePlaceholderIncorrect = 2,

        #endregion

        #region SmtpClient code error from 10

        SmtpIncorrect = 10,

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

        #endregion

        #region visitor's controller code error from 30

        InviteLinkIncorrect = 30,

        ErrorInviteToken = 31,

        #endregion

        #region mobile access controller code error from 32

        /// <summary>
        /// Starts right after 31, so a new visitor-controller code can't take the next number
        /// without colliding.
        /// </summary>
        MobileAccessBackendUnavailable = 32,

        MobileBackendNotConfigured = 33,

        ErrorLicenseMobile = 34,

        ErrorLicenseMaxLicense = 35,

        #endregion

        #region ACE code error from 40

        AceApiError = 40,

        AceApiVisitorIdNotFound = 41,

        #endregion

        #region Other code from 50

        GeneralException = 50,

        ArgumentIsNull = 51,

        ItemNotFound = 52,

        SendEmailError = 53,

        AnError = 54,

        ErrorLicense = 55,

        ErrorLogAccess = 56,

        ErrorGeneral = 57,

        ErrorUnauthorized = 58,

        ErrorAccessDenied = 59,

        ErrorHostWithoutPerson = 60,

        ErrorHostWithoutCard = 61,

        #endregion

        #region Visit's controller code error from 70
        VisitorHasBeenDeleted = 70,

        TwoActiveVisit = 71,

        CardNotFound = 72,

        CardAlreadyWasDeassigned = 73,

        AMSVisitorNotFound = 74,

        AMS_NOT_AssignmentCards = 75,

        DuplicateVisit = 76,
        #endregion

        #region Import code error from 100

        /// <summary>
        /// Not every member here names a failure: BulkDeleteSuccessful shares this range with the
        /// bulk-delete error outcomes.
        /// </summary>
        FileNotUploaded = 100,
        BulkDeleteNotFound = 101,
        BulkDeleteSuccessful = 102,
        BulkDeleteWarning = 103,
        BulkDeleteUnable = 104,
        FileCanNotBeEmpty = 105,
        FileTooLarge = 106,
        FileExtensionNotAllowed = 107

        #endregion
    }
}
