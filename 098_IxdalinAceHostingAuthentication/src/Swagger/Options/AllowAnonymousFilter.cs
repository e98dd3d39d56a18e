using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.Ace.Hosting.Authentication.Swagger.Options
{
    /// <summary>
    /// Marks every operation as secured by the OAuth2 scope, except those that allow anonymous access.
    /// </summary>
    public sealed class AllowAnonymousFilter : IOperationFilter
    {
        private readonly CustomSwaggerOptions _customOptions;

        public AllowAnonymousFilter(CustomSwaggerOptions customOptions)
        {
            _customOptions = customOptions ?? throw new ArgumentNullException(nameof(customOptions));
        }

        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            if (context.ApiDescription.ActionDescriptor.EndpointMetadata.OfType<IAllowAnonymous>().Any())
            {
                return;
            }

            var scheme = new OpenApiSecurityScheme
            {
                Reference = new OpenApiReference { Type = ReferenceType.SecurityScheme, Id = ConfigureSwaggerOptions.SecuritySchemeName }
            };

            operation.Security ??= new List<OpenApiSecurityRequirement>();
            operation.Security.Add(new OpenApiSecurityRequirement
            {
                [scheme] = new List<string> { _customOptions.ScopeName }
            });
        }
    }
}
