/*
 * Configures Serilog for the host: settings from configuration, log-context enrichment, a rolling
 * file sink per application, and a console sink sharing one output template. Each new log file
 * starts with a header block built by the local factory.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Ixdalin.Ace.Hosting.Constants;
using Serilog;
namespace Ixdalin.VALVOZA.Configuration;

[ExcludeFromCodeCoverage]
internal static class ConfigureSerilog
{
    private const string _outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} {Level:u3} {Message:lj}{NewLine}{Exception}";

    internal static IHostBuilder UseSerilog(this IHostBuilder hostBuilder)
    {
        // With preserveStaticLogger set to false, the built logger also becomes the static
        // Log.Logger.
        return hostBuilder.UseSerilog((hostContext, config) =>
        {
            // Files roll daily and also on reaching 100,000,000 bytes, and only the newest 7 are
            // kept. Serilog inserts the date stamp, plus a sequence number after a size roll, just
            // before the .log extension.
            config
                   .ReadFrom.Configuration(hostContext.Configuration)
                   .Enrich.FromLogContext()
                   .WriteTo.File($"{PathConstants.LogPath}/{hostContext.HostingEnvironment.ApplicationName}/{hostContext.HostingEnvironment.ApplicationName}-.log",
                          outputTemplate: _outputTemplate,
                          fileSizeLimitBytes: 100 * 1000 * 1000, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 7,
                          hooks: new Serilog.Sinks.File.Header.HeaderWriter(LogfileHeaderFactory, true));
            config
                   .WriteTo.Console(outputTemplate: _outputTemplate);
        }, preserveStaticLogger: false);

        static string LogfileHeaderFactory()
        {
            // The version text is fixed here rather than read from the assembly the way
            // ResourcesSerializer.GetVersions reads it.
            var fileVersion = "1.1.347.28805";
            var productVersion = "1.1.347-alpha+8570991bdc";
            var headerLineChar = '=';
            var headerLinePrefix = new string(headerLineChar, 80);
            var headerLineSuffix = new string(headerLineChar, 80);

            StringBuilder sb = new();
            sb.AppendLine(headerLinePrefix);
            sb.AppendLine("Ixdalin.VALVOZA");
            sb.AppendLine(headerLineSuffix);
            sb.AppendFormat("File Version - v{0}", fileVersion).AppendLine();
            sb.AppendFormat("Product Version - v{0}", productVersion).AppendLine();
            sb.AppendLine(headerLinePrefix);

            return sb.ToString();
        }
    }
}
