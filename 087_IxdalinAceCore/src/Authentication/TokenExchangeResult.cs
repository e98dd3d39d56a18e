using System;

namespace Ixdalin.Ace.Core.Authentication
{
    /// <summary>
    /// The access token obtained for a reference token, and when it expires.
    /// </summary>
    public class TokenExchangeResult
    {
        public string ReferenceToken { get; set; }

        public string AccessToken { get; set; }

        public DateTimeOffset AccessTokenExpiryTime { get; set; }
    }
}
