/*
 * Sets up Swagger generation and a Swagger UI with OAuth2 authorization-code login.
 * ConfigureSwaggerOptions is registered as an options configurator, so when SwaggerGenOptions is
 * built it fetches the authority URL and adds the "oauth2" scheme with a single scope. It also
 * registers the operation filter. SecurityRequirementsOperationFilter then gives each authorized
 * action 401/403/500 responses and a requirement pointing at that scheme.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Ixdalin.Ace.Hosting.Services.Authority;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.VALVOZA.Configuration;

[ExcludeFromCodeCoverage]
internal static class ConfigureSwagger
{
    private const string _scopeKey = "mumapi";
    private const string _scopeName = "Access Management System VALVOZA API";

    public static IServiceCollection AddSwaggerForValvozaApi(this IServiceCollection services)
    {
        // Registered as transient so the options system resolves it, with its logger and authority
        // provider, when SwaggerGenOptions is materialized.
        services.AddTransient<IConfigureOptions<SwaggerGenOptions>, ConfigureSwaggerOptions>();

        services.AddSwaggerGen(options =>
        {
            options.EnableAnnotations();
        });

        services.AddSwaggerGenNewtonsoftSupport();

        return services;
    }

    public static IApplicationBuilder UseSwaggerForValvozaApi(this IApplicationBuilder app)
    {
        app.UseSwagger();

        // The UI sends this client id and realm when a user authorizes through the scheme defined
        // in Configure.
        app.UseSwaggerUI(options =>
        {
            options.OAuthClientId("mumapiSwaggerClient");
            options.OAuthClientSecret("Not required");
            options.OAuthRealm("Swagger");
        });

        return app;
    }

    private sealed class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
    {
        private readonly ILogger<ConfigureSwaggerOptions> _logger;
        private readonly IAuthorityUrlProvider _authorityUrlProvider;

        public ConfigureSwaggerOptions(ILogger<ConfigureSwaggerOptions> logger,
            IAuthorityUrlProvider authorityUrlProvider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _authorityUrlProvider = authorityUrlProvider ?? throw new ArgumentNullException(nameof(authorityUrlProvider));
        }

        public void Configure(SwaggerGenOptions options)
        {
            try
            {
                // IConfigureOptions.Configure is synchronous, so the async lookup is blocked on,
                // with no cancellation.
                var authority = _authorityUrlProvider.GetAsync(default).GetAwaiter().GetResult();

                // The endpoints are the authority followed by /connect/authorize and
                // /connect/token. Uri throws if the combined text is not an absolute URI.
                options.AddSecurityDefinition("oauth2", new OpenApiSecurityScheme
                {
                    Type = SecuritySchemeType.OAuth2,
                    Flows = new OpenApiOAuthFlows
                    {
                        AuthorizationCode = new OpenApiOAuthFlow
                        {
                            AuthorizationUrl = new Uri($"{authority}/connect/authorize"),
                            TokenUrl = new Uri($"{authority}/connect/token"),
                            Scopes = new Dictionary<string, string>
                            {
                                { _scopeKey, _scopeName }
                            }
                        }
                    }
                });

                options.OperationFilter<SecurityRequirementsOperationFilter>();
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so Swagger generation fails rather than
                // running without a security scheme.
                _logger.LogError(e, "Error while configuring Swagger authority.");
                throw;
            }
        }
    }
}

internal sealed class SecurityRequirementsOperationFilter : IOperationFilter
{
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {

        bool allowAnonymousMethod = context.MethodInfo.GetCustomAttributes(true)
            .OfType<AllowAnonymousAttribute>()
            .Distinct()
            .Any();

        string[] policies = context.MethodInfo.GetCustomAttributes(true)
           .OfType<AuthorizeAttribute>()
           .Select(attr => attr.Policy)
           .Distinct()
           .ToArray();

        // AllowAnonymous and policies are read only from the action method. The controller is
        // checked only for an AuthorizeAttribute or a subclass of it.
        bool authorizeControllerMethod = context.MethodInfo.DeclaringType?.CustomAttributes.Any(a => a.AttributeType.IsAssignableTo(typeof(AuthorizeAttribute))) ?? false;


        // && binds tighter than ||. The action is skipped when it has no Authorize at method or
        // controller level, or when the method allows anonymous access. An [Authorize] without a
        // policy still adds a null entry, so policies.Any() is true for it.
        if (!policies.Any() && !authorizeControllerMethod || allowAnonymousMethod)
        {
            return;
        }


        // Existing response entries are kept; only missing 401, 403 and 500 codes are added.
        if (!operation.Responses.Any(x => x.Key == "401"))
        {
            operation.Responses.Add("401", new OpenApiResponse { Description = "Unauthorized" });
        }

        if (!operation.Responses.Any(x => x.Key == "403"))
        {
            operation.Responses.Add("403", new OpenApiResponse { Description = "Forbidden" });
        }

        if (!operation.Responses.Any(x => x.Key == "500"))
        {
            operation.Responses.Add("500", new OpenApiResponse { Description = "InternalError" });
        }

        var securityScheme = new OpenApiSecurityScheme
        {
            Reference = new OpenApiReference
            {
                Type = ReferenceType.SecurityScheme,
                Id = "oauth2"
            }
        };

        operation.Security = new List<OpenApiSecurityRequirement>()
        {
            new()
            {
                // The policy names fill the scope list of the requirement. For controller-only
                // authorization the list is empty.
                [securityScheme] = policies.ToList()
            }
        };
    }
}
