/*
 * Adds a test receiver address to the SMTP connection settings.
 */
using MailKit.Security;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp
{
    public class SmtpClientTestOption : SmtpClientOption
    {
        public string TestReceiver { get; set; } = null!;
    }
}
