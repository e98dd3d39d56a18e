using System.Collections.Generic;
using System.Linq;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Ixdalin.Ace.Hosting.Authentication.Swagger.Options
{
    /// <summary>
    /// Lets every operation be tried in a chosen language: adds the optional Accept-Language header.
    /// </summary>
    public sealed class SwaggerLocalizationFilter : IOperationFilter
    {
        private const string HeaderName = "Accept-Language";

        private readonly string _clientName;

        public SwaggerLocalizationFilter(string clientName)
        {
            _clientName = clientName;
        }

        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            operation.Parameters ??= new List<OpenApiParameter>();

            if (operation.Parameters.Any(p => p.In == ParameterLocation.Header && p.Name == HeaderName))
            {
                return;
            }

            operation.Parameters.Add(new OpenApiParameter
            {
                Name = HeaderName,
                In = ParameterLocation.Header,
                Required = false,
                Description = $"Language of the texts returned to the {_clientName} client, e.g. en-US",
                Schema = new OpenApiSchema { Type = "string" }
            });
        }
    }
}
