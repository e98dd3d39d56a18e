using Ixdalin.Ace.VisitorManagement.Card.Interfaces;
using Ixdalin.Ace.VisitorManagement.Card.Services;
using Ixdalin.Ace.VisitorManagement.Hardware.Common;
using Ixdalin.Ace.VisitorManagement.Hardware.Common.Hubs;
using Ixdalin.Ace.VisitorManagement.Interfaces;
using Ixdalin.Ace.VisitorManagement.Scanner;
using Ixdalin.Ace.VisitorManagement.Scanner.Interfaces;
using Ixdalin.Ace.VisitorManagement.Scanner.Services;
using Ixdalin.Ace.VisitorManagement.Signature;
using Ixdalin.Ace.VisitorManagement.Signature.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Ace.VisitorManagement.Hardware
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.Configure<DevicesMockConfig>(Configuration.GetSection("DevicesMock"));

            // The devices are shared by all hub connections, so each service is one instance: the card hub's
            // disconnect must close the port its connect opened. With DevicesMock:CardRead on, the simulated reader
            // stands in for the serial one.
            if (Configuration.GetSection("DevicesMock").Get<DevicesMockConfig>()?.CardRead == true)
            {
                services.AddSingleton<ICardService, CardServiceMock>();
            }
            else
            {
                services.AddSingleton<ICardService, CardService>();
            }

            services.AddSingleton<IScannerService<ScannerServiceArh>, ScannerServiceArh>();
            services.AddSingleton<IScannerService<ScannerServiceMock>, ScannerServiceMock>();
            services.AddSingleton<IScannerServiceFactory, ScannerServiceFactory>();

            services.AddSingleton<ISignatureService<SignatureService>, SignatureService>();
            services.AddSingleton<ISignatureService<SignatureServiceMock>, SignatureServiceMock>();
            services.AddSingleton<ISignatureServiceFactory, SignatureServiceFactory>();

            services.AddControllers();
            services.AddSignalR();
        }

        public void Configure(IApplicationBuilder app)
        {
            app.UseRouting();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                endpoints.MapHub<CardHub>("/cardhub");
                endpoints.MapHub<ScannerHub>("/scannerhub");
                endpoints.MapHub<SignatureHub>("/signaturehub");
            });
        }
    }
}
