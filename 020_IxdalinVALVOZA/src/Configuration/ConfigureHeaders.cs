/*
 * Adds an inline middleware that sets five security response headers on every request passing
 * through this point, then hands the request on. A header already present is replaced, not
 * duplicated.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureHeaders
    {
        public static WebApplication AddHeaders(this WebApplication app)
        {
            app.Use(async (HttpContext httpContext, Func<Task> next) =>
            {
                // Set before next() runs, so the values are in place before any later middleware
                // writes the response; later middleware can still overwrite them.
                SetHeader(httpContext, "X-Frame-Options", "SAMEORIGIN");
                SetHeader(httpContext, "X-Xss-Protection", "1; mode=block");
                SetHeader(httpContext, "X-Content-Type-Options", "nosniff");
                SetHeader(httpContext, "Referrer-Policy", "no-referrer");

                SetHeader(httpContext, "X-Permitted-Cross-Domain-Policies", "none");

                // Call the next middleware in the pipeline
                await next();
            });

            return app;
        }

        /// <summary>
        /// Remove-then-Append leaves exactly one value; Append alone would add a second value to a
        /// header that is already present.
        /// </summary>
        private static void SetHeader(HttpContext httpContext, string key, string value)
        {
            if (httpContext.Response.Headers.ContainsKey(key))
            {
                httpContext.Response.Headers.Remove(key);
            }

            httpContext.Response.Headers.Append(key, value);
        }
    }
}
