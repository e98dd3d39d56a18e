/*
 * Sets up JWT bearer authentication under the "Bearer" scheme and the authorization policies built
 * on role claims. Tokens arrive in the Authorization header, or, for three hub paths, in the
 * access_token query string. The default policy requires an authenticated Bearer user. Five named
 * policies test role claims whose value is "True": the administrator policy through RequireClaim,
 * the other four through assertions over lists of claim types that ignore the case of the value.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.Extensions.DependencyInjection;
using System.Net;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureSecurity
    {
        public static WebApplicationBuilder AddSecurity(this WebApplicationBuilder appBuilder)
        {
            appBuilder.Services
                .AddAuthentication("Bearer")
                .AddJwtBearer("Bearer", options =>
                {
                    // Any audience is accepted; issuer and signing keys come from the authority's
                    // metadata.
                    options.TokenValidationParameters = new TokenValidationParameters { ValidateAudience = false };
                    // The identity server that issues the tokens (the same setting as the
                    // authority provider reads); plain http metadata only in Development.
                    options.Authority = appBuilder.Configuration["IdentityServer:Authority"];
                    // Outside Development the metadata must be fetched over HTTPS; in Development
                    // plain http is allowed.
                    options.RequireHttpsMetadata = !appBuilder.Environment.IsDevelopment();
                    // The backchannel fetches metadata and signing keys; proxies are authenticated
                    // with the process's default network credentials.
                    options.BackchannelHttpHandler = new HttpClientHandler()
                    {
                        DefaultProxyCredentials = CredentialCache.DefaultNetworkCredentials
                    };
                    options.Events = new JwtBearerEvents
                    {
                        OnMessageReceived = context =>
                        {
                            var accessToken = context.Request.Query["access_token"];
                            // If the request is for our real-time hubs
                            var path = context.Request.Path;

                            // Both conditions must hold: a non-empty token and a path under one of
                            // the hubs. StartsWithSegments matches "/api/syncHub/negotiate" but
                            // not "/api/syncHubX"; on any other path the query token is ignored.
                            if (!string.IsNullOrEmpty(accessToken) &&
                                (path.StartsWithSegments("/api/syncHub") ||
                                 path.StartsWithSegments("/api/changesHub") ||
                                 path.StartsWithSegments("/api/backupRestoreHub")))
                            {
                                // Read the token out of the query string
                                context.Token = accessToken;
                                // Also mirrors the token into the Authorization header, so later
                                // code that reads the header sees the same token.
                                context.Request.Headers.Authorization = $"{JwtBearerDefaults.AuthenticationScheme} {accessToken}";
                            }

                            // Leaving context.Token unset makes the handler fall back to the
                            // Authorization header.
                            return Task.CompletedTask;
                        }
                    };

                });

            // Removes "sub" from the static default map of JwtSecurityTokenHandler, process-wide,
            // so handlers using that map keep the subject claim under the type "sub" instead of
            // renaming it.
            JwtSecurityTokenHandler.DefaultInboundClaimTypeMap.Remove("sub");

            appBuilder.Services.AddAuthorization(options =>
            {
                // Read before the next statement replaces the default policy, so the administrator
                // policy receives the schemes the old default policy held, not "Bearer".
                var schemas = options.DefaultPolicy.AuthenticationSchemes.ToArray();
                // Applies to any endpoint that requires authorization without naming a policy.
                options.DefaultPolicy = new AuthorizationPolicyBuilder(authenticationSchemes: new[] { JwtBearerDefaults.AuthenticationScheme })
                    .RequireAuthenticatedUser()
                    .Build();

                // RequireClaim compares the value ordinally, so an administrator claim of "true"
                // fails here but passes the assertion policies below.
                options.AddPolicy("AdministratorPolicyName", policy =>
                {
                    policy
                        .RequireClaim("http://boschsecurity.com/claims/mmum_administrator", bool.TrueString)
                        .AddAuthenticationSchemes(schemas);
                });

                // Persons and devices accept the same two claim types; the controlroom claim
                // grants neither.
                var personsClaimTypes = new[]
                {
                    "http://boschsecurity.com/claims/mmum_administrator",
                    "http://boschsecurity.com/claims/mmum_operator",
                };
                // Passes on the presence of any listed claim type with the value "True", so an
                // administrator claim set to "False" does not grant access here, as in the
                // administrator policy.
                options.AddPolicy("Has access to persons", policy =>
                {
                    // The claim type is matched exactly against the array and the value
                    // case-insensitively. Example: operator "TRUE" passes; controlroom "True"
                    // alone fails here but passes the synchronization policy. No scheme is named,
                    // so the default "Bearer" scheme authenticates.
                    policy.RequireAssertion(context => context.User.HasClaim(c => personsClaimTypes.Contains(c.Type) && string.Equals(c.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)));
                });

                var devicesClaimTypes = new[]
                {
                    "http://boschsecurity.com/claims/mmum_administrator",
                    "http://boschsecurity.com/claims/mmum_operator",
                };
                options.AddPolicy("Has access to devices", policy =>
                {
                    // Same test as the persons policy, over an identical list.
                    policy.RequireAssertion(context => context.User.HasClaim(c => devicesClaimTypes.Contains(c.Type) && string.Equals(c.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)));
                });

                // Adds the controlroom claim to the two types that the persons and devices
                // policies accept.
                var synchronizationClaimTypes = new[]
                {
                    "http://boschsecurity.com/claims/mmum_administrator",
                    "http://boschsecurity.com/claims/mmum_controlroom",
                    "http://boschsecurity.com/claims/mmum_operator"
                };
                options.AddPolicy("Has access to synchronization", policy =>
                {
                    // Passes for any of the three claim types with value "True", case ignored.
                    policy.RequireAssertion(context => context.User.HasClaim(c => synchronizationClaimTypes.Contains(c.Type) && string.Equals(c.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)));
                });

                // Same three claim types as the synchronization list, so both policies currently
                // admit the same users.
                var anyRoleClaimTypes = new[]
                {
                    "http://boschsecurity.com/claims/mmum_administrator",
                    "http://boschsecurity.com/claims/mmum_controlroom",
                    "http://boschsecurity.com/claims/mmum_operator"
                };
                options.AddPolicy("AnyRolePolicyName", policy =>
                {
                    policy.RequireAssertion(context => context.User.HasClaim(c => anyRoleClaimTypes.Contains(c.Type) && string.Equals(c.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase)));
                });

            });

            // Returned so the caller can keep chaining builder calls.
            return appBuilder;
        }
    }
}
