using Ixdalin.VALVOZA.Middlewares;
using Microsoft.AspNetCore.Builder;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Configuration
{
    [ExcludeFromCodeCoverage]
    internal static class ConfigureMiddleware
    {
        // Excluded paths because the request of external applications will fail (e.g.: request of RESX 
        // file by the Web App to translate the captions)
        internal const string _excludedMiddlewarePath = "/api/Resources/GetResources";

        public static WebApplication AddMiddlewares(this WebApplication app)
        {
			// The licence check applies only to paths under "/api", and matching is by whole path
			// segment, so "/apix" is not included and anything below the excluded path is skipped
			// too.
			app.UseWhen(httpContext => httpContext.Request.Path.StartsWithSegments("/api")
                                    && !httpContext.Request.Path.StartsWithSegments(_excludedMiddlewarePath), subApp =>
            {
                subApp.UseMiddleware<LicensingMiddleware>();
            });

            return app;
        }
    }
}
