/*
 * Builds and runs the generic host. The host can run as a Windows service, adds an optional
 * per-user settings file, logs through Serilog to the console and to rolling files, and serves the
 * web app through Kestrel with Startup.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Serilog;
using System.Diagnostics;
using Ixdalin.Ace.PeripheralDeviceAddon.Configuration.Configuration;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args)
        {
            return Host.CreateDefaultBuilder(args).ConfigureAppConfiguration(config =>
            {
                // This file is added after the default configuration sources, so its keys override
                // them. If the file is absent, startup does not fail.
                config.AddJsonFile("appsettings.User.json", optional: true, reloadOnChange: true);

            }).UseWindowsService().UseSerilog((hostingContext, loggerConfiguration) =>
            {
                var commonAppDataPath = Environment
                    .GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // The relative path is resolved against the machine-wide application data folder,
                // giving an absolute log directory that ends in a separator.
                var logDirectory = Path.GetFullPath(@"Ixdalin/BAS/Logs/PeripheralDevices/", commonAppDataPath);

                loggerConfiguration.ReadFrom.Configuration(hostingContext.Configuration).Enrich.FromLogContext().WriteTo
                    .Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
                    .WriteTo.File(logDirectory +
                            $"{hostingContext.HostingEnvironment.ApplicationName}-.log",
                        outputTemplate:
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                        rollingInterval: RollingInterval.Day,
                        retainedFileCountLimit: 7, fileSizeLimitBytes: 100_000_000L, rollOnFileSizeLimit: true);
            }).ConfigureWebHostDefaults(webBuilder =>
            {
                webBuilder.UseStartup<Startup>();
                // Kestrel's listening endpoints are set up entirely by the ConfigureEndpoints
                // extension.
                webBuilder.UseKestrel(options => { options.ConfigureEndpoints(); });
            })
            .UseContentRoot(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));
        }
    }
}
