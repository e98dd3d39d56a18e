/*
 * Registers every scanner type as transient. DocumentScannerAppService resolves
 * IDocumentScannerService inside its own scope, so each read gets a fresh state machine and device
 * wrapper, both disposed with that scope, while its static semaphore stays shared.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.AppServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner;

public static class ScannerRegistration
{
    public static void RegisterServices(IServiceCollection services)
    {
        services.AddTransient<DocumentScannerAppService>();

        services.AddTransient<IDocumentScannerService, ArhDocumentScannerService>();

        services.AddTransient<IDocumentScannerProvider, ArhDocumentScannerProvider>();

        services.AddTransient<IArhDocumentScanner, ArhDocumentScanner>();

        services.AddTransient<ArhScannedDocumentParser>();
    }
}
