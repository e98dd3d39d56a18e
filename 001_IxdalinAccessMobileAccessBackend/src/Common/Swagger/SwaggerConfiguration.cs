/*
 * Registers Swagger document generation with an oauth2 implicit-flow security scheme, and serves
 * the Swagger UI with one endpoint per API version. AddSwaggerConfiguration sets up generation and
 * hooks in AuthorizeCheckOperationFilter, which references the scheme by the same "oauth2" id.
 * UseSwaggerInternal then exposes the JSON and the UI, pre-filling the OAuth client id. It needs
 * the API version description provider to be registered in the container, or GetRequiredService
 * throws.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services;

namespace Ixdalin.Access.MobileAccessBackend.Common.Swagger;

public static class SwaggerConfiguration
{
    public static IServiceCollection AddSwaggerConfiguration(this IServiceCollection services, string authority, SwaggerSettings swaggerConfig)
    {
        // A null settings object skips all Swagger registration and leaves the collection
        // unchanged.
        if (swaggerConfig == null)
        {
            return services;
        }

        services.AddSwaggerGen(options =>
        {
            // Unset endpoints fall back to paths under the authority; for example, authority "A"
            // gives "A/connect/authorize" and "A/connect/token". Either string must form an
            // absolute URI, or the Uri constructor throws.
            options.AddSecurityDefinition("oauth2", new OpenApiSecurityScheme
            {
                Type = SecuritySchemeType.OAuth2,
                Flows = new OpenApiOAuthFlows
                {
                    Implicit = new OpenApiOAuthFlow
                    {
                        AuthorizationUrl = new Uri(swaggerConfig.AuthorizationEndpoint ?? $"{authority}/connect/authorize"),
                        TokenUrl = new Uri(swaggerConfig.TokenEndpoint ?? $"{authority}/connect/token"),
                        Scopes = swaggerConfig.Scope
                    }
                }
            });
            options.OperationFilter<AuthorizeCheckOperationFilter>();

            // Set the comments path for the Swagger JSON and UI.
            var xmlFile = $"{Assembly.GetExecutingAssembly().GetName().Name}.xml";
            var xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFile);
            options.IncludeXmlComments(xmlPath);

            // XML docs of the assembly holding BaseService are loaded too, from the same base
            // directory, so descriptions of that assembly's types appear in the document.
            var xmlFileLibraryAssembly = $"{Assembly.GetAssembly(typeof(BaseService<>))!.GetName().Name}.xml";
            var xmlPathLibrary = Path.Combine(AppContext.BaseDirectory, xmlFileLibraryAssembly);
            options.IncludeXmlComments(xmlPathLibrary);
        });

        return services;
    }

    public static IApplicationBuilder UseSwaggerInternal(this IApplicationBuilder app, string clientId)
    {
        app.UseSwagger();
        app.UseSwaggerUI(options =>
        {
            options.DocumentTitle = "Mobile Access Swagger UI";
            options.OAuthClientId(clientId);
            var provider = app.ApplicationServices.GetRequiredService<Asp.Versioning.ApiExplorer.IApiVersionDescriptionProvider>();
            foreach (var description in provider.ApiVersionDescriptions)
            {
                // Each version group gets its own endpoint; for example, group "v1" maps to
                // /swagger/v1/swagger.json, titled "Mobile Access API V1".
                options.SwaggerEndpoint($"/swagger/{description.GroupName}/swagger.json", $"Mobile Access API {description.GroupName.ToUpperInvariant()}");
            }
        });

        return app;
    }
}
