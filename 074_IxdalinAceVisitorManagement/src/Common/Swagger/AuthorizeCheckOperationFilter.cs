using Microsoft.AspNetCore.Authorization;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.Common.Swagger
{
    /// <summary>
    /// Marks operations that need authorization in the generated document with 401/403 responses
    /// and an oauth2 requirement.
    /// </summary>
    public class AuthorizeCheckOperationFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            if (operation == null) throw new ArgumentNullException(nameof(operation));
            if (context == null) throw new ArgumentNullException(nameof(context));
            // AllowAnonymous on the method wins over any Authorize on the method or its class.
            var hasAnonymousAttribute =
                context.MethodInfo.GetCustomAttributes(inherit: true).OfType<AllowAnonymousAttribute>().Distinct()
                       .Any();
            var policies =
                context.MethodInfo.GetCustomAttributes(inherit: true).OfType<AuthorizeAttribute>().Select(attr => attr.Policy).Distinct()
                       .ToArray();
            // Only attributes declared directly on the class count; the method check above also
            // includes inherited ones.
            var hasAuthorize = context.MethodInfo?.DeclaringType?.CustomAttributes.Any(a => a.AttributeType.IsAssignableTo(typeof(AuthorizeAttribute))) ?? false;
            if ((policies.Any() || hasAuthorize) && !hasAnonymousAttribute)
            {
                // A 401 or 403 response the operation already lists is kept as it is.
                operation.Responses.TryAdd("401", new OpenApiResponse { Description = "In case the user is not authorized." });
                operation.Responses.TryAdd("403", new OpenApiResponse { Description = "In case the user is not allowed to use this operation." });
                var oAuthScheme = new OpenApiSecurityScheme
                {
                    Reference = new OpenApiReference()
                    {
                        Type = ReferenceType.SecurityScheme,
                        Id = "oauth2"
                    }
                };

                // Replaces any security requirements already set on the operation.
                operation.Security = new List<OpenApiSecurityRequirement>
                {
                    new OpenApiSecurityRequirement
                    {
                        // Policy names are used as the scopes of the requirement; with only
                        // class-level Authorize the list is empty.
                        [oAuthScheme] = policies
                    }
                };
            }
        }
    }
}
