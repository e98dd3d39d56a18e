/*
 * Carries the SMTP connection settings. The port is kept as text and parsed at send time, and
 * IsPasswordExplicit decides whether the stored password replaces Password.
 */
using MailKit.Security;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Smtp
{
    public class SmtpClientOption
    {
        public string? Server { get; set; }

        public string? Port { get; set; }

        public string? UserName { get; set; }

        public string? Password { get; set; }

        public string? Sender { get; set; }

        public SecureSocketOptions SecureSocketOption { get; set; }

        public bool IsPasswordExplicit { get; set; }
    }
}
