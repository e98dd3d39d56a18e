/*
 * Plain settings for an SMTP connection through MailKit, with Port kept as a string. The derived
 * test variant adds one receiver for a test message.
 */
using MailKit.Security;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp
{
    public class SmtpClientOption
    {
        public string Server { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Sender { get; set; }

        public SecureSocketOptions SecureSocketOption { get; set; }

        public bool IsPasswordExplicit { get; set; }
    }

    public class SmtpClientTestOption : SmtpClientOption
    {
        public string TestReceiver { get; set; }
    }
}
