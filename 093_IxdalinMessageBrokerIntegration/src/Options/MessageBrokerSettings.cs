namespace Ixdalin.MessageBroker.Integration.Options
{
    /// <summary>
    /// The message broker settings (section "MessageBrokerSettings").
    /// </summary>
    public class MessageBrokerSettings
    {
        /// <summary>
        /// The broker address, an absolute URI such as rabbitmq://host/virtualhost.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Whether to log in with the client certificate over TLS instead of user name and password.
        /// </summary>
        public bool UseSsl { get; set; }

        /// <summary>
        /// The user name, used when not logging in with a certificate.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The password, used when not logging in with a certificate.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The client certificate, used with <see cref="UseSsl"/>.
        /// </summary>
        public CertificateConfiguration Certificate { get; set; }

        /// <summary>
        /// Settings are usable once the broker address is known; the login is checked when the bus host is configured.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(Address);
        }
    }
}
