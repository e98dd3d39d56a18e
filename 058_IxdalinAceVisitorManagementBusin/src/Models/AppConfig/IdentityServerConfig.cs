/*
 * Settings for an OpenID Connect client, with property names as they stand. AceApi reads
 * authority, client_id and scope for discovery and the password token request; the other members
 * hold redirect, session-check and silent-renew settings.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig
{
    public class IdentityServerConfig
    {
        public string authority { get; set; }
        public string client_id { get; set; }
        public string redirect_uri { get; set; }
        public string response_type { get; set; }
        public string scope { get; set; }
        public string post_logout_redirect_uri { get; set; }
        public bool automaticSilentRenew { get; set; }
        public bool monitorSession { get; set; }
        public string silent_redirect_uri { get; set; }
        public int checkSessionInterval { get; set; }
        public int silentRequestTimeout { get; set; }
    }
}
