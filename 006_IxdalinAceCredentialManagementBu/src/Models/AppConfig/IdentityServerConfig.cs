/*
 * Binds identity server settings under their snake_case and camelCase names as they stand. AceApi
 * reads authority, client_id and scope from it to request tokens.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig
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
