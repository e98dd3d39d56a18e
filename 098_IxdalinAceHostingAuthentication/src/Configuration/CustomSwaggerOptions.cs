using System;

namespace Ixdalin.Ace.Hosting.Authentication.Configuration
{
    /// <summary>
    /// Defines the client authentication flow 
    /// </summary>
    [Flags]
    public enum AuthenticationFlow
    {
        /// <summary>
        /// These values are distinct bits so that both flows can be requested at once.
        /// </summary>
        AuthorizationCodeFlow = 1,
        ClientCredentialFlow = 2,
    }

    public sealed class CustomSwaggerOptions
    {
        /// <summary>
        /// Name of the scope
        /// </summary>
        public String ScopeName { get; set; }

        /// <summary>
        /// Description of the scope
        /// </summary>
        public String ScopeDescription { get; set; }

        /// <summary>
        /// Name of the swagger explorer (Displayed in the UI)
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// Description of the swagger documentation
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Name of the client (Used for identify the type of the user)
        /// </summary>
        public String ClientName { get; set; }

        /// <summary>
        /// Defines the authentication flows where swagger is going to offer a login possibility
        /// By default it is Authorization Code
        /// </summary>
        public AuthenticationFlow RequiredAuthenticationFlows { get; set; } = AuthenticationFlow.AuthorizationCodeFlow;

        /// <summary>
        /// Returns the name of the appsettings key where the identity provider settings are stored.
        /// </summary>
        public string IdentityProviderAppsettingsSectionName { get; set; } = "IdentityServer";

        /// <summary>
        /// Adds the required filters
        /// </summary>
        public bool EnableAutoRestFilters { get; set; } = false;

        /// <summary>
        /// Determines if swagging UI will be enabled in production environments
        /// </summary>
        public bool EnableSwaggerUI { get; set; } = true;

        /// <summary>
        /// Defines if comments are will be added to the swagger definition
        /// </summary>
        public bool IncludeComments { get; set; } = false;

        /// <summary>
        /// Identifier for OAuth client. This is relates to swagger, not any other flows. (Defaults to "scopeName"+Swagger)
        /// </summary>
        public String OAuthClientId { get; set; }

        /// <summary>
        /// Overrides the default ClientSecret for swagger OpenAPI definitions
        /// </summary>
        public String OAuthClientSecret { get; set; }

        /// <summary>
        /// If set, the value of realm is added to all authorization request (flow) URLs
        /// </summary>
        public String OAuthRealm { get; set; }

        /// <summary>
        /// When true, the DateOnly and TimeOnly string converters are registered, replacing the
        /// System.Text.Json ones.
        /// </summary>
        public bool UseDateOnlyTimeOnlyStringConverters { get; set; }

        /// <summary>
        /// This will make the problem detail reusable (title, detail, status code). This results in cleaner swagger but does not show multiple responses.
        /// </summary>
        public bool UseAllOfToExtendReferenceSchemas { get; set; }


        /// <summary>
        /// Switches the Swagger version to V2 from the current V3 version
        /// </summary>
        public bool SerializeAsV2 { get; set; }

        /// <summary>
        /// Modfies the Swagger action only endpoints to throw lower case automatically based on the first letter
        /// </summary>
        public bool UseLowerCamelCasePaths { get; set; }

        /// <summary>
        /// Adds support for Newtonsoft.Json.
        /// </summary>
        /// <example>
        /// Newtosoft example:
        /// <code>
        /// public class TestModel
        /// {
        ///     [JsonProperty(&quot;id&quot;)]
        ///     public int Id { get; set; }
        /// }
        /// </code>
        /// </example>
        public bool AddSwaggerGenNewtonsoftSupport { get; set; } = true;

        /// <summary>
        /// Enables versioning in the swagger UI. See https://github.com/dotnet/aspnet-api-versioning
        /// </summary>
        public bool EnableVersioning { get; set; } = true;

        /// <summary>
        /// This enforces the required settings. Null or empty ScopeName, Name, ClientName or
        /// IdentityProviderAppsettingsSectionName throws ArgumentNullException, even when the value
        /// is empty rather than null.
        /// </summary>
        internal void Validate()
        {
            if (String.IsNullOrEmpty(this.ScopeName))
            {
                throw new ArgumentNullException(nameof(this.ScopeName));
            }

            if (String.IsNullOrEmpty(this.Name))
            {
                throw new ArgumentNullException(nameof(this.Name));
            }

            if (String.IsNullOrEmpty(this.ClientName))
            {
                throw new ArgumentNullException(nameof(this.ClientName));
            }

            if (String.IsNullOrEmpty(this.IdentityProviderAppsettingsSectionName))
            {
                throw new ArgumentNullException(nameof(this.IdentityProviderAppsettingsSectionName));
            }

            // With no flag set, no login flow is left to offer, so a zero value is rejected. The
            // two flags can be combined, e.g. 1 | 2 = 3.
            if (this.RequiredAuthenticationFlows == 0)
            {
                throw new ArgumentException("The selected flow is not supported", nameof(this.RequiredAuthenticationFlows));
            }
        }
    }
}
