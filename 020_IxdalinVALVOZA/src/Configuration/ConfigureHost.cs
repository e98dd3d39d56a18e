/*
 * Sets up Kestrel: endpoints come from an environment-aware extension, and request body size is
 * capped.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Extensions;

namespace Ixdalin.VALVOZA.Configuration;

[ExcludeFromCodeCoverage]
internal static class ConfigureHost
{
    public static WebApplicationBuilder ConfigureKestrel(this WebApplicationBuilder appBuilder)
    {
        appBuilder.WebHost
            .UseKestrel((options) =>
            {
                options.ConfigureEndpoints(appBuilder.Environment);
                // 1000 × 1000 × 500 = 500,000,000 bytes (500 MB, decimal); Kestrel rejects larger
                // bodies.
                options.Limits.MaxRequestBodySize = 1000L * 1000L * 500L;
            });

        return appBuilder;
    }
}
