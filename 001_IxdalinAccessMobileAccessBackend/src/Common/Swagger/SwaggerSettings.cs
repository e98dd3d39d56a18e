/*
 * Holds Swagger options; Scope maps scope names to descriptions, and null endpoints fall back to
 * authority-based defaults.
 */
using System.Collections.Generic;

namespace Ixdalin.Access.MobileAccessBackend.Common.Swagger;

public class SwaggerSettings
{
    public bool UseSwagger { get; set; }

    public string ClientName { get; set; }

    public Dictionary<string, string> Scope { get; set; }
        
    public string TokenEndpoint { get; set; }

    public string AuthorizationEndpoint { get; set; }
}
