using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.Ace.Hosting.Authentication.Extensions
{
    public static class SwaggerGenOptionsExtensions
    {
        /// <summary>
        /// Documents the 401 and 403 answers of every secured operation. Register after the filters that secure operations.
        /// </summary>
        public static SwaggerGenOptions IncludeUnauthorizedAndForbiddenResponses(this SwaggerGenOptions options)
        {
            ArgumentNullException.ThrowIfNull(options);

            options.OperationFilter<UnauthorizedAndForbiddenResponsesFilter>();

            return options;
        }

        private sealed class UnauthorizedAndForbiddenResponsesFilter : IOperationFilter
        {
            public void Apply(OpenApiOperation operation, OperationFilterContext context)
            {
                if (operation.Security == null || operation.Security.Count == 0)
                {
                    return;
                }

                // Responses the operation declares itself are kept.
                operation.Responses.TryAdd("401", new OpenApiResponse { Description = "Unauthorized" });
                operation.Responses.TryAdd("403", new OpenApiResponse { Description = "Forbidden" });
            }
        }
    }
}
