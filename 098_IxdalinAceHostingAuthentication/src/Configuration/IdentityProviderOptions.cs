namespace Ixdalin.Ace.Hosting.Authentication.Configuration
{
    /// <summary>
    /// The identity provider settings (section CustomSwaggerOptions.IdentityProviderAppsettingsSectionName,
    /// "IdentityServer" by default) that a browser client needs to sign in.
    /// </summary>
    public sealed class IdentityProviderOptions
    {
        /// <summary>
        /// The identity server's URL; set from IAuthorityUrlProvider.
        /// </summary>
        public string Authority { get; set; }

        public string ClientId { get; set; }

        public string ResponseType { get; set; }

        public string Scope { get; set; }

        public bool AutomaticSilentRenew { get; set; }

        public bool MonitorSession { get; set; }

        public int CheckSessionInterval { get; set; }

        public int SilentRequestTimeout { get; set; }
    }
}
