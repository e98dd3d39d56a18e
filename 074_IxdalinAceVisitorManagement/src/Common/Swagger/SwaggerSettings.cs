/*
 * Settings for Swagger and its OAuth flow. Null endpoints make the configuration fall back to
 * paths under the authority.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.VisitorManagement.Common.Swagger
{
    public class SwaggerSettings
    {
        public bool UseSwagger { get; set; }
        
        public string ClientName { get; set; }

        /// <summary>
        /// Passed as the flow's scopes, mapping each scope name to its description.
        /// </summary>
        public Dictionary<string, string> Scope { get; set; }

        public string TokenEndpoint { get; set; }

        public string AuthorizationEndpoint { get; set; }        
    }
}
