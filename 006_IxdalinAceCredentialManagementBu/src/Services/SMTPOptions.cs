namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Keys of the SMTP client options in the "general" configuration group (see
    /// ConfigurationHelper.SmtpClientOptions).
    /// </summary>
    public enum SMTPOptions
    {
        SmtpServer,
        SmtpPort,
        SmtpSecureConnectionType,
        SmtpUsername,
        SmtpSender,
        SmtpPassword
    }
}
