using System;
using System.Collections.Generic;
using System.Linq;
using Asp.Versioning.ApiExplorer;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.Ace.Hosting.Authentication.Swagger.Options
{
    /// <summary>
    /// Adds the OAuth2 login of the identity server and one Swagger document per API version.
    /// </summary>
    public sealed class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
    {
        /// <summary>
        /// Name of the Swagger document when there is no versioning.
        /// </summary>
        public const string OpenApiInfoVersion = "v1";

        /// <summary>
        /// Name of the OAuth2 security scheme.
        /// </summary>
        public const string SecuritySchemeName = "oauth2";

        private readonly CustomSwaggerOptions _customOptions;
        private readonly IOptions<IdentityProviderOptions> _identityProviderOptions;
        private readonly IServiceProvider _serviceProvider;

        public ConfigureSwaggerOptions(CustomSwaggerOptions customOptions, IOptions<IdentityProviderOptions> identityProviderOptions, IServiceProvider serviceProvider)
        {
            _customOptions = customOptions ?? throw new ArgumentNullException(nameof(customOptions));
            _identityProviderOptions = identityProviderOptions ?? throw new ArgumentNullException(nameof(identityProviderOptions));
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        public void Configure(SwaggerGenOptions options)
        {
            var authority = _identityProviderOptions.Value.Authority;
            if (string.IsNullOrEmpty(authority))
            {
                throw new InvalidOperationException("The identity server authority is not configured.");
            }

            var scopes = new Dictionary<string, string>
            {
                { _customOptions.ScopeName, _customOptions.ScopeDescription ?? _customOptions.ScopeName }
            };
            var flows = new OpenApiOAuthFlows();

            if (_customOptions.RequiredAuthenticationFlows.HasFlag(AuthenticationFlow.AuthorizationCodeFlow))
            {
                flows.AuthorizationCode = new OpenApiOAuthFlow
                {
                    AuthorizationUrl = new Uri($"{authority}/connect/authorize"),
                    TokenUrl = new Uri($"{authority}/connect/token"),
                    Scopes = scopes
                };
            }

            if (_customOptions.RequiredAuthenticationFlows.HasFlag(AuthenticationFlow.ClientCredentialFlow))
            {
                flows.ClientCredentials = new OpenApiOAuthFlow
                {
                    TokenUrl = new Uri($"{authority}/connect/token"),
                    Scopes = scopes
                };
            }

            options.AddSecurityDefinition(SecuritySchemeName, new OpenApiSecurityScheme
            {
                Type = SecuritySchemeType.OAuth2,
                Flows = flows
            });

            // Only present when versioning is enabled.
            var versionProvider = _serviceProvider.GetService<IApiVersionDescriptionProvider>();
            if (versionProvider == null)
            {
                return;
            }

            // The document of the first version is added by ConfigureCustomSwagger under OpenApiInfoVersion.
            foreach (var description in versionProvider.ApiVersionDescriptions.Where(d => d.GroupName != OpenApiInfoVersion))
            {
                options.SwaggerDoc(description.GroupName, new OpenApiInfo
                {
                    Title = $"{_customOptions.Name} ({description.GroupName})",
                    Description = description.IsDeprecated
                        ? $"Documentation of the <b>{_customOptions.Description}</b> (deprecated)"
                        : $"Documentation of the <b>{_customOptions.Description}</b>",
                    Version = description.ApiVersion.ToString()
                });
            }
        }
    }
}
