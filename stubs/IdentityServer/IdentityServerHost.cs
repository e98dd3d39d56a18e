// Stand-in for the identity server (the OAuth2/OpenID Connect JWT authority) that the ACE web
// services and VALVOZA sign in with. It is a small token issuer for runs and tests on this machine,
// not a sign-in product: no log-in pages, no consent, no refresh tokens.
//
// Endpoints (relative to the authority URL, e.g. http://127.0.0.1:5000):
//   GET  /.well-known/openid-configuration        discovery: issuer, jwks_uri, token_endpoint
//   GET  /.well-known/openid-configuration/jwks   the public signing key (RSA, RS256) as a JWK set
//   POST /connect/token                           token endpoint (form post), grant types
//        "password"           (client_id, username, password, scope)
//        "client_credentials" (client_id, client_secret, scope)
//        client secrets are taken from the form or from an HTTP Basic header.
//
// Access tokens are JWTs signed with RS256: iss = the issuer, aud = the granted scopes, scope,
// client_id, sub (the user name, or the client id for client_credentials), iat/nbf/exp, jti, and
// the user's configured claims. Errors follow RFC 6749 ({"error": "invalid_grant"} ...).
//
// Settings (appsettings.json beside the program, command line --Key=Value, or environment):
//   Urls                  where it listens, e.g. http://127.0.0.1:5000 (port 0 = any free port)
//   Issuer                issuer name; empty = the base URL of each request
//   KeyFile               PEM file of the RSA signing key; made on first start if missing, so
//                         tokens stay valid across restarts. Empty = a new key each start.
//   JwksFile              if set, the public JWK set is written there at start (for services that
//                         validate tokens offline from a key file)
//   TokenLifetimeSeconds  access token lifetime (default 3600)
//   Clients:N:ClientId, ClientSecret (none = public client), AllowedGrantTypes:N, AllowedScopes:N
//   Users:N:Username, Password, Claims:N:Type, Claims:N:Value
//
// Start: dotnet run --project stubs/IdentityServer [-- --Urls=http://127.0.0.1:5000 ...]
// In tests: var app = IdentityServerHost.Create(args); await app.StartAsync(); app.Urls.First()
// gives the bound address (also with port 0).
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Stubs.IdentityServer;

/// <summary>
/// Builds the token issuer web application.
/// </summary>
public static class IdentityServerHost
{
    public const string DiscoveryPath = "/.well-known/openid-configuration";
    public const string JwksPath = "/.well-known/openid-configuration/jwks";
    public const string TokenPath = "/connect/token";

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var settings = builder.Configuration.Get<IssuerSettings>() ?? new IssuerSettings();
        var signingKey = LoadOrCreateKey(settings.KeyFile);
        var jwks = new Dictionary<string, object>
        {
            ["keys"] = new[] { ToJwk(signingKey) },
        };
        if (!string.IsNullOrEmpty(settings.JwksFile))
        {
            File.WriteAllText(settings.JwksFile, JsonSerializer.Serialize(jwks));
        }

        var app = builder.Build();

        app.MapGet(DiscoveryPath, (HttpRequest request) =>
        {
            var baseUrl = BaseUrl(request);
            return Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = settings.Issuer ?? baseUrl,
                ["jwks_uri"] = baseUrl + JwksPath,
                ["token_endpoint"] = baseUrl + TokenPath,
                ["grant_types_supported"] = new[] { "password", "client_credentials" },
                ["scopes_supported"] = settings.Clients.SelectMany(c => c.AllowedScopes).Distinct().ToArray(),
                ["id_token_signing_alg_values_supported"] = new[] { SecurityAlgorithms.RsaSha256 },
            });
        });

        app.MapGet(JwksPath, () => Results.Json(jwks));

        app.MapPost(TokenPath, async (HttpRequest request) =>
        {
            if (!request.HasFormContentType)
            {
                return TokenError("invalid_request", "The request must be a form post");
            }

            var form = await request.ReadFormAsync();
            var (clientId, clientSecret) = ReadClientCredentials(request, form);
            var client = settings.Clients.FirstOrDefault(c => c.ClientId == clientId);
            if (client == null || (client.ClientSecret != null && client.ClientSecret != clientSecret))
            {
                return TokenError("invalid_client", "Unknown client or wrong secret", StatusCodes.Status401Unauthorized);
            }

            string grantType = form["grant_type"].ToString();
            if (grantType != "password" && grantType != "client_credentials")
            {
                return TokenError("unsupported_grant_type", $"Grant type '{grantType}' is not supported");
            }

            if (!client.AllowedGrantTypes.Contains(grantType))
            {
                return TokenError("unauthorized_client", $"The client may not use the grant type '{grantType}'");
            }

            var requested = form["scope"].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var scopes = requested.Length == 0 ? client.AllowedScopes : requested;
            if (scopes.Any(s => !client.AllowedScopes.Contains(s)))
            {
                return TokenError("invalid_scope", "A requested scope is not allowed for the client");
            }

            var claims = new Dictionary<string, object>
            {
                ["client_id"] = client.ClientId,
                ["scope"] = scopes,
                [JwtRegisteredClaimNames.Jti] = Guid.NewGuid().ToString("N"),
            };
            if (grantType == "password")
            {
                var user = settings.Users.FirstOrDefault(u => u.Username == form["username"].ToString());
                if (user == null || user.Password != form["password"].ToString())
                {
                    return TokenError("invalid_grant", "Wrong user name or password");
                }

                claims[JwtRegisteredClaimNames.Sub] = user.Username;
                foreach (var claim in user.Claims)
                {
                    claims[claim.Type] = claim.Value;
                }
            }
            else
            {
                claims[JwtRegisteredClaimNames.Sub] = client.ClientId;
            }

            claims[JwtRegisteredClaimNames.Aud] = scopes.Length == 1 ? scopes[0] : scopes;
            var now = DateTime.UtcNow;
            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Issuer = settings.Issuer ?? BaseUrl(request),
                Claims = claims,
                IssuedAt = now,
                NotBefore = now,
                Expires = now.AddSeconds(settings.TokenLifetimeSeconds),
                SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.RsaSha256),
            });

            return Results.Json(new Dictionary<string, object>
            {
                ["access_token"] = token,
                ["token_type"] = "Bearer",
                ["expires_in"] = settings.TokenLifetimeSeconds,
                ["scope"] = string.Join(' ', scopes),
            });
        });

        return app;
    }

    private static string BaseUrl(HttpRequest request) => $"{request.Scheme}://{request.Host}{request.PathBase}";

    private static IResult TokenError(string error, string description, int statusCode = StatusCodes.Status400BadRequest)
    {
        return Results.Json(new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, statusCode: statusCode);
    }

    /// <summary>
    /// Client id and secret from an HTTP Basic header (form-urlencoded parts), else from the form.
    /// </summary>
    private static (string ClientId, string ClientSecret) ReadClientCredentials(HttpRequest request, IFormCollection form)
    {
        var header = request.Headers.Authorization.ToString();
        if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim())).Split(':', 2);
            return (Uri.UnescapeDataString(pair[0].Replace('+', ' ')), pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty);
        }

        return (form["client_id"].ToString(), form["client_secret"].ToString());
    }

    private static RsaSecurityKey LoadOrCreateKey(string? keyFile)
    {
        var rsa = RSA.Create(2048);
        if (!string.IsNullOrEmpty(keyFile))
        {
            if (File.Exists(keyFile))
            {
                rsa.ImportFromPem(File.ReadAllText(keyFile));
            }
            else
            {
                File.WriteAllText(keyFile, rsa.ExportRSAPrivateKeyPem());
            }
        }

        var modulus = rsa.ExportParameters(false).Modulus!;
        return new RsaSecurityKey(rsa) { KeyId = Base64UrlEncoder.Encode(SHA256.HashData(modulus)[..16]) };
    }

    private static Dictionary<string, string> ToJwk(RsaSecurityKey key)
    {
        var parameters = key.Rsa.ExportParameters(false);
        return new Dictionary<string, string>
        {
            ["kty"] = "RSA",
            ["use"] = "sig",
            ["alg"] = SecurityAlgorithms.RsaSha256,
            ["kid"] = key.KeyId,
            ["n"] = Base64UrlEncoder.Encode(parameters.Modulus),
            ["e"] = Base64UrlEncoder.Encode(parameters.Exponent),
        };
    }
}

/// <summary>
/// Settings of the token issuer (root of its configuration).
/// </summary>
public class IssuerSettings
{
    public string? Issuer { get; set; }

    public string? KeyFile { get; set; }

    public string? JwksFile { get; set; }

    public int TokenLifetimeSeconds { get; set; } = 3600;

    public List<ClientSettings> Clients { get; set; } = new();

    public List<UserSettings> Users { get; set; } = new();
}

/// <summary>
/// A client allowed to ask for tokens.
/// </summary>
public class ClientSettings
{
    public string ClientId { get; set; } = string.Empty;

    public string? ClientSecret { get; set; }

    public string[] AllowedGrantTypes { get; set; } = Array.Empty<string>();

    public string[] AllowedScopes { get; set; } = Array.Empty<string>();
}

/// <summary>
/// A user of the password grant, with the extra claims put in the user's tokens.
/// </summary>
public class UserSettings
{
    public string Username { get; set; } = string.Empty;

    public string Password { get; set; } = string.Empty;

    public List<ClaimSettings> Claims { get; set; } = new();
}

/// <summary>
/// One claim (type and value).
/// </summary>
public class ClaimSettings
{
    public string Type { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;
}
