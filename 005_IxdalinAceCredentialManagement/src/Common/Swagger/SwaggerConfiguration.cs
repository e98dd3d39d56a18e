/*
 * Registers and mounts Swagger. The registration defines an OAuth2 implicit-flow scheme named
 * oauth2, attaches AuthorizeCheckOperationFilter so protected operations reference it, and loads
 * the assembly's XML documentation. The UI gets one document per API version and the OAuth client
 * id passed in.
 */
using Asp.Versioning.ApiExplorer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System;
using System.IO;
using System.Reflection;

namespace Ixdalin.Ace.CredentialManagement.Common.Swagger
{
    public static class SwaggerConfiguration
    {
        public static IServiceCollection AddSwaggerConfiguration(this IServiceCollection services, string authority, SwaggerSettings swaggerConfig)
        {
            // With null settings nothing is registered, and the services are returned unchanged.
            if (swaggerConfig == null) return services;
            services.AddSwaggerGen(options =>
            {
                // Null endpoints fall back to the authority, so authority A gives
                // A/connect/authorize and A/connect/token. new Uri needs an absolute address, so a
                // relative result throws.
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
                // The XML file is named after the executing assembly and read from the application
                // base directory.
                var xmlFile = $"{Assembly.GetExecutingAssembly().GetName().Name}.xml";
                options.IncludeXmlComments(Path.Combine(AppContext.BaseDirectory, xmlFile));
            });
            return services;
        }

        public static IApplicationBuilder UseSwaggerInternal(this IApplicationBuilder app, string clientId)
        {
            app.UseSwagger();
            app.UseSwaggerUI(options =>
            {
                options.DocumentTitle = "Credential Management Swagger UI";
                options.OAuthClientId(clientId);
                var apiVersionDescriptionProvider = app.ApplicationServices.GetRequiredService<IApiVersionDescriptionProvider>();
                foreach (var item in apiVersionDescriptionProvider.ApiVersionDescriptions)
                {
                    // For example, group v1 maps to /swagger/v1/swagger.json with the title
                    // Credential Management V1.
                    options.SwaggerEndpoint("/swagger/" + item.GroupName + "/swagger.json", $"Credential Management {item.GroupName.ToUpperInvariant()}");
                }
            });
            return app;
        }
    }
}
