// Stand-in for Firebase Cloud Messaging (FCM HTTP v1) and the OAuth2 token service of its service
// accounts, so that the Mobile Access Backend's push notifications can be sent and seen on this
// machine. No phone is reached: accepted messages are logged and kept in memory.
//
// At start it makes a service account (RSA key) and writes its key file (JSON, the fields a
// service account key file has, token_uri pointing here) to ServiceAccountFile; the backend's
// Firebase:CredentialFile points at that file and Firebase:Endpoint at this stand-in.
//
// Endpoints:
//   POST /token                                      OAuth2 JWT-bearer grant (RFC 7523): the
//        assertion must be signed with the service account key, iss = its client_email, a scope
//        containing the messaging scope; answers an access token.
//   POST /v1/projects/{ProjectId}/messages:send      needs "Bearer <access token>"; body
//        {"message": {"token": "...", "data": {...}}}; answers {"name": ".../messages/<id>"}, or
//        400 INVALID_ARGUMENT without a device token, 401/404 for a wrong token or project.
//   GET  /messages                                   the messages accepted so far (for checks)
//
// Settings: Urls (default http://127.0.0.1:5090, port 0 = any free port), ProjectId,
// ServiceAccountFile. Start: dotnet run --project stubs/FirebaseMessaging
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Stubs.FirebaseMessaging;

/// <summary>
/// Builds the FCM stand-in web application.
/// </summary>
public static class FirebaseMessagingHost
{
    public const string MessagingScope = "https://www.googleapis.com/auth/firebase.messaging";

    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var projectId = builder.Configuration["ProjectId"] ?? "mobile-access";
        var serviceAccountFile = builder.Configuration["ServiceAccountFile"] ?? "firebase-service-account.json";
        var clientEmail = $"push@{projectId}.iam.gserviceaccount.test";
        var rsa = RSA.Create(2048);
        var accessTokens = new ConcurrentDictionary<string, DateTime>();
        var messages = new ConcurrentQueue<JsonObject>();

        var app = builder.Build();
        string TokenUri() => app.Urls.First().TrimEnd('/') + "/token";

        // The key file is written once the listening address (and so token_uri) is known.
        app.Lifetime.ApplicationStarted.Register(() =>
        {
            var keyFile = new Dictionary<string, string>
            {
                ["type"] = "service_account",
                ["project_id"] = projectId,
                ["private_key_id"] = Guid.NewGuid().ToString("N"),
                ["private_key"] = rsa.ExportPkcs8PrivateKeyPem(),
                ["client_email"] = clientEmail,
                ["client_id"] = "1",
                ["token_uri"] = TokenUri(),
            };
            File.WriteAllText(serviceAccountFile, JsonSerializer.Serialize(keyFile));
        });

        app.MapPost("/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            if (form["grant_type"] != "urn:ietf:params:oauth:grant-type:jwt-bearer")
            {
                return Results.Json(new Dictionary<string, string> { ["error"] = "unsupported_grant_type" }, statusCode: 400);
            }

            var validation = await new JsonWebTokenHandler().ValidateTokenAsync(form["assertion"].ToString(), new TokenValidationParameters
            {
                ValidIssuer = clientEmail,
                // The client library names its own fixed token audience, not token_uri.
                ValidateAudience = false,
                IssuerSigningKey = new RsaSecurityKey(rsa.ExportParameters(false)),
            });
            var scopes = validation.IsValid ? (validation.Claims.TryGetValue("scope", out var scope) ? scope?.ToString() : null) ?? string.Empty : string.Empty;
            if (!scopes.Split(' ').Contains(MessagingScope))
            {
                return Results.Json(new Dictionary<string, string> { ["error"] = "invalid_grant", ["error_description"] = validation.Exception?.Message ?? "scope missing" }, statusCode: 400);
            }

            var accessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            accessTokens[accessToken] = DateTime.UtcNow.AddHours(1);
            return Results.Json(new Dictionary<string, object> { ["access_token"] = accessToken, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
        });

        app.MapPost("/v1/projects/{project}/messages:send", async (string project, HttpRequest request, ILogger<WebApplication> logger) =>
        {
            var authorization = request.Headers.Authorization.ToString();
            if (!authorization.StartsWith("Bearer ", StringComparison.Ordinal)
                || !accessTokens.TryGetValue(authorization[7..], out var validUntil) || validUntil < DateTime.UtcNow)
            {
                return Error(401, "UNAUTHENTICATED", "Request had invalid authentication credentials.");
            }

            if (project != projectId)
            {
                return Error(404, "NOT_FOUND", $"Project {project} not found.");
            }

            var body = await JsonNode.ParseAsync(request.Body) as JsonObject;
            var message = body?["message"] as JsonObject;
            if (string.IsNullOrEmpty(message?["token"]?.GetValue<string>()))
            {
                return Error(400, "INVALID_ARGUMENT", "The message has no device token.");
            }

            var name = $"projects/{projectId}/messages/{Guid.NewGuid():N}";
            message["name"] = name;
            messages.Enqueue(message);
            logger.LogInformation("Push message {Name} to {Token}: {Data}", name, message["token"], message["data"]?.ToJsonString());
            return Results.Json(new Dictionary<string, string> { ["name"] = name });
        });

        app.MapGet("/messages", () => Results.Json(messages.ToArray()));

        return app;
    }

    private static IResult Error(int code, string status, string message)
    {
        return Results.Json(new { error = new { code, message, status } }, statusCode: code);
    }
}
