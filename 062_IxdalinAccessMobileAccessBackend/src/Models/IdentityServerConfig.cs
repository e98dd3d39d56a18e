namespace Ixdalin.Access.MobileAccessBackend.Configuration.Models
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    /// <summary>
    /// Configuration for Identity Server.
    /// </summary>
    public class IdentityServerConfig
    {
        private const string KeyFilename = "identity-server-key.json";

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentityServerConfig"/> class.
        /// </summary>
        public IdentityServerConfig()
        {
            // By default the key file sits next to the application binaries, not in the working
            // directory. Binding configuration can overwrite this path.
            this.SigningKeyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KeyFilename);
        }

        /// <summary>
        /// Gets or sets authority url.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string Authority { get; set; }

        /// <summary>
        /// Gets or sets client Id.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets client name.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string ClientName { get; set; }

        /// <summary>
        /// Gets or sets scopes.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string Scope { get; set; }

        /// <summary>
        /// Gets or sets name claim type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string NameClaimType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether offline is enabled.
        /// </summary>
        public bool IsOffline { get; set; }

        /// <summary>
        /// Gets or sets signing key file.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CS8618:Non-nullable variable must contain a non-null value when exiting constructor. Consider declaring it as nullable.", Justification = "Not all parameters passed in the constructor")]
        public string SigningKeyFile { get; set; }
    }
}
