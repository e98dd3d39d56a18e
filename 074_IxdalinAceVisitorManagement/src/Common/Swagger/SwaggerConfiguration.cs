/*
 * Registers Swagger generation with an OAuth2 security scheme, so the Swagger UI can request
 * tokens before calling protected endpoints. It also adds an operation filter and includes XML
 * documentation comments when that file exists. Nothing is registered when the settings object is
 * null.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.Reflection;

namespace Ixdalin.Ace.VisitorManagement.Common.Swagger
{
    public static class SwaggerConfiguration
    {
        public static IServiceCollection AddSwaggerConfiguration(this IServiceCollection services, string authority, SwaggerSettings swaggerConfig)
        {
            // Without settings, the collection is returned unchanged and no Swagger generator is
            // added.
            if (swaggerConfig is null)
            {
                return services;
            }

            services.AddSwaggerGen(options =>
            {
                // The authorize and token URLs fall back to the authority plus a fixed path. For
                // example, an authority "X" gives "X/connect/authorize". The Uri constructor
                // throws if the result is not an absolute URI.
                options.AddSecurityDefinition("oauth2", new OpenApiSecurityScheme
                {
                    Type = SecuritySchemeType.OAuth2,
                    Flows = new OpenApiOAuthFlows
                    {
                        Implicit = new OpenApiOAuthFlow
                        {
                            AuthorizationUrl = new Uri((swaggerConfig.AuthorizationEndpoint == null) ? authority + "/connect/authorize" : swaggerConfig.AuthorizationEndpoint), //Not a mistake, implicit is the correct one for Swagger
                            TokenUrl = new Uri((swaggerConfig.TokenEndpoint == null) ? authority + "/connect/token" : swaggerConfig.TokenEndpoint),
                            Scopes = swaggerConfig.Scope
                        }
                    }
                });

                options.OperationFilter<AuthorizeCheckOperationFilter>();

                // adiciona suporte para os comentários para ser apresentados no Swagger
                var filePath = Assembly.GetExecutingAssembly().GetName().Name + ".xml";
                // The XML file name comes from the assembly that contains this code, and the file
                // is looked for in the application base directory.
                var xmlPath = System.IO.Path.Combine(AppContext.BaseDirectory, filePath);

                // The file is only included when it exists, so a build without the documentation
                // file still starts.
                if (System.IO.File.Exists(xmlPath))
                    options.IncludeXmlComments(xmlPath);
            });

            return services;
        }
    }
}
