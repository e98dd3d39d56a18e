/*
 * Adds middleware that depends on the hosting environment: HSTS outside Development, and in
 * Development both personal data in identity-model log messages and the custom Swagger setup.
 * HTTPS redirection is added in every environment.
 */
using Ixdalin.Ace.Hosting.Authentication.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.IdentityModel.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureEnvironment
    {
        public static WebApplication AddEnvironment(this WebApplication app)
        {
            if(!app.Environment.IsDevelopment())
            {
                app.UseHsts();
            }
            else
            {
                // A static, process-wide switch, so token validation errors logged anywhere show
                // full details.
                IdentityModelEventSource.ShowPII = true;
                app.UseCustomSwagger();
            }

            #pragma warning disable S4830 // Server certificates should be verified during SSL/TLS connections
            app.UseHttpsRedirection();
            #pragma warning restore S4830 // Server certificates should be verified during SSL/TLS connections

            return app;
        }
    }
}
