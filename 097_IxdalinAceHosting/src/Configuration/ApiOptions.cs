namespace Ixdalin.Ace.Hosting.Configuration
{
    /// <summary>
    /// Section ApiOptions: how the API is named at the identity server.
    /// </summary>
    public class ApiOptions
    {
        /// <summary>
        /// The API (scope) name, also its client id.
        /// </summary>
        public string ApiName { get; set; }

        /// <summary>
        /// The display name; it names the API's registry key below PathConstants.ApiKeysPath.
        /// </summary>
        public string ApiDisplayName { get; set; }

        /// <summary>
        /// The host name the API is reached under.
        /// </summary>
        public string ApiHostName { get; set; }
    }
}
