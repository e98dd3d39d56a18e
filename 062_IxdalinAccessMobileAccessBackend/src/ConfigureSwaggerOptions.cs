using Asp.Versioning.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System;

namespace Ixdalin.Access.MobileAccessBackend.Configuration
{
    /// <summary>
    /// Configures swagger options.
    /// </summary>
    public class ConfigureSwaggerOptions : IConfigureOptions<SwaggerGenOptions>
    {
        private readonly IApiVersionDescriptionProvider _provider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigureSwaggerOptions" /> class.
        /// </summary>
        /// <param name="provider">API version provider.</param>
        public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Configure.
        /// </summary>
        /// <param name="options">options.</param>
        public void Configure(SwaggerGenOptions options)
        {
            // add swagger document for every API version discovered
            foreach (ApiVersionDescription description in _provider.ApiVersionDescriptions)
            {
                // One document is created per discovered API version. The GroupName is the key the
                // Swagger UI uses for its endpoint.
                var openApiInfo = new OpenApiInfo
                {
                    Title = "Mobile Access API",
                    Version = description.ApiVersion.ToString(),
                    Description = "Mobile Access API provides set of services for configuring mobile credentials. Internal Use Only."
                };

                // The deprecation note is appended so the base description stays the same for
                // every version.
                if (description.IsDeprecated)
                {
                    openApiInfo.Description += " This API version has been deprecated.";
                }

                options.SwaggerDoc(description.GroupName, openApiInfo);
            }
        }
    }
}
