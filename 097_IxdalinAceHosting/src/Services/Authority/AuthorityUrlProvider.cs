using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;

namespace Ixdalin.Ace.Hosting.Services.Authority
{
    /// <summary>
    /// Reads the identity server's URL from setting IdentityServer:Authority, without a trailing slash
    /// so that paths such as /connect/token can be appended.
    /// </summary>
    public class AuthorityUrlProvider : IAuthorityUrlProvider
    {
        public const string AuthorityKey = "IdentityServer:Authority";

        private readonly IConfiguration _configuration;

        public AuthorityUrlProvider(IConfiguration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        /// <summary>
        /// Returns the authority URL, or null when none is configured.
        /// </summary>
        public Task<string> GetAsync(CancellationToken cancellationToken = default)
        {
            return Task.FromResult(_configuration[AuthorityKey]?.TrimEnd('/'));
        }
    }
}
