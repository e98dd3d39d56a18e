/*
 * Wires the service's dependencies and its HTTP pipeline. ConfigureServices registers card and
 * scanner services, optionally replaces the scanner with a simulation, and registers real and mock
 * signature services behind a factory. It also binds configuration sections to options and adds
 * controllers and SignalR. Configure then builds the pipeline in order: HTTPS redirection,
 * routing, optional CORS, authorization, and finally controller and hub endpoints.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Hubs;
using Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Services;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Services;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware;

public class Startup
{
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)

        {
            CardRegistration.RegisterServices(services);
            ScannerRegistration.RegisterServices(services);

            // With DevicesMock:Scanner on, the simulated scanner stands in for the ARH reader.
            if (Configuration.GetSection("DevicesMock").Get<DevicesMockConfig>()?.Scanner == true)
            {
                // These registrations come after ScannerRegistration, so when a single instance of
                // either interface is resolved, the dependency container returns the later mock
                // registration.
                services.AddTransient<IDocumentScannerProvider, ScannerServiceMock>();
                services.AddTransient<IArhDocumentScanner, ScannerServiceMock>();
            }

            // Both signature implementations are always registered as singletons, each under its
            // own closed generic interface. That lets both be resolved side by side.
            services.AddSingleton<ISignatureService<SignatureService>, SignatureService>();
            services.AddSingleton<ISignatureService<SignatureServiceMock>, SignatureServiceMock>();
            services.AddSingleton<ISignatureServiceFactory, SignatureServiceFactory>();

            services.AddCors();
            // The AppSettings binding is what Configure receives as IOptions<AppSettingsConfig>,
            // and it supplies the CORS origins.
            services.Configure<AppSettingsConfig>(Configuration.GetSection("AppSettings"));
            services.Configure<DevicesMockConfig>(Configuration.GetSection("DevicesMock"));
            services.Configure<Configuration.Models.AppConfig.EndpointConfig>(Configuration.GetSection("HttpServer:Endpoints:Https"));
            services.AddControllers();
            services.AddSignalR();

            services.AddHostedService<ApplicationLifetimeLoggingService>();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IOptions<AppSettingsConfig> appSettingsConfig)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            app.UseHttpsRedirection();
            app.UseRouting();

            // If no origins are configured, no CORS middleware is added at all. Placing it between
            // UseRouting and UseEndpoints is the order endpoint routing requires.
            var corsOrigins = appSettingsConfig?.Value.CorseOrigins;

            if (corsOrigins != null)
            {
                app.UseCors(builder => builder.WithOrigins(corsOrigins)
                    .AllowAnyHeader()
                    .AllowAnyMethod()
                    .AllowCredentials());
            }

            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                // These paths are the URLs SignalR clients connect to, so renaming them breaks
                // existing clients.
                endpoints.MapHub<SignatureHub>("/signaturehub");
                endpoints.MapHub<ScannerHub>("/scannerhub");
            });
        }
}
