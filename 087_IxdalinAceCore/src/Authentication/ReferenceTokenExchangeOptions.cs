using System.Net.Http;

namespace Ixdalin.Ace.Core.Authentication
{
    /// <summary>
    /// Where and as which client a reference token is exchanged.
    /// </summary>
    public class ReferenceTokenExchangeOptions
    {
        /// <summary>
        /// The identity server (its discovery document is read from here).
        /// </summary>
        public string AuthorityUrl { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string GrantType { get; set; }

        public string Scope { get; set; }

        /// <summary>
        /// The client to use; when null, one is created for the exchange.
        /// </summary>
        public HttpClient HttpClient { get; set; }
    }
}
